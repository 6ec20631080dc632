/*
 * Builds a table of vSphere resource pools from SDDCHub.vslib.ResourcePools_List into
 * resourcepools_headers (column names) and resourcepools_data (row number to row dictionary). Each
 * pool's value is walked dynamically as name/val property pairs, and known properties are copied
 * into the row. Columns for allocation, runtime and quick stats are added only once some pool has
 * a "summary" property, so the header list grows while rows are built. A row can lack keys that
 * appear in the headers when the matching config or runtime object is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;

namespace SDDCHub
{
    public partial class vspherenet
    {
        public void prepare_resource_pools()
        {
            // Both collections are replaced on every call, so earlier results are discarded rather
            // than merged.
            resourcepools_data = new Dictionary<object, object>(); resourcepools_headers = new List<string>(); 
            // e numbers rows 0, 1, 2… in the order ResourcePools_List enumerates pools.
            resourcepools_headers.Add("name"); resourcepools_headers.Add("id"); resourcepools_headers.Add("parent"); resourcepools_headers.Add("# of VMs"); int e = 0;
            foreach (var pool in SDDCHub.vslib.ResourcePools_List) 
            {
                var element = new Dictionary<object, object>();
                element.Add("id", pool.Key);
                // Dictionary.Add throws on a duplicate key, so each property name may appear at
                // most once per pool.
                foreach (var val in (dynamic)pool.Value) 
                {
                    if (val.name == "name") element.Add("name", val.val);
                    if (val.name == "owner") element.Add("owner", val.val);
                    if (val.name == "summary") 
                    {
                        // The Contains check adds these fourteen columns only for the first pool
                        // that has a summary.
                        if (resourcepools_headers.Contains("CPU Reservation") == false) 
                        {
                            resourcepools_headers.Add("CPU Reservation"); resourcepools_headers.Add("CPU Expandable Reservation"); resourcepools_headers.Add("CPU limit"); resourcepools_headers.Add("CPU shares"); resourcepools_headers.Add("CPU overhead specified"); resourcepools_headers.Add("CPU runtime max usage"); resourcepools_headers.Add("CPU runtime overall usage");
                            resourcepools_headers.Add("Memory Reservation"); resourcepools_headers.Add("Memory Expandable Reservation"); resourcepools_headers.Add("Memory limit"); resourcepools_headers.Add("Memory shares"); resourcepools_headers.Add("Memory overhead specified"); resourcepools_headers.Add("Memory runtime max usage"); resourcepools_headers.Add("Memory runtime overall usage");
                        }
                        if (val.val.config != null && val.val.config.cpuAllocation != null) { element.Add("CPU Reservation", val.val.config.cpuAllocation.reservation); element.Add("CPU Expandable Reservation", val.val.config.cpuAllocation.expandableReservationSpecified); element.Add("CPU limit", val.val.config.cpuAllocation.limit); element.Add("CPU shares", val.val.config.cpuAllocation.shares.shares); element.Add("CPU overhead specified", val.val.config.cpuAllocation.overheadLimitSpecified); }
                        if (val.val.runtime != null && val.val.runtime.cpu != null) { element.Add("CPU runtime max usage", val.val.runtime.cpu.maxUsage); element.Add("CPU runtime overall usage", val.val.runtime.cpu.overallUsage); element.Add("Memory runtime max usage", val.val.runtime.memory.maxUsage); element.Add("Memory runtime overall usage", val.val.runtime.memory.overallUsage); }
                        if (val.val.config != null && val.val.config.memoryAllocation != null) { element.Add("Memory Reservation", val.val.config.memoryAllocation.reservation); element.Add("Memory Expandable Reservation", val.val.config.memoryAllocation.expandableReservationSpecified); element.Add("Memory limit", val.val.config.memoryAllocation.limit); element.Add("Memory shares", val.val.config.memoryAllocation.shares.shares); element.Add("Memory overhead specified", val.val.config.memoryAllocation.overheadLimitSpecified); }
                        if (val.val.quickStats != null)
                        {
                            // Quick stats columns come from reflection over the object's
                            // properties, so their names and count follow its type; headers are
                            // deduplicated across pools.
                            foreach (var prop in val.val.quickStats.GetType().GetProperties()) { if (!resourcepools_headers.Contains("Quickstats " + prop.Name)) resourcepools_headers.Add("Quickstats " + prop.Name); element.Add("Quickstats " + prop.Name, prop.GetValue(val.val.quickStats, null)); }
                        }
                    }
                    // The VM count is the length of the "vm" property's array.
                    if (val.name == "vm") element.Add("# of VMs", val.val.Length);
                }
                resourcepools_data.Add(e, element); e += 1;
            }
        }
    }
}
