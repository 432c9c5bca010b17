using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;
using LVPhasorHost;
using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments.LVPhasor;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using Xunit;

namespace LVPhasor.Tests
{
    [CollectionDefinition("Instrument")]
    public class InstrumentCollection : ICollectionFixture<InstrumentFixture>
    {
    }

    /// <summary>
    /// Records the instrument's events for the tests, as the host's sink prints them.
    /// </summary>
    public class EventLog : MarshalByRefObject
    {
        public readonly ArrayList Events = ArrayList.Synchronized(new ArrayList());

        public void OnLoaded(LVInstrumentEventArgs e) { Events.Add("Loaded " + e.Index); }

        public void OnClosing(LVInstrumentEventArgs e) { Events.Add("Closing " + e.Index); }

        public void OnSavingState(LVSavedStateEventArgs e) { Events.Add("SavingState " + Program.Describe(e.State)); }

        public override object InitializeLifetimeService() { return null; }
    }

    /// <summary>
    /// The instrument started as its Main starts it, in this process, with the host's part
    /// played by the host and DAI stand-ins: the host's factory served on a loopback port,
    /// the instrument's events subscribed at once, the DAI reported Connected once it loaded.
    /// </summary>
    public class InstrumentFixture : IDisposable
    {
        public const int Index = 3;
        public const int HostPort = 9300;
        public const int InstrumentPort = 9301;

        public static readonly string[] Readings = new string[] {
            "120 0 50", "120 -120 50", "120 120 50", "60 45 50", "2 -30 50", "2 -150 50", "2 90 50", "1 10 50" };

        public readonly string DataFile = Path.Combine(Path.GetTempPath(), "lvphasor-tests.txt");
        public readonly HostFactory Host;
        public readonly EventLog Log = new EventLog();
        public readonly IFactory Factory;
        public readonly IWindowsFormProxy Window;
        /// <summary>The table rows shown as the window opened.</summary>
        public readonly string[] RowsAtStart;

        private Thread uiThread;

        public InstrumentFixture()
        {
            File.WriteAllLines(DataFile, Readings);
            // saved by an earlier run: I3 On, 20 V per division
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(typeof(LVPhasorMain).Assembly.Location), "Phasor.xml"),
                "<Settings><Setting Id=\"0\">_20_V</Setting><Setting Id=\"8\">On</Setting></Settings>");

            Program.RegisterChannel("TestHost", HostPort);
            Host = new HostFactory(DataFile);
            RemotingServices.Marshal(Host, "HostFactory.rem");

            uiThread = new Thread(delegate () {
                LVPhasorMain.Main(new string[] { "tcp://localhost:" + HostPort + "/HostFactory.rem", "0", Index.ToString(), InstrumentPort.ToString() });
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();

            Factory = Program.Connect(InstrumentPort, Log.OnLoaded, Log.OnClosing, Log.OnSavingState);
            WaitUntil(delegate { return Log.Events.Count > 0; }, () => "Loaded");
            RowsAtStart = OnUi(delegate {
                return Graphic.Controls.OfType<LVLabel>().Where(l => l.Visible && l.Name.StartsWith("LabelPhasor") && l.Name != "LabelPhasorTitle").Select(l => l.Text).ToArray();
            });
            Window = (IWindowsFormProxy)Factory.CreateInstance(typeof(IWindowsFormProxy), null);
            Window.SetConnectionState("TEST-" + Index, LVEmsGlobal.ConnectionState.Connected);
        }

        public static void WaitUntil(Func<bool> condition, Func<string> waitingFor)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out waiting for " + waitingFor());
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The DAI that the host hands the instrument.
        /// </summary>
        public IEmsDaiController Dai
        {
            get { return (IEmsDaiController)Host.GetMultiInstanceOf(typeof(IEmsDaiController), 0); }
        }

        public LVPhasorModuleForm Form
        {
            get { return (LVPhasorModuleForm)RaltaLia.Instruments.LVPhasor.LVPhasor.GetApp().MainForm; }
        }

        public LVCommonSettings Settings
        {
            get { return RaltaLia.Instruments.LVPhasor.LVPhasor.GetApp().Module.Settings; }
        }

        public T OnUi<T>(Func<T> function)
        {
            return (T)Form.Invoke(function);
        }

        public void OnUi(MethodInvoker action)
        {
            Form.Invoke(action);
        }

        public LVPhasorGraphic Graphic
        {
            get { return Form.Controls.OfType<LVPhasorGraphic>().Single(); }
        }

        public LVSettingsPanel ColorPanel
        {
            get { return (LVSettingsPanel)Form.Controls.Find("LVPhasorColorSettingsPanel", true).Single(); }
        }

        public LVGraphicPanel Panel
        {
            get { return Graphic.Controls.OfType<LVGraphicPanel>().Single(); }
        }

        public Control Label(string name)
        {
            return Graphic.Controls.Find(name, false).Single();
        }

        public ToolStripItem Button(string name)
        {
            return Form.Controls.OfType<ToolStrip>().Single().Items[name];
        }

        /// <summary>
        /// The grid's rows as "category/name".
        /// </summary>
        public string[] Rows(LVSettingsPanel panel)
        {
            return OnUi(delegate { return RowsOf(Grid(panel).SelectedObject).Select(RowName).ToArray(); });
        }

        /// <summary>
        /// Edits a row of the grid as the grid does.
        /// </summary>
        public void SetRow(LVSettingsPanel panel, string row, object value)
        {
            OnUi(delegate {
                object bag = Grid(panel).SelectedObject;
                RowsOf(bag).Single(candidate => RowName(candidate) == row).SetValue(bag, value);
            });
        }

        public object RowValue(LVSettingsPanel panel, string row)
        {
            return OnUi(delegate {
                object bag = Grid(panel).SelectedObject;
                return RowsOf(bag).Single(candidate => RowName(candidate) == row).GetValue(bag);
            });
        }

        private static PropertyDescriptor[] RowsOf(object bag)
        {
            return TypeDescriptor.GetProperties(bag).Cast<PropertyDescriptor>().ToArray();
        }

        private static string RowName(PropertyDescriptor row)
        {
            return row.Category.Trim() + "/" + row.DisplayName;
        }

        private static PropertyGrid Grid(LVSettingsPanel panel)
        {
            return panel.Controls.OfType<PropertyGrid>().Single();
        }

        public void Set(LVPhasorSettings.Setting setting, object value)
        {
            OnUi(delegate { Settings[(int)setting].Value = value; });
        }

        /// <summary>
        /// Sets every channel Off but those named, E1 the reference.
        /// </summary>
        public void Channels(params LVPhasorSettings.Setting[] on)
        {
            Set(LVPhasorSettings.Setting.RefPhasor, LVPhasorSettings.RefPhasor.E1);
            foreach (LVPhasorSettings.Setting channel in new LVPhasorSettings.Setting[] {
                LVPhasorSettings.Setting.E1, LVPhasorSettings.Setting.E2, LVPhasorSettings.Setting.E3, LVPhasorSettings.Setting.E4,
                LVPhasorSettings.Setting.I1, LVPhasorSettings.Setting.I2, LVPhasorSettings.Setting.I3, LVPhasorSettings.Setting.I4 })
            {
                Set(channel, on.Contains(channel) ? OnOffEnumFullText.On : OnOffEnumFullText.Off);
            }
        }

        /// <summary>
        /// Presses Refresh with these readings in the DAI's data file (the defaults where none).
        /// </summary>
        public void Acquire(params string[] readings)
        {
            File.WriteAllLines(DataFile, readings.Length > 0 ? readings : Readings);
            OnUi(delegate { Button("refreshButton").PerformClick(); });
        }

        /// <summary>
        /// The colour that the diagram shows at that many divisions from the centre, at that
        /// angle.
        /// </summary>
        public Color PixelAt(double divisions, double angle)
        {
            return OnUi(delegate {
                Size size = Panel.Size;
                using (Bitmap bitmap = new Bitmap(size.Width, size.Height))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        Panel.Print(g, Point.Empty, size);
                    }
                    double step = (Math.Min(size.Width, size.Height) / 2.0 - 10) / 5;
                    double radians = angle * Math.PI / 180;
                    return bitmap.GetPixel((int)(size.Width / 2.0 + divisions * step * Math.Cos(radians)),
                                           (int)(size.Height / 2.0 - divisions * step * Math.Sin(radians)));
                }
            });
        }

        public void Dispose()
        {
            Window.Close();
            uiThread.Join(TimeSpan.FromSeconds(30));
        }
    }
}
