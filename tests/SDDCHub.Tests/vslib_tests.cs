/*
 * Checks vslib's login and inventory collection against the fixture's server, which serves results
 * in pages of two objects. Each test logs in again through the fixture, which first empties
 * vslib's public static lists, and then reads those lists directly. The keys helper turns the
 * dictionary keys into strings so they can be compared with expected ids. The events list is
 * indexed by number and the private session field by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using SDDCHub;
using vmware.vim25;
using Xunit;

[Collection("vcenter")]
public class vslib_tests
{
    readonly vcenter_fixture vcenter;

    public vslib_tests(vcenter_fixture vcenter)
    {
        this.vcenter = vcenter;
    }

    /// <summary>
    /// The keys are returned in the dictionary's enumeration order, which the assertions below
    /// compare in sequence.
    /// </summary>
    static string[] keys(System.Collections.Generic.Dictionary<object, object> list) => list.Keys.Select(k => k.ToString()).ToArray();

    [Fact]
    public void login_reads_the_api_version_and_a_wrong_password_throws()
    {
        vcenter.login();
        Assert.Equal("8.0.2.0", vslib.ApiVersion);
        Assert.Equal(802, vslib.ApiVersionInt);

        // With a wrong password, validate_platform still returns true. Only validate_login fails,
        // and it throws a SOAP FaultException that carries the server's message.
        app_data.password = "wrong";
        Assert.True(vslib.validate_platform());
        FaultException refused = Assert.ThrowsAny<FaultException>(() => vslib.validate_login());
        Assert.Contains("incorrect user name or password", refused.Message);
    }

    [Fact]
    public void collecting_fills_the_inventory_lists_across_pages()
    {
        vcenter.collect();

        Assert.Equal("8.0.2.0", vslib.About_List["apiVersion"]);
        // The cluster sits in a folder inside the datacenter's host folder.
        Assert.Equal(new[] { "domain-c7" }, keys(vslib.ClusterInventory_List));
        Assert.Equal(new[] { "datastore-10", "datastore-11" }, keys(vslib.DataStore_List));
        Assert.Equal(new[] { "host-12", "host-13" }, keys(vslib.HostInventory_List));
        // Three VMs come in two pages of two: the second through ContinueRetrievePropertiesEx.
        Assert.Equal(new[] { "vm-30", "vm-31", "vm-32" }, keys(vslib.VmInventory_List));
        // Each VM entry is an array of DynamicProperty name/val pairs.
        DynamicProperty[] web01 = (DynamicProperty[])vslib.VmInventory_List["vm-30"];
        Assert.Equal("web01", web01.Single(p => p.name == "name").val);
        // The config.hardware value arrives as a typed VirtualHardware object, not as raw text.
        Assert.IsType<VirtualHardware>(web01.Single(p => p.name == "config.hardware").val);
        // The nested pool comes from the call for its parent's child.
        Assert.Equal(new[] { "resgroup-8", "resgroup-20" }, keys(vslib.ResourcePools_List));
        Assert.Equal(new[] { "network-15" }, keys(vslib.Network_List));
        Assert.Equal(new[] { "dvs-40" }, keys(vslib.DVS_List));
        Assert.Equal(new[] { "dvportgroup-41", "dvportgroup-42" }, keys(vslib.DVS_PG_List));
    }

    [Fact]
    public void collecting_reads_the_managers_sessions_alarms_and_events()
    {
        vcenter.collect();

        Assert.Equal(new[] { "com.vmware.vim.sms", "com.vmware.vcenter.wcp" }, keys(vslib.Extensions_List));
        // The role list holds AuthorizationRole objects, in the order the server returns them.
        Assert.Equal(new[] { "Admin", "LabOperator" }, vslib.Roles_RolesList.Values.Select(r => ((AuthorizationRole)r).name));
        // Each permission entry is a two-item list: the entity name, then the Permission. They are
        // joined here as "entity:principal".
        string[] permissions = vslib.Roles_Permissions.Values
            .Select(p => ((System.Collections.Generic.List<object>)p)[0] + ":" + ((Permission)((System.Collections.Generic.List<object>)p)[1]).principal).ToArray();
        // The datacenter's permission comes with the root folder's, which it inherits.
        Assert.Equal(new[] { "Datacenters:VSPHERE.LOCAL\\Administrators", "DC-Lab:LAB\\ops", "DC-Lab:VSPHERE.LOCAL\\Administrators" }, permissions.Take(3));
        // Hosts and VMs inside the datacenter have their own, up to the last VM on the last page.
        Assert.Contains("esx01.lab.local:LAB\\esx-admins", permissions);
        Assert.Contains("app01:LAB\\app-team", permissions);
        Assert.Equal(1032, vslib.License_Evaluation["expirationHours"]);
        // Licences are keyed by their licence key.
        Assert.Equal(new[] { "AAAAA-BBBBB-CCCCC-DDDDD-EEEEE", "FFFFF-GGGGG-HHHHH-JJJJJ-KKKKK" }, keys(vslib.License_Licenses));
        Assert.Equal(3, vslib.VPXSettings_Settings.Count);
        Assert.Equal(new[] { "VirtualCenter.InstanceName", "event.maxAge" }, keys(vslib.VPXSettings_SupportedOption));
        // Of the two declared alarms, only one is on host-12. It is matched through the entity of
        // the AlarmState under "DeclaredAlarm".
        Assert.Equal(new[] { "Host memory usage" }, vslib.Alarms_list.Values
            .Select(a => (System.Collections.Generic.Dictionary<object, object>)a)
            .Where(a => ((AlarmState)a["DeclaredAlarm"]).entity.Value == "host-12")
            .Select(a => ((AlarmInfo)a["AlarmDetails"]).name));
        Assert.Equal(2, vslib.Alarms_list.Count);
        // Events are keyed from 0, in the order of their event keys.
        Assert.Equal(new[] { 9001, 9002, 9003 }, vslib.Events_List.Values.Select(e => ((Event)e).key));
        Assert.IsType<UserLoginSessionEvent>(vslib.Events_List[0]);

        // VimSession is private, so it is read by reflection. The test then checks that the
        // login's own session key appears among the listed sessions, under the fixture's user.
        UserSession own = (UserSession)typeof(vslib).GetField("VimSession", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Contains(vslib.UserSessions_List.Values, s => ((UserSession)s).key == own.key && ((UserSession)s).userName == vcenter_fixture.username);
    }
}
