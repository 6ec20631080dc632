// Stand-in for the vSphere web-services client contract (vmware.vim25), which no package registry
// serves: the eight operations vslib calls, in the urn:vim25 SOAP 1.1 document/literal wire form.
using System.ServiceModel;
using System.Xml.Serialization;

namespace vmware.vim25
{
    /// <summary>
    /// This interface declares only the eight operations used here, while the real vim25 port type
    /// declares several hundred more, among them RetrieveProperties and WaitForUpdatesEx.
    /// </summary>
    [ServiceContract(Namespace = "urn:vim25")]
    [XmlSerializerFormat]
    public interface VimPortType
    {
        [OperationContract(Action = "urn:vim25/8.0", ReplyAction = "*")]
        [return: MessageParameter(Name = "returnval")]
        ServiceContent RetrieveServiceContent(ManagedObjectReference _this);

        [OperationContract(Action = "urn:vim25/8.0", ReplyAction = "*")]
        [return: MessageParameter(Name = "returnval")]
        UserSession Login(ManagedObjectReference _this, string userName, string password, string locale);

        [OperationContract(Action = "urn:vim25/8.0", ReplyAction = "*")]
        RetrievePropertiesExResponse RetrievePropertiesEx(RetrievePropertiesExRequest request);

        [OperationContract(Action = "urn:vim25/8.0", ReplyAction = "*")]
        [return: MessageParameter(Name = "returnval")]
        RetrieveResult ContinueRetrievePropertiesEx(ManagedObjectReference _this, string token);

        [OperationContract(Action = "urn:vim25/8.0", ReplyAction = "*")]
        RetrieveEntityPermissionsResponse RetrieveEntityPermissions(RetrieveEntityPermissionsRequest request);

        [OperationContract(Action = "urn:vim25/8.0", ReplyAction = "*")]
        [return: MessageParameter(Name = "returnval")]
        ManagedObjectReference CreateCollectorForEvents(ManagedObjectReference _this, EventFilterSpec filter);

        [OperationContract(Action = "urn:vim25/8.0", ReplyAction = "*")]
        ReadNextEventsResponse ReadNextEvents(ReadNextEventsRequest request);

        [OperationContract(Action = "urn:vim25/8.0", ReplyAction = "*")]
        void DestroyCollector(ManagedObjectReference _this);
    }

    [MessageContract(WrapperName = "RetrievePropertiesEx", WrapperNamespace = "urn:vim25", IsWrapped = true)]
    public class RetrievePropertiesExRequest
    {
        [MessageBodyMember(Namespace = "urn:vim25", Order = 0)] public ManagedObjectReference _this;
        [MessageBodyMember(Namespace = "urn:vim25", Order = 1)] [XmlElement("specSet")] public PropertyFilterSpec[] specSet;
        [MessageBodyMember(Namespace = "urn:vim25", Order = 2)] public RetrieveOptions options;

        public RetrievePropertiesExRequest() { }
        public RetrievePropertiesExRequest(ManagedObjectReference _this, PropertyFilterSpec[] specSet, RetrieveOptions options)
        {
            this._this = _this;
            this.specSet = specSet;
            this.options = options;
        }
    }

    [MessageContract(WrapperName = "RetrievePropertiesExResponse", WrapperNamespace = "urn:vim25", IsWrapped = true)]
    public class RetrievePropertiesExResponse
    {
        [MessageBodyMember(Namespace = "urn:vim25", Order = 0)] public RetrieveResult returnval;
    }

    [MessageContract(WrapperName = "RetrieveEntityPermissions", WrapperNamespace = "urn:vim25", IsWrapped = true)]
    public class RetrieveEntityPermissionsRequest
    {
        [MessageBodyMember(Namespace = "urn:vim25", Order = 0)] public ManagedObjectReference _this;
        [MessageBodyMember(Namespace = "urn:vim25", Order = 1)] public ManagedObjectReference entity;
        [MessageBodyMember(Namespace = "urn:vim25", Order = 2)] public bool inherited;

        public RetrieveEntityPermissionsRequest() { }
        public RetrieveEntityPermissionsRequest(ManagedObjectReference _this, ManagedObjectReference entity, bool inherited)
        {
            this._this = _this;
            this.entity = entity;
            this.inherited = inherited;
        }
    }

    [MessageContract(WrapperName = "RetrieveEntityPermissionsResponse", WrapperNamespace = "urn:vim25", IsWrapped = true)]
    public class RetrieveEntityPermissionsResponse
    {
        [MessageBodyMember(Namespace = "urn:vim25", Order = 0)] [XmlElement("returnval")] public Permission[] returnval;
    }

    [MessageContract(WrapperName = "ReadNextEvents", WrapperNamespace = "urn:vim25", IsWrapped = true)]
    public class ReadNextEventsRequest
    {
        [MessageBodyMember(Namespace = "urn:vim25", Order = 0)] public ManagedObjectReference _this;
        [MessageBodyMember(Namespace = "urn:vim25", Order = 1)] public int maxCount;
    }

    [MessageContract(WrapperName = "ReadNextEventsResponse", WrapperNamespace = "urn:vim25", IsWrapped = true)]
    public class ReadNextEventsResponse
    {
        [MessageBodyMember(Namespace = "urn:vim25", Order = 0)] [XmlElement("returnval")] public Event[] returnval;
    }
}
