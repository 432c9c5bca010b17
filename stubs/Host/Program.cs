// Stand-in for the host application that starts the Phasor instrument and drives it over .NET
// Remoting; the real host cannot be had here. README.md names it.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace LVPhasorHost
{
    /// <summary>
    /// Prints the instrument's events as they come.
    /// </summary>
    public class HostEvents : MarshalByRefObject
    {
        public ManualResetEvent Loaded = new ManualResetEvent(false);

        public void OnLoaded(LVInstrumentEventArgs e)
        {
            Console.WriteLine("Loaded " + e.Index);
            Loaded.Set();
        }

        public void OnClosing(LVInstrumentEventArgs e)
        {
            Console.WriteLine("Closing " + e.Index);
        }

        public void OnSavingState(LVSavedStateEventArgs e)
        {
            Console.WriteLine("SavingState " + e.StateType.Name + " " + Program.Describe(e.State));
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public static class Program
    {
        private const string usage = "commands: language fr|en, table, save, restore, connect SERIAL, disconnect SERIAL, state, reset, close";

        /// <summary>
        /// LVPhasorHost.exe DATA_FILE [HOST_PORT [INSTRUMENT_PORT [INDEX]]]
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: LVPhasorHost.exe DATA_FILE [HOST_PORT [INSTRUMENT_PORT [INDEX]]]");
                return 2;
            }
            string dataFile = Path.GetFullPath(args[0]);
            int hostPort = args.Length > 1 ? int.Parse(args[1]) : 9100;
            int instrumentPort = args.Length > 2 ? int.Parse(args[2]) : 9101;
            int index = args.Length > 3 ? int.Parse(args[3]) : 0;

            RegisterChannel("LVPhasorHost", hostPort);
            RemotingServices.Marshal(new HostFactory(dataFile), "HostFactory.rem");

            Process instrumentProcess = new Process();
            instrumentProcess.StartInfo.FileName = "mono";
            instrumentProcess.StartInfo.Arguments = string.Format("\"{0}\" tcp://localhost:{1}/HostFactory.rem 0 {2} {3}",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LVPhasor.exe"), hostPort, index, instrumentPort);
            instrumentProcess.StartInfo.UseShellExecute = false;
            instrumentProcess.Start();

            HostEvents events = new HostEvents();
            IFactory factory = Connect(instrumentPort, events.OnLoaded, events.OnClosing, events.OnSavingState);
            if (!events.Loaded.WaitOne(TimeSpan.FromSeconds(60)))
            {
                Console.Error.WriteLine("The instrument did not load");
                return 1;
            }
            IWindowsFormProxy window = (IWindowsFormProxy)factory.CreateInstance(typeof(IWindowsFormProxy), null);
            window.SetConnectionState("DAI-" + index, LVEmsGlobal.ConnectionState.Connected);
            Console.WriteLine("Connected DAI-" + index);

            // the commands stop with the instrument, whether a command or its window closed it
            Thread commands = new Thread(delegate () { RunCommands(window); });
            commands.IsBackground = true;
            commands.Start();
            instrumentProcess.WaitForExit();
            Console.WriteLine("Instrument exited");
            return 0;
        }

        /// <summary>
        /// A loopback channel that also carries the instrument's events back.
        /// </summary>
        public static void RegisterChannel(string name, int port)
        {
            IDictionary properties = new Hashtable();
            properties["name"] = name;
            properties["port"] = port;
            properties["rejectRemoteRequests"] = true;
            BinaryServerFormatterSinkProvider serverSink = new BinaryServerFormatterSinkProvider();
            serverSink.TypeFilterLevel = TypeFilterLevel.Low;
            ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverSink), false);
        }

        /// <summary>
        /// Reaches the instrument's factory as soon as it serves, and subscribes its events
        /// before its window loads.
        /// </summary>
        public static IFactory Connect(int instrumentPort, InstrumentLoadedHandler loaded, InstrumentClosingHandler closing,
                                       InstrumentSavingStateHandler savingState)
        {
            string url = "tcp://localhost:" + instrumentPort + "/LVPhasorFactory.rem";
            IFactory factory = (IFactory)Activator.GetObject(typeof(IFactory), url);
            DateTime deadline = DateTime.Now.AddSeconds(60);
            while (true)
            {
                try
                {
                    IInstrument instrument = (IInstrument)factory.CreateInstance(typeof(IInstrument), null);
                    instrument.Loaded += loaded;
                    instrument.Closing += closing;
                    ((ISavingStateInstrument)instrument).SavingState += savingState;
                    return factory;
                }
                catch (Exception e)
                {
                    if (DateTime.Now > deadline)
                    {
                        throw new RemotingException("No instrument at " + url, e);
                    }
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// The public fields of a settings snapshot, as NAME=VALUE.
        /// </summary>
        public static string Describe(object state)
        {
            ArrayList fields = new ArrayList();
            foreach (FieldInfo field in state.GetType().GetFields())
            {
                fields.Add(field.Name + "=" + field.GetValue(state));
            }
            return string.Join(" ", (string[])fields.ToArray(typeof(string)));
        }

        private static void RunCommands(IWindowsFormProxy window)
        {
            IEmsSerializable saved = null;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                string command = words.Length > 0 ? words[0] : "";
                string argument = words.Length > 1 ? words[1] : null;
                if (command == "language" && argument != null)
                {
                    window.SetLanguage(argument);
                    Console.WriteLine("Language " + argument);
                }
                else if (command == "table")
                {
                    string instrument = null, instrumentName = null;
                    ArrayList signals = null, data = null;
                    window.GetTableSetting(ref instrument, ref instrumentName, ref signals);
                    window.GetTableData(ref data);
                    Console.WriteLine("Table " + instrument + " " + instrumentName);
                    for (int i = 0; i < signals.Count; i++)
                    {
                        Console.WriteLine(signals[i] + " = " + data[i]);
                    }
                }
                else if (command == "save")
                {
                    saved = window.GetSettings();
                    Console.WriteLine("Saved " + Describe(saved));
                }
                else if (command == "restore" && saved != null)
                {
                    window.SetSettings(saved, "1.0");
                    Console.WriteLine("Restored " + Describe(saved));
                }
                else if ((command == "connect" || command == "disconnect") && argument != null)
                {
                    window.SetConnectionState(argument, command == "connect"
                        ? LVEmsGlobal.ConnectionState.Connected : LVEmsGlobal.ConnectionState.Disconnected);
                    Console.WriteLine("State " + window.GetConnectionState());
                }
                else if (command == "state")
                {
                    Console.WriteLine("State " + window.GetConnectionState());
                }
                else if (command == "reset")
                {
                    window.ResetSettings();
                    Console.WriteLine("Reset");
                }
                else if (command == "close")
                {
                    try
                    {
                        window.Close();
                    }
                    catch (Exception e)
                    {
                        // the instrument may end its process before it answers
                        Console.Error.WriteLine("Close: " + e.Message);
                    }
                    return;
                }
                else
                {
                    Console.WriteLine(usage);
                }
            }
        }
    }
}
