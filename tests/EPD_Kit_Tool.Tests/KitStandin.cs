/*
 * Runs kit_standin.py with python3 on a /dev/ttyUSB path, giving it an output folder named after
 * the port, and gathers its stdout lines as they arrive. Tests wait on those lines by their start.
 * The constructor waits for the "kit " line, and HeldOpen looks for that line's last word among
 * this process's open files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace EPD_Kit_Tool.Tests
{
    /// <summary>
    /// Runs stubs/kit_standin.py on a /dev/ttyUSB link and keeps the lines it prints.
    /// </summary>
    public sealed class KitStandin : IDisposable
    {
        public readonly string Port;
        private readonly Process process;
        private readonly List<string> lines = new List<string>();

        public KitStandin(string port, string options = "")
        {
            Port = port;
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "kit_standin.py"))) dir = Path.GetDirectoryName(dir);
            // /dev/ttyUSB90 gives <temp>/kitttyUSB90.
            string output = Path.Combine(Path.GetTempPath(), "kit" + Path.GetFileName(port));
            Directory.CreateDirectory(output);
            process = Process.Start(new ProcessStartInfo("python3",
                "\"" + Path.Combine(dir, "stubs", "kit_standin.py") + "\" " + port + " --out \"" + output + "\" " + options)
            { UseShellExecute = false, RedirectStandardOutput = true });
            // A null line marks the end of the output and is not kept.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            Assert.NotNull(WaitFor("kit "));
        }

        public string[] Lines
        {
            get { lock (lines) return lines.ToArray(); }
        }

        /// <summary>The last line that starts with the text, once count such lines have come; null after the time.</summary>
        public string WaitFor(string start, int count = 1, int ms = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Looks at least once, even when ms is 0.
            do
            {
                string[] lines = Lines.Where(l => l.StartsWith(start)).ToArray();
                if (lines.Length >= count) return lines.Last();
                Thread.Sleep(50);
            } while (sw.ElapsedMilliseconds < ms);
            return null;
        }

        /// <summary>What the command prints.</summary>
        public static string Run(string command, string arguments)
        {
            Process run = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            return output;
        }

        /// <summary>True while this process holds the port open.</summary>
        public bool HeldOpen
        {
            get
            {
                string pts = WaitFor("kit ").Split(' ').Last();
                // Reads the fd links under /proc for this process. The "-> " before the name and
                // the newline after it stop a longer device path from matching.
                return Run("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd").Contains("-> " + pts + "\n");
            }
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            // Removes the port path if it is still there after the script has ended.
            if (File.Exists(Port)) File.Delete(Port);
        }
    }
}
