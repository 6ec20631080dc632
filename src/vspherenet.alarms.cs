/*
 * Flattens each entry of vslib.Alarms_list into a row dictionary and builds the column header list
 * for those rows. Columns are the four fixed names plus every public property name found by
 * reflection on the entries' DeclaredAlarm and AlarmDetails objects.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Net.Sockets;
using System.ServiceModel;
using System.Reflection;


namespace SDDCHub
{
    public partial class vspherenet
    {

        public void prepare_alarms()
        {
            // Both collections are replaced on every call, so rows and headers from an earlier
            // call are discarded.
            alarms_data = new Dictionary<object, object>();
            alarms_headers = new List<string>();
            alarms_headers.Add("systemName");
            alarms_headers.Add("name");
            alarms_headers.Add("description");
            alarms_headers.Add("time");
            // cnt becomes the row key, giving 0, 1, 2… in the enumeration order of Alarms_list.
            int cnt = 0;
            foreach (KeyValuePair<object, dynamic> item in SDDCHub.vslib.Alarms_list)
            {
                var innerdictionary = new Dictionary<object, object>();
                if (item.Value["DeclaredAlarm"] != null)
                {
                    foreach (var alarm in item.Value["DeclaredAlarm"].GetType().GetProperties())
                    {
                        if (alarm.Name == "entity" || alarm.Name == "alarm")
                            continue;
                        // New property names are appended after the fixed headers, so column order
                        // follows first appearance across all entries.
                        if (!alarms_headers.Contains(alarm.Name))
                            alarms_headers.Add(alarm.Name);
                        innerdictionary.Add(alarm.Name, alarm.GetValue(item.Value["DeclaredAlarm"], null));
                    }
                }

                if (item.Value["AlarmDetails"] != null)
                {
                    foreach (var alarm in item.Value["AlarmDetails"].GetType().GetProperties())
                    {
                        if (!alarms_headers.Contains(alarm.Name))
                            alarms_headers.Add(alarm.Name);
                        // A name already taken from DeclaredAlarm keeps that value, and the
                        // AlarmDetails value is dropped.
                        if (!innerdictionary.ContainsKey(alarm.Name))
                            innerdictionary.Add(alarm.Name, alarm.GetValue(item.Value["AlarmDetails"], null));
                    }
                }

                // An entry with neither object still gets an empty row.
                alarms_data.Add(cnt, innerdictionary);
                cnt++;

            }
        }

    }
}
