/*
 * Tests the PDA server's licence check and two MainForm settings. FenneRelLicenceTests compiles a
 * driver program with CodeDom, runs it under mono in a temporary folder, and reads what it prints
 * to see what the licence dialogs showed and how Main ended. PdaServerFormsTests works on the
 * shared fixture's MainForm. It runs UI actions through OnUiThread, which closes any message box
 * they open and collects its text, and then checks the setup file and the log windows.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.CSharp;
using PDA_Server;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test gets its own temporary folder, so a licence file written in one run cannot reach
    /// another.
    /// </summary>
    public class FenneRelLicenceTests
    {
        // Runs FenneRel.exe's Main inside a small driver process, which plays the operator: it
        // reads the dialog's system key, enters a wrong serial, closes the error box and then
        // cancels the dialog again.
        const string Driver = @"
using System; using System.Linq; using System.Reflection; using System.Threading; using System.Windows.Forms;
static class Driver {
  static Form Wait(Func<Form, bool> match) {
    for (int i = 0; i < 300; i++) {
      try { Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x)); if (f != null) return f; } catch (InvalidOperationException) {}
      Thread.Sleep(100);
    }
    Console.WriteLine(""timeout""); Environment.Exit(3); return null;
  }
  [STAThread] static void Main(string[] args) {
    Assembly fenneRel = Assembly.LoadFrom(args[0]);
    AppDomain.CurrentDomain.AssemblyResolve += (s, e) => Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(args[0]), new AssemblyName(e.Name).Name + "".dll""));
    new Thread(() => {
      if (args.Length > 1) {
        Form failed = Wait(f => f.Text == ""PDAServerError"");
        failed.Invoke((MethodInvoker)delegate { Console.WriteLine(""failed="" + failed.Controls[""textBox""].Text); failed.Close(); });
        return;
      }
      Form serial = Wait(f => f.GetType().Name == ""SerialForm"");
      serial.Invoke((MethodInvoker)delegate {
        Console.WriteLine(""key="" + serial.Controls[""txtMacAddr""].Text);
        serial.Controls[""txtSerial""].Text = ""0123-4567-89AB"";
        ((Button)serial.Controls[""btnOk""]).PerformClick(); });
      Form error = Wait(f => f.Text == ""Error"");
      FieldInfo text = error.GetType().GetField(""msgbox_text"", BindingFlags.NonPublic | BindingFlags.Instance);
      Console.WriteLine(""error="" + text.GetValue(error));
      error.Invoke((MethodInvoker)error.Close);
      Form again = Wait(f => f.GetType().Name == ""SerialForm"" && f != serial);
      again.Invoke((MethodInvoker)again.Close);
    }) { IsBackground = true }.Start();
    fenneRel.EntryPoint.Invoke(null, null);
    Console.WriteLine(""main returned"");
  }
}";

        // Compiles a driver into a fresh folder (for FenneRel, the licence file's folder) and runs
        // it there with the path of the assembly it loads and the arguments after it; gives its
        // output and exit code.
        internal static string RunDriver(string driver, string dir, string assembly, string args, out int exitCode)
        {
            // The driver references only framework assemblies. It loads the tested assembly at run
            // time from the path given as its first argument.
            var options = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Windows.Forms.dll" }, Path.Combine(dir, "Driver.exe"));
            options.GenerateExecutable = true;
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, driver);
            Assert.False(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<CompilerError>()));

            // The tested assembly comes from the test output folder, while the process's working
            // folder is dir.
            string loaded = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assembly);
            // args is appended as is, so it must start with a space: " failed" gives Driver.exe
            // "<path>" failed.
            var start = new ProcessStartInfo("mono", "Driver.exe \"" + loaded + "\"" + args)
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            // MONO_IOMAP=all has mono map path case and backslashes when it opens files.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Output is read asynchronously before the wait, so a full pipe cannot stall the
                // child before it exits.
                var read = process.StandardOutput.ReadToEndAsync();
                bool exited = process.WaitForExit(60000);
                if (!exited)
                {
                    // A process still running after 60 seconds is killed, and whatever it printed
                    // is kept for the assertion message.
                    process.Kill();
                }
                // If the reader has not finished within 5 more seconds, the output is taken as
                // empty.
                string output = read.Wait(5000) ? read.Result : "";
                Assert.True(exited, output);
                exitCode = process.ExitCode;
                return output;
            }
        }

        internal static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fennerel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void WithoutLicenceItShowsTheSystemKeyRejectsAWrongSerialAndEndsOnCancel()
        {
            string dir = NewFolder();
            // No extra arguments, so the driver takes the serial-dialog path.
            string output = RunDriver(Driver, dir, "FenneRel.exe", "", out int exitCode);
            // This machine's adapters that are up, as the dialog shows them: hex digits without colons
            // (with none, as in a network namespace of loopback alone, the code's default key).
            var keys = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up && nic.GetPhysicalAddress().GetAddressBytes().Length > 0)
                .Select(nic => nic.GetPhysicalAddress().ToString()).DefaultIfEmpty("AABBCCDDEEFF");
            string key = output.Split('\n').FirstOrDefault(line => line.StartsWith("key="));
            Assert.True(key != null, output);
            // The key the driver printed from txtMacAddr must be one of these values.
            Assert.Contains(key.Substring(4).Trim(), keys);
            Assert.Contains("error=Invalidate serial key", output);
            // Cancelling the second dialog ends the process with exit code 1 before Main returns,
            // so "main returned" is never printed.
            Assert.DoesNotContain("main returned", output);
            Assert.Equal(1, exitCode);
            // A rejected serial leaves no licens.lic behind.
            Assert.False(File.Exists(Path.Combine(dir, "licens.lic")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ALicenceFileWithoutKeyEndsWithTheErrorShown()
        {
            string dir = NewFolder();
            // With a licence file that has no key, the driver waits for the PDAServerError window,
            // prints its text and closes it. Main then returns normally.
            File.WriteAllText(Path.Combine(dir, "licens.lic"), "<Licence/>");
            string output = RunDriver(Driver, dir, "FenneRel.exe", " failed", out _);
            Assert.Contains("failed=Main has caught an Exception.", output);
            Assert.Contains("main returned", output);
            Directory.Delete(dir, true);
        }
    }

    [Collection("PdaServer")]
    public class PdaServerFormsTests
    {
        readonly PdaServerFixture fixture;

        public PdaServerFormsTests(PdaServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Reads a private instance field by reflection; GetValue on a null FieldInfo throws if the
        /// name is wrong.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T) owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // Runs the action on MainForm's thread while closing every message box it opens; returns their texts.
        string[] OnUiThread(Action action)
        {
            var texts = new System.Collections.Generic.List<string>();
            // BeginInvoke rather than Invoke, because a message box opened by the action blocks
            // the UI thread. This thread must keep polling and close the box.
            IAsyncResult done = fixture.Form.BeginInvoke(action);
            var watch = Stopwatch.StartNew();
            while (!done.IsCompleted && watch.ElapsedMilliseconds < 20000)
            {
                // ToArray copies OpenForms before filtering, because the UI thread may open or
                // close forms while the list is read.
                Form box = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    texts.Add(Field<string>(box, "msgbox_text"));
                    box.Invoke((MethodInvoker) box.Close);
                }
                Thread.Sleep(50);
            }
            // Fails if the action has not finished after 20 seconds. EndInvoke rethrows any
            // exception the action threw.
            Assert.True(done.IsCompleted, "MainForm's thread did not return");
            fixture.Form.EndInvoke(done);
            return texts.ToArray();
        }

        /// <summary>
        /// Reads the farm id as saved in the setup file, not as held in memory.
        /// </summary>
        string SavedFarmId()
        {
            var setup = new XmlDocument();
            setup.Load(fixture.SetupFile);
            return setup.GetElementsByTagName("UserDataFarmId")[0].InnerText;
        }

        [Fact]
        public void FarmIdSpinnerSavesTheNewIdAndWarnsOnceThatARestartIsNeeded()
        {
            var spinner = Field<NumericUpDown>(fixture.Form, "numFarmId");
            // Each spinner change is saved at once, but only the first one warns about a restart.
            // Going back to 1 therefore shows no box and restores the value the fixture wrote.
            string[] first = OnUiThread(() => spinner.Value = 7);
            Assert.Equal("7", SavedFarmId());
            string[] second = OnUiThread(() => spinner.Value = 1);
            Assert.Equal("1", SavedFarmId());
            Assert.Contains("restart", Assert.Single(first));
            Assert.Empty(second);
        }

        [Fact]
        public void WithLegalPcIdsTheViewMenuShowsAndItsLogWindowsShowWhatLoggerWrote()
        {
            // With the fixture's LEGAL_PCIDS.txt in place, the View menu must be visible.
            Assert.True(Field<MenuItem>(fixture.Form, "menuItemView").Visible);
            // A fresh marker tells this run's lines apart from older ones in the log files.
            string marker = Guid.NewGuid().ToString("N");
            Logger.Instance.LogALineToErrorFile("error " + marker);
            Logger.Instance.LogALineToProgressFile("progress " + marker);
            // Each entry holds the menu field, the window title, the prefix that must appear and
            // the prefix that must not, so each window must show its own log only.
            foreach (string[] log in new[] { new[] { "menuItemShowErrorLog", "Error Log", "error", "progress" }, new[] { "menuItemShowProgressLog", "Progress Log", "progress", "error" } })
            {
                Form window = null;
                OnUiThread(() =>
                {
                    Field<MenuItem>(fixture.Form, log[0]).PerformClick();
                    // Last picks the newest window with that title in case an earlier one is still
                    // open.
                    window = Application.OpenForms.Cast<Form>().Last(f => f.Text == log[1]);
                });
                // The lines are copied while the window is open; the window is then closed on the
                // UI thread before the assertions run.
                var lines = Field<ListBox>(window, "listBox").Items.Cast<string>().ToArray();
                OnUiThread(window.Close);
                Assert.Contains(lines, line => line.EndsWith(log[2] + " " + marker));
                Assert.DoesNotContain(lines, line => line.EndsWith(log[3] + " " + marker));
            }
        }
    }
}
