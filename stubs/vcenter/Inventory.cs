// Part of the vCenter Server stand-in: holds the inventory file's managed objects and events, and
// answers each SOAP request from them (property collector traversal and paging, login and its
// sessions, entity permissions, event collectors).
using System.Xml;
using System.Xml.Linq;

class Inventory
{
    static readonly XNamespace Vim = "urn:vim25";
    static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

    // A type fits its own name and every name up this chain.
    static readonly Dictionary<string, string> Supertype = new()
    {
        ["ClusterComputeResource"] = "ComputeResource",
        ["VirtualApp"] = "ResourcePool",
        ["DistributedVirtualPortgroup"] = "Network",
        ["VmwareDistributedVirtualSwitch"] = "DistributedVirtualSwitch",
        ["Folder"] = "ManagedEntity",
        ["Datacenter"] = "ManagedEntity",
        ["ComputeResource"] = "ManagedEntity",
        ["HostSystem"] = "ManagedEntity",
        ["VirtualMachine"] = "ManagedEntity",
        ["ResourcePool"] = "ManagedEntity",
        ["Datastore"] = "ManagedEntity",
        ["Network"] = "ManagedEntity",
        ["DistributedVirtualSwitch"] = "ManagedEntity",
    };

    readonly XElement serviceContent;
    readonly XElement login;
    readonly Dictionary<string, XElement> objects;
    readonly List<XElement> events;
    readonly int pageSize;
    readonly Dictionary<string, List<XElement>> pending = new();
    readonly Dictionary<string, int> collectors = new();

    public Inventory(XDocument file, int pageSize)
    {
        var root = file.Root!;
        serviceContent = root.Element(Vim + "serviceContent")!;
        login = root.Element(Vim + "login")!;
        objects = root.Elements(Vim + "object").ToDictionary(o => (string)o.Attribute("id")!);
        events = root.Element(Vim + "events")?.Elements().ToList() ?? new List<XElement>();
        this.pageSize = pageSize;
    }

    /// <summary>
    /// No call checks for a logged-in session, so property and event operations answer before
    /// Login, where vCenter Server refuses them with a NotAuthenticated fault.
    /// </summary>
    public (int status, XDocument answer) Answer(XDocument request, string client, string userAgent)
    {
        var operation = request.Root!.Element(Soap + "Body")!.Elements().First();
        var name = operation.Name.LocalName;
        lock (this)
        {
            try
            {
                // Only these eight operations are answered; any other, Logout included, gives a
                // NotImplemented fault, while vCenter Server implements Logout and many more.
                var returnval = name switch
                {
                    "RetrieveServiceContent" => new[] { Returnval(serviceContent.Elements()) },
                    "Login" => Login(operation, client, userAgent),
                    "RetrievePropertiesEx" => RetrieveProperties(operation),
                    "ContinueRetrievePropertiesEx" => NextPage(Text(operation, "token")),
                    "RetrieveEntityPermissions" => Permissions(operation),
                    "CreateCollectorForEvents" => CreateCollector(),
                    "ReadNextEvents" => ReadNextEvents(operation),
                    "DestroyCollector" => DestroyCollector(operation),
                    _ => throw new VimFault("NotImplemented", name + " is not implemented."),
                };
                return (200, Envelope(new XElement(Vim + (name + "Response"), returnval)));
            }
            catch (VimFault fault)
            {
                return (500, Envelope(new XElement(Soap + "Fault",
                    new XElement("faultcode", "ServerFaultCode"),
                    new XElement("faultstring", fault.Message),
                    new XElement("detail", new XElement(Vim + (fault.Type + "Fault"), new XAttribute(Xsi + "type", fault.Type))))));
            }
        }
    }

    // Declares the prefixes that the inventory's xsi:type values use, and urn:vim25 as default.
    static XDocument Envelope(XElement content)
    {
        content.Add(new XAttribute("xmlns", Vim.NamespaceName));
        return new(new XElement(Soap + "Envelope",
            new XAttribute(XNamespace.Xmlns + "soapenv", Soap.NamespaceName),
            new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
            new XAttribute(XNamespace.Xmlns + "xsi", Xsi.NamespaceName),
            new XElement(Soap + "Body", content)));
    }

    static XElement Returnval(IEnumerable<XObject> content) => new(Vim + "returnval", content);

    static string? Text(XElement parent, string name) => (string?)parent.Element(Vim + name);

    static bool Fits(string type, string wanted)
    {
        for (string? t = type; t != null; t = Supertype.GetValueOrDefault(t))
        {
            if (t == wanted) return true;
        }
        return false;
    }

    XElement? Property(string id, string path) => objects.GetValueOrDefault(id)?.Elements(Vim + "propSet")
        .FirstOrDefault(p => Text(p, "name") == path)?.Element(Vim + "val");

    // The ids a ManagedObjectReference value or an ArrayOfManagedObjectReference value names.
    static IEnumerable<string> References(XElement? val) =>
        val == null ? Enumerable.Empty<string>() : val.HasElements ? val.Elements().Select(e => e.Value) : new[] { val.Value };

    IEnumerable<XElement> Login(XElement operation, string client, string userAgent)
    {
        // Accepts only the one user name and password stored in the inventory file, compared as
        // plain text.
        if (Text(operation, "userName") != (string?)login.Attribute("userName") || Text(operation, "password") != (string?)login.Attribute("password"))
        {
            throw new VimFault("InvalidLogin", "Cannot complete login due to an incorrect user name or password.");
        }
        var now = XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc);
        var session = new XElement(Vim + "UserSession",
            new XElement(Vim + "key", Guid.NewGuid().ToString()),
            new XElement(Vim + "userName", Text(operation, "userName")),
            new XElement(Vim + "fullName", (string?)login.Attribute("fullName")),
            new XElement(Vim + "loginTime", now),
            new XElement(Vim + "lastActiveTime", now),
            new XElement(Vim + "locale", Text(operation, "locale") ?? "en"),
            new XElement(Vim + "ipAddress", client),
            new XElement(Vim + "userAgent", userAgent));
        var manager = Text(serviceContent, "sessionManager")!;
        var sessions = Property(manager, "sessionList");
        if (sessions == null)
        {
            sessions = new XElement(Vim + "val", new XAttribute(Xsi + "type", "ArrayOfUserSession"));
            objects[manager].Add(new XElement(Vim + "propSet", new XElement(Vim + "name", "sessionList"), sessions));
        }
        sessions.Add(session);
        return new[] { Returnval(session.Elements()) };
    }

    /// <summary>
    /// The request's options are not read: pages always hold the constructor's pageSize objects
    /// whatever maxObjects asks, and a pathSet entry matches only a stored property of exactly that
    /// name, while vCenter Server also resolves nested paths such as summary.quickStats from
    /// summary.
    /// </summary>
    IEnumerable<XElement> RetrieveProperties(XElement operation)
    {
        var found = new List<XElement>();
        foreach (var filter in operation.Elements(Vim + "specSet"))
        {
            // SelectionSpecs name the TraversalSpecs of their own filter.
            var named = new Dictionary<string, XElement>();
            foreach (var traversal in filter.Descendants(Vim + "selectSet").Where(s => s.Element(Vim + "path") != null))
            {
                var name = Text(traversal, "name");
                if (name != null) named.TryAdd(name, traversal);
            }
            var reached = new List<string>();
            var followed = new HashSet<(string, XElement)>();
            foreach (var start in filter.Elements(Vim + "objectSet"))
            {
                Walk(Text(start, "obj")!, Text(start, "skip") == "true", start.Elements(Vim + "selectSet"), named, reached, followed);
            }
            foreach (var id in reached.Distinct())
            {
                var type = (string)objects[id].Attribute("type")!;
                var specs = filter.Elements(Vim + "propSet").Where(p => Fits(type, Text(p, "type")!)).ToList();
                if (specs.Count == 0) continue;
                var all = specs.Any(p => Text(p, "all") == "true");
                var paths = specs.SelectMany(p => p.Elements(Vim + "pathSet").Select(e => e.Value)).ToHashSet();
                found.Add(new XElement(Vim + "objects",
                    new XElement(Vim + "obj", new XAttribute("type", type), id),
                    objects[id].Elements(Vim + "propSet").Where(p => all || paths.Contains(Text(p, "name")!))));
            }
        }
        return Page(found);
    }

    void Walk(string id, bool skip, IEnumerable<XElement> selectSet, Dictionary<string, XElement> named, List<string> reached, HashSet<(string, XElement)> followed)
    {
        if (!objects.TryGetValue(id, out var obj)) return;
        if (!skip) reached.Add(id);
        foreach (var selection in selectSet)
        {
            var traversal = selection.Element(Vim + "path") != null ? selection : named.GetValueOrDefault(Text(selection, "name") ?? "");
            if (traversal == null || !Fits((string)obj.Attribute("type")!, Text(traversal, "type")!) || !followed.Add((id, traversal))) continue;
            foreach (var child in References(Property(id, Text(traversal, "path")!)))
            {
                Walk(child, Text(traversal, "skip") == "true", traversal.Elements(Vim + "selectSet"), named, reached, followed);
            }
        }
    }

    // One page of at most pageSize objects; the rest waits under the token the page carries.
    IEnumerable<XElement> Page(List<XElement> found)
    {
        if (found.Count == 0) return Enumerable.Empty<XElement>();
        var page = new XElement(Vim + "returnval");
        if (found.Count > pageSize)
        {
            var token = Guid.NewGuid().ToString();
            pending[token] = found.Skip(pageSize).ToList();
            page.Add(new XElement(Vim + "token", token));
        }
        page.Add(found.Take(pageSize));
        return new[] { page };
    }

    IEnumerable<XElement> NextPage(string? token)
    {
        if (token == null || !pending.Remove(token, out var rest))
        {
            throw new VimFault("InvalidArgument", "A specified parameter was not correct: token");
        }
        return Page(rest);
    }

    IEnumerable<XElement> Permissions(XElement operation)
    {
        var inherited = Text(operation, "inherited") == "true";
        var permissions = new List<XElement>();
        for (var id = Text(operation, "entity"); id != null; id = inherited ? References(Property(id, "parent")).FirstOrDefault() : null)
        {
            var own = Property(id, "permission");
            if (own != null) permissions.AddRange(own.Elements().Select(p => Returnval(p.Nodes())));
        }
        return permissions;
    }

    /// <summary>
    /// The filter spec is not read, so every collector walks all stored events, while vCenter
    /// Server's CreateCollectorForEvents applies its EventFilterSpec.
    /// </summary>
    IEnumerable<XElement> CreateCollector()
    {
        var id = "session[" + Guid.NewGuid() + "]" + collectors.Count;
        collectors[id] = 0;
        return new[] { new XElement(Vim + "returnval", new XAttribute("type", "EventHistoryCollector"), id) };
    }

    IEnumerable<XElement> ReadNextEvents(XElement operation)
    {
        var id = Text(operation, "_this")!;
        if (!collectors.TryGetValue(id, out var position))
        {
            throw new VimFault("ManagedObjectNotFound", "The object '" + id + "' has already been deleted or has not been completely created");
        }
        var next = events.Skip(position).Take(int.Parse(Text(operation, "maxCount")!)).ToList();
        collectors[id] = position + next.Count;
        return next.Select(e => Returnval(e.Attributes().Cast<XObject>().Concat(e.Nodes())));
    }

    IEnumerable<XElement> DestroyCollector(XElement operation)
    {
        collectors.Remove(Text(operation, "_this")!);
        return Enumerable.Empty<XElement>();
    }
}

class VimFault(string type, string message) : Exception(message)
{
    public string Type { get; } = type;
}
