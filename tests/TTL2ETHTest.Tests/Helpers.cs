using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TTL2ETHTest.Tests
{
    /// <summary>
    /// Answers the modal dialogs that open while it lives, on whatever thread: a message box is
    /// noted in Messages and closed; a file dialog takes the next of the given paths, or is
    /// cancelled when none is left.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        /// <summary>Type names of the other modal windows that opened, and were closed.</summary>
        public readonly List<string> Opened = new List<string>();
        private readonly Queue<string> files;
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Thread watcher;
        private volatile bool done;

        public Dialogs(params string[] files)
        {
            this.files = new Queue<string>(files);
            watcher = new Thread(Watch) { IsBackground = true };
            watcher.Start();
        }

        private static object Field(object o, Type t, string name)
        {
            return t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private void Watch()
        {
            while (!done)
            {
                Form[] forms;
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }
                foreach (Form form in forms.Where(f => f.IsHandleCreated && f.Visible && !seen.Contains(f)))
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        seen.Add(form);
                        lock (Messages) Messages.Add((string)Field(form, form.GetType(), "msgbox_text"));
                        form.BeginInvoke(new Action(form.Close));
                    }
                    else if (form.GetType().Name == "DialogForm")
                    {
                        seen.Add(form);
                        FileDialog dialog = (FileDialog)Field(form, form.GetType(), "owner");
                        string path = files.Count > 0 ? files.Dequeue() : null;
                        form.BeginInvoke(new Action(() =>
                        {
                            if (path == null) { form.Close(); return; }
                            ((ComboBox)Field(dialog, typeof(FileDialog), "fileNameComboBox")).Text = path;
                            ((Button)Field(dialog, typeof(FileDialog), "openSaveButton")).PerformClick();
                        }));
                    }
                    else if (form.Modal)
                    {
                        seen.Add(form);
                        lock (Opened) Opened.Add(form.GetType().Name);
                        form.BeginInvoke(new Action(form.Close));
                    }
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits until a message came whose text holds part.</summary>
        public bool WaitMessage(string part, int ms = 10000)
        {
            return Ui.Until(() => { lock (Messages) return Messages.Any(m => m.Contains(part)); }, ms);
        }

        public void Dispose()
        {
            done = true;
            watcher.Join();
        }
    }

    static class Ui
    {
        /// <summary>Pumps this thread's window messages until the condition holds or ms pass.</summary>
        public static bool Until(Func<bool> condition, int ms = 10000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static T Get<T>(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
                t = t.BaseType;
            return (T)t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static string TempFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
        }
    }

    /// <summary>
    /// Runs a test's steps in a process of their own, this assembly (not its shadow copy) started
    /// by mono, where an unhandled exception on any thread ends the process as it ends the
    /// program; the test host (legacyUnhandledExceptionPolicy) would let that thread die unseen.
    /// The first Cable made there stops the test host's cables, as the first of any process does.
    /// </summary>
    static class Alone
    {
        private static void Main(string[] args)
        {
            typeof(Alone).Assembly.GetType(args[0]).GetMethod(args[1], BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        public static void Run(Action steps)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} {2}",
                new Uri(typeof(Alone).Assembly.CodeBase).LocalPath, steps.Method.DeclaringType.FullName, steps.Method.Name))
            {
                UseShellExecute = false, RedirectStandardError = true
            };
            using (Process child = Process.Start(info))
            {
                Task<string> errors = child.StandardError.ReadToEndAsync();
                if (!child.WaitForExit(60000))
                    child.Kill();
                Assert.True(child.HasExited && child.ExitCode == 0, errors.Result);
            }
        }
    }

    /// <summary>
    /// Virtual serial cables of stubs/vcable, a new one for each test that asks, so that no
    /// reader left from another test takes its bytes: the program's end at /dev/ttyUSB7n, the
    /// module's end at /tmp/ttl2eth-test-ttyn.
    /// </summary>
    class Cable
    {
        private static int count;
        public readonly string ProgramEnd;
        public readonly string ModuleEnd;
        private readonly Process socat;

        public Cable()
        {
            if (count == 0)
                Process.Start("pkill", "-f link=/tmp/ttl2eth-test-tty").WaitForExit();
            count++;
            ProgramEnd = "/dev/ttyUSB7" + count;
            ModuleEnd = "/tmp/ttl2eth-test-tty" + count;
            File.Delete(ProgramEnd);
            File.Delete(ModuleEnd);
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            ProcessStartInfo info = new ProcessStartInfo("bash", Path.Combine(root, "stubs/vcable/vcable.sh"))
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            info.EnvironmentVariables["PROGRAM_TTY"] = ProgramEnd;
            info.EnvironmentVariables["MODULE_TTY"] = ModuleEnd;
            socat = Process.Start(info);
            Assert.True(Ui.Until(() => File.Exists(ProgramEnd) && File.Exists(ModuleEnd)), "cable up");
            Thread.Sleep(500); // socat makes the ends raw, without echo, after it links them
        }

        /// <summary>Stops the cable as Ctrl+C does: socat removes both ends and their devices go.</summary>
        public void Unplug()
        {
            Process.Start("kill", "-INT " + socat.Id).WaitForExit();
            socat.WaitForExit();
        }

        public FileStream FarEnd()
        {
            return new FileStream(ModuleEnd, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        }
    }

    /// <summary>Firmware images in the format GetBELMEZAFileData reads.</summary>
    static class Images
    {
        /// <summary>
        /// A valid file: tag, complement pairs, header byte 6 the target type, byte 9 the series,
        /// byte 11 0x2? (2 serial, 3 network) and a payload whose sum makes the checksum.
        /// </summary>
        public static byte[] Make(byte type, bool net, int payloadLength)
        {
            byte[] file = new byte[512 + payloadLength];
            "ATK1".Select(c => (byte)c).ToArray().CopyTo(file, 0);
            file[4] = 0x55;
            file[5] = 0xAA;
            file[6] = type;
            file[9] = 1;
            file[11] = (byte)(net ? 0x23 : 0x22);
            for (int i = 0x100; i < 0x110; i += 2)
            {
                file[i] = (byte)i;
                file[i + 1] = (byte)~i;
            }
            Random random = new Random(payloadLength);
            for (int i = 512; i < file.Length; i++)
                file[i] = (byte)random.Next(256);
            file[512] &= 0xFE; // CTRL byte: the update flag is clear in a stored image
            byte sum = 0;
            for (int i = 4; i < file.Length - 1; i++)
                sum += file[i];
            file[file.Length - 1] = (byte)('K' - sum);
            return file;
        }
    }
}
