/*
 * Flattens the datastore inventory in SDDCHub.vslib.DataStore_List into two tables of rows, which
 * are dictionaries keyed by column header. One table has a row per datastore; the other has a row
 * per datastore-and-host mount. A first pass maps each datastore key to its name, because the
 * mount rows need that name while the second pass walks the property entries in whatever order
 * they come. Column headers are appended the first time a property group is seen, so header order
 * follows the order of first appearance. Rows only hold the columns whose data was present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SDDCHub
{
    public partial class vspherenet
    {

        /// <summary>
        /// Rebuilds datastore_data, datastore_hosts_data and their header lists from scratch. Each
        /// datastore value is walked as a sequence of entries exposing name and val, and each entry
        /// name picks the block that fills its columns.
        /// </summary>
        public void prepare_datastore()
        {
            // Fresh collections mean a repeated call does not append to or collide with rows from
            // an earlier run, since rows are added under counters that restart at zero.
            datastore_data = new Dictionary<object, object>();
            datastore_hosts_data = new Dictionary<object, object>();
            datastore_headers = new List<String>();
            datastore_hosts_headers = new List<String>();
            // Name and Id are the only datastore columns present regardless of data. The other
            // columns appear only once some datastore carries the matching property.
            datastore_headers.Add("Name");
            datastore_headers.Add("Id");
            datastore_hosts_headers.Add("Datastore");
            datastore_hosts_headers.Add("Datastore ID");
            datastore_hosts_headers.Add("Host Name");
            datastore_hosts_headers.Add("Host ID");
            datastore_hosts_headers.Add("Mount path");
            datastore_hosts_headers.Add("Mount access mode");
            datastore_hosts_headers.Add("Mounted");
            datastore_hosts_headers.Add("Accessible");
            // Lookup from datastore key to name, filled before the main pass so host rows can show
            // the datastore name even if "host" precedes "name" in a datastore's entries.
            Dictionary<object, object> datastore_names = new Dictionary<object, object>();
            foreach (KeyValuePair<object, dynamic> entry_b in SDDCHub.vslib.DataStore_List)
            {
                foreach(var t1 in entry_b.Value)
                {
                    if(t1.name == "name")
                    {
                        // Dictionary.Add throws ArgumentException if one datastore yields two
                        // "name" entries. A datastore with no "name" entry is simply absent here.
                        datastore_names.Add(entry_b.Key, t1.val);
                    }
                }
            }
            // dst numbers datastore rows and bst numbers mount rows. Both run across the whole
            // list, so the row keys are 0..n-1 in iteration order.
            int dst = 0;
            int bst = 0;
            foreach (KeyValuePair<object, dynamic> entry_b in SDDCHub.vslib.DataStore_List)
            {
                Dictionary<object, object> add = new Dictionary<object, object>();
                // Id is set from the collection key rather than from a property, so every row has
                // it.
                add.Add("Id", entry_b.Key);
                foreach(var temp in entry_b.Value)
                {
                    if(temp.name == "name")
                    {
                        add.Add("Name", temp.val);
                    }
                    if(temp.name == "info")
                    {
                        // The URL header stands for the whole info group. Checking it once keeps
                        // the headers from being appended again for each later datastore that also
                        // has info.
                        if(datastore_headers.Contains("URL")==false)
                        {
                            datastore_headers.Add("URL");
                            datastore_headers.Add("Free Space");
                            datastore_headers.Add("Max File Size");
                            datastore_headers.Add("Max Virtual Disk Capacity");
                            datastore_headers.Add("Max Memory File Size");
                            datastore_headers.Add("Container Id");
                            datastore_headers.Add("VMFS version");
                            datastore_headers.Add("VMFS uuid");
                            datastore_headers.Add("VMFS max physical RDM file size");
                            datastore_headers.Add("VMFS max virtual RDM file size");
                            datastore_headers.Add("VMFS Block size (MB)");
                            datastore_headers.Add("VMFS max blocks");
                            datastore_headers.Add("VMFS unmap granularity");
                            datastore_headers.Add("VMFS unmap priority");
                            datastore_headers.Add("VMFS extent diskname");
                            datastore_headers.Add("VMFS upgradable");
                            datastore_headers.Add("VMFS SSD");
                            datastore_headers.Add("VMFS Local");
                            datastore_headers.Add("VMFS capacity");
                        }
                        // A later second "info" entry for the same datastore would throw on these
                        // Adds, since each row key can be added once.
                        add.Add("URL", temp.val.url);
                        add.Add("Free Space", temp.val.freeSpace);
                        add.Add("Max File Size", temp.val.maxFileSize);
                        add.Add("Max Virtual Disk Capacity", temp.val.maxVirtualDiskCapacity);
                        add.Add("Max Memory File Size", temp.val.maxMemoryFileSize);
                        add.Add("Container Id", temp.val.containerId);
                    
                        // Runtime type test on the dynamic value. Only VMFS-backed info gets the
                        // VMFS columns, and other datastore kinds leave those cells absent from
                        // the row.
                        if(temp.val is vmware.vim25.VmfsDatastoreInfo )
                        {
                            // With a null vmfs block, only the two RDM size columns below are
                            // filled for a VMFS datastore.
                            if(temp.val.vmfs != null)
                            {
                                
                                add.Add("VMFS version", temp.val.vmfs.version);
                                add.Add("VMFS uuid", temp.val.vmfs.uuid);
                                add.Add("VMFS Block size (MB)", temp.val.vmfs.blockSizeMb);
                                add.Add("VMFS max blocks", temp.val.vmfs.maxBlocks);
                                add.Add("VMFS unmap granularity", temp.val.vmfs.unmapGranularity);
                                add.Add("VMFS unmap priority", temp.val.vmfs.unmapPriority);
                                add.Add("VMFS upgradable", temp.val.vmfs.vmfsUpgradable);
                                add.Add("VMFS SSD", temp.val.vmfs.ssd);
                                add.Add("VMFS Local", temp.val.vmfs.local);
                                add.Add("VMFS capacity", temp.val.vmfs.capacity);
                            }
                            add.Add("VMFS max physical RDM file size", temp.val.maxPhysicalRDMFileSize);
                            add.Add("VMFS max virtual RDM file size", temp.val.maxVirtualRDMFileSize);
                        }
                    }


                    if(temp.name == "summary")
                    {
                        // summary

                        if(datastore_headers.Contains("Accessible")==false)
                        {
                            // Headers for the summary group, guarded by "Accessible" as the marker
                            // that the group was already registered.
                            datastore_headers.Add("Uncommitted");
                            datastore_headers.Add("Accessible");
                            datastore_headers.Add("Multiple Host Access");
                            datastore_headers.Add("Type");
                            datastore_headers.Add("Maintenance Mode");   
                        }
                        add.Add("Uncommitted", temp.val.uncommitted);
                        add.Add("Accessible", temp.val.accessible);
                        add.Add("Multiple Host Access", temp.val.multipleHostAccess);
                        add.Add("Type", temp.val.type);   
                        add.Add("Maintenance Mode", temp.val.maintenanceMode);
                    }
                    if(temp.name == "iormConfiguration")
                    {
                        // iormConfiguration

                        if(datastore_headers.Contains("Irom enabled")==false)
                        {
                            // "Irom" is the column prefix for the iormConfiguration group, and
                            // these names must match the Add keys below exactly.
                            datastore_headers.Add("Irom enabled");
                            datastore_headers.Add("Irom congestion threshold mode");
                            datastore_headers.Add("Irom congestion threshold");
                            datastore_headers.Add("Irom percent of peak throughput");
                            datastore_headers.Add("Irom stats collection enabled");
                            datastore_headers.Add("Irom reservation enabled");
                            datastore_headers.Add("Irom stats aggregation disabled");
                        }
                        add.Add("Irom enabled", temp.val.enabled);
                        add.Add("Irom congestion threshold mode", temp.val.congestionThresholdMode);
                        add.Add("Irom congestion threshold", temp.val.congestionThreshold);
                        add.Add("Irom percent of peak throughput", temp.val.percentOfPeakThroughput);   
                        add.Add("Irom stats collection enabled", temp.val.statsCollectionEnabled);
                        add.Add("Irom reservation enabled", temp.val.reservationEnabled);
                        add.Add("Irom stats aggregation disabled", temp.val.statsAggregationDisabled);   
                    }
                    if(temp.name == "vm")
                    {
                        // vm
                        if(datastore_headers.Contains("# of VMs")==false)
                        {
                            datastore_headers.Add("# of VMs");
                        }
                        // Stores the count of VM references (the array Length), not the references
                        // themselves. An empty array gives 0.
                        add.Add("# of VMs", temp.val.Length);
                    }
                    if(temp.name == "capability")
                    {
                        // capability
                        if(datastore_headers.Contains("Capability")==false)
                        {
                            datastore_headers.Add("Capability");
                        }
                        List<string> cp = new List<string>();
                        if(temp.val != null)
                        {
                            // Reflection over the capability object's public properties builds
                            // "Name: value" pairs. For example, properties A=true and B=false
                            // produce "A: True, B: False".
                            foreach(var t in temp.val.GetType().GetProperties())
                            {
                                cp.Add(t.Name +": "+t.GetValue(temp.val, null));
                            }
                        }
                        // A null capability still yields a cell, holding an empty string, so the
                        // column exists for that row.
                        add.Add("Capability", string.Join(", ",cp));
                    }
                    if(temp.name == "host")
                    {
                        foreach(var entry_c in temp.val)
                        {
                            Dictionary<object, object> new_entry = new Dictionary<object, object>();
                            // The indexer throws KeyNotFoundException if this datastore had no
                            // "name" entry in the first pass.
                            new_entry.Add("Datastore", datastore_names[entry_b.Key]);
                            new_entry.Add("Datastore ID", entry_b.Key);
                            // Both host columns take entry_c.key.Value.
                            new_entry.Add("Host Name", entry_c.key.Value);
                            new_entry.Add("Host ID", entry_c.key.Value);
                            // Without mountInfo, the mount row carries only the four identity
                            // columns, and the mount and access cells are missing.
                            if(entry_c.mountInfo != null)
                            {
                                new_entry.Add("Mount path", entry_c.mountInfo.path);
                                new_entry.Add("Mount access mode", entry_c.mountInfo.accessMode);
                                new_entry.Add("Mounted", entry_c.mountInfo.mounted);
                                new_entry.Add("Accessible", entry_c.mountInfo.accessible);
                            }
                            // Example: a datastore mounted on 2 hosts followed by one on 3
                            // produces mount rows keyed 0, 1, then 2, 3, 4.
                            datastore_hosts_data.Add(bst, new_entry);
                            bst++;
                        } 
                    }
                }
                // The datastore row is stored only after all its entries are processed, under the
                // next sequential key.
                datastore_data.Add(dst, add);
                dst++;
            }
            // capability to be moved to last
            datastore_headers.Remove("Capability");
            // Remove returns false when the header is absent, and Add then still appends it.
            // Either way "Capability" ends up as the last header, even if no datastore had a
            // capability entry.
            datastore_headers.Add("Capability");
        }

    }
}
