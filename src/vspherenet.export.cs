/*
 * Turns the collected vSphere inventory into two export forms: a nested dictionary serialized to
 * JSON, and a ClosedXML workbook with one sheet per data area. export_json and export_excel fill
 * shared fields (data_to_export and workbook) that savejsonfile and saveexcelfile later write out,
 * so each export call has to run before its matching save call. Both depend on the prepare_*
 * methods to fill info_data, license_details_data and the per-tab header and data fields before
 * those fields are read. The JSON path writes to the temp folder first and moves the file once the
 * user picks a destination, while the Excel path saves straight to the chosen file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using Newtonsoft.Json;
using System.IO;

namespace SDDCHub
{
    public partial class vspherenet
    {
        /// <summary>
        /// Builds the JSON payload as section-name keys mapped to the inventory lists and prepared
        /// dictionaries; sections that would only hold empty lists are left out for clusters,
        /// switches, VPX settings, alarms and extensions.
        /// </summary>
        public void export_json()
        {
            // A fresh dictionary on every call matters because Dictionary.Add throws on a
            // duplicate key, so reusing the old one would fail on a second export.
            data_to_export = new Dictionary<object, object>();

            // info_data is only filled by prepare_info_data, so this call has to come before it is
            // added.
            prepare_info_data();
            data_to_export.Add("Connection", info_data);
            if (vslib.ClusterInventory_List.Count > 0)
            { data_to_export.Add("Clusters", vslib.ClusterInventory_List); }
            data_to_export.Add("Resource Pools", vslib.ResourcePools_List);
            data_to_export.Add("Hosts", vslib.HostInventory_List);
            data_to_export.Add("Datastore", vslib.DataStore_List);
            // Port groups are added only together with distributed switches, so a setup without a
            // DVS has neither key.
            if (vslib.DVS_List.Count > 0)
            {
                data_to_export.Add("Distributed switches", vslib.DVS_List);
                data_to_export.Add("Port groups", vslib.DVS_PG_List);
            }
            data_to_export.Add("VirtualMachines", vslib.VmInventory_List);
            data_to_export.Add("Evaluation Licenses", vslib.License_Evaluation);

            // license_details_data is read straight after this call, so the order of these two
            // lines must stay.
            prepare_license_data(true);
            data_to_export.Add("Licenses", license_details_data);
            

            // vpx_settings_data is filled here and checked just below, so an empty settings result
            // drops the key entirely.
            prepare_vpx_settings();
            if (vpx_settings_data.Count > 0)
            { data_to_export.Add("VPX Settings", vpx_settings_data); }

            data_to_export.Add("Sessions", vslib.UserSessions_List);
            data_to_export.Add("Events", vslib.Events_List);
            if (vslib.Alarms_list.Count > 0)
            { data_to_export.Add("Alarms", vslib.Alarms_list); }
            if (vslib.Extensions_List.Count > 0)
            { data_to_export.Add("Extensions", vslib.Extensions_List); }
            data_to_export.Add("Roles", vslib.Roles_RolesList);
            data_to_export.Add("Permissions", vslib.Roles_Permissions);
            
        }

        /// <summary>
        /// Serializes data_to_export, which is set only by export_json, so export_json must run
        /// first.
        /// </summary>
        public void savejsonfile()
        {
            // Save temp json file and if all ok move the file to destination path
            FileStream fileStream = new FileStream(Path.GetTempPath() + "\\" + filename + ".json", FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(fileStream);
            // After FileMode.Create the stream is empty, so seeking to the end leaves the write
            // position at zero.
            streamWriter.BaseStream.Seek(0, SeekOrigin.End);
            streamWriter.Write(JsonConvert.SerializeObject(data_to_export));
            streamWriter.Flush();
            // Closing the writer also closes the underlying FileStream, which releases the temp
            // file so File.Move below can take it.
            streamWriter.Close();

            // Trigger a save dialog for destination
            System.Windows.Forms.SaveFileDialog SaveFile = new System.Windows.Forms.SaveFileDialog();
            SaveFile.Filter = "Json Files (*.json)|*.json";
            SaveFile.DefaultExt = "json";
            SaveFile.Title = "Save Json File";
            SaveFile.FileName = filename + ".json";
            // When the dialog is cancelled, nothing is moved and the serialized file stays in the
            // temp folder.
            if (SaveFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // File.Move throws when the target already exists, so a file the user chose to
                // overwrite is deleted first.
                if (File.Exists(SaveFile.FileName))
                {
                    File.Delete(SaveFile.FileName);
                }
                File.Move(Path.GetTempPath() + "\\" + filename + ".json", SaveFile.FileName);
                System.Windows.MessageBox.Show("Data export completed successfully", "SDDCHub");
            }
        }


        /// <summary>
        /// Builds a new workbook on each call, writing the Info and Licenses sheets cell by cell
        /// and every other sheet through build_excel_tab with matching header and data fields.
        /// </summary>
        public void export_excel()
        {
            workbook = new XLWorkbook();
            int rowstartdata = 0;
            int colstartdata = 0;
            prepare_info_data();
            var worksheet_info = workbook.Worksheets.Add("Info");
            worksheet_info.Cell(1, 1).Value = "Item";
            worksheet_info.Cell(1, 1).Style.Fill.BackgroundColor = XLColor.LightBlue;
            worksheet_info.Cell(1, 1).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
            worksheet_info.Cell(1, 2).Value = "Value";
            worksheet_info.Cell(1, 2).Style.Fill.BackgroundColor = XLColor.LightBlue;
            worksheet_info.Cell(1, 2).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
            // Row 1 holds the Item/Value headers, so data rows start at 2.
            rowstartdata = 2;

            foreach (var row in info_data)
            {
                worksheet_info.Cell(rowstartdata, 1).Value = row.Key;
                worksheet_info.Cell(rowstartdata, 1).Style.Fill.BackgroundColor = XLColor.LightBlue;
                worksheet_info.Cell(rowstartdata, 1).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
                worksheet_info.Cell(rowstartdata, 2).Value = row.Value;
                rowstartdata++;
            }
            // Leaves one blank row between connection info and evaluation licenses; with five
            // info_data entries, rows 2–6 are filled, the counter ends at 7 and this step moves it
            // to 8.
            rowstartdata++;
            foreach (var row in vslib.License_Evaluation)
            {
                worksheet_info.Cell(rowstartdata, 1).Value = "Evaluation license: " + row.Key;
                worksheet_info.Cell(rowstartdata, 1).Style.Fill.BackgroundColor = XLColor.LightBlue;
                worksheet_info.Cell(rowstartdata, 1).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
                worksheet_info.Cell(rowstartdata, 2).Value = row.Value;
                rowstartdata++;
            }

            worksheet_info.Row(1).Style.Font.Bold = true;
            worksheet_info.Column(1).Style.Font.Bold = true;
            worksheet_info.Columns().AdjustToContents();
            // Freezing one row and one column keeps the headers and item names visible while
            // scrolling.
            worksheet_info.SheetView.Freeze(1, 1);

            
            // Each prepare_* call fills the header and data fields that the build_excel_tab calls
            // right after it read, so a prepare step and its tabs must stay together and in this
            // order.
            prepare_clusters();
            if (clusters_data.Count > 0)
            {build_excel_tab("Clusters", clusters_headers, clusters_data, workbook);}


            prepare_resource_pools();
            build_excel_tab("Resource pools", resourcepools_headers, resourcepools_data, workbook);

            // One prepare_vms call feeds all eight VM tabs below.
            prepare_vms();
            build_excel_tab("Virtual machines", vms_headers, vms_data, workbook);
            build_excel_tab("VMs capabilities", vms_capabilities_headers, vms_capabilities_data, workbook);
            build_excel_tab("VMs config", vms_config_headers, vms_config_data, workbook);
            build_excel_tab("VMs partitions", vms_partitions_headers, vms_partitions_data, workbook);
            build_excel_tab("VMs layout", vms_layout_headers, vms_layout_data, workbook);
            build_excel_tab("VMs devices", vms_device_headers, vms_device_data, workbook);
            build_excel_tab("VMs network devices", vms_network_headers, vms_network_data, workbook);
            build_excel_tab("VMs feature requirements", vms_feature_req_headers, vms_feature_req_data, workbook);

            // prepare_hosts also fills the host port group and HBA fields that are used further
            // down, after the DVS tabs.
            prepare_hosts();
            build_excel_tab("Hosts", hosts_headers, hosts_data, workbook);
            build_excel_tab("Hosts Firewall", hosts_firewall_headers, hosts_firewall_data, workbook);
            build_excel_tab("Hosts Services", hosts_services_headers, hosts_services_data, workbook);
            build_excel_tab("pNICs", hosts_pnic_headers, hosts_pnic_data, workbook);
            build_excel_tab("vNICs", hosts_vnic_headers, hosts_vnic_data, workbook);
            if (hosts_vswitch_data.Count() > 0)
            {build_excel_tab("Standard switches", hosts_vswitch_headers, hosts_vswitch_data, workbook);}

            // The three DVS tabs are written only when the main DVS data has rows; the capability
            // and host tabs are not checked on their own.
            prepare_networks_dvs();
            if (networks_dvs_data.Count() > 0)
            {
                build_excel_tab("DVS", networks_dvs_headers, networks_dvs_data, workbook);
                build_excel_tab("DVS Capabilities", networks_dvs_cap_headers, networks_dvs_cap_data, workbook);
                build_excel_tab("DVS <> hosts", networks_dvs_hosts_headers, networks_dvs_hosts_data, workbook);
            }
            prepare_networks_pg();
            if (networks_pg_data.Count() > 0)
            {build_excel_tab("dPG", networks_pg_headers, networks_pg_data, workbook);}
            if (hosts_portgroup_data.Count() > 0)
            {build_excel_tab("Portgroups", hosts_portgroup_headers, hosts_portgroup_data, workbook);}
            if (hosts_hba_data.Count() > 0)
            {build_excel_tab("HBA", hosts_hba_headers, hosts_hba_data, workbook);}
            build_excel_tab("Hosts Config", hosts_config_headers, hosts_config_data, workbook);
            build_excel_tab("Hosts PCI devices", hosts_pcie_headers, hosts_pcie_data, workbook);
            build_excel_tab("Hosts Passthrough", hosts_passthrough_headers, hosts_passthrough_data, workbook);
            build_excel_tab("Hosts IO Filter", hosts_iofilter_headers, hosts_iofilter_data, workbook);

            prepare_datastore();
            build_excel_tab("Datastore", datastore_headers, datastore_data, workbook);
            build_excel_tab("Datastore <> Hosts", datastore_hosts_headers, datastore_hosts_data, workbook);

            // The Licenses sheet is built by hand instead of through build_excel_tab, with columns
            // taken from the keys in the license entries.
            prepare_license_data(true);
            var worksheet_license_details = workbook.Worksheets.Add("Licenses");

            
            // process_headers gives the column order; rowstartdata is reused here as the column
            // counter for the header row.
            List<string> lic_headers = process_headers(license_details_data);
            rowstartdata = 1;
            foreach (string item in lic_headers)
            {
                worksheet_license_details.Cell(1, rowstartdata).Value = item;
                worksheet_license_details.Cell(1, rowstartdata).Style.Fill.BackgroundColor = XLColor.LightBlue;
                worksheet_license_details.Cell(1, rowstartdata).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
                rowstartdata++;
            }
            // Resets the counters for data rows, which begin under the header row.
            rowstartdata = 2;
            colstartdata = 1;
            // Each value is read as a dynamic keyed collection, so a license missing one of the
            // headers simply leaves that cell empty.
            foreach (KeyValuePair<object, dynamic> row in license_details_data)
            {
                colstartdata = 1;
                foreach (string item in lic_headers)
                {
                    if (row.Value.ContainsKey(item))
                    {
                    worksheet_license_details.Cell(rowstartdata, colstartdata).Value = row.Value[item];
                    }
                    // The first column is shaded and bordered on every data row, even when that
                    // cell got no value.
                    if (colstartdata == 1)
                    {
                        worksheet_license_details.Cell(rowstartdata, 1).Style.Fill.BackgroundColor = XLColor.LightBlue;
                        worksheet_license_details.Cell(rowstartdata, 1).Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
                    }
                    colstartdata++;
                }
                rowstartdata++;
            }
            worksheet_license_details.Row(1).Style.Font.Bold = true;
            worksheet_license_details.Column(1).Style.Font.Bold = true;
            worksheet_license_details.Columns().AdjustToContents();
            worksheet_license_details.SheetView.Freeze(1, 1);



            // The Settings tab appears only when VPX settings were found.
            prepare_vpx_settings();
            if (vpx_settings_data.Count() > 0)
            {build_excel_tab("Settings", vpx_settings_data_headers, vpx_settings_data, workbook);}

            prepare_sessions();
            build_excel_tab("Sessions", sessions_headers, sessions_data, workbook);

            prepare_events();
            build_excel_tab("Events", events_headers, events_data, workbook);

            prepare_alarms();
            if (alarms_data.Count() > 0)
            {build_excel_tab("Alarms", alarms_headers, alarms_data, workbook);}

            prepare_extensions();
            // The extension events tab depends on the extensions check, so it is skipped whenever
            // there are no extensions.
            if (extensions_data.Count > 0)
            {
                build_excel_tab("Extensions", extensions_headers, extensions_data, workbook);
                build_excel_tab("Extensions events", extensions_events_headers, extensions_events_data, workbook);
            }

            prepare_roles();
            if (roles_data.Count > 0)
            {build_excel_tab("Roles", roles_headers, roles_data, workbook);}

            prepare_permissions();
            if (permissions_data.Count > 0)
            {build_excel_tab("Permissions", permissions_headers, permissions_data, workbook);}
        } 

        /// <summary>
        /// Writes the workbook built by export_excel, so that method must run first.
        /// </summary>
        public void saveexcelfile()
        {
            // The using block disposes the dialog once the save has finished or was cancelled.
            using (var SaveFile = new System.Windows.Forms.SaveFileDialog())
            {
                SaveFile.Filter = "Excel Files (*.xlsx)|*.xlsx";
                SaveFile.DefaultExt = "xlsx";
                SaveFile.Title = "Save Excel File";
                SaveFile.FileName = filename + ".xlsx";
                if (SaveFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The dialog already confirmed any overwrite, and SaveAs writes the full
                    // workbook to the chosen path.
                    workbook.SaveAs(SaveFile.FileName);
                    System.Windows.MessageBox.Show("Data export completed successfully", "SDDCHub");
                }
            } 
        }
    }
}
