/*
 * Flattens vslib's user sessions into a table: each session object's public properties are read by
 * reflection into one row, and their names are gathered as column headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Policy;
using System.Web.UI.WebControls;

namespace SDDCHub
{
    public partial class vspherenet
    {
        vslib vslib;


        public void prepare_sessions()
        {
            // Both collections are replaced on every call, so results from an earlier call are
            // dropped rather than merged.
            sessions_data = new Dictionary<object, object>();
            sessions_headers = new List<string>();

            // Only sessions with a value advance this counter, so row keys stay gapless; with a
            // null second of three sessions, rows are 0 and 1.
            int no = 0;
            foreach (var session in vslib.UserSessions_List)
            {
                var row = new Dictionary<object, object>();

                if (session.Value != null)
                {
                    foreach (var col in session.Value.GetType().GetProperties())
                    {
                        // Headers are the union of every row's property names, kept in first-seen
                        // order.
                        if (!sessions_headers.Contains(col.Name))
                        {
                            sessions_headers.Add(col.Name);
                        }

                        row.Add(col.Name, col.GetValue(session.Value, null));
                    }
                    sessions_data.Add(no, row);
                    no++;
                }
            }
        }
    }
}
