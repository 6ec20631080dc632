/*
 * Checks what vspherenet's Excel and JSON exports build from the inventory that vslib collects
 * from the shared vcenter fixture. The exports are never saved to disk: the built workbook and
 * dictionary are read from vspherenet's private fields by reflection. Most tests first call
 * vcenter.collect, which empties vslib's lists, logs in and collects again, so each export sees
 * one fresh inventory. The last test empties the lists and checks that the optional sections are
 * left out. The "vcenter" collection gives this class and vslib_tests one server process between
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SDDCHub;
using Xunit;

[Collection("vcenter")]
public class export_tests
{
    /// <summary>
    /// These sheets are written only when their lists hold entries. The test with nothing collected
    /// checks that every one of them is missing.
    /// </summary>
    static readonly string[] optional_sheets = { "Clusters", "Standard switches", "DVS", "DVS Capabilities", "DVS <> hosts",
        "dPG", "Portgroups", "HBA", "Settings", "Alarms", "Extensions", "Extensions events", "Roles", "Permissions" };
    /// <summary>
    /// These are the JSON sections that are likewise left out when their lists are empty.
    /// </summary>
    static readonly string[] optional_sections = { "Clusters", "Distributed switches", "Port groups", "VPX Settings", "Alarms", "Extensions" };
    readonly vcenter_fixture vcenter;

    public export_tests(vcenter_fixture vcenter)
    {
        this.vcenter = vcenter;
    }

    /// <summary>
    /// Reads a private instance field of vspherenet by name and casts it to T. A misspelled field
    /// name makes GetField return null, and the call then throws.
    /// </summary>
    static T built<T>(vspherenet net, string field) =>
        (T)typeof(vspherenet).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(net);

    /// <summary>
    /// export_excel fills the workbook field, which is returned without writing a file.
    /// </summary>
    static IXLWorkbook excel()
    {
        vspherenet net = new vspherenet();
        net.export_excel();
        return built<XLWorkbook>(net, "workbook");
    }

    // The section as savejsonfile writes it.
    static JObject json()
    {
        vspherenet net = new vspherenet();
        net.export_json();
        // The dictionary is serialized with Json.NET and parsed again. This turns its object keys
        // and SDK objects into JSON tokens that can be looked up by string name.
        return JObject.Parse(JsonConvert.SerializeObject(built<Dictionary<object, object>>(net, "data_to_export")));
    }

    /// <summary>
    /// The row width is taken from the last used cell in header row 1, so the array has one string
    /// per header column. An empty cell gives "": the Info sheet's blank row 13 comes back as two
    /// empty strings.
    /// </summary>
    static string[] row(IXLWorksheet sheet, int number) =>
        Enumerable.Range(1, sheet.Row(1).LastCellUsed().Address.ColumnNumber).Select(c => sheet.Cell(number, c).GetString()).ToArray();

    /// <summary>
    /// The +1 turns the zero-based index of the header in row 1 into ClosedXML's one-based column
    /// number.
    /// </summary>
    static string cell(IXLWorksheet sheet, int number, string header) =>
        sheet.Cell(number, Array.IndexOf(row(sheet, 1), header) + 1).GetString();

    [Fact]
    public void excel_lays_out_every_table_of_the_collected_inventory()
    {
        // Exports only add to vslib's lists, so the inventory is emptied and collected again
        // before each export.
        vcenter.collect();
        IXLWorkbook workbook = excel();

        // The sheet order is checked exactly, so adding or moving a sheet changes this list.
        Assert.Equal(new[] { "Info", "Clusters", "Resource pools", "Virtual machines", "VMs capabilities", "VMs config",
            "VMs partitions", "VMs layout", "VMs devices", "VMs network devices", "VMs feature requirements", "Hosts",
            "Hosts Firewall", "Hosts Services", "pNICs", "vNICs", "Standard switches", "DVS", "DVS Capabilities", "DVS <> hosts",
            "dPG", "Portgroups", "HBA", "Hosts Config", "Hosts PCI devices", "Hosts Passthrough", "Hosts IO Filter", "Datastore",
            "Datastore <> Hosts", "Licenses", "Settings", "Sessions", "Events", "Alarms", "Extensions", "Extensions events",
            "Roles", "Permissions" }, workbook.Worksheets.Select(s => s.Name));
        // Sheet, header, value in the first data row; host, VM and switch ids show as their names.
        foreach (var (sheet, header, value) in new[] {
            ("Clusters", "# of config issues", "1"), ("Clusters", "HA enabled", "True"), ("Resource pools", "# of VMs", "2"),
            ("Virtual machines", "summary.config.numCpu", "4"), ("Virtual machines", "Resource pool", "resgroup-8"),
            ("VMs capabilities", "VM Name", "web01"), ("VMs config", "Item", "bootOptions"), ("VMs partitions", "diskPath", "/"),
            ("VMs layout", "type", "config"), ("VMs devices", "capacityInKB", "62914560"), ("VMs network devices", "VM Name", "web01"),
            ("VMs feature requirements", "featureName", "cpuid.SSE3"), ("Hosts", "Name", "esx01.lab.local"),
            ("Hosts", "overallStatus", "yellow"), ("Hosts Firewall", "Host Name", "esx01.lab.local"), ("Hosts Services", "key", "TSM-SSH"),
            ("pNICs", "device", "vmnic0"), ("vNICs", "Host Name", "esx01.lab.local"), ("Standard switches", "name", "vSwitch0"),
            ("DVS", "# of port groups", "2"), ("DVS Capabilities", "Switch name", "DSwitch-Lab"), ("DVS <> hosts", "Switch name", "DSwitch-Lab"),
            ("DVS <> hosts", "Host Name", "esx01.lab.local"), ("dPG", "Switch name", "DSwitch-Lab"), ("dPG", "blockOverrideAllowed", "True"),
            ("Portgroups", "Host Name", "esx01.lab.local"), ("HBA", "device", "vmhba0"), ("Hosts Config", "Item", "product"),
            ("Hosts PCI devices", "vendorName", "Intel Corporation"), ("Hosts Passthrough", "Host Name", "esx01.lab.local"),
            ("Hosts IO Filter", "name", "spm"), ("Datastore", "VMFS version", "6.82"), ("Datastore", "# of VMs", "2"), ("Datastore <> Hosts", "Host Name", "esx01.lab.local"),
            ("Settings", "label", "vCenter Server name"), ("Sessions", "userName", vcenter_fixture.username), ("Events", "key", "9001"),
            ("Alarms", "name", "vSphere HA host status"), ("Extensions", "label", "Storage Monitoring Service"),
            ("Extensions events", "Extensions", "com.vmware.vim.sms"), ("Permissions", "Entity", "Datacenters") })
        {
            // Assert.True with a message is used so that a failure names the sheet, the header and
            // the value that was actually found.
            Assert.True(value == cell(workbook.Worksheet(sheet), 2, header), sheet + " / " + header + ": " + cell(workbook.Worksheet(sheet), 2, header));
        }
        // Row 3 holds the second object, which shows that rows follow collection order.
        Assert.Equal("db01", cell(workbook.Worksheet("VMs capabilities"), 3, "VM Name"));
        Assert.Equal("esx02.lab.local", cell(workbook.Worksheet("DVS <> hosts"), 3, "Host Name"));
    }

    [Fact]
    public void excel_info_licences_roles_and_port_groups_hold_their_details()
    {
        vcenter.collect();
        IXLWorkbook workbook = excel();

        IXLWorksheet info = workbook.Worksheet("Info");
        // Info has a label column and a value column, starting under the header row with the
        // connection details.
        Assert.Equal(new[] { "Hostname", app_data.hostname }, row(info, 2));
        Assert.Equal(new[] { "Username", vcenter_fixture.username }, row(info, 3));
        Assert.Equal(new[] { "API version", "8.0.2.0" }, row(info, 4));
        Assert.Equal(new[] { "name", "VMware vCenter Server" }, row(info, 5));
        Assert.Equal(new[] { "instanceUuid", "2b7c3a4e-9f1d-4c55-8a0e-6d1f0c2b9e31" }, row(info, 12));
        // A blank row separates the server's about details from the evaluation licence rows.
        Assert.Equal(new[] { "", "" }, row(info, 13));
        Assert.Equal(new[] { "Evaluation license: expirationHours", "1032" }, row(info, 14));
        Assert.Equal(new[] { "Evaluation license: diagnostic", "Evaluation period in use" }, row(info, 15));

        // Licences differ in properties: the columns are their union, and a list value is left out.
        IXLWorksheet licences = workbook.Worksheet("Licenses");
        Assert.Equal(new[] { "licenseKey", "editionKey", "name", "total", "used", "costUnit", "ProductName", "expirationDate", "count_disabled" }, row(licences, 1));
        Assert.Equal("VMware VirtualCenter Server", cell(licences, 2, "ProductName"));
        // The first licence has no count_disabled property, so its cell is empty. The second
        // licence has the property and shows False.
        Assert.Equal("", cell(licences, 2, "count_disabled"));
        Assert.Equal("False", cell(licences, 3, "count_disabled"));

        IXLWorksheet roles = workbook.Worksheet("Roles");
        Assert.Equal(new[] { "name", "label", "summary", "roleId", "system", "privilege" }, row(roles, 1));
        // The role's privilege list is written into one cell, joined with ", ".
        Assert.Equal(new[] { "Admin", "Administrator", "Full access rights", "-1", "True", "System.Anonymous, System.Read, System.View" }, row(roles, 2));

        IXLWorksheet port_groups = workbook.Worksheet("dPG");
        // Port config values are written into their cells as JSON text.
        Assert.Equal("{\"inherited\":false,\"vlanId\":20}", cell(port_groups, 2, "Port config (vlan)"));
        Assert.Equal("{\"inherited\":false,\"value\":false}", cell(port_groups, 3, "Port config (blocked)"));
    }

    [Fact]
    public void json_holds_every_collected_section()
    {
        vcenter.collect();
        JObject data = json();

        // The sections are checked in the order the export adds them.
        Assert.Equal(new[] { "Connection", "Clusters", "Resource Pools", "Hosts", "Datastore", "Distributed switches", "Port groups",
            "VirtualMachines", "Evaluation Licenses", "Licenses", "VPX Settings", "Sessions", "Events", "Alarms", "Extensions", "Roles",
            "Permissions" }, data.Properties().Select(p => p.Name));
        Assert.Equal("8.0.2.0", (string)data["Connection"]["API version"]);
        // Each cluster maps to a list of name/val property pairs, and Single picks the pair named
        // "name".
        Assert.Equal("Cluster-A", (string)data["Clusters"]["domain-c7"].Single(p => (string)p["name"] == "name")["val"]);
        Assert.Equal(new[] { "resgroup-8", "resgroup-20" }, ((JObject)data["Resource Pools"]).Properties().Select(p => p.Name));
        Assert.Equal(new[] { "host-12", "host-13" }, ((JObject)data["Hosts"]).Properties().Select(p => p.Name));
        Assert.Equal(2, ((JObject)data["Datastore"]).Count);
        Assert.Equal("dvs-40", ((JObject)data["Distributed switches"]).Properties().Single().Name);
        Assert.Equal(2, ((JObject)data["Port groups"]).Count);
        Assert.Equal(3, ((JObject)data["VirtualMachines"]).Count);
        Assert.Equal(1032, (int)data["Evaluation Licenses"]["expirationHours"]);
        // Licences are keyed by position as strings, so "1" is the second licence.
        Assert.Equal("VMware ESX Server", (string)data["Licenses"]["1"]["ProductName"]);
        Assert.Equal("Event max age", (string)data["VPX Settings"]["1"]["label"]);
        Assert.Equal(vcenter_fixture.username, (string)data["Sessions"]["0"]["userName"]);
        Assert.Equal(3, ((JObject)data["Events"]).Count);
        Assert.Equal("alarm-2", (string)data["Alarms"]["1"]["AlarmDetails"]["key"]);
        Assert.Equal(2, (int)((JArray)data["Extensions"]["com.vmware.vim.sms"]["eventList"]).Count);
        Assert.Equal("LabOperator", (string)data["Roles"]["1"]["name"]);
        // A permission entry is an array whose first element is the entity name. Entry "2" is on
        // the datacenter.
        Assert.Equal("DC-Lab", (string)data["Permissions"]["2"][0]);
    }

    [Fact]
    public void with_nothing_collected_the_optional_sections_and_sheets_are_left_out()
    {
        // The lists are emptied without collecting again, so every export runs on empty inventory.
        vcenter_fixture.clear_lists();

        // An empty intersection means that none of the optional section names appears.
        Assert.Equal(new string[0], json().Properties().Select(p => p.Name).Intersect(optional_sections));
        IXLWorkbook workbook = excel();
        Assert.Equal(new string[0], workbook.Worksheets.Select(s => s.Name).Intersect(optional_sheets));
        // The Hosts sheet is still written when there are no hosts, unlike the optional sheets.
        Assert.Contains("Hosts", workbook.Worksheets.Select(s => s.Name));
    }
}
