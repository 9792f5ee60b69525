using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>
/// Starts the site with the README's start command on free loopback ports, against a database of its own.
/// </summary>
public sealed class Site : IDisposable
{
    public string Address { get; }
    /// <summary>
    /// A new temp folder per Site instance, so each run starts with an empty database. Dispose
    /// deletes it.
    /// </summary>
    public string DataFolder { get; } = Directory.CreateTempSubdirectory("medical-test-").FullName;
    private readonly Process process;

    public Site()
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "start.sh"))) root = Path.GetDirectoryName(root);
        var start = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = root, RedirectStandardOutput = true };
        start.Environment["PORT"] = FreePort().ToString();
        start.Environment["FCGI_PORT"] = FreePort().ToString();
        start.Environment["MEDICAL_DATA"] = DataFolder;
        start.Environment["TMPDIR"] = DataFolder;
        process = Process.Start(start);
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("http://")) { }
        Address = line ?? throw new Exception("the site did not start");
        using var client = new System.Net.Http.HttpClient();
        // 120 tries with a 500 ms pause between them allows about a minute for the site to answer
        // OK.
        for (int i = 0; i < 120; i++)
        {
            // Result wraps a failed request in an AggregateException. That is caught here, so a
            // refused connection just means another try.
            try { if (client.GetAsync(Address).Result.StatusCode == HttpStatusCode.OK) return; }
            catch (AggregateException) { }
            System.Threading.Thread.Sleep(500);
        }
        throw new Exception("the site did not answer at " + Address);
    }

    /// <summary>
    /// Reads the site's error log from the data folder, or returns an empty string when nothing has
    /// been logged.
    /// </summary>
    public string Log => File.Exists(Path.Combine(DataFolder, "error.log")) ? File.ReadAllText(Path.Combine(DataFolder, "error.log")) : "";

    private static int FreePort()
    {
        // Port 0 lets the system pick a free loopback port. The listener is stopped at once so the
        // site can bind the port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        // Kills the whole process tree started by bash, then waits for it to exit before deleting
        // the data folder it used.
        process.Kill(true);
        process.WaitForExit();
        Directory.Delete(DataFolder, true);
    }
}

/// <summary>
/// Test classes marked [Collection("site")] share one Site instance and run one after another.
/// Records from one test stay visible to the next, which is why each test uses its own names and
/// codes.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }
