/*
 * Keeps shared program state in static fields: navigation drawer items and their view model, the
 * selected platform, connection credentials, handler objects, export status and collected output
 * lines. It also keeps a plain-text debug log in the application's base directory, where new_debug
 * empties the log and save_debug appends lines to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Syncfusion.UI.Xaml.NavigationDrawer;

namespace SDDCHub {
  public static class app_data {
    public static NavigationItem drawer_select_product = new NavigationItem();
    public static NavigationItem drawer_enter_credentials = new NavigationItem();
    public static NavigationItem drawer_extract_analyze = new NavigationItem();
    public static NavigationItem drawer_data_discovery = new NavigationItem();
    public static NavigationItem drawer_export = new NavigationItem();
    public static NavigationItem drawer_about = new NavigationItem();

    public static ViewModel drawer_context = new ViewModel();

    public static string platform_id = "";
    public static string platform = "";

    public static string hostname = "";
    public static string username = "";
    public static string password = "";

    public static ops_handler ops_handler = new ops_handler();

    public static vspheremob vspheremob = new vspheremob();
    public static vspherenet vspherenet = new vspherenet();

    public static string export_status = "";

    public static List<string> mob_data_output = new List<string>();

    public static void new_debug() {
      // Empties the log, creating the file if it does not exist.
      string filepath = AppDomain.CurrentDomain.BaseDirectory + @"SDDCHub-latest.log";
      File.WriteAllText(filepath, string.Empty);
    }

    public static void save_debug(string function, string text) {
      DateTime dt = DateTime.Now;
      string date = dt.ToString("MM" + "_" + "dd" + "_" + "yyyy");
      // HH is a 24-hour clock, so 2:05:09 PM becomes 14_05_09.
      string time = dt.ToString("HH" + "_" + "mm" + "_" + "ss");

      string filepath = AppDomain.CurrentDomain.BaseDirectory + @"SDDCHub-latest.log";
      // AppendText creates the file if it is missing, and the using block closes it after each
      // line.
      using (StreamWriter sw = File.AppendText(filepath)) {
        sw.WriteLine("[" + date + " " + time + "] [" + function + "] " + text);
      }
    }
  }
}
