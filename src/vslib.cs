/*
 * Connects to a vim25 SOAP endpoint at the /sdk path of app_data.hostname, logs in with the
 * app_data credentials, and copies inventory and configuration from the server into public static
 * dictionaries for other code to read. The call order matters. validate_platform creates the
 * channel and fetches ServiceContent, and validate_login opens the session and parses the API
 * version. The Export methods only work after that, because every one of them reads the static
 * VimPortType and ServiceContent. Most Export methods build a PropertyFilterSpec and pass it to
 * ExportProperties, which pages through RetrievePropertiesEx results; each method then files the
 * returned objects into its own dictionary. Export failures are printed to the console and
 * swallowed, so a dictionary can be left partly filled.
 */
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Text.RegularExpressions;
using vmware.vim25;
using System.Net;
using System.Linq;

namespace SDDCHub  {
    /// <summary>
    /// All connection state lives in static fields, so there is one server connection per process.
    /// A second validate_platform call replaces the channel and the ServiceContent that every later
    /// call uses.
    /// </summary>
    class vslib {
        /// <summary>
        /// Reference whose type and value are both "ServiceInstance", the fixed root object that
        /// the server answers with its ServiceContent. ExportProperties builds its own copy instead
        /// of reading this field.
        /// </summary>
        private static ManagedObjectReference SVC_INST_REF;
        /// <summary>
        /// Set by validate_platform. Every Export method reads manager references from it
        /// (rootFolder, sessionManager, licenseManager and others), so it must be set first or
        /// those methods throw NullReferenceException.
        /// </summary>
        private static ServiceContent ServiceContent;
        /// <summary>
        /// The SOAP channel created by LoginToPlatform; every server call in this class goes
        /// through it.
        /// </summary>
        private static VimPortType VimPortType;
        private static UserSession VimSession;
        /// <summary>
        /// Raw version string from the server's about info, set by GetApiVersion.
        /// </summary>
        public static string ApiVersion;
        /// <summary>
        /// The digits of ApiVersion, scaled once toward three digits by GetApiVersion; for example
        /// 6.7.3 gives 673.
        /// </summary>
        public static int ApiVersionInt;
        private static ManagedObjectReference managedObjectReference;

        /// <summary>
        /// Builds the endpoint URL, creates the channel and makes the first real network call,
        /// RetrieveServiceContent. An unreachable host, a TLS failure or a bad URL therefore
        /// surfaces here. Any exception message is handed to app_data.save_debug and the method
        /// returns false. No login has happened yet, so ServiceContent is read without a session.
        /// </summary>
        public static bool validate_platform() {
            try {
                // Creating the channel does not contact the server. The credentials set in
                // LoginToPlatform travel in the security header of each request.
                VimPortType = LoginToPlatform("https://" + app_data.hostname + "/sdk", app_data.username, app_data.password);
                SVC_INST_REF = new ManagedObjectReference();
                SVC_INST_REF.type = "ServiceInstance";
                SVC_INST_REF.Value = "ServiceInstance";
                // ServiceContent holds the references to the root folder and to every manager
                // object that the Export methods query.
                ServiceContent = VimPortType.RetrieveServiceContent(SVC_INST_REF);
            } catch (Exception e) {
                app_data.save_debug("eded", e.Message);
                return false;
            };
            return true;
        }
        /// <summary>
        /// Has the RemoteCertificateValidationCallback signature and accepts a certificate only
        /// when no SslPolicyErrors were reported.
        /// </summary>
        private static bool CertificateValidation(object sender, X509Certificate cert , X509Chain chain, SslPolicyErrors errors) {
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Opens a session through the SessionManager in ServiceContent using the same credentials,
        /// then parses the API version. Neither call is inside the try block. A rejected password,
        /// a ServiceContent left unset because validate_platform was not run or failed, or an
        /// unparsable version string therefore throws to the caller instead of returning false.
        /// </summary>
        public static bool validate_login() {
            // The null locale argument leaves the locale to the server's default.
            VimSession = VimPortType.Login(ServiceContent.sessionManager, app_data.username, app_data.password, null);

            // GetApiVersion needs only ServiceContent.about, which validate_platform already
            // fetched.
            GetApiVersion();
            managedObjectReference = new ManagedObjectReference
            {
                type = "ServiceInstance",
                Value = "ServiceInstance"
            };

            try {

            } catch (Exception) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Configures a ChannelFactory over the custom binding and returns a proxy. The binding
        /// uses username-over-transport security, so the username and password ride in every
        /// request's security header. Nothing is sent until the first call on the returned channel.
        /// </summary>
        private static VimPortType LoginToPlatform(string url, string username = null, string password = null) {
            var myBinding = GetCustomBinding();
            var myEndpoint = new EndpointAddress(url);
            var myChannelFactory = new ChannelFactory<VimPortType>(myBinding, myEndpoint);
            myChannelFactory.Credentials.UserName.UserName = username;
            myChannelFactory.Credentials.UserName.Password = password;
            myChannelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;
            return myChannelFactory.CreateChannel();
        }

        /// <summary>
        /// Stacks three elements in the order WCF requires: security first, then message encoding,
        /// then the HTTPS transport last. Reordering them makes the binding invalid when the
        /// channel is built.
        /// </summary>
        public static Binding GetCustomBinding() {
            CustomBinding binding = new CustomBinding();
            TransportSecurityBindingElement transportElement = SecurityBindingElement.CreateUserNameOverTransportBindingElement();
            // Accepts responses that carry no security header; only the requests carry the
            // username token.
            transportElement.EnableUnsecuredResponse = true;
            // Adds a timestamp to the security header of each request.
            transportElement.IncludeTimestamp = true;
            TextMessageEncodingBindingElement encodingElement = new TextMessageEncodingBindingElement();
            // The endpoint speaks SOAP 1.1, while WCF's default text encoding would use SOAP 1.2
            // with WS-Addressing.
            encodingElement.MessageVersion = MessageVersion.Soap11;
            // Keeps cookies the server sets so they are sent on later calls. Raises the maximum
            // message size to int.MaxValue so large property dumps are not rejected under WCF's
            // 65536-byte default.
            HttpsTransportBindingElement httpsElement = new HttpsTransportBindingElement
            {
                RequireClientCertificate = false,
                AllowCookies = true,
                MaxReceivedMessageSize = int.MaxValue
            };
            binding.Elements.Add(transportElement);
            binding.Elements.Add(encodingElement);
            binding.Elements.Add(httpsElement);
            return binding;
        }
        /// <summary>
        /// Filled by ExportInfo: maps each AboutInfo property name to its value, with "N/A" for
        /// null values.
        /// </summary>
        public static Dictionary<object, object> About_List = new Dictionary<object, object>();
        /// <summary>
        /// Reads the about block already held in ServiceContent, so no server call is made, and
        /// uses reflection to copy every public property. Keys are property names, so a second call
        /// throws ArgumentException on the first repeated name. There is no catch here, so that
        /// exception reaches the caller.
        /// </summary>
        public static void ExportInfo() {
            AboutInfo info = ServiceContent.about;
            var properties = info.GetType().GetProperties();
            foreach (PropertyInfo property in properties) {
                // Null values become the string "N/A" so readers never find null entries.
                var value = property.GetValue(info) ?? "N/A";
                About_List.Add(property.Name, value);
            }
        }
        /// <summary>
        /// Filled by ExportDatastore, although declared above ExportCluster: maps each datastore
        /// reference value to that datastore's DynamicProperty array.
        /// </summary>
        public static Dictionary<object, object> DataStore_List = new Dictionary<object, object>();
        /// <summary>
        /// Walks from the root folder through nested folders, each datacenter's host folder and the
        /// compute resources, and collects five properties of each ClusterComputeResource. Hosts
        /// are reached through the host traversals but match no PropertySpec, so they are not
        /// returned. Results go to ClusterInventory_List keyed by reference value. A repeat call
        /// throws on the first duplicate key; the catch prints it, and the entries already stored
        /// remain.
        /// </summary>
        public static void ExportCluster() {
            try {

                #region View Spec Initiator
                // skip = true keeps the root folder itself out of the results; only objects
                // reached by traversal are checked against the PropertySpec.
                var objSpec = new ObjectSpec {
                    obj = ServiceContent.rootFolder,
                    skip = true,
                    selectSet = new SelectionSpec[]
                    {new TraversalSpec
                        {
                            // The name makes this spec recursive. Each SelectionSpec naming
                            // traverseSpec applies it again to folders found further down,
                            // including a datacenter's host folder, so folders at any depth are
                            // walked.
                            name = "traverseSpec",
                            type = "Folder",
                            path = "childEntity",
                            skip = false,
                            selectSet = new SelectionSpec[]
                            { new SelectionSpec {name = "traverseSpec"},
                                new TraversalSpec
                                {
                                    type = "ComputeResource",
                                    path = "host",
                                    skip = true,
                                    selectSet = new SelectionSpec[]
                                    {
                                        new SelectionSpec {name = "traverseSpec"}
                                    }
                                },
                                new TraversalSpec
                                {
                                    type = "ClusterComputeResource",
                                    path = "host",
                                    skip = true,
                                    selectSet = new SelectionSpec[]
                                    {
                                        new SelectionSpec {
                                            name = "traverseSpec"
                                        }
                                    }
                                },
                                new TraversalSpec
                                {
                                    type = "Datacenter",
                                    path = "hostFolder",
                                    skip = true,
                                    selectSet = new SelectionSpec[]
                                    {
                                        new SelectionSpec {
                                            name = "traverseSpec"
                                        }
                                    }
                                }
                            }
                        }
                    }
                };
                // all = false with a pathSet limits the result to the listed properties.
                // allSpecified = false stops the all flag from being serialized, so pathSet alone
                // decides what is returned.
                var propSpec = new PropertySpec {
                    type = "ClusterComputeResource",
                    all = false,
                    allSpecified = false,
                    pathSet = new string[] {
                       "name" , "summary" , "configStatus" , "configIssue" ,
                        "configurationEx"
                    }
                };
                var filtSpec = new PropertyFilterSpec {
                    objectSet = new ObjectSpec[] { objSpec },
                    propSet = new PropertySpec[] { propSpec }
                };
                // ExportProperties returns an empty array on failure, in which case the loop adds
                // nothing.
                var raw_clusters_data = ExportProperties(new[] { filtSpec });
                foreach (ObjectContent Cluster in raw_clusters_data) {
                    // The stored value is the raw DynamicProperty array, so readers must search it
                    // by property name.
                    ClusterInventory_List.Add(Cluster.obj.Value, Cluster.propSet);
                }


                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Filled by ExportCluster: maps each cluster reference value to its DynamicProperty array.
        /// </summary>
        public static Dictionary<object, object> ClusterInventory_List = new Dictionary<object, object>();
        /// <summary>
        /// Follows folders recursively and each datacenter's datastore list, then collects thirteen
        /// properties of every Datastore reached. Results are stored in DataStore_List, declared
        /// above ExportCluster, keyed by reference value.
        /// </summary>
        public static void ExportDatastore() {
            try {

                #region View Spec Initiator
                var objSpec = new ObjectSpec {
                    obj = ServiceContent.rootFolder,
                    skip = true,
                    selectSet = new SelectionSpec[]
                    {new TraversalSpec
                        {
                            // Recursion point: folders nested in folders are re-entered through
                            // this name, so datacenters at any folder depth are found.
                            name = "traverseSpec",
                            type = "Folder",
                            path = "childEntity",
                            skip = false,
                            selectSet = new SelectionSpec[]
                            {
                                new SelectionSpec {name = "traverseSpec"},
                                new TraversalSpec
                                {
                                    type = "Datacenter",
                                    path = "datastore",
                                    skip = true,
                                    selectSet = new SelectionSpec[]
                                    {
                                         new SelectionSpec {name = "traverseSpec"}
                                    }
                                }
                            }
                        }
                    }
                };
                // Only Datastore objects match this spec, so the folders and datacenters crossed
                // on the way are not returned.
                var propSpec = new PropertySpec {
                    type = "Datastore",
                    all = false,
                    allSpecified = false,
                    pathSet = new string[] {
                        "name" , "summary" , "info" , "capability" , "parent" ,
                        "iormConfiguration" , "overallStatus" , "configStatus" , "configIssue" ,
                        "customValue" , "host" , "vm" , "declaredAlarmState"
                        }
                };
                var filtSpec = new PropertyFilterSpec {
                    objectSet = new ObjectSpec[] { objSpec },
                    propSet = new PropertySpec[] { propSpec }
                };
                var raw_datastores_data = ExportProperties(new[] { filtSpec });
                foreach (ObjectContent Datastore in raw_datastores_data) {
                    // Keyed by reference value, so a second call throws on the first duplicate and
                    // the catch prints the message.
                    DataStore_List.Add(Datastore.obj.Value, Datastore.propSet);
                }



                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Filled by ExportHosts: maps each host reference value to its DynamicProperty array.
        /// </summary>
        public static Dictionary<object, object> HostInventory_List = new Dictionary<object, object>();
        /// <summary>
        /// Uses the same folder, datacenter and compute-resource walk as ExportCluster, but the
        /// PropertySpec matches HostSystem. Here the objects reached through each compute
        /// resource's and cluster's host list are the ones returned.
        /// </summary>
        public static void ExportHosts() {
            try {

                #region View Spec Initiator
                var objSpec = new ObjectSpec {
                    obj = ServiceContent.rootFolder,
                    skip = true,
                    selectSet = new SelectionSpec[]
                    {new TraversalSpec
                        {
                            // Same recursive folder traversal as ExportCluster. The three typed
                            // specs below apply wherever a ComputeResource, a
                            // ClusterComputeResource or a Datacenter is met.
                            name = "traverseSpec",
                            type = "Folder",
                            path = "childEntity",
                            skip = false,
                            selectSet = new SelectionSpec[]
                            { new SelectionSpec {name = "traverseSpec"},
                                new TraversalSpec
                                {
                                    type = "ComputeResource",
                                    path = "host",
                                    skip = true,
                                    selectSet = new SelectionSpec[]
                                    {
                                        new SelectionSpec {
                                            name = "traverseSpec"
                                        }
                                    }
                                },
                                new TraversalSpec
                                {
                                    type = "ClusterComputeResource",
                                    path = "host",
                                    skip = true,
                                    selectSet = new SelectionSpec[]
                                    {
                                        new SelectionSpec {
                                            name = "traverseSpec"
                                        }
                                    }
                                },
                                new TraversalSpec
                                {
                                    type = "Datacenter",
                                    path = "hostFolder",
                                    skip = true,
                                    selectSet = new SelectionSpec[]
                                    {
                                        new SelectionSpec {
                                            name = "traverseSpec"
                                        }
                                    }
                                }
                            }
                        }
                    }
                };
                // Every listed path, including dotted ones such as "config.firewall", arrives as
                // its own DynamicProperty named by that exact string. Readers of
                // HostInventory_List must look each one up by the full path.
                var propSpec = new PropertySpec {
                    type = "HostSystem",
                    all = false,
                    allSpecified = false,
                    pathSet = new string[] {
                        "name" , "vm" , "parent" , "capability" , "runtime" , "overallStatus" ,
                        "configStatus" , "configIssue" , "configManager" , "datastore" , "hardware" , "licensableResource" ,
                        "network",
                        "summary.config","summary.hardware" , "summary.quickStats" , "summary.runtime",

                        "config.capabilities", "config.consoleReservation" , "config.datastoreCapabilities" , "config.dateTimeInfo",
                        "config.deploymentInfo" , "config.featureCapability" , "config.firewall", "config.flags",
                        "config.graphicsConfig" , "config.hyperThread" , "config.ioFilterInfo" , "config.lockdownMode",
                        "config.network" , "config.option" , "config.pciPassthruInfo" , "config.product",
                        "config.service", "config.storageDevice"
                        }
                };
                // Only the listed sub-paths of summary and config are fetched, not those whole
                // objects.
                var filtSpec = new PropertyFilterSpec {
                    objectSet = new ObjectSpec[] { objSpec },
                    propSet = new PropertySpec[] { propSpec }
                };
                var raw_host_data = ExportProperties(new[] { filtSpec });
                foreach (ObjectContent Host in raw_host_data) {
                    // A repeat call throws on the first host already present; the catch prints the
                    // message.
                    HostInventory_List.Add(Host.obj.Value, Host.propSet);
                }



                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Filled by ExportVMs: maps each VM reference value to its DynamicProperty array.
        /// </summary>
        public static Dictionary<object, object> VmInventory_List = new Dictionary<object, object>();
        /// <summary>
        /// Walks folders recursively, enters each datacenter's VM folder, and follows vApps into
        /// their VMs and child vApps, collecting the listed VirtualMachine properties. Both
        /// "config" and several "config.*" sub-paths are requested. Parts of config therefore
        /// appear twice in each propSet, under different names.
        /// </summary>
        public static void ExportVMs() {
            try {

                #region View Spec Initiator
                var objSpec = new ObjectSpec {
                    obj = ServiceContent.rootFolder,
                    skip = true,
                    selectSet = new SelectionSpec[]
                    {new TraversalSpec
                        {
                            // Recursion target that the datacenter spec below also references, so
                            // VM folders nested at any depth are walked.
                            name = "traversalSpec",
                            type = "Folder",
                            path = "childEntity",
                            skip = false,
                            selectSet = new SelectionSpec[]
                            {
                                new SelectionSpec {name = "traversalSpec"},
                                new TraversalSpec
                                {
                                    name = "traversalSpec2",
                                    type = "Datacenter",
                                    path = "vmFolder",
                                    skip = false,
                                    selectSet = new SelectionSpec[]
                                    {
                                         new SelectionSpec {name = "traversalSpec"}
                                    }
                                },
                                new TraversalSpec
                                {
                                    name = "traversalSpec3",
                                    type = "VirtualApp",
                                    path = "vm"
                                },
                                new TraversalSpec
                                {
                                    name = "traversalSpec4",
                                    type = "VirtualApp",
                                    path = "resourcePool",
                                    selectSet = new SelectionSpec[]
                                    {
                                        new SelectionSpec
                                        {
                                            // Naming traversalSpec4 again lets child vApps of a
                                            // vApp be followed, and traversalSpec3 then collects
                                            // each one's VMs. Child pools that are not of type
                                            // VirtualApp match neither spec.
                                            name = "traversalSpec4"
                                        },
                                        new SelectionSpec
                                        {
                                            name = "traversalSpec3"
                                        }
                                    }
                                }
                            }
                        }
                    }
                };
                // Leaving allSpecified unset has the same effect as the false used elsewhere: the
                // all flag is not sent and pathSet decides the properties.
                var propSpec = new PropertySpec {
                    type = "VirtualMachine",
                    all = false,
                    pathSet = new string[] {
                        "name" , // Machine Name
                        "summary.config" ,
                        "summary.guest" ,
                        "summary.overallStatus",
                        "summary.quickStats" , // Memory Resource
                        "summary.runtime",
                        "summary.storage" , // Storage Resource
                        "summary.vm" ,
                        "capability" ,
                        "disabledMethod" ,
                        "customValue" ,
                        "parent" , // Folder
                        "resourcePool" ,
                        "config" , // Cores
                        "config.bootOptions" ,
                        "config.extraConfig" ,
                        "config.files" ,
                        "config.flags" ,
                        "config.hardware" ,
                        "config.tools" ,
                        "configIssue" ,
                        "configStatus" ,
                        "guest" ,
                        "guest.disk" ,
                        "guest.ipStack" ,
                        "guest.net" ,
                        "guest.screen" ,
                        "layoutEx" ,
                        "resourceConfig.cpuAllocation" ,
                        "resourceConfig.memoryAllocation" ,
                        "snapshot.rootSnapshotList"
                        }
                };
                var filtSpec = new PropertyFilterSpec {
                    objectSet = new ObjectSpec[] { objSpec },
                    propSet = new PropertySpec[] { propSpec }
                };
                var raw_vms_data = ExportProperties(new[] { filtSpec });
                foreach (ObjectContent vm in raw_vms_data) {
                    // Keyed by VM reference value; a repeat call throws on the first duplicate and
                    // the catch prints it.
                    VmInventory_List.Add(vm.obj.Value, vm.propSet);
                }



                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Filled by ExportResourcePools and its recursive calls: maps each pool reference value to
        /// a copy of its DynamicProperty array.
        /// </summary>
        public static Dictionary<object, object> ResourcePools_List = new Dictionary<object, object>();
        /// <summary>
        /// Without an argument it starts at the root folder and walks folders, datacenter host
        /// folders and each compute resource's root pool; with a pool reference it starts at that
        /// pool. For every pool returned, each reference in its "resourcePool" property (its child
        /// pools) is exported by a recursive call. The tree is walked depth-first, with one server
        /// round trip per child.
        /// </summary>
        public static void ExportResourcePools(  ManagedObjectReference RootObject = null) {
            try {
                if ( RootObject == null) {
                    // The default is resolved here because a static field cannot serve as an
                    // optional parameter's default value.
                    RootObject = ServiceContent.rootFolder;
                }
                #region View Spec Initiator
                var objSpec = new ObjectSpec {
                    obj = RootObject,
                    skip = RootObject == ServiceContent.rootFolder,
                    selectSet = new SelectionSpec[]
                    {new TraversalSpec
                        {
                            name = "traversalSpec",
                            type = "Folder",
                            path = "childEntity",
                            skip = false,
                            selectSet = new SelectionSpec[]
                            {
                                new SelectionSpec {name = "traversalSpec"},
                                new TraversalSpec
                                {
                                    name = "traversalSpec2",
                                    type = "Datacenter",
                                    path = "hostFolder",
                                    skip = false,
                                    selectSet = new SelectionSpec[]
                                    {
                                         new SelectionSpec {name = "traversalSpec"}
                                    }
                                },
                                new TraversalSpec
                                {
                                    name = "traversalSpec3",
                                    type = "ComputeResource",
                                    path = "resourcePool",
                                    skip = false,
                                    selectSet = new SelectionSpec[]
                                    {
                                         new SelectionSpec {name = "traversalSpec"}
                                    }
                                },
                                new TraversalSpec
                                {
                                    name = "traversalSpec4",
                                    type = "ResourcePool",
                                    path = "resourcePool",
                                    skip = false,
                                    selectSet = new SelectionSpec[]
                                    {
                                        new SelectionSpec
                                        {
                                            name = "traversalSpec"
                                        }
                                    }
                                }
                            }
                        }
                    }
                };
                var propSpec = new PropertySpec {
                    type = "ResourcePool",
                    all = false,
                    allSpecified = false,
                    pathSet = new string[] {
                        "name" ,
                        "owner" ,
                        "parent" ,
                        "runtime" ,
                        "resourcePool" ,
                        "summary" ,
                        "vm"
                        }
                };
                var filtSpec = new PropertyFilterSpec {
                    objectSet = new ObjectSpec[] { objSpec },
                    propSet = new PropertySpec[] { propSpec }
                };


                // Reused across loop iterations; it is set from each pool's child-pool array in
                // turn.
                ManagedObjectReference[] _rp = null;
                ObjectContent[] myData = ExportProperties(new[] { filtSpec });
               
                foreach (ObjectContent item_orc in myData) {
                    // ToArray stores a separate array object rather than the propSet instance
                    // itself.
                    ResourcePools_List.Add(item_orc.obj.Value, item_orc.propSet.ToArray());
                    foreach (DynamicProperty item_orc_DynamicProperty in item_orc.propSet) {
                        if ( item_orc_DynamicProperty.name == "resourcePool") {
                            // The as cast yields null when the value is not a reference array, and
                            // the null and length test then skips recursion for pools with no
                            // children.
                            _rp =  item_orc_DynamicProperty.val as ManagedObjectReference[];
                            if ( _rp != null && _rp.Length > 0) {
                                foreach (ManagedObjectReference item_MORef in _rp) {
                                    // Each recursive call has its own catch. A failure under one
                                    // child, including a duplicate key, is printed there, and this
                                    // loop carries on with the next child.
                                    ExportResourcePools( item_MORef);
                                }
                            }
                        }
                    }
                }

                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Filled by ExportExtensions: maps each extension key to its Extension object.
        /// </summary>
        public static Dictionary<object, object> Extensions_List = new Dictionary<object, object>();
        /// <summary>
        /// Reads a single property, extensionList, from the ExtensionManager referenced in
        /// ServiceContent. The ObjectSpec has no traversal, so only that object is queried and
        /// raw_values[0] is its result. An empty result makes that index throw, and the catch
        /// prints the message.
        /// </summary>
        public static void ExportExtensions() {
            try {
                #region View Spec Initiator
                var propSpec = new PropertySpec {
                    type = "ExtensionManager",
                    all = false,
                    allSpecified = false,
                    pathSet = new string[] { "extensionList" }
                };

                var objSpec = new ObjectSpec {
                    obj = ServiceContent.extensionManager
                };
                var filtSpec = new PropertyFilterSpec[] {
                    new PropertyFilterSpec
                    {
                        propSet = new PropertySpec[] {propSpec},
                        objectSet = new ObjectSpec[] {objSpec }
                    }
                };

                var raw_values = ExportProperties(filtSpec);
                foreach (DynamicProperty dynamicProperty in raw_values[0].propSet) {
                    if ( dynamicProperty.name == "extensionList") {
                        // The direct cast throws InvalidCastException if the value has another
                        // type, which ends the export through the catch.
                        Extension[] val = (Extension[])dynamicProperty.val;
                        foreach (Extension extension in val) {
                            // Keyed by extension key, so a repeat call throws on the first
                            // duplicate.
                            Extensions_List.Add(extension.key ,extension);
                        }
                    }
                }
                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Filled by ExportAuth: maps a sequential index, starting at 0, to each AuthorizationRole.
        /// </summary>
        public static Dictionary<object, object> Roles_RolesList = new Dictionary<object, object>();
        /// <summary>
        /// Filled by ExportAuth: maps a sequential index to a two-element list holding an entity
        /// name and one of its permissions.
        /// </summary>
        public static Dictionary<object, object> Roles_Permissions = new Dictionary<object, object>();
        /// <summary>
        /// Runs two queries. The first reads the role list of the AuthorizationManager. The second
        /// reads the name of every managed entity reachable from the root folder, then asks the
        /// server for each entity's permissions. Every permission found becomes its own entry in
        /// Roles_Permissions, so an entity with three permissions yields three entries carrying the
        /// same name.
        /// </summary>
        public static void ExportAuth() {
            try {
                #region View Spec Initiator
                var propSpec = new PropertySpec {
                    type = "AuthorizationManager",
                    all = false,
                    allSpecified = false,
                    pathSet = new string[] { "roleList" }
                };

                var objSpec = new ObjectSpec {
                    obj = ServiceContent.authorizationManager
                };
                var filtSpec = new PropertyFilterSpec[] {
                    new PropertyFilterSpec
                    {
                        propSet = new PropertySpec[] {propSpec},
                        objectSet = new ObjectSpec[] {objSpec }
                    }
                };

                var raw_values = ExportProperties(filtSpec);
                int count = 0;
                foreach (DynamicProperty dynamicProperty in raw_values[0].propSet) {
                    if ( dynamicProperty.name == "roleList") {
                        AuthorizationRole[] val = (AuthorizationRole[])dynamicProperty.val;
                        foreach (AuthorizationRole authorizationRole in val) {
                            // Indexes restart at 0 on each call, so a second call throws on key 0
                            // and the catch prints it.
                            Roles_RolesList.Add(count, authorizationRole);
                            count++;
                        }
                    }
                }

                // Export Permissions
                #region View Spec Initiator
                var objSpec_p = new ObjectSpec {
                    obj = ServiceContent.rootFolder,
                    skip = false,
                    selectSet = new SelectionSpec[]
                    {new TraversalSpec
                        {
                            // Unlike the other walks, the root is not skipped (skip = false
                            // above), so the root folder's own name and permissions are included.
                            // Datacenter host and VM folders re-enter this spec, while compute
                            // resources lead to their hosts and go no further.
                            name = "traversalSpec",
                            type = "Folder",
                            path = "childEntity",
                            skip = false,
                            selectSet = new SelectionSpec[]
                            {
                                new SelectionSpec {name = "traversalSpec"},
                                new TraversalSpec
                                {
                                    type = "Datacenter",
                                    path = "hostFolder",
                                    skip = false,
                                    selectSet = new SelectionSpec[] { new SelectionSpec {name = "traversalSpec"} }
                                },
                                new TraversalSpec
                                {
                                    type = "Datacenter",
                                    path = "vmFolder",
                                    skip = false,
                                    selectSet = new SelectionSpec[] { new SelectionSpec {name = "traversalSpec"} }
                                },
                                new TraversalSpec
                                {
                                    type = "ComputeResource",
                                    path = "host",
                                    skip = false
                                }
                            }
                        }
                    }
                };
                // ManagedEntity matches every entity type, so folders, datacenters, compute
                // resources and hosts all return their name.
                var propSpec_p = new PropertySpec {
                    type = "ManagedEntity",
                    pathSet = new string[] {
                        "name"
                        }
                };
                var filtSpec_p = new PropertyFilterSpec {
                    objectSet = new ObjectSpec[] { objSpec_p },
                    propSet = new PropertySpec[] { propSpec_p }
                };
                ObjectContent[] objects = ExportProperties(new PropertyFilterSpec[] { filtSpec_p });
                // count restarts at 0 for Roles_Permissions, which is a separate dictionary from
                // the role list.
                count = 0;
                foreach (ObjectContent item in objects) {
                    string objname = null;
                    foreach (var item1 in item.propSet) {
                        if ( item1.name == "name") {
                            // Stays null if the entity returned no name property; the entry is
                            // still written, with a null name.
                            objname = item1.val as string;
                        }
                    }
                    // inherited = true also asks for permissions inherited from parent entities,
                    // so a permission set high in the tree appears again under every entity below
                    // it.
                    RetrieveEntityPermissionsResponse perm = VimPortType.RetrieveEntityPermissions(new RetrieveEntityPermissionsRequest(ServiceContent.authorizationManager, item.obj, true));
                    foreach (var item11 in perm.returnval) {
                        var pp = new List<object>();
                        pp.Add(objname);
                        pp.Add(item11);
                        // Element 0 of the list is the entity name and element 1 is the Permission
                        // object.
                        Roles_Permissions.Add(count, pp);
                        count++;
                    }
                }
                #endregion

                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Filled by ExportLicenses from the key/value properties of the evaluation info.
        /// </summary>
        public static Dictionary<object, object> License_Evaluation = new Dictionary<object, object>();
        /// <summary>
        /// Filled by ExportLicenses: maps each license key to its LicenseManagerLicenseInfo.
        /// </summary>
        public static Dictionary<object, object> License_Licenses = new Dictionary<object, object>();
        /// <summary>
        /// Fetches evaluation, licenses and licenseAssignmentManager from the LicenseManager in one
        /// call. It then matches the returned properties by name, so their order within propSet
        /// does not matter.
        /// </summary>
        public static void ExportLicenses() {
            try {
                #region View Spec Initiator
                var objSpec = new ObjectSpec {
                    obj = ServiceContent.licenseManager
                };

                var propSpec = new PropertySpec {
                    type = "LicenseManager",
                    all = false,
                    allSpecified = false,
                    pathSet = new string[] { "evaluation", "licenses", "licenseAssignmentManager" }
                };

                var filtSpec = new PropertyFilterSpec[] {
                    new PropertyFilterSpec
                    {
                        objectSet = new ObjectSpec[] {objSpec },
                        propSet = new PropertySpec[] {propSpec}
                    }
                };

                var raw_values = ExportProperties(filtSpec);
                foreach (DynamicProperty dynamicProperty in raw_values[0].propSet) {
                    if ( dynamicProperty.name == "evaluation") {
                        LicenseManagerEvaluationInfo val = (LicenseManagerEvaluationInfo)dynamicProperty.val;
                        foreach (KeyAnyValue v in val.properties) {
                            // Keyed by evaluation property key. A repeated key, within one call or
                            // on a second call, throws, and the catch ends the export.
                            License_Evaluation.Add(v.key, v.value);
                        }
                    }
                    if ( dynamicProperty.name == "licenseAssignmentManager") {
                        ManagedObjectReference val = (ManagedObjectReference)dynamicProperty.val;
                    }
                    if ( dynamicProperty.name == "licenses") {
                        LicenseManagerLicenseInfo[] val = (LicenseManagerLicenseInfo[])dynamicProperty.val;
                        foreach (LicenseManagerLicenseInfo l in val) {
                            
                            // Keyed by license key, so the same key appearing twice throws on Add.
                            License_Licenses.Add(l.licenseKey, l);
                        }
                    }
                }
                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Filled by ExportSessions: maps a sequential index, starting at 0, to each UserSession.
        /// </summary>
        public static Dictionary<object, object> UserSessions_List = new Dictionary<object, object>();
        /// <summary>
        /// Reads the sessionList of the SessionManager and numbers the sessions from 0 in the order
        /// the server returns them.
        /// </summary>
        public static void ExportSessions() {
            try {
                #region View Spec Initiator
                var objSpec = new ObjectSpec {
                    obj = ServiceContent.sessionManager
                };

                var propSpec = new PropertySpec {
                    type = "SessionManager",
                    all = false,
                    allSpecified = false,
                    pathSet = new string[] { "sessionList" }
                };

                var filtSpec = new PropertyFilterSpec[] {
                    new PropertyFilterSpec
                    {
                        objectSet = new ObjectSpec[] {objSpec },
                        propSet = new PropertySpec[] {propSpec}
                    }
                };

                var raw_values = ExportProperties(filtSpec);
                foreach (DynamicProperty dynamicProperty in raw_values[0].propSet) {
                    if ( dynamicProperty.name == "sessionList") {
                        UserSession[] val = (UserSession[])dynamicProperty.val;
                        // count is local to this branch, so numbering starts at 0 on every call; a
                        // second call throws on key 0.
                        int count = 0;
                        foreach (UserSession userSession in val) {
                            UserSessions_List.Add(count, userSession);
                            count++;
                        }
                    }
                }
                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Filled by ExportSettings: maps a sequential index to each current OptionValue.
        /// </summary>
        public static Dictionary<object, object> VPXSettings_Settings = new Dictionary<object, object>();
        /// <summary>
        /// Filled by ExportSettings: maps each option key to its OptionDef.
        /// </summary>
        public static Dictionary<object, object> VPXSettings_SupportedOption = new Dictionary<object, object>();
        /// <summary>
        /// Reads the OptionManager referenced by ServiceContent.setting. Current values go to
        /// VPXSettings_Settings, numbered from 0, and option definitions go to
        /// VPXSettings_SupportedOption, keyed by option key.
        /// </summary>
        public static void ExportSettings() {
            try {
                #region View Spec Initiator
                var objSpec = new ObjectSpec {
                    obj = ServiceContent.setting
                };

                var propSpec = new PropertySpec {
                    type = "OptionManager",
                    all = false,
                    allSpecified = false,
                    pathSet = new string[] { "setting" , "supportedOption" }
                };

                var filtSpec = new PropertyFilterSpec[] {
                    new PropertyFilterSpec
                    {
                        propSet = new PropertySpec[] {propSpec},
                        objectSet = new ObjectSpec[] {objSpec }
                    }
                };

                var raw_values = ExportProperties(filtSpec);
                foreach (DynamicProperty dynamicProperty in raw_values[0].propSet) {
                    if ( dynamicProperty.name == "setting") {
                        // count is local to the setting branch, so numbering always starts at 0.
                        int count = 0;
                        OptionValue[] val = (OptionValue[])dynamicProperty.val;
                        foreach (OptionValue v in val) {
                            VPXSettings_Settings.Add(count, v);
                            count++;
                        }
                    }
                    if ( dynamicProperty.name == "supportedOption") {
                        OptionDef[] val = (OptionDef[])dynamicProperty.val;
                        foreach (OptionDef v in val) {
                            VPXSettings_SupportedOption.Add(v.key, v);
                        }
                    }
                }
                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Filled by ExportAlarms: maps a sequential index to a dictionary holding one declared
        /// alarm state and its alarm info.
        /// </summary>
        public static Dictionary<object, object> Alarms_list = new Dictionary<object, object>();
        /// <summary>
        /// Reads declaredAlarmState of the root folder only, with no traversal. It then makes one
        /// extra RetrievePropertiesEx call per alarm state to fetch that alarm's info, so N
        /// declared alarms cost N+1 server calls. Each entry holds the state under "DeclaredAlarm"
        /// and the info under "AlarmDetails".
        /// </summary>
        public static void ExportAlarms() {
            try {
                #region View Spec Initiator
                var objSpec_p = new ObjectSpec {
                    obj = ServiceContent.rootFolder
                };
                var propSpec_p = new PropertySpec {
                    type = "Folder",
                    all = false,
                    allSpecified = false,
                    pathSet = new string[] {
                        "declaredAlarmState"
                        }
                };
                var filtSpec_p = new PropertyFilterSpec {
                    objectSet = new ObjectSpec[] { objSpec_p },
                    propSet = new PropertySpec[] { propSpec_p }
                };

                var raw_values = ExportProperties(new[] { filtSpec_p });
                int count = 0;
                foreach (DynamicProperty dynamicProperty in raw_values[0].propSet) {
                    if ( dynamicProperty.name == "declaredAlarmState") {
                        AlarmState[] val = (AlarmState[])dynamicProperty.val;
                        foreach (AlarmState a in val) {
                            // Called directly rather than through ExportProperties, so no
                            // continuation token is followed; only the first page of the result is
                            // read.
                            var alarm = VimPortType.RetrievePropertiesEx(
                                new RetrievePropertiesExRequest(ServiceContent.propertyCollector,
                                new PropertyFilterSpec[]
                                {
                                    new PropertyFilterSpec
                                    {
                                        propSet = new PropertySpec[]
                                        {
                                            new PropertySpec
                                            {
                                                type = "Alarm",
                                                pathSet = new string[]
                                                {
                                                    "info"
                                                }
                                            }
                                        },
                                        objectSet = new ObjectSpec[]
                                        {
                                            new ObjectSpec
                                            {
                                                obj = a.alarm,
                                                skip = false
                                            }
                                        }
                                    }
                                },
                                new RetrieveOptions())
                                );

                            var dic = new Dictionary<object, object>();
                            dic.Add("DeclaredAlarm", a);
                            // objects[0].propSet[0] is the single requested property, info. If
                            // nothing comes back the index throws and the catch ends the export,
                            // keeping the entries already added.
                            dic.Add("AlarmDetails", alarm.returnval.objects[0].propSet[0].val);
                            Alarms_list.Add(count, dic);
                            count++;
                        }
                    }
                }
                #endregion
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Filled by ExportNetworks with objects whose type is exactly "Network", keyed by
        /// reference value.
        /// </summary>
        public static Dictionary<object, object> Network_List = new Dictionary<object, object>();
        /// <summary>
        /// Filled by ExportNetworks with objects of type VmwareDistributedVirtualSwitch, keyed by
        /// reference value.
        /// </summary>
        public static Dictionary<object, object> DVS_List = new Dictionary<object, object>();
        /// <summary>
        /// Filled by ExportNetworks with DistributedVirtualPortgroup objects, keyed by reference
        /// value.
        /// </summary>
        public static Dictionary<object, object> DVS_PG_List = new Dictionary<object, object>();
        /// <summary>
        /// One query walks folders recursively and each datacenter's network folder. Three
        /// PropertySpecs bring back standard networks, distributed switches and distributed port
        /// groups together. The results are then sorted into three dictionaries by each object's
        /// own type string.
        /// </summary>
        public static void ExportNetworks() {
            try {
                #region View Spec Initiator
                var objSpec = new ObjectSpec {
                    obj = ServiceContent.rootFolder,
                    skip = true,
                    selectSet = new SelectionSpec[]
                    {new TraversalSpec
                        {
                            // traverseChild re-enters nested folders, including the network
                            // folders reached through traverseDatacenter.
                            name = "traverseChild",
                            type = "Folder",
                            path = "childEntity",
                            skip = false,
                            selectSet = new SelectionSpec[]
                            {
                                new SelectionSpec {name = "traverseChild"},
                                new TraversalSpec
                                {
                                    name = "traverseDatacenter",
                                    type = "Datacenter",
                                    path = "networkFolder",
                                    skip = false,
                                    selectSet = new SelectionSpec[]
                                    {
                                         new SelectionSpec {name = "traverseChild"}
                                    }
                                }
                            }
                        }
                    }
                };

                // Each PropertySpec applies to objects of its type. The server reports each
                // object's concrete type in obj.type, which is what the sort below tests.
                var propSpec = new[] {
                    // Standard Networks
                    new PropertySpec {
                    type = "Network",
                    pathSet = new string[] {
                        "name" ,
                        "configStatus" ,
                        "overallStatus" ,
                        "host" ,
                        "summary" ,
                        "vm"
                        }
                    },
                    //Distributed Switches
                    new PropertySpec {
                    type = "DistributedVirtualSwitch",
                    pathSet = new string[] {
                        "name" ,
                        "config" ,
                        "summary" ,                        
                        "capability" ,
                        "runtime" ,
                        "uuid" ,
                        "configStatus" ,
                        "overallStatus" ,
                        "portgroup"
                        }
                    },
                    // Distributed Port Groups
                    new PropertySpec {
                    type = "DistributedVirtualPortgroup",
                    pathSet = new string[] {
                        "name" ,
                        "key" ,
                        "config" ,
                        "portKeys" ,
                        "configStatus" ,
                        "overallStatus"
                        }
                    }
                };
                var filtSpec = new PropertyFilterSpec {
                    propSet = propSpec,
                    objectSet = new[] { objSpec }
                };
                #endregion

                // One call covers all three kinds, so a failure leaves all three dictionaries
                // untouched, since ExportProperties returns what it had gathered.
                var raw_values = ExportProperties(new[] { filtSpec });
                foreach (ObjectContent item in raw_values) {
                    // Each object is tested against three exact type strings; an object whose type
                    // matches none of them is not stored.
                    if (item.obj.type == "Network")
                        Network_List.Add(item.obj.Value, item.propSet);

                    if ( item.obj.type == "DistributedVirtualPortgroup")
                        DVS_PG_List.Add(item.obj.Value, item.propSet);

                    // The test is for the concrete type VmwareDistributedVirtualSwitch, not the
                    // DistributedVirtualSwitch named in the spec.
                    if (item.obj.type == "VmwareDistributedVirtualSwitch")
                        DVS_List.Add(item.obj.Value, item.propSet);
                }
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Filled by ExportEvents: maps a sequential index, starting at 0, to each Event.
        /// </summary>
        public static Dictionary<object, object> Events_List = new Dictionary<object, object>();
        /// <summary>
        /// Creates a server-side event collector with an empty filter and reads from it in pages of
        /// up to 100 with ReadNextEvents. Reading stops when a page comes back empty or at least
        /// 10000 events are stored, and the collector is then destroyed.
        /// </summary>
        public static void ExportEvents() {
            try {
                // An EventFilterSpec with no fields set places no conditions on the events.
                ManagedObjectReference collectorRef = VimPortType.CreateCollectorForEvents(ServiceContent.eventManager, new EventFilterSpec());
                bool fetchResults = true;
                int count = 0;
                while ( fetchResults)    {
                    var request = new ReadNextEventsRequest() { _this = collectorRef, maxCount = 100 };
                    ReadNextEventsResponse response = VimPortType.ReadNextEvents(request);
                    // An empty or null page ends reading, because the collector has nothing left
                    // after its current position.
                    if ( response != null && response.returnval != null && response.returnval.Length > 0) {
                        foreach (Event item in response.returnval) {
                            Events_List.Add(count, item);
                            count++;
                        }
                    } else {
                        fetchResults = false;
                    }
                    // The limit is checked only after a whole page is stored, so the total can
                    // pass 10000. After a 50-event page the counts run 50, 150, … 9950, and the
                    // next full page gives 10050.
                    if ( count >= 10000) { fetchResults = false; }
                }
                VimPortType.DestroyCollector(collectorRef);
            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Central paging helper for the Export methods. It sends the filter specs to the property
        /// collector with RetrievePropertiesEx, then keeps calling ContinueRetrievePropertiesEx
        /// while the server returns a token, appending every page. On any exception it prints the
        /// message and returns the objects gathered so far, possibly none, so callers never receive
        /// null.
        /// </summary>
        public static ObjectContent[] ExportProperties(PropertyFilterSpec[] specs, bool returnbyReqResp = false) {
            List<ObjectContent> _returnobj = new List<ObjectContent>();

            try {
                #region View Spec Initiator
                ManagedObjectReference svcRef = new ManagedObjectReference();
                svcRef.type = "ServiceInstance";
                svcRef.Value = "ServiceInstance";
                // Fetches ServiceContent again on every call just to get the property collector
                // reference, which adds one round trip per query.
                ManagedObjectReference propcol = VimPortType.RetrieveServiceContent(svcRef).propertyCollector;
                #endregion

                // Default RetrieveOptions set no maximum object count, which leaves the page size
                // to the server.
                RetrieveOptions RetrieveOptions = new RetrieveOptions();

                RetrievePropertiesExResponse myData = VimPortType.RetrievePropertiesEx(
                    new RetrievePropertiesExRequest(
                        propcol,
                        specs,
                        RetrieveOptions
                        ));
                if ( myData != null && myData.returnval != null) {
                    string token = myData.returnval.token;
                    _returnobj.AddRange(myData.returnval.objects);

                    // A null or blank token means the last page has arrived.
                    while ( !string.IsNullOrWhiteSpace(token)) {
                        RetrieveResult conti = VimPortType.ContinueRetrievePropertiesEx(propcol, token);
                        if ( conti != null) {
                            token = conti.token;
                            _returnobj.AddRange(conti.objects);
                        }
                    }
                }

            } catch ( Exception ex) {
                Console.WriteLine(ex.Message);
            }
            // Returns an array even after a failure, so callers that index [0] must expect it to
            // be empty.
            return _returnobj.ToArray();
        }

        public static void GetApiVersion() {
            ApiVersion = ServiceContent.about.apiVersion;
            if ( ApiVersion == null)
                ApiVersion = ServiceContent.about.version;

            // A version containing no digits leaves an empty string, which Convert.ToInt16 rejects
            // with FormatException.
            var versionFixString = Regex.Replace(ApiVersion, "[^0-9]", "");
            // Int16 caps the value at 32767; a larger number throws OverflowException, which
            // reaches the caller of validate_login.
            ApiVersionInt = Convert.ToInt16(versionFixString);

            if ( ApiVersionInt < 100)
                ApiVersionInt = ApiVersionInt * 10;

            // Only one division happens, so five digits still leave four: 12345 becomes 1234.
            if ( ApiVersionInt > 1000)
                ApiVersionInt = ApiVersionInt / 10;

        }
    }
}
