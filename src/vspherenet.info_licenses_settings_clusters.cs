using System;
using System.Collections.Generic;

namespace SDDCHub
{
    public partial class vspherenet
    {
        /// <summary>
        /// Rebuilds info_data: the connection's host name, user name and API version, then every
        /// entry that ExportInfo read from the server's about block.
        /// </summary>
        public void prepare_info_data()
        {
            info_data = new Dictionary<object, object>();
            info_data.Add("Hostname", app_data.hostname);
            info_data.Add("Username", app_data.username);
            info_data.Add("API version", vslib.ApiVersion);
            foreach (KeyValuePair<object, object> about in vslib.About_List)
            {
                info_data.Add(about.Key, about.Value);
            }
        }

        /// <summary>
        /// Rebuilds license_details_data with one row per licence, keyed 0, 1, 2…; with
        /// with_properties, each licence property that holds a single value (text, a number, a
        /// date or a flag: an IConvertible) is added under its own key, so licences can differ in
        /// columns.
        /// </summary>
        public void prepare_license_data(bool with_properties)
        {
            license_details_data = new Dictionary<object, object>();
            int no = 0;
            foreach (KeyValuePair<object, dynamic> licence in vslib.License_Licenses)
            {
                Dictionary<object, object> row = new Dictionary<object, object>();
                row.Add("licenseKey", licence.Value.licenseKey);
                row.Add("editionKey", licence.Value.editionKey);
                row.Add("name", licence.Value.name);
                row.Add("total", licence.Value.total);
                row.Add("used", licence.Value.used);
                row.Add("costUnit", licence.Value.costUnit);
                if (with_properties && licence.Value.properties != null)
                {
                    foreach (dynamic property in licence.Value.properties)
                    {
                        // A repeated key keeps its first value.
                        if (property.value is IConvertible && !row.ContainsKey(property.key))
                        {
                            row.Add(property.key, property.value);
                        }
                    }
                }
                license_details_data.Add(no, row);
                no++;
            }
        }

        /// <summary>
        /// Rebuilds the settings table: one row per setting with its key and value, and the label
        /// and summary of the supported option under the same key where the server has one.
        /// </summary>
        public void prepare_vpx_settings()
        {
            vpx_settings_data = new Dictionary<object, object>();
            vpx_settings_data_headers = new List<string>();
            vpx_settings_data_headers.Add("key");
            vpx_settings_data_headers.Add("value");
            vpx_settings_data_headers.Add("label");
            vpx_settings_data_headers.Add("summary");
            int no = 0;
            foreach (KeyValuePair<object, dynamic> setting in vslib.VPXSettings_Settings)
            {
                Dictionary<object, object> row = new Dictionary<object, object>();
                string key = setting.Value.key;
                row.Add("key", key);
                row.Add("value", setting.Value.value);
                if (vslib.VPXSettings_SupportedOption.ContainsKey(key))
                {
                    dynamic option = vslib.VPXSettings_SupportedOption[key];
                    row.Add("label", option.label);
                    row.Add("summary", option.summary);
                }
                vpx_settings_data.Add(no, row);
                no++;
            }
        }

        /// <summary>
        /// Rebuilds the cluster table: one row per cluster with its id, name, configStatus, the
        /// summary's values, whether HA and DRS are enabled and its number of config issues.
        /// </summary>
        public void prepare_clusters()
        {
            clusters_data = new Dictionary<object, object>();
            clusters_headers = new List<string>();
            clusters_headers.Add("name");
            clusters_headers.Add("id");
            clusters_headers.Add("configStatus");
            foreach (KeyValuePair<object, dynamic> cluster in vslib.ClusterInventory_List)
            {
                Dictionary<object, object> row = new Dictionary<object, object>();
                row.Add("id", cluster.Key);
                foreach (var item in cluster.Value)
                {
                    if (item.name == "name") row.Add("name", item.val);
                    if (item.name == "configStatus") row.Add("configStatus", item.val.ToString());
                    if (item.name == "summary") add_properties(row, clusters_headers, "summary.", item.val);
                    if (item.name == "configurationEx")
                    {
                        add_cell(row, clusters_headers, "HA enabled", item.val.dasConfig.enabled);
                        add_cell(row, clusters_headers, "DRS enabled", item.val.drsConfig.enabled);
                    }
                    if (item.name == "configIssue") add_cell(row, clusters_headers, "# of config issues", item.val.Length);
                }
                clusters_data.Add(clusters_data.Count, row);
            }
        }

        /// <summary>
        /// Stores value in row under column, adding column to headers the first time it is seen.
        /// </summary>
        void add_cell(Dictionary<object, object> row, List<string> headers, string column, object value)
        {
            if (!headers.Contains(column))
            {
                headers.Add(column);
            }
            row.Add(column, value);
        }

        /// <summary>
        /// Stores each public property of value in row under prefix + its name, so "summary." and
        /// numPorts give the column "summary.numPorts".
        /// </summary>
        void add_properties(Dictionary<object, object> row, List<string> headers, string prefix, object value)
        {
            foreach (var property in value.GetType().GetProperties())
            {
                add_cell(row, headers, prefix + property.Name, property.GetValue(value, null));
            }
        }

        /// <summary>
        /// Adds one row per item to data, keyed by the table's next row number: the owner's id
        /// under id_column (for example "Host Name", which build_excel_tab shows as a name), then
        /// the item's properties. A missing list adds nothing.
        /// </summary>
        void add_item_rows(Dictionary<object, object> data, List<string> headers, string id_column, object id, System.Collections.IEnumerable items)
        {
            if (items == null) return;
            foreach (object item in items)
            {
                Dictionary<object, object> row = new Dictionary<object, object>();
                add_cell(row, headers, id_column, id);
                add_properties(row, headers, "", item);
                data.Add(data.Count, row);
            }
        }
    }
}
