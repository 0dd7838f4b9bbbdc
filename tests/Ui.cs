using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Drives real windows on the test's thread: pumps its messages, and closes each modal window
    /// (message box or dialog) as it opens, keeping its type and caption in Modals.
    /// </summary>
    internal static class Ui
    {
        public static readonly List<string> Modals = new List<string>();

        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);

        private static System.Windows.Forms.Timer closer;

        public static void Show(Form form)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Modals.Clear();
            closer?.Dispose();
            closer = new System.Windows.Forms.Timer { Interval = 50 };
            closer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Modals.Add(open.GetType().Name + ":" + open.Text);
                    open.Close();
                }
            };
            closer.Start();
            form.Show();
        }

        /// <summary>Pumps messages until done holds, failing after ten seconds.</summary>
        public static void Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(object target, string field) =>
            (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

        /// <summary>Connects to the port on this machine once something listens there.</summary>
        public static TcpClient Connect(int port)
        {
            TcpClient client = null;
            Until(() =>
            {
                try { client = new TcpClient("127.0.0.1", port); return true; }
                catch (SocketException) { return false; }
            });
            return client;
        }

        private static string FindRoot(string dir) =>
            File.Exists(Path.Combine(dir, "stubs", "server.py")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));
    }

    /// <summary>
    /// The stand-in server of stubs/, on the port of the serverUrl setting, fresh from its data
    /// file each time.
    /// </summary>
    internal sealed class StandInServer : IDisposable
    {
        public static readonly int Port = new Uri(ConfigurationManager.AppSettings["serverUrl"]).Port;

        /// <summary>The server's log: a line for each request, and for each call its path and JSON.</summary>
        public readonly List<string> Log = new List<string>();

        private readonly Process process;

        public StandInServer(string data = null, string files = null)
        {
            data = data ?? Path.Combine(Ui.Root, "stubs", "server-data.json");
            files = files ?? Path.Combine(Ui.Root, "stubs", "files");
            process = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(Ui.Root, "stubs", "server.py")}\" {Port} \"{data}\" \"{files}\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            });
            process.ErrorDataReceived += (sender, e) => { lock (Log) Log.Add(e.Data); };
            process.BeginErrorReadLine();
            Ui.Connect(Port).Dispose();
        }

        public bool Logged(string line)
        {
            lock (Log) return Log.Any(entry => entry != null && entry.EndsWith(line));
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
