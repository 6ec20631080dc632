/*
 * Flattens each VM's inventory property list into the VM table and per-item tables held in fields
 * of vspherenet. Single values go through add_cell, objects through add_properties with their path
 * as column prefix, and lists through add_item_rows, which adds one row per element. Columns of
 * every table grow in first-seen order as rows bring them. Paths that no branch names, including
 * config paths other than the five listed, add nothing.
 */
using System;
using System.Collections.Generic;

namespace SDDCHub
{
    public partial class vspherenet
    {
        /// <summary>
        /// Rebuilds vms_id_map and every VM table from VmInventory_List. vms_data has a row per
        /// VM; each item table has a row per item with its VM's id under "VM Name", which
        /// build_excel_tab turns into the VM's name through vms_id_map.
        /// </summary>
        public void prepare_vms()
        {
            vms_id_map = new Dictionary<object, object>();
            vms_data = new Dictionary<object, object>();
            vms_headers = new List<string>();
            // Seeded because Name and Id are stored with row.Add, which does not register headers;
            // seeding also puts them first.
            vms_headers.Add("Name");
            vms_headers.Add("Id");
            vms_capabilities_data = new Dictionary<object, object>();
            vms_capabilities_headers = new List<string>();
            vms_config_data = new Dictionary<object, object>();
            vms_config_headers = new List<string>();
            vms_partitions_data = new Dictionary<object, object>();
            vms_partitions_headers = new List<string>();
            vms_layout_data = new Dictionary<object, object>();
            vms_layout_headers = new List<string>();
            vms_device_data = new Dictionary<object, object>();
            vms_device_headers = new List<string>();
            vms_network_data = new Dictionary<object, object>();
            vms_network_headers = new List<string>();
            vms_feature_req_data = new Dictionary<object, object>();
            vms_feature_req_headers = new List<string>();
            foreach (KeyValuePair<object, dynamic> vm in vslib.VmInventory_List)
            {
                Dictionary<object, object> row = new Dictionary<object, object>();
                row.Add("Id", vm.Key);
                foreach (var item in vm.Value)
                {
                    string path = item.name;
                    if (path == "name")
                    {
                        // A second name item for one VM makes both Add calls throw
                        // ArgumentException.
                        row.Add("Name", item.val);
                        vms_id_map.Add(vm.Key, item.val);
                    }
                    else if (path == "summary.overallStatus" || path == "configStatus")
                    {
                        // Tested before the summary prefix branch, so summary.overallStatus
                        // becomes one text cell instead of being spread by reflection; a null
                        // value throws.
                        add_cell(row, vms_headers, path, item.val.ToString());
                    }
                    else if (path.StartsWith("summary."))
                    {
                        // Every summary object is spread into the VM row, summary.runtime
                        // included, and its featureRequirement list is also copied as rows into
                        // its own table.
                        add_properties(row, vms_headers, path + ".", item.val);
                        if (path == "summary.runtime")
                        {
                            add_item_rows(vms_feature_req_data, vms_feature_req_headers, "VM Name", vm.Key, item.val.featureRequirement);
                        }
                    }
                    else if (path == "resourcePool")
                    {
                        // Stores the pool reference's Value, an id, not the pool's name.
                        add_cell(row, vms_headers, "Resource pool", item.val.Value);
                    }
                    else if (path == "capability")
                    {
                        // The single capability object is wrapped in a one-element array so
                        // add_item_rows gives it exactly one row.
                        add_item_rows(vms_capabilities_data, vms_capabilities_headers, "VM Name", vm.Key, new object[] { item.val });
                    }
                    else if (path == "config.bootOptions" || path == "config.flags" || path == "config.tools" || path == "config.files")
                    {
                        // Only these four config paths get rows here; the whole value fills one
                        // Value cell, so config.tools gives Item tools.
                        Dictionary<object, object> config = new Dictionary<object, object>();
                        add_cell(config, vms_config_headers, "VM Name", vm.Key);
                        add_cell(config, vms_config_headers, "Item", path.Substring("config.".Length));
                        add_cell(config, vms_config_headers, "Value", item.val);
                        vms_config_data.Add(vms_config_data.Count, config);
                    }
                    else if (path == "config.hardware")
                    {
                        add_item_rows(vms_device_data, vms_device_headers, "VM Name", vm.Key, item.val.device);
                    }
                    else if (path == "guest.disk")
                    {
                        // guest.disk and guest.net are lists themselves, so each partition or
                        // network entry becomes one row.
                        add_item_rows(vms_partitions_data, vms_partitions_headers, "VM Name", vm.Key, item.val);
                    }
                    else if (path == "guest.net")
                    {
                        add_item_rows(vms_network_data, vms_network_headers, "VM Name", vm.Key, item.val);
                    }
                    else if (path == "layoutEx")
                    {
                        // Only the file list of layoutEx is kept.
                        add_item_rows(vms_layout_data, vms_layout_headers, "VM Name", vm.Key, item.val.file);
                    }
                }
                // Keyed by Count before the add, so VM rows run 0, 1, 2.
                vms_data.Add(vms_data.Count, row);
            }
        }
    }
}
