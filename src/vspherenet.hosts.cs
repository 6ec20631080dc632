/*
 * Flattens each host's inventory property list into the host table and a set of per-item tables
 * held in fields of vspherenet. Each property is dispatched by its path, with exact names tested
 * before prefixes, to one of three helpers: add_cell for one value, add_properties for an object
 * spread into columns, or add_item_rows for a list that becomes rows. Header lists grow as
 * add_cell first meets a column, so each table's columns are the union of what its rows carry, in
 * first-seen order. The method reads only vslib.HostInventory_List, so it reflects whatever that
 * list held when called.
 */
using System;
using System.Collections.Generic;

namespace SDDCHub
{
    public partial class vspherenet
    {
        /// <summary>
        /// Rebuilds hosts_id_map and every host table from HostInventory_List, whose properties
        /// arrive under their full path names ("summary.quickStats", "config.network"). hosts_data
        /// has a row per host; each item table has a row per item with its host's id under
        /// "Host Name", which build_excel_tab turns into the host's name through hosts_id_map.
        /// </summary>
        public void prepare_hosts()
        {
            // New dictionaries rather than cleared ones, so each call starts empty and any
            // reference taken earlier keeps the previous tables.
            hosts_id_map = new Dictionary<object, object>();
            hosts_data = new Dictionary<object, object>();
            hosts_headers = new List<string>();
            // Name and Id are seeded here because rows store them with row.Add, not add_cell,
            // which would otherwise register them; seeding also puts them first.
            hosts_headers.Add("Name");
            hosts_headers.Add("Id");
            hosts_config_data = new Dictionary<object, object>();
            hosts_config_headers = new List<string>();
            // Item tables start with no headers, and add_item_rows adds the id column before the
            // item's properties, so "Host Name" leads each of them.
            hosts_passthrough_data = new Dictionary<object, object>();
            hosts_passthrough_headers = new List<string>();
            hosts_firewall_data = new Dictionary<object, object>();
            hosts_firewall_headers = new List<string>();
            hosts_iofilter_data = new Dictionary<object, object>();
            hosts_iofilter_headers = new List<string>();
            hosts_services_data = new Dictionary<object, object>();
            hosts_services_headers = new List<string>();
            hosts_pcie_data = new Dictionary<object, object>();
            hosts_pcie_headers = new List<string>();
            hosts_vswitch_data = new Dictionary<object, object>();
            hosts_vswitch_headers = new List<string>();
            hosts_portgroup_data = new Dictionary<object, object>();
            hosts_portgroup_headers = new List<string>();
            hosts_pnic_data = new Dictionary<object, object>();
            hosts_pnic_headers = new List<string>();
            hosts_vnic_data = new Dictionary<object, object>();
            hosts_vnic_headers = new List<string>();
            hosts_hba_data = new Dictionary<object, object>();
            hosts_hba_headers = new List<string>();
            foreach (KeyValuePair<object, dynamic> host in vslib.HostInventory_List)
            {
                Dictionary<object, object> row = new Dictionary<object, object>();
                row.Add("Id", host.Key);
                foreach (var item in host.Value)
                {
                    // A path that matches no branch below is dropped without adding a column.
                    string path = item.name;
                    if (path == "name")
                    {
                        // A second name item for the same host makes row.Add and hosts_id_map.Add
                        // throw ArgumentException.
                        row.Add("Name", item.val);
                        hosts_id_map.Add(host.Key, item.val);
                    }
                    else if (path == "overallStatus" || path == "configStatus")
                    {
                        // ToString stores the status as text; a null value throws here at run
                        // time, since the call is bound dynamically.
                        add_cell(row, hosts_headers, path, item.val.ToString());
                    }
                    else if (path.StartsWith("summary."))
                    {
                        // Appending the dot forms the prefix, so a property x of the value at
                        // summary.quickStats lands in column summary.quickStats.x; add_properties
                        // calls GetType, so a null value throws.
                        add_properties(row, hosts_headers, path + ".", item.val);
                    }
                    else if (path == "hardware")
                    {
                        // Only the pciDevice list of hardware is kept, as PCIe rows; the rest of
                        // hardware adds no column, and a null list adds nothing.
                        add_item_rows(hosts_pcie_data, hosts_pcie_headers, "Host Name", host.Key, item.val.pciDevice);
                    }
                    else if (path == "config.pciPassthruInfo")
                    {
                        add_item_rows(hosts_passthrough_data, hosts_passthrough_headers, "Host Name", host.Key, item.val);
                    }
                    else if (path == "config.firewall")
                    {
                        add_item_rows(hosts_firewall_data, hosts_firewall_headers, "Host Name", host.Key, item.val.ruleset);
                    }
                    else if (path == "config.ioFilterInfo")
                    {
                        add_item_rows(hosts_iofilter_data, hosts_iofilter_headers, "Host Name", host.Key, item.val);
                    }
                    else if (path == "config.service")
                    {
                        add_item_rows(hosts_services_data, hosts_services_headers, "Host Name", host.Key, item.val.service);
                    }
                    else if (path == "config.network")
                    {
                        // One network value feeds four tables; each table's columns are the
                        // properties of its elements' runtime types.
                        add_item_rows(hosts_vswitch_data, hosts_vswitch_headers, "Host Name", host.Key, item.val.vswitch);
                        add_item_rows(hosts_portgroup_data, hosts_portgroup_headers, "Host Name", host.Key, item.val.portgroup);
                        add_item_rows(hosts_pnic_data, hosts_pnic_headers, "Host Name", host.Key, item.val.pnic);
                        add_item_rows(hosts_vnic_data, hosts_vnic_headers, "Host Name", host.Key, item.val.vnic);
                    }
                    else if (path == "config.storageDevice")
                    {
                        add_item_rows(hosts_hba_data, hosts_hba_headers, "Host Name", host.Key, item.val.hostBusAdapter);
                    }
                    else if (path.StartsWith("config."))
                    {
                        // Any other config value gets one row, named by its path without "config.".
                        Dictionary<object, object> config = new Dictionary<object, object>();
                        // The exact config paths above are tested first and never reach this
                        // branch; the whole value fills one Value cell, so config.abc gives Item
                        // abc.
                        add_cell(config, hosts_config_headers, "Host Name", host.Key);
                        add_cell(config, hosts_config_headers, "Item", path.Substring("config.".Length));
                        add_cell(config, hosts_config_headers, "Value", item.val);
                        // Keying by Count before the add numbers config rows 0, 1, 2 across all
                        // hosts, not per host.
                        hosts_config_data.Add(hosts_config_data.Count, config);
                    }
                }
                // Host rows are numbered the same way, in the order HostInventory_List yields
                // them.
                hosts_data.Add(hosts_data.Count, row);
            }
        }
    }
}
