/*
 * Turns vslib.DVS_PG_List into a table with one row per entry. Each row is a dictionary from
 * column name to value, stored in networks_pg_data under a sequential row index.
 * networks_pg_headers gathers the column names in first-seen order. Each entry's name is also
 * recorded in dvs_id_map. Reflection expands the policy and default port config objects into extra
 * columns.
 */
using System;
using System.Collections.Generic;
namespace SDDCHub
{
	public partial class vspherenet
	{
		public void prepare_networks_pg()
		{
			// Both collections are replaced on each call; only the Name and key columns are
			// present before any entry is read.
			networks_pg_data = new Dictionary<object, object>();
			networks_pg_headers = new List<string>();
			networks_pg_headers.Add("Name");
			networks_pg_headers.Add("key");
			int index_row = 0;
			foreach (KeyValuePair<dynamic, dynamic> entry in vslib.DVS_PG_List)
			{
				Dictionary<object, object> pg_ = new Dictionary<object, object>();
				pg_.Add("id", entry.Key);
				foreach (dynamic item in entry.Value)
				{
					if (item.name == "name")
					{
						pg_.Add("Name", item.val);
						dvs_id_map.Add(entry.Key, item.val);
					}
					if (item.name == "key")
					{
						pg_.Add("key", item.val);
					}
					if (item.name == "Config Status")
					{
						pg_.Add("Config Status", item.val);
					}
					if (item.name == "Overall Status")
					{
						pg_.Add("Overall Status", item.val);
					}
					if (item.name == "config")
					{
						// These four headers are added once, at the first entry that has a config
						// item.
						if (!networks_pg_headers.Contains("Num Ports"))
						{
							networks_pg_headers.Add("Num Ports");
							networks_pg_headers.Add("Switch name");
							networks_pg_headers.Add("Description");
							networks_pg_headers.Add("Type");
						}
						pg_.Add("Num Ports", item.val.numPorts);
						pg_.Add("Switch name", item.val.distributedVirtualSwitch.Value);
						pg_.Add("Description", item.val.description);
						pg_.Add("Type", item.val.type);
						if (item.val.policy != null)
						{
							// Each public property of the policy object becomes its own column,
							// named after the property.
							foreach (dynamic p in item.val.policy.GetType().GetProperties())
							{
								if (!networks_pg_headers.Contains(p.Name))
								{
									networks_pg_headers.Add(p.Name);
								}
								pg_.Add(p.Name, p.GetValue(item.val.policy, null));
							}
						}
						if (item.val.defaultPortConfig != null)
						{
							foreach (dynamic p in item.val.defaultPortConfig.GetType().GetProperties())
							{
								// The "Port config (...)" prefix keeps these columns apart from
								// policy properties with the same name.
								if (!networks_pg_headers.Contains("Port config (" + p.Name + ")"))
								{
									networks_pg_headers.Add("Port config (" + p.Name + ")");
								}
								pg_.Add("Port config (" + p.Name + ")", p.GetValue(item.val.defaultPortConfig, null));
							}
						}
					}
				}
				// Row keys run 0, 1, 2 and so on, in the order DVS_PG_List is enumerated.
				networks_pg_data.Add(index_row, pg_);
				index_row++;
			}
		}
	}
}
