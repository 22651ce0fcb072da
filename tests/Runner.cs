using System;
using System.Diagnostics;
using System.IO;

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

        /// <summary>Runs out/&lt;exe&gt; with the arguments and no input; returns the exit code, stdout in output, stderr in LastError.</summary>
        public static int Run(string runDir, string exe, string args, out string output, params string[] env)
        {
            var psi = new ProcessStartInfo("bash", "\"" + Root + "/stubs/run\" \"" + Root + "/out/" + exe + "\" " + args)
            {
                WorkingDirectory = runDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
            };
            psi.EnvironmentVariables["RUN_DIR"] = runDir;
            for (int i = 0; i + 1 < env.Length; i += 2) psi.EnvironmentVariables[env[i]] = env[i + 1];
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Close();
                var err = p.StandardError.ReadToEndAsync();
                output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException(exe + " " + args); }
                p.WaitForExit();
                LastError = err.Result;
                return p.ExitCode;
            }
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
