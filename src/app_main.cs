using System;

namespace SDDCHub
{
    /// <summary>
    /// The start: asks for the vSphere address, user name and password, connects and logs in,
    /// collects the inventory, then exports it to JSON and Excel through their Save dialogs.
    /// </summary>
    static class app_main
    {
        [STAThread]
        static int Main()
        {
            app_data.new_debug();
            app_data.platform = "vSphere_net";
            Console.Write(app_strings.text("ipaddress_label", app_data.platform) + ": ");
            app_data.hostname = Console.ReadLine();
            Console.Write("Username: ");
            app_data.username = Console.ReadLine();
            Console.Write("Password: ");
            app_data.password = Console.ReadLine();

            if (!vslib.validate_platform())
            {
                Console.WriteLine(app_data.hostname + " could not be reached; SDDCHub-latest.log holds the reason.");
                return 1;
            }
            try
            {
                vslib.validate_login();
            }
            catch (Exception e)
            {
                Console.WriteLine("Login failed: " + e.Message);
                return 1;
            }

            collect();

            app_data.vspherenet.filename = "SDDCHub_" + app_data.hostname.Replace(':', '_');
            app_data.vspherenet.export_json();
            app_data.vspherenet.savejsonfile();
            app_data.vspherenet.export_excel();
            app_data.vspherenet.saveexcelfile();
            return 0;
        }

        /// <summary>
        /// Runs every export of vslib, after a successful login.
        /// </summary>
        internal static void collect()
        {
            vslib.ExportInfo();
            vslib.ExportCluster();
            vslib.ExportDatastore();
            vslib.ExportHosts();
            vslib.ExportVMs();
            vslib.ExportResourcePools();
            vslib.ExportExtensions();
            vslib.ExportAuth();
            vslib.ExportLicenses();
            vslib.ExportSessions();
            vslib.ExportSettings();
            vslib.ExportAlarms();
            vslib.ExportNetworks();
            vslib.ExportEvents();
        }
    }
}
