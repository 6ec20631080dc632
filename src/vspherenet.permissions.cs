/*
 * Flattens each entry of vslib.Roles_Permissions into a row dictionary stored under a running
 * index, gathering column headers from the public properties of each permission object by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SDDCHub
	{
		public partial class vspherenet
		{
			public void prepare_permissions()
			{				

				// Fresh collections on each call, so rows and headers are rebuilt rather than
				// appended.
				permissions_data = new Dictionary<object, object>();
				permissions_headers = new List<string>();

				permissions_headers.Add("principal");
				permissions_headers.Add("Entity");

				int permission_count = 0;
				
				foreach (KeyValuePair<object, dynamic> r in vslib.Roles_Permissions)
				{
					Dictionary<object, object> permission = new Dictionary<object, object>();
					permission.Add("Entity", r.Value[0]);
					// A null permission object leaves a row holding only Entity.
					if (r.Value[1] != null)
					{
						foreach (var entry in r.Value[1].GetType().GetProperties())
						{
							// Headers keep first-seen order across rows.
							if (!permissions_headers.Contains(entry.Name))
							{
								permissions_headers.Add(entry.Name);
							}
							permission.Add(entry.Name, entry.GetValue(r.Value[1], null));
						}
					}
					permissions_data.Add(permission_count, permission);
					permission_count++;
				}
			}
		}
	}
