/*
 * Collects the distinct keys of all nested collections stored as the input's values, in first-seen
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace SDDCHub
{
    public partial class vspherenet
    {
        public List<string> process_headers(Dictionary<object, object> input)
        {
            List<string> result = new List<string>();
            foreach (var item in input)
            {
                // Dynamic binding: each value must enumerate items with a Key, or this fails at
                // runtime.
                foreach (var item1 in (dynamic)item.Value)
                {
                    if (!result.Contains(item1.Key))
                    {
                        result.Add(item1.Key);
                    }
                }
            }
            return result;
        }
    }
}
