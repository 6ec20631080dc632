/*
 * Checks three things: the per-product address captions from app_strings, the debug log that
 * app_data empties and appends to, and how vslib.validate_platform fails when nothing listens on
 * the port. These tests write the static app_data fields and the one log file, and so does the
 * vcenter fixture, so the assembly attribute makes every test in the assembly run one at a time.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SDDCHub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class app_tests
{
    /// <summary>
    /// new_debug and save_debug both write this file in the test output folder.
    /// </summary>
    static readonly string log_path = AppDomain.CurrentDomain.BaseDirectory + "SDDCHub-latest.log";

    [Fact]
    public void captions_name_the_address_of_each_product_and_nothing_else()
    {
        Assert.Equal("vCenter Server hostname/IP address", app_strings.text("ipaddress_label", "vSphere_MOB"));
        Assert.Equal("vSphere client hostname/IP address", app_strings.text("ipaddress_label", "vSphere_net"));
        Assert.Equal("vCenter server hostname/IP address", app_strings.text("ipaddress_label", "vSan"));
        Assert.Equal("NSX manager hostname/IP address", app_strings.text("ipaddress_label", "nsx"));
        // The product key is matched case-sensitively, so "vsphere_net" finds no caption and gets
        // an empty string, not an error.
        Assert.Equal("", app_strings.text("ipaddress_label", "vsphere_net"));
        Assert.Equal("", app_strings.text("ipaddress_label", null));
        Assert.Equal("", app_strings.text("other_label", "vSphere_net"));
    }

    [Fact]
    public void new_debug_empties_the_log_and_save_debug_appends_stamped_lines()
    {
        // Old content is written first so the test can show that new_debug removes it.
        File.WriteAllText(log_path, "old run\n");
        app_data.new_debug();
        Assert.Equal("", File.ReadAllText(log_path));

        app_data.save_debug("first", "one");
        app_data.save_debug("second", "two");
        string[] lines = File.ReadAllLines(log_path);
        Assert.Equal(2, lines.Length);
        // Each line is a bracketed stamp, two-digit fields joined by underscores with a four-digit
        // year, then the bracketed tag and the message. An example is "[first] one".
        Assert.Matches(@"^\[\d\d_\d\d_\d{4} \d\d_\d\d_\d\d\] \[first\] one$", lines[0]);
        Assert.EndsWith("] [second] two", lines[1]);
    }

    [Fact]
    public void validate_platform_is_false_and_logs_why_when_nothing_listens()
    {
        // Binding to port 0 lets the system choose a free port. Stopping the listener right away
        // leaves that port closed, so the connection is refused.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        app_data.hostname = "localhost:" + port;
        app_data.username = "administrator@vsphere.local";
        app_data.password = "any";
        app_data.new_debug();

        // validate_platform reports the failure by returning false, not by throwing, and it writes
        // the reason to the log.
        Assert.False(vslib.validate_platform());
        Assert.Contains("refused", File.ReadAllText(log_path), StringComparison.OrdinalIgnoreCase);
    }
}
