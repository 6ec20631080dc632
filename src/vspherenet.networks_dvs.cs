/*
 * Flattens each distributed switch's property list into the switch table, the capability table and
 * the host member table, all fields of vspherenet. Properties are dispatched by path into
 * add_cell, add_properties or add_item_rows, except host members, whose rows are built by hand.
 * dvs_id_map is replaced with a new dictionary here, so entries put in it before this call are
 * lost.
 */
using System;
using System.Collections.Generic;

namespace SDDCHub
{
    public partial class vspherenet
    {
        /// <summary>
        /// Rebuilds dvs_id_map (switch id to name; prepare_networks_pg then adds the port groups)
        /// and the switch tables from DVS_List: a row per switch, its capability, and a row per
        /// host member with the switch id under "Switch name" and the host id under "Host Name".
        /// </summary>
        public void prepare_networks_dvs()
        {
            dvs_id_map = new Dictionary<object, object>();
            networks_dvs_data = new Dictionary<object, object>();
            networks_dvs_headers = new List<string>();
            networks_dvs_headers.Add("Name");
            networks_dvs_headers.Add("Id");
            networks_dvs_cap_data = new Dictionary<object, object>();
            networks_dvs_cap_headers = new List<string>();
            networks_dvs_hosts_data = new Dictionary<object, object>();
            networks_dvs_hosts_headers = new List<string>();
            // Member rows are filled with row.Add rather than add_cell, so their three headers
            // must be set here or they would never appear.
            networks_dvs_hosts_headers.Add("Switch name");
            networks_dvs_hosts_headers.Add("Host Name");
            networks_dvs_hosts_headers.Add("Status");
            foreach (KeyValuePair<object, dynamic> dvs in vslib.DVS_List)
            {
                Dictionary<object, object> row = new Dictionary<object, object>();
                row.Add("Id", dvs.Key);
                foreach (var item in dvs.Value)
                {
                    string path = item.name;
                    if (path == "name")
                    {
                        // A second name item for one switch makes both Add calls throw
                        // ArgumentException.
                        row.Add("Name", item.val);
                        dvs_id_map.Add(dvs.Key, item.val);
                    }
                    else if (path == "uuid")
                    {
                        add_cell(row, networks_dvs_headers, "uuid", item.val);
                    }
                    else if (path == "overallStatus" || path == "configStatus")
                    {
                        add_cell(row, networks_dvs_headers, path, item.val.ToString());
                    }
                    else if (path == "config" || path == "summary")
                    {
                        // Both objects are spread with their own prefix, so a property x present
                        // in both lands in two columns, config.x and summary.x.
                        add_properties(row, networks_dvs_headers, path + ".", item.val);
                    }
                    else if (path == "portgroup")
                    {
                        // Only the size of the portgroup array is kept; a null value throws.
                        add_cell(row, networks_dvs_headers, "# of port groups", item.val.Length);
                    }
                    else if (path == "capability")
                    {
                        // The single capability object is wrapped in a one-element array so
                        // add_item_rows gives it exactly one row.
                        add_item_rows(networks_dvs_cap_data, networks_dvs_cap_headers, "Switch name", dvs.Key, new object[] { item.val });
                    }
                    else if (path == "runtime" && item.val.hostMemberRuntime != null)
                    {
                        // A runtime without host members adds no rows; each member gives one row
                        // holding the host reference's id and its status.
                        foreach (var member in item.val.hostMemberRuntime)
                        {
                            Dictionary<object, object> host = new Dictionary<object, object>();
                            host.Add("Switch name", dvs.Key);
                            host.Add("Host Name", member.host.Value);
                            host.Add("Status", member.status);
                            networks_dvs_hosts_data.Add(networks_dvs_hosts_data.Count, host);
                        }
                    }
                }
                // Keyed by Count before the add, so switch rows run 0, 1, 2.
                networks_dvs_data.Add(networks_dvs_data.Count, row);
            }
        }
    }
}
