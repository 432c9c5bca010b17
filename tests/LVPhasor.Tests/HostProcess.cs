using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace LVPhasor.Tests
{
    /// <summary>
    /// The host stand-in run as its users run it, starting the instrument as instance 5: its
    /// commands typed in, its lines read back.
    /// </summary>
    public class HostProcess : IDisposable
    {
        private const int instrumentPort = 9311;

        private Process process = new Process();
        private ArrayList lines = ArrayList.Synchronized(new ArrayList());

        public HostProcess(string dataFile)
        {
            process.StartInfo.FileName = "mono";
            process.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\" 9310 {2} 5",
                Path.Combine(Path.GetDirectoryName(typeof(HostProcess).Assembly.Location), "LVPhasorHost.exe"), dataFile, instrumentPort);
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.OutputDataReceived += delegate (object sender, DataReceivedEventArgs e) {
                if (e.Data != null)
                {
                    lines.Add(e.Data);
                }
            };
            process.Start();
            process.BeginOutputReadLine();
        }

        public void WaitFor(string line)
        {
            InstrumentFixture.WaitUntil(() => lines.Contains(line), () => line + " among " + string.Join(" | ", lines.ToArray()));
        }

        public string[] Lines
        {
            get { return (string[])lines.ToArray(typeof(string)); }
        }

        public void Send(string command)
        {
            process.StandardInput.WriteLine(command);
            process.StandardInput.Flush();
        }

        /// <summary>
        /// The instrument's window, reached as the host reaches it.
        /// </summary>
        public IWindowsFormProxy Window()
        {
            IFactory factory = (IFactory)Activator.GetObject(typeof(IFactory), "tcp://localhost:" + instrumentPort + "/LVPhasorFactory.rem");
            return (IWindowsFormProxy)factory.CreateInstance(typeof(IWindowsFormProxy), null);
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill();
            }
            process.WaitForExit();
        }
    }
}
