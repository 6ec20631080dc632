/*
 * Holds the state of the vspherenet partial class: a platform note string, Dictionary<object,
 * object> stores grouped into vCenter, host, network and VM sections, most with a List<string> of
 * headers beside them, and a filename, an export dictionary and a ClosedXML workbook. Every
 * collection is built by a field initializer, so each instance starts with its own empty, non-null
 * set, and nothing in this file resets them. Keys are typed object, so lookups rely on each key's
 * own Equals and GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Net;

using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;


using ClosedXML.Excel;
using System.Security.AccessControl;
using static System.Net.WebRequestMethods;
using System.CodeDom;

namespace SDDCHub
{
    /// <summary>
    /// vCenter Collect
    /// </summary>
    public partial class vspherenet
    {
        /// <summary>
        /// Public and mutable. The concatenation joins two lines with Environment.NewLine, which is
        /// "\r\n" on Windows and "\n" on Unix-like systems, so the exact text differs by platform.
        /// </summary>
        public string platform_notes = "Support ESXi 6.7, 7.0, 8.0 or later versions" + System.Environment.NewLine +
                                       "vCenter 6.7, 7.0, 8.0 or later versions";

        // vCenter Data
        Dictionary<object, object> info_data = new Dictionary<object, object>();
        /// <summary>
        /// Unlike most stores below, this one and info_data have no header list declared beside
        /// them.
        /// </summary>
        Dictionary<object, object> license_details_data = new Dictionary<object, object>();
        /// <summary>
        /// The headers are a separate List&lt;string&gt;, so nothing here ties their order or
        /// contents to the dictionary's keys. A List also accepts the same header twice.
        /// </summary>
        Dictionary<object, object> vpx_settings_data = new Dictionary<object, object>();
        List<string> vpx_settings_data_headers = new List<string>();

        /// <summary>
        /// Because keys are object, a boxed int 1 and a boxed long 1L are different keys, since
        /// Int32.Equals returns false for an Int64. Use one key type per store.
        /// </summary>
        Dictionary<object, object> sessions_data = new Dictionary<object, object>();
        List<string> sessions_headers = new List<string>();
        Dictionary<object, object> events_data = new Dictionary<object, object>();
        List<string> events_headers = new List<string>();
        Dictionary<object, object> alarms_data = new Dictionary<object, object>();
        List<string> alarms_headers = new List<string>();

        /// <summary>
        /// The extension table and its events table each get their own store and header list.
        /// </summary>
        Dictionary<object, object> extensions_data = new Dictionary<object, object>();
        Dictionary<object, object> extensions_events_data = new Dictionary<object, object>();
        List<string> extensions_headers = new List<string>();
        List<string> extensions_events_headers = new List<string>();

        Dictionary<object, object> roles_data = new Dictionary<object, object>();
        List<string> roles_headers = new List<string>();
        Dictionary<object, object> permissions_data = new Dictionary<object, object>();
        List<string> permissions_headers = new List<string>();

        Dictionary<object, object> resourcepools_data = new Dictionary<object, object>();
        List<string> resourcepools_headers = new List<string>();

        Dictionary<object, object> clusters_data = new Dictionary<object, object>();
        List<string> clusters_headers = new List<string>();

        /// <summary>
        /// Datastores get a second store and header list for their host rows.
        /// </summary>
        Dictionary<object, object> datastore_data = new Dictionary<object, object>();
        Dictionary<object, object> datastore_hosts_data = new Dictionary<object, object>();
        List<string> datastore_headers = new List<string>();
        List<string> datastore_hosts_headers = new List<string>();

        // Host Object
        Dictionary<object, object> hosts_id_map = new Dictionary<object, object>();
        /// <summary>
        /// Each of the twelve host stores here has a header list with the matching stem below,
        /// declared in the same order. hosts_id_map has none.
        /// </summary>
        Dictionary<object, object> hosts_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_config_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_passthrough_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_firewall_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_iofilter_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_services_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_pcie_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_vswitch_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_portgroup_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_pnic_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_vnic_data = new Dictionary<object, object>();
        Dictionary<object, object> hosts_hba_data = new Dictionary<object, object>();

        List<string> hosts_headers = new List<string>();
        List<string> hosts_config_headers = new List<string>();
        List<string> hosts_passthrough_headers = new List<string>();
        List<string> hosts_firewall_headers = new List<string>();
        List<string> hosts_iofilter_headers = new List<string>();
        List<string> hosts_services_headers = new List<string>();
        List<string> hosts_pcie_headers = new List<string>();
        List<string> hosts_vswitch_headers = new List<string>();
        List<string> hosts_portgroup_headers = new List<string>();
        List<string> hosts_pnic_headers = new List<string>();
        List<string> hosts_vnic_headers = new List<string>();
        List<string> hosts_hba_headers = new List<string>();

        // Network Object
        Dictionary<object, object> dvs_id_map = new Dictionary<object, object>();
        /// <summary>
        /// The dvs data is split into switch, capability and host rows, each with a header list
        /// below. networks_pg_data is kept separate with its own header list.
        /// </summary>
        Dictionary<object, object> networks_dvs_data = new Dictionary<object, object>();
        Dictionary<object, object> networks_dvs_cap_data = new Dictionary<object, object>();
        Dictionary<object, object> networks_dvs_hosts_data = new Dictionary<object, object>();

        Dictionary<object, object> networks_pg_data = new Dictionary<object, object>();

        List<string> networks_dvs_headers = new List<string>();
        List<string> networks_dvs_cap_headers = new List<string>();
        List<string> networks_dvs_hosts_headers = new List<string>();

        List<string> networks_pg_headers = new List<string>();

        // VM Object
        Dictionary<object, object> vms_id_map = new Dictionary<object, object>();
        /// <summary>
        /// Eight VM stores, from vms_data to vms_feature_req_data, each have a header list with the
        /// same stem below, as in the host section. vms_id_map has none.
        /// </summary>
        Dictionary<object, object> vms_data = new Dictionary<object, object>();
        Dictionary<object, object> vms_capabilities_data = new Dictionary<object, object>();
        Dictionary<object, object> vms_config_data = new Dictionary<object, object>();
        Dictionary<object, object> vms_partitions_data = new Dictionary<object, object>();
        Dictionary<object, object> vms_layout_data = new Dictionary<object, object>();
        Dictionary<object, object> vms_device_data = new Dictionary<object, object>();
        Dictionary<object, object> vms_network_data = new Dictionary<object, object>();
        Dictionary<object, object> vms_feature_req_data = new Dictionary<object, object>();

        List<string> vms_headers = new List<string>();
        List<string> vms_capabilities_headers = new List<string>();
        List<string> vms_config_headers = new List<string>();
        List<string> vms_partitions_headers = new List<string>();
        List<string> vms_layout_headers = new List<string>();
        List<string> vms_device_headers = new List<string>();
        List<string> vms_network_headers = new List<string>();
        List<string> vms_feature_req_headers = new List<string>();

        // Export Data
        /// <summary>
        /// Names the exported JSON file and workbook; the start sets it before exporting.
        /// </summary>
        public string filename;
        /// <summary>
        /// Private, and keyed by object like the collected stores.
        /// </summary>
        private Dictionary<object, object> data_to_export = new Dictionary<object, object>();
        /// <summary>
        /// One fresh workbook is created per instance. XLWorkbook implements IDisposable, so it
        /// holds its resources until it is disposed.
        /// </summary>
        private XLWorkbook workbook = new XLWorkbook();
    }
}
