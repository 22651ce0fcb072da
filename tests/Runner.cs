using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

// The programs under test share one X display and Mono's machine stores: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>Starts a built program the way a user does: through stubs/run, in a run folder of the test's own.</summary>
    static class Runner
    {
        public static readonly string Root = FindRoot();
        public static string LastError;

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Program.sln"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        /// <summary>A new empty run folder; the program runs in it and stubs/run keeps its registry and install tree there.</summary>
        public static string NewRunDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "run-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The manager's install path (NorreZo5 installpath) in a run folder: stubs/run links it to install/.</summary>
        public static string Manager(string runDir)
        {
            return Path.Combine(runDir, "ralmeno", "NorreZo5", "Manager");
        }

        /// <summary>The folder of a registry key in the run's Mono registry (HKLM), as Mono keeps it: lower case.</summary>
        public static string RegistryKey(string runDir, string key)
        {
            return Path.Combine(runDir, "registry", "LocalMachine", key.ToLowerInvariant().Replace('\\', '/'));
        }

        /// <summary>Writes string values of an HKLM key into the run's registry before a run (the seed keeps them).</summary>
        public static void SetRegistry(string runDir, string key, params string[] nameValues)
        {
            var values = new XElement("values");
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
                values.Add(new XElement("value", new XAttribute("name", nameValues[i]), new XAttribute("type", "string"), nameValues[i + 1]));
            Directory.CreateDirectory(RegistryKey(runDir, key));
            values.Save(Path.Combine(RegistryKey(runDir, key), "values.xml"));
        }

        /// <summary>A string value of an HKLM key in the run's registry, or null.</summary>
        public static string GetRegistry(string runDir, string key, string name)
        {
            string file = Path.Combine(RegistryKey(runDir, key), "values.xml");
            if (!File.Exists(file)) return null;
            return XDocument.Load(file).Root.Elements("value").Where(v => (string)v.Attribute("name") == name).Select(v => v.Value).FirstOrDefault();
        }

        /// <summary>The text of every event log entry the run wrote.</summary>
        public static string EventLog(string runDir)
        {
            string dir = Path.Combine(runDir, "eventlog");
            if (!Directory.Exists(dir)) return "";
            return string.Join("\n", Directory.GetFiles(dir, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText)).Replace("\0", "");
        }

        /// <summary>Starts out/&lt;exe&gt; (or the exe at a full path) with the arguments and no input, in the run folder.</summary>
        public static Process Start(string runDir, string exe, string args, params string[] env)
        {
            return StartWithInput(runDir, exe, args, null, env);
        }

        /// <summary>Start, with a line (if not null) on the program's standard input.</summary>
        public static Process StartWithInput(string runDir, string exe, string args, string input, params string[] env)
        {
            var psi = new ProcessStartInfo("bash", "\"" + Root + "/stubs/run\" \"" + Path.Combine(Root, "out", exe) + "\" " + args)
            {
                WorkingDirectory = runDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
            };
            psi.EnvironmentVariables["RUN_DIR"] = runDir;
            for (int i = 0; i + 1 < env.Length; i += 2) psi.EnvironmentVariables[env[i]] = env[i + 1];
            var p = Process.Start(psi);
            if (input != null) p.StandardInput.WriteLine(input);
            p.StandardInput.Close();
            return p;
        }

        /// <summary>Runs the program to its end; returns the exit code, stdout in output, stderr in LastError.</summary>
        public static int Run(string runDir, string exe, string args, out string output, params string[] env)
        {
            return RunWithInput(runDir, exe, args, null, out output, env);
        }

        /// <summary>Run, with a line (if not null) on the program's standard input.</summary>
        public static int RunWithInput(string runDir, string exe, string args, string input, out string output, params string[] env)
        {
            using (var p = StartWithInput(runDir, exe, args, input, env))
            {
                var err = p.StandardError.ReadToEndAsync();
                output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(400000)) { p.Kill(); throw new TimeoutException(exe + " " + args); }
                p.WaitForExit();
                LastError = err.Result;
                return p.ExitCode;
            }
        }

        /// <summary>Shows a form of out/&lt;exe&gt; through tests/Driver and plays the steps on it; returns the exit code, what the steps printed in output.</summary>
        public static int Drive(string runDir, string exe, string formType, out string output, params string[] steps)
        {
            return DriveWith(new string[0], runDir, exe, formType, out output, steps);
        }

        /// <summary>Drive, with environment variables (name, value ...) for the program.</summary>
        public static int DriveWith(string[] env, string runDir, string exe, string formType, out string output, params string[] steps)
        {
            string args = "\"" + Path.Combine(Root, "out", exe) + "\" " + formType;
            foreach (string step in steps) args += " \"" + step + "\"";
            return Run(runDir, Path.Combine(Root, "tests", "Driver", "bin", "Driver.exe"), args, out output, env);
        }

        /// <summary>Waits up to a minute for the run's event log to hold the text (in any case: some logs lower it).</summary>
        public static bool WaitForEventLog(string runDir, string text)
        {
            var wait = Stopwatch.StartNew();
            while (!EventLog(runDir).ToLower().Contains(text.ToLower()) && wait.Elapsed.TotalSeconds < 60) System.Threading.Thread.Sleep(200);
            return EventLog(runDir).ToLower().Contains(text.ToLower());
        }

        /// <summary>A TCP port nothing listens on now.</summary>
        public static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Runs a tool (certmgr, openssl ...) and fails the test when it fails.</summary>
        public static void Tool(string file, string args, string workDir, params string[] env)
        {
            var psi = new ProcessStartInfo(file, args) { WorkingDirectory = workDir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            for (int i = 0; i + 1 < env.Length; i += 2) psi.EnvironmentVariables[env[i]] = env[i + 1];
            using (var p = Process.Start(psi))
            {
                string text = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new Exception(file + " " + args + ": " + text);
            }
        }
    }
}
