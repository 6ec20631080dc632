/*
 * Flattens each non-null entry of vslib.Extensions_List into two row tables keyed by integer
 * positions. Each extension becomes one row of its reflected property values, and each entry in
 * its eventList becomes a row in a separate events table. Header lists start with fixed columns
 * and grow as new property names appear.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Net.Sockets;
using System.Reflection;
using System.Xml.Serialization;
using System.Data;

namespace SDDCHub
{
    public partial class vspherenet
    {
        public void prepare_extensions()
        {
            // Rebuilt on every call, so a repeated call replaces earlier rows instead of hitting
            // duplicate-key errors on Add.
            extensions_data = new Dictionary<object, object>();
            extensions_events_data = new Dictionary<object, object>();
            extensions_headers = new List<string>();
            extensions_headers.Add("key");
            extensions_headers.Add("label");
            extensions_headers.Add("summary");
            extensions_headers.Add("version");
            extensions_events_headers = new List<string>();
            extensions_events_headers.Add("Event ID");
            extensions_events_headers.Add("Extensions");
            extensions_events_headers.Add("Event Schema");
            // Separate counters give each table contiguous keys from 0, and null extensions take
            // no position.
            int pos = 0;
            int pos2 = 0;
            foreach (KeyValuePair<object, dynamic> extension in vslib.Extensions_List)
            {
                if (extension.Value != null)
                {
                    Dictionary<object, object> item = new Dictionary<object, object>();
                    // Reflection runs on the runtime type, so the columns depend on the actual
                    // object, not a fixed schema.
                    foreach (var property in extension.Value.GetType().GetProperties())
                    {
                        if (property.Name == "eventList")
                        {
                            var event_list = property.GetValue(extension.Value, null);
                            if (event_list != null)
                            {
                                // Each element is used dynamically and must expose eventID and
                                // eventTypeSchema, or a runtime binder error is thrown.
                                foreach (var event_item in event_list)
                                {
                                    Dictionary<object, object> event_item_temp = new Dictionary<object, object>();
                                    event_item_temp.Add("Event ID", event_item.eventID);
                                    event_item_temp.Add("Extensions", extension.Value.key);
                                    event_item_temp.Add("Event Schema", event_item.eventTypeSchema);
                                    extensions_events_data.Add(pos2, event_item_temp);
                                    pos2 += 1;
                                }
                            }
                        }
                        else
                        {
                            // Fault and task lists are dropped from both tables.
                            if (property.Name == "faultList" || property.Name == "taskList") continue;
                            // The Contains check keeps headers unique, so a property named "key"
                            // is not added a second time. A property first seen on a later
                            // extension is appended as a new column.
                            if(!extensions_headers.Contains(property.Name)) extensions_headers.Add(property.Name);
                            item.Add(property.Name, property.GetValue(extension.Value, null));
                        }
                    }
                    extensions_data.Add(pos, item);
                    pos += 1;
                }
            }
        }
    }
}
