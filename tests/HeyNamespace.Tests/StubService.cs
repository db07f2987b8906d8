using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HeyNamespace.Tests
{
    /// <summary>
    /// Starts stubs/gdata_stub.py on a free port and points every web request at it.
    /// </summary>
    public class StubService : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly WebProxy Proxy;
        private readonly Process stub;

        public StubService()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            ProcessStartInfo si = new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "gdata_stub.py") + "\" " + port);
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            stub = Process.Start(si);
            stub.StandardOutput.ReadLine();
            Proxy = new WebProxy("127.0.0.1", port);
            WebRequest.DefaultWebProxy = Proxy;
        }

        public void Dispose()
        {
            stub.Kill();
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Clicks a control as the mouse would, through its OnClick.
        /// </summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Handles window messages until the condition holds, for at most 20 seconds.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }
    }

    [CollectionDefinition("stub")]
    public class StubCollection : ICollectionFixture<StubService>
    {
    }
}
