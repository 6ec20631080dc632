using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using SDDCHub;
using Xunit;

/// <summary>
/// Starts the vCenter Server stand-in (built by tests/run) on the sample inventory at a free
/// localhost port, with pages of two objects so that collections follow continuation tokens, and
/// points app_data at it with the sample's login; stops it after the tests.
/// </summary>
public class vcenter_fixture : IDisposable
{
    public const string username = "administrator@vsphere.local";
    public const string password = "Sample-Passw0rd";
    readonly Process server;

    public vcenter_fixture()
    {
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(folder, "stubs", "vcenter"))) folder = Path.GetDirectoryName(folder.TrimEnd('/'));
        folder = Path.Combine(folder, "stubs", "vcenter");

        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        server = Process.Start(new ProcessStartInfo("dotnet", "bin/Debug/net10.0/vcenter.dll --Port=" + port + " --PageSize=2")
        {
            WorkingDirectory = folder,
            UseShellExecute = false,
        });
        for (int i = 0; i < 150; i++)
        {
            try { using (new TcpClient("localhost", port)) break; }
            catch (SocketException) { Thread.Sleep(200); }
        }
        app_data.hostname = "localhost:" + port;
    }

    /// <summary>
    /// Empties vslib's static lists, which its exports only add to.
    /// </summary>
    public static void clear_lists()
    {
        foreach (FieldInfo list in typeof(vslib).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (list.GetValue(null) is Dictionary<object, object> entries) entries.Clear();
        }
    }

    /// <summary>
    /// Connects and logs in as the start does, after emptying vslib's static lists.
    /// </summary>
    public void login()
    {
        clear_lists();
        app_data.username = username;
        app_data.password = password;
        Assert.True(vslib.validate_platform());
        vslib.validate_login();
    }

    /// <summary>
    /// Logs in and runs every export, as the start does.
    /// </summary>
    public void collect()
    {
        login();
        app_main.collect();
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
    }
}

[CollectionDefinition("vcenter")]
public class vcenter_collection : ICollectionFixture<vcenter_fixture> { }
