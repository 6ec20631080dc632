/*
 * Flattens each role in vslib.Roles_RolesList into a row dictionary by reading its public
 * properties through reflection. Rows go into roles_data under consecutive integer keys, and the
 * column names go into roles_headers. The nested info object supplies the label and summary
 * columns, and the privilege list becomes one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SDDCHub
{
    public partial class vspherenet
    {
        public void prepare_roles()
        {
            // Both collections are recreated, so each call discards earlier results.
            roles_data = new Dictionary<object, object>();
            roles_headers = new List<string>();
            // These seeded headers come first; other properties are appended in first-seen order,
            // and the Contains check keeps "name" from being added twice.
            roles_headers.Add("name");
            roles_headers.Add("label");
            roles_headers.Add("summary");
            // Only non-null roles advance the counter, so row keys run contiguously from 0.
            Int32 i = 0;
            foreach (KeyValuePair<object, dynamic> item in vslib.Roles_RolesList)
            {
                if (item.Value != null)
                {
                    Dictionary<object, object> datarow = new Dictionary<object, object>();
                    foreach (dynamic attrProperties in item.Value.GetType().GetProperties())
                    {
                        if (attrProperties.Name == "info")
                        {
                            dynamic info_prop = attrProperties.GetValue(item.Value, null);
                            // When info is null, the row has no label or summary keys.
                            if (info_prop != null)
                            {
                                datarow.Add("label", info_prop.label);
                                datarow.Add("summary", info_prop.summary);
                            }
                        }
                        else
                        {
                            if (!roles_headers.Contains(attrProperties.Name))
                            {
                                roles_headers.Add(attrProperties.Name);
                            }
                            if(attrProperties.Name == "privilege")
                            {
                                // A null privilege value is left out of the row; otherwise entries
                                // A and B become "A, B".
                                if (attrProperties.GetValue(item.Value, null) != null)
                                {
                                    datarow.Add(attrProperties.Name, System.String.Join(", ", attrProperties.GetValue(item.Value, null)));
                                }
                            }
                            else
                            {
                                datarow.Add(attrProperties.Name, attrProperties.GetValue(item.Value, null));
                            }
                        }
                    }
                    roles_data.Add(i, datarow);
                    i++;
                }
            }
        }
    }
}
