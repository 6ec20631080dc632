/*
 * Flattens the events in vslib.Events_List into a table, reading each event's public properties by
 * reflection. events_data maps a running row number to a name-to-value dictionary, and
 * events_headers gathers every property name seen.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
	
namespace SDDCHub
{
	public partial class vspherenet 
	{
		public void prepare_events ()
		{
			// first create building block
			events_data = new Dictionary<Object, object> ();
			events_headers = new List<string> ();
			// always need key as identifier and a message text
			events_headers.Add("key");
			events_headers.Add("fullFormattedMessage");

			// loop through all events
			int i = 0;
			foreach (KeyValuePair<object, dynamic> event_kvp in vslib.Events_List) 
			{
				// Null events are skipped without using a row number, so rows stay numbered 0, 1,
				// 2 with no gaps.
				if (event_kvp.Value != null) {
					Dictionary<object, object> temp_dic = new Dictionary<object, object> ();
					foreach (dynamic property_object in event_kvp.Value.GetType ().GetProperties ()) 

					{
						// A name is added only once, so columns keep the order in which they were
						// first seen.
						if (!events_headers.Contains (property_object.Name))
						{
							events_headers.Add(property_object.Name);
						}
						temp_dic.Add(property_object.Name, property_object.GetValue (event_kvp.Value, null));
					}
					events_data.Add (i, temp_dic);
					i += 1;
				}
			}	
		}
	}
}
