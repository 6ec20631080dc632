// Stand-in for the vSphere web-services data types (vmware.vim25), which no package registry
// serves: only the members that SDDCHub reads, statically, through dynamic or by reflection.
// XmlSerializer maps them to the urn:vim25 wire form: a T[] carried in an object-typed value is
// the xsi:type ArrayOfT with <T> items.
using System;
using System.Xml.Serialization;

namespace vmware.vim25
{
    public class ManagedObjectReference
    {
        [XmlAttribute] public string type { get; set; }
        [XmlText] public string Value { get; set; }
    }

    public enum ManagedEntityStatus { gray, green, yellow, red }

    public class ServiceContent
    {
        public ManagedObjectReference rootFolder { get; set; }
        public ManagedObjectReference propertyCollector { get; set; }
        public AboutInfo about { get; set; }
        public ManagedObjectReference setting { get; set; }
        public ManagedObjectReference sessionManager { get; set; }
        public ManagedObjectReference authorizationManager { get; set; }
        public ManagedObjectReference eventManager { get; set; }
        public ManagedObjectReference extensionManager { get; set; }
        public ManagedObjectReference licenseManager { get; set; }
    }

    public class AboutInfo
    {
        public string name { get; set; }
        public string fullName { get; set; }
        public string vendor { get; set; }
        public string version { get; set; }
        public string build { get; set; }
        public string apiType { get; set; }
        public string apiVersion { get; set; }
        public string instanceUuid { get; set; }
    }

    public class UserSession
    {
        public string key { get; set; }
        public string userName { get; set; }
        public string fullName { get; set; }
        public DateTime loginTime { get; set; }
        public DateTime lastActiveTime { get; set; }
        public string locale { get; set; }
        public string ipAddress { get; set; }
        public string userAgent { get; set; }
    }

    // Property collector requests and results.
    public class PropertyFilterSpec
    {
        [XmlElement("propSet")] public PropertySpec[] propSet { get; set; }
        [XmlElement("objectSet")] public ObjectSpec[] objectSet { get; set; }
    }

    public class PropertySpec
    {
        public string type { get; set; }
        public bool all { get; set; }
        [XmlIgnore] public bool allSpecified { get; set; }
        [XmlElement("pathSet")] public string[] pathSet { get; set; }
    }

    public class ObjectSpec
    {
        public ManagedObjectReference obj { get; set; }
        /// <summary>
        /// skip has no skipSpecified flag here, so XmlSerializer always writes it, as false when it
        /// is left unset. The real ObjectSpec treats skip as optional and writes it only when
        /// skipSpecified is set. The server takes false either way.
        /// </summary>
        public bool skip { get; set; }
        [XmlElement("selectSet")] public SelectionSpec[] selectSet { get; set; }
    }

    [XmlInclude(typeof(TraversalSpec))]
    public class SelectionSpec
    {
        public string name { get; set; }
    }

    public class TraversalSpec : SelectionSpec
    {
        public string type { get; set; }
        public string path { get; set; }
        // Optional on the wire: sent only when skipSpecified is set, else the server takes false.
        public bool skip { get; set; }
        [XmlIgnore] public bool skipSpecified { get; set; }
        [XmlElement("selectSet")] public SelectionSpec[] selectSet { get; set; }
    }

    /// <summary>
    /// RetrieveOptions has no members here, so every request carries an empty options element and
    /// cannot ask for a page size. The real type has an optional maxObjects count. Page length is
    /// set only by the server, and later pages come through ContinueRetrievePropertiesEx with the
    /// returned token.
    /// </summary>
    public class RetrieveOptions { }

    public class RetrieveResult
    {
        public string token { get; set; }
        [XmlElement("objects")] public ObjectContent[] objects { get; set; }
    }

    public class ObjectContent
    {
        public ManagedObjectReference obj { get; set; }
        [XmlElement("propSet")] public DynamicProperty[] propSet { get; set; }
    }

    // XmlSerializer resolves the xsi:type of val only among the types listed in these XmlInclude
    // entries. A val of any other type makes deserialization throw instead of skipping that
    // property, so the whole reply is lost. The real library declares every vim25 data type, so it
    // reads such values.
    [XmlInclude(typeof(ManagedEntityStatus)), XmlInclude(typeof(ManagedObjectReference[])), XmlInclude(typeof(string[])),
     XmlInclude(typeof(Event[])), XmlInclude(typeof(Extension[])), XmlInclude(typeof(AuthorizationRole[])),
     XmlInclude(typeof(Permission[])), XmlInclude(typeof(LicenseManagerEvaluationInfo)), XmlInclude(typeof(LicenseManagerLicenseInfo[])),
     XmlInclude(typeof(UserSession[])), XmlInclude(typeof(OptionValue[])), XmlInclude(typeof(OptionDef[])),
     XmlInclude(typeof(AlarmState[])), XmlInclude(typeof(AlarmInfo)),
     XmlInclude(typeof(VmfsDatastoreInfo)), XmlInclude(typeof(NasDatastoreInfo)), XmlInclude(typeof(DatastoreSummary)),
     XmlInclude(typeof(StorageIORMInfo)), XmlInclude(typeof(DatastoreCapability)), XmlInclude(typeof(DatastoreHostMount[])),
     XmlInclude(typeof(ResourcePoolSummary)), XmlInclude(typeof(ResourcePoolRuntimeInfo)),
     XmlInclude(typeof(ClusterComputeResourceSummary)), XmlInclude(typeof(ClusterConfigInfoEx)),
     XmlInclude(typeof(HostListSummaryConfigSummary)), XmlInclude(typeof(HostHardwareSummary)),
     XmlInclude(typeof(HostListSummaryQuickStats)), XmlInclude(typeof(HostRuntimeInfo)), XmlInclude(typeof(AboutInfo)),
     XmlInclude(typeof(HostPciPassthruInfo[])), XmlInclude(typeof(HostFirewallInfo)), XmlInclude(typeof(HostIoFilterInfo[])),
     XmlInclude(typeof(HostServiceInfo)), XmlInclude(typeof(HostHardwareInfo)), XmlInclude(typeof(HostNetworkInfo)),
     XmlInclude(typeof(HostStorageDeviceInfo)),
     XmlInclude(typeof(VirtualMachineConfigSummary)), XmlInclude(typeof(VirtualMachineGuestSummary)),
     XmlInclude(typeof(VirtualMachineQuickStats)), XmlInclude(typeof(VirtualMachineRuntimeInfo)),
     XmlInclude(typeof(VirtualMachineStorageSummary)), XmlInclude(typeof(VirtualMachineCapability)),
     XmlInclude(typeof(VirtualMachineBootOptions)), XmlInclude(typeof(VirtualMachineFlagInfo)), XmlInclude(typeof(ToolsConfigInfo)),
     XmlInclude(typeof(VirtualMachineFileInfo)), XmlInclude(typeof(VirtualHardware)), XmlInclude(typeof(GuestDiskInfo[])),
     XmlInclude(typeof(GuestNicInfo[])), XmlInclude(typeof(VirtualMachineFileLayoutEx)),
     XmlInclude(typeof(DVSConfigInfo)), XmlInclude(typeof(DVSSummary)), XmlInclude(typeof(DVSCapability)),
     XmlInclude(typeof(DVSRuntimeInfo)), XmlInclude(typeof(DVPortgroupConfigInfo))]
    public class DynamicProperty
    {
        public string name { get; set; }
        public object val { get; set; }
    }

    public class EventFilterSpec { }

    /// <summary>
    /// Only these two subclasses are declared here, so an event with any other xsi:type in a
    /// ReadNextEvents reply makes XmlSerializer throw. The real library declares the full event
    /// hierarchy.
    /// </summary>
    [XmlInclude(typeof(UserLoginSessionEvent)), XmlInclude(typeof(EventEx))]
    public class Event
    {
        public int key { get; set; }
        public int chainId { get; set; }
        public DateTime createdTime { get; set; }
        public string userName { get; set; }
        public string fullFormattedMessage { get; set; }
    }

    public class UserLoginSessionEvent : Event
    {
        public string ipAddress { get; set; }
        public string userAgent { get; set; }
    }

    public class EventEx : Event
    {
        public string eventTypeId { get; set; }
        public string severity { get; set; }
    }

    public class Extension
    {
        public string key { get; set; }
        public string label { get; set; }
        public string summary { get; set; }
        public string version { get; set; }
        [XmlElement("eventList")] public ExtensionEventTypeInfo[] eventList { get; set; }
    }

    public class ExtensionEventTypeInfo
    {
        public string eventID { get; set; }
        public string eventTypeSchema { get; set; }
    }

    public class Description
    {
        public string label { get; set; }
        public string summary { get; set; }
    }

    public class AuthorizationRole
    {
        public int roleId { get; set; }
        public bool system { get; set; }
        public string name { get; set; }
        public Description info { get; set; }
        [XmlElement("privilege")] public string[] privilege { get; set; }
    }

    public class Permission
    {
        public ManagedObjectReference entity { get; set; }
        public string principal { get; set; }
        public bool group { get; set; }
        public int roleId { get; set; }
        public bool propagate { get; set; }
    }

    public class KeyAnyValue
    {
        public string key { get; set; }
        public object value { get; set; }
    }

    public class LicenseManagerEvaluationInfo
    {
        [XmlElement("properties")] public KeyAnyValue[] properties { get; set; }
    }

    public class LicenseManagerLicenseInfo
    {
        public string licenseKey { get; set; }
        public string editionKey { get; set; }
        public string name { get; set; }
        public int total { get; set; }
        public int used { get; set; }
        public string costUnit { get; set; }
        [XmlElement("properties")] public KeyAnyValue[] properties { get; set; }
    }

    public class OptionValue
    {
        public string key { get; set; }
        public object value { get; set; }
    }

    public class OptionDef
    {
        public string label { get; set; }
        public string summary { get; set; }
        public string key { get; set; }
    }

    public class AlarmState
    {
        public string key { get; set; }
        public ManagedObjectReference entity { get; set; }
        public ManagedObjectReference alarm { get; set; }
        /// <summary>
        /// overallStatus is a plain string here, while the real AlarmState types it as
        /// ManagedEntityStatus. Any text is accepted, where the enum would reject values other than
        /// gray, green, yellow and red.
        /// </summary>
        public string overallStatus { get; set; }
        public DateTime time { get; set; }
    }

    public class AlarmInfo
    {
        public string name { get; set; }
        public string systemName { get; set; }
        public string description { get; set; }
        public bool enabled { get; set; }
        public string key { get; set; }
    }

    // Datastores.
    public class DatastoreInfo
    {
        public string name { get; set; }
        public string url { get; set; }
        public long freeSpace { get; set; }
        public long maxFileSize { get; set; }
        public long maxVirtualDiskCapacity { get; set; }
        public long maxMemoryFileSize { get; set; }
        public string containerId { get; set; }
    }

    public class VmfsDatastoreInfo : DatastoreInfo
    {
        public long maxPhysicalRDMFileSize { get; set; }
        public long maxVirtualRDMFileSize { get; set; }
        public HostVmfsVolume vmfs { get; set; }
    }

    public class NasDatastoreInfo : DatastoreInfo { }

    public class HostVmfsVolume
    {
        public long capacity { get; set; }
        public int blockSizeMb { get; set; }
        public int maxBlocks { get; set; }
        public string version { get; set; }
        public string uuid { get; set; }
        public bool vmfsUpgradable { get; set; }
        public bool ssd { get; set; }
        public bool local { get; set; }
        public int unmapGranularity { get; set; }
        public string unmapPriority { get; set; }
    }

    public class DatastoreSummary
    {
        public bool accessible { get; set; }
        public long uncommitted { get; set; }
        public bool multipleHostAccess { get; set; }
        public string type { get; set; }
        public string maintenanceMode { get; set; }
    }

    public class StorageIORMInfo
    {
        public bool enabled { get; set; }
        public string congestionThresholdMode { get; set; }
        public int congestionThreshold { get; set; }
        public int percentOfPeakThroughput { get; set; }
        public bool statsCollectionEnabled { get; set; }
        public bool reservationEnabled { get; set; }
        public bool statsAggregationDisabled { get; set; }
    }

    public class DatastoreCapability
    {
        public bool directoryHierarchySupported { get; set; }
        public bool rawDiskMappingsSupported { get; set; }
        public bool perFileThinProvisioningSupported { get; set; }
        public bool storageIORMSupported { get; set; }
    }

    public class DatastoreHostMount
    {
        public ManagedObjectReference key { get; set; }
        public HostMountInfo mountInfo { get; set; }
    }

    public class HostMountInfo
    {
        public string path { get; set; }
        public string accessMode { get; set; }
        public bool mounted { get; set; }
        public bool accessible { get; set; }
    }

    // Resource pools.
    public class ResourcePoolSummary
    {
        public string name { get; set; }
        public ResourceConfigSpec config { get; set; }
        public ResourcePoolRuntimeInfo runtime { get; set; }
        public ResourcePoolQuickStats quickStats { get; set; }
    }

    public class ResourceConfigSpec
    {
        public ResourceAllocationInfo cpuAllocation { get; set; }
        public ResourceAllocationInfo memoryAllocation { get; set; }
    }

    public class ResourceAllocationInfo
    {
        public long reservation { get; set; }
        public bool expandableReservation { get; set; }
        [XmlIgnore] public bool expandableReservationSpecified { get; set; }
        public long limit { get; set; }
        public SharesInfo shares { get; set; }
        public long overheadLimit { get; set; }
        [XmlIgnore] public bool overheadLimitSpecified { get; set; }
    }

    public class SharesInfo
    {
        public int shares { get; set; }
        /// <summary>
        /// level is a plain string here, while the real SharesInfo types it as an enumeration.
        /// Unlisted text deserializes here instead of throwing.
        /// </summary>
        public string level { get; set; }
    }

    public class ResourcePoolRuntimeInfo
    {
        public ResourcePoolResourceUsage memory { get; set; }
        public ResourcePoolResourceUsage cpu { get; set; }
        /// <summary>
        /// overallStatus is a plain string here, while the real ResourcePoolRuntimeInfo types it as
        /// ManagedEntityStatus. Any status text is accepted unchecked.
        /// </summary>
        public string overallStatus { get; set; }
    }

    public class ResourcePoolResourceUsage
    {
        public long reservationUsed { get; set; }
        public long maxUsage { get; set; }
        public long overallUsage { get; set; }
    }

    public class ResourcePoolQuickStats
    {
        public long overallCpuUsage { get; set; }
        public long guestMemoryUsage { get; set; }
        public long hostMemoryUsage { get; set; }
    }

    // Clusters.
    public class ClusterComputeResourceSummary
    {
        public int totalCpu { get; set; }
        public long totalMemory { get; set; }
        public short numCpuCores { get; set; }
        public int numHosts { get; set; }
        public int numEffectiveHosts { get; set; }
    }

    public class ClusterConfigInfoEx
    {
        public ClusterDasConfigInfo dasConfig { get; set; }
        public ClusterDrsConfigInfo drsConfig { get; set; }
    }

    public class ClusterDasConfigInfo
    {
        public bool enabled { get; set; }
    }

    public class ClusterDrsConfigInfo
    {
        public bool enabled { get; set; }
        /// <summary>
        /// defaultVmBehavior is a plain string here, while the real ClusterDrsConfigInfo types it
        /// as an enumeration. Any text deserializes without a check.
        /// </summary>
        public string defaultVmBehavior { get; set; }
    }

    // Hosts.
    public class HostListSummaryConfigSummary
    {
        public string name { get; set; }
        public int port { get; set; }
        public bool vmotionEnabled { get; set; }
    }

    public class HostHardwareSummary
    {
        public string vendor { get; set; }
        public string model { get; set; }
        public long memorySize { get; set; }
        public string cpuModel { get; set; }
        public short numCpuCores { get; set; }
    }

    public class HostListSummaryQuickStats
    {
        public int overallCpuUsage { get; set; }
        public int overallMemoryUsage { get; set; }
        public int uptime { get; set; }
    }

    public class HostRuntimeInfo
    {
        /// <summary>
        /// connectionState and powerState are plain strings here, while the real HostRuntimeInfo
        /// types both as enumerations. A state outside those enumerations is read as text here
        /// instead of failing deserialization.
        /// </summary>
        public string connectionState { get; set; }
        public string powerState { get; set; }
        public bool inMaintenanceMode { get; set; }
    }

    public class HostPciPassthruInfo
    {
        public string id { get; set; }
        public bool passthruEnabled { get; set; }
        public bool passthruCapable { get; set; }
        public bool passthruActive { get; set; }
    }

    public class HostFirewallInfo
    {
        [XmlElement("ruleset")] public HostFirewallRuleset[] ruleset { get; set; }
    }

    public class HostFirewallRuleset
    {
        public string key { get; set; }
        public string label { get; set; }
        public bool required { get; set; }
        public bool enabled { get; set; }
    }

    public class HostIoFilterInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string vendor { get; set; }
        public string version { get; set; }
        public bool available { get; set; }
    }

    public class HostServiceInfo
    {
        [XmlElement("service")] public HostService[] service { get; set; }
    }

    public class HostService
    {
        public string key { get; set; }
        public string label { get; set; }
        public bool required { get; set; }
        public bool running { get; set; }
        public string policy { get; set; }
    }

    public class HostHardwareInfo
    {
        [XmlElement("pciDevice")] public HostPciDevice[] pciDevice { get; set; }
    }

    public class HostPciDevice
    {
        public string id { get; set; }
        public string vendorName { get; set; }
        public string deviceName { get; set; }
    }

    public class HostNetworkInfo
    {
        [XmlElement("vswitch")] public HostVirtualSwitch[] vswitch { get; set; }
        [XmlElement("portgroup")] public HostPortGroup[] portgroup { get; set; }
        [XmlElement("pnic")] public PhysicalNic[] pnic { get; set; }
        [XmlElement("vnic")] public HostVirtualNic[] vnic { get; set; }
    }

    public class HostVirtualSwitch
    {
        public string name { get; set; }
        public string key { get; set; }
        public int numPorts { get; set; }
        public int mtu { get; set; }
        [XmlElement("pnic")] public string[] pnic { get; set; }
    }

    public class HostPortGroup
    {
        public string key { get; set; }
        public string vswitch { get; set; }
        public HostPortGroupSpec spec { get; set; }
    }

    public class HostPortGroupSpec
    {
        public string name { get; set; }
        public int vlanId { get; set; }
        public string vswitchName { get; set; }
    }

    public class PhysicalNic
    {
        public string key { get; set; }
        public string device { get; set; }
        public string driver { get; set; }
        public string mac { get; set; }
    }

    public class HostVirtualNic
    {
        public string device { get; set; }
        public string key { get; set; }
        public string portgroup { get; set; }
        public HostVirtualNicSpec spec { get; set; }
    }

    public class HostVirtualNicSpec
    {
        public HostIpConfig ip { get; set; }
        public string mac { get; set; }
        public int mtu { get; set; }
    }

    public class HostIpConfig
    {
        public bool dhcp { get; set; }
        public string ipAddress { get; set; }
        public string subnetMask { get; set; }
    }

    public class HostStorageDeviceInfo
    {
        [XmlElement("hostBusAdapter")] public HostHostBusAdapter[] hostBusAdapter { get; set; }
    }

    public class HostHostBusAdapter
    {
        public string key { get; set; }
        public string device { get; set; }
        public string status { get; set; }
        public string model { get; set; }
        public string driver { get; set; }
    }

    // Virtual machines.
    public class VirtualMachineConfigSummary
    {
        public string name { get; set; }
        public string vmPathName { get; set; }
        public int memorySizeMB { get; set; }
        public int numCpu { get; set; }
        public string guestFullName { get; set; }
    }

    public class VirtualMachineGuestSummary
    {
        public string guestFullName { get; set; }
        public string toolsRunningStatus { get; set; }
        public string hostName { get; set; }
        public string ipAddress { get; set; }
    }

    public class VirtualMachineQuickStats
    {
        public int overallCpuUsage { get; set; }
        public int guestMemoryUsage { get; set; }
        public int uptimeSeconds { get; set; }
    }

    public class VirtualMachineRuntimeInfo
    {
        public ManagedObjectReference host { get; set; }
        /// <summary>
        /// connectionState and powerState are plain strings here, while the real
        /// VirtualMachineRuntimeInfo types both as enumerations. Unknown state text is accepted as
        /// it stands.
        /// </summary>
        public string connectionState { get; set; }
        public string powerState { get; set; }
        [XmlElement("featureRequirement")] public VirtualMachineFeatureRequirement[] featureRequirement { get; set; }
    }

    public class VirtualMachineFeatureRequirement
    {
        public string key { get; set; }
        public string featureName { get; set; }
        public string value { get; set; }
    }

    public class VirtualMachineStorageSummary
    {
        public long committed { get; set; }
        public long uncommitted { get; set; }
        public long unshared { get; set; }
    }

    public class VirtualMachineCapability
    {
        public bool snapshotOperationsSupported { get; set; }
        public bool multipleSnapshotsSupported { get; set; }
        public bool poweredOffSnapshotsSupported { get; set; }
        public bool memorySnapshotsSupported { get; set; }
    }

    public class VirtualMachineBootOptions
    {
        public long bootDelay { get; set; }
        public bool enterBIOSSetup { get; set; }
    }

    public class VirtualMachineFlagInfo
    {
        public bool enableLogging { get; set; }
        public bool snapshotDisabled { get; set; }
    }

    public class ToolsConfigInfo
    {
        public int toolsVersion { get; set; }
        public bool syncTimeWithHost { get; set; }
    }

    public class VirtualMachineFileInfo
    {
        public string vmPathName { get; set; }
        public string snapshotDirectory { get; set; }
        public string logDirectory { get; set; }
    }

    public class VirtualHardware
    {
        public int numCPU { get; set; }
        public int memoryMB { get; set; }
        [XmlElement("device")] public VirtualDevice[] device { get; set; }
    }

    [XmlInclude(typeof(VirtualDisk)), XmlInclude(typeof(VirtualVmxnet3))]
    public class VirtualDevice
    {
        public int key { get; set; }
        public Description deviceInfo { get; set; }
        public int unitNumber { get; set; }
    }

    public class VirtualDisk : VirtualDevice
    {
        public long capacityInKB { get; set; }
    }

    public class VirtualEthernetCard : VirtualDevice
    {
        public string macAddress { get; set; }
    }

    public class VirtualVmxnet3 : VirtualEthernetCard { }

    public class GuestDiskInfo
    {
        public string diskPath { get; set; }
        public long capacity { get; set; }
        public long freeSpace { get; set; }
    }

    public class GuestNicInfo
    {
        public string network { get; set; }
        [XmlElement("ipAddress")] public string[] ipAddress { get; set; }
        public string macAddress { get; set; }
        public bool connected { get; set; }
    }

    public class VirtualMachineFileLayoutEx
    {
        [XmlElement("file")] public VirtualMachineFileLayoutExFileInfo[] file { get; set; }
    }

    public class VirtualMachineFileLayoutExFileInfo
    {
        public int key { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public long size { get; set; }
    }

    // Distributed switches and their port groups.
    public class DVSConfigInfo
    {
        public string configVersion { get; set; }
        public int numPorts { get; set; }
        public int maxPorts { get; set; }
    }

    public class DVSSummary
    {
        public string name { get; set; }
        public int numPorts { get; set; }
        [XmlElement("portgroupName")] public string[] portgroupName { get; set; }
    }

    public class DVSCapability
    {
        public bool dvsOperationSupported { get; set; }
        public bool dvPortGroupOperationSupported { get; set; }
        public bool dvPortOperationSupported { get; set; }
    }

    public class DVSRuntimeInfo
    {
        [XmlElement("hostMemberRuntime")] public HostMemberRuntimeInfo[] hostMemberRuntime { get; set; }
    }

    public class HostMemberRuntimeInfo
    {
        public ManagedObjectReference host { get; set; }
        public string status { get; set; }
        public string statusDetail { get; set; }
    }

    public class DVPortgroupConfigInfo
    {
        public string key { get; set; }
        public string name { get; set; }
        public int numPorts { get; set; }
        public ManagedObjectReference distributedVirtualSwitch { get; set; }
        public DVPortSetting defaultPortConfig { get; set; }
        public string description { get; set; }
        public string type { get; set; }
        public DVPortgroupPolicy policy { get; set; }
    }

    public class DVPortgroupPolicy
    {
        public bool blockOverrideAllowed { get; set; }
        public bool shapingOverrideAllowed { get; set; }
        public bool livePortMovingAllowed { get; set; }
    }

    public class DVPortSetting
    {
        public BoolPolicy blocked { get; set; }
        public VmwareDistributedVirtualSwitchVlanIdSpec vlan { get; set; }
    }

    public class BoolPolicy
    {
        public bool inherited { get; set; }
        public bool value { get; set; }
    }

    public class VmwareDistributedVirtualSwitchVlanIdSpec
    {
        public bool inherited { get; set; }
        public int vlanId { get; set; }
    }
}
