/*
 * Places the phasor instrument's window inside the host's window and ties it to the module's
 * settings. On load it sets the graphic's titles, pushes the loaded settings back through the
 * module and refreshes both grids. The connection state decides whether Refresh is available and,
 * on connecting, sends all settings to the DAI. Refresh reads the DAI's phasor data into the
 * graphic, and Print lays the diagram and its table out on one page. The table methods give the
 * host 24 headings and 24 values in matching order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Instruments.LVPhasor.Resources.Translation;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// The instrument's main window: the phasor graphic with its table, the phasor and colour
    /// grids beside it, and a tool strip to refresh and print.
    /// </summary>
    public class LVPhasorModuleForm : Form
    {
        private static readonly string[] channels = new string[] { "E1", "E2", "E3", "E4", "I1", "I2", "I3", "I4" };

        private LVPhasorGraphic phasorGraphic;
        private LVPhasorSettingsPanel phasorSettingsPanel;
        private LVPhasorColorSettingsPanel colorSettingsPanel;
        private Panel settingsArea;
        private ToolStrip toolStrip;
        private ToolStripButton refreshButton;
        private ToolStripButton printButton;

        private IntPtr mParentWindow;
        private LVEmsGlobal.ConnectionState mConnectionState = LVEmsGlobal.ConnectionState.Disconnected;

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <param name="hParent">the host's window, which the form places itself in; 0 for none</param>
        public LVPhasorModuleForm(IntPtr hParent)
        {
            InitializeComponent();
            mParentWindow = hParent;
            if (mParentWindow != IntPtr.Zero)
            {
                // Reading Handle creates the window if it does not exist yet, so the call has a
                // window to move into the host's.
                SetParent(Handle, mParentWindow);
            }
        }

        public LVPhasorSettingsPanel PhasorSettingsPanel
        {
            get { return phasorSettingsPanel; }
        }

        /// <summary>
        /// Takes the form out of the host's window.
        /// </summary>
        public void releaseParent()
        {
            if (mParentWindow != IntPtr.Zero)
            {
                // A null new parent makes the desktop the parent again, so the form becomes a
                // top-level window.
                SetParent(Handle, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Runs once LVPhasor exists: the graphic, the grids and the table titles follow the
        /// loaded settings before the host hears of the Load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            phasorGraphic.Initialize();
            LVPhasor.GetApp().Settings[(int)LVPhasorAppSettings.Setting.Language].SettingChanged += new EventHandler(OnLanguageChanged);
            // Called once directly so the titles are set now instead of only on the first language
            // change.
            OnLanguageChanged(this, EventArgs.Empty);

            LVPhasorModule module = LVPhasor.GetApp().Module;
            LVPhasorEmsSerializable loaded = new LVPhasorEmsSerializable();
            module.GetSettings(ref loaded);
            // Reads every setting into a fresh serializable and writes the same values back
            // through SetSettings, which here already runs on the window's thread and so needs no
            // Invoke.
            module.SetSettings(loaded, null);

            phasorSettingsPanel.RefreshGrid();
            colorSettingsPanel.RefreshGrid();
            base.OnLoad(e);
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            phasorGraphic.TextLabelACTitle = Strings.LKEY_442;
            phasorGraphic.TextLabelPhaseTitle = Strings.LKEY_443;
            phasorGraphic.TextLabelFrequencyTitle = Strings.LKEY_444;
        }

        /// <summary>
        /// Puts each phasor setting back to the default that LVPhasorSettings gives it.
        /// </summary>
        public void ResetSettings()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ResetSettings));
                return;
            }
            LVCommonSettings settings = LVPhasor.GetApp().Module.Settings;
            // Serves only as the source of default values; each id copies one default across, and
            // afterwards only the phasor grid is redrawn.
            LVPhasorModuleSettings defaults = new LVPhasorModuleSettings();
            foreach (int id in Enum.GetValues(typeof(LVPhasorSettings.Setting)))
            {
                settings[id].Value = defaults[id].Value;
            }
            phasorSettingsPanel.RefreshGrid();
        }

        public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
        {
            instrument = "LVPhasor";
            instrumentName = Text;
            setting = new ArrayList();
            // Title-major: all eight channels under the AC title, then phase, then frequency,
            // giving 24 headings, each the channel name, a space and the title.
            foreach (string title in new string[] { Strings.LKEY_442, Strings.LKEY_443, Strings.LKEY_444 })
            {
                foreach (string channel in channels)
                {
                    setting.Add(channel + " " + title);
                }
            }
        }

        public void GetTableData(ref ArrayList data)
        {
            // The 24 values keep the order of GetTableSetting's headings: AC, then phase, then
            // frequency, with E1..E4 before I1..I4. Changing one list means changing the other.
            data = new ArrayList(new string[] {
                phasorGraphic.TextLabelACE1, phasorGraphic.TextLabelACE2, phasorGraphic.TextLabelACE3, phasorGraphic.TextLabelACE4,
                phasorGraphic.TextLabelACI1, phasorGraphic.TextLabelACI2, phasorGraphic.TextLabelACI3, phasorGraphic.TextLabelACI4,
                phasorGraphic.TextLabelPhaseE1, phasorGraphic.TextLabelPhaseE2, phasorGraphic.TextLabelPhaseE3, phasorGraphic.TextLabelPhaseE4,
                phasorGraphic.TextLabelPhaseI1, phasorGraphic.TextLabelPhaseI2, phasorGraphic.TextLabelPhaseI3, phasorGraphic.TextLabelPhaseI4,
                phasorGraphic.TextLabelFrequencyE1, phasorGraphic.TextLabelFrequencyE2, phasorGraphic.TextLabelFrequencyE3, phasorGraphic.TextLabelFrequencyE4,
                phasorGraphic.TextLabelFrequencyI1, phasorGraphic.TextLabelFrequencyI2, phasorGraphic.TextLabelFrequencyI3, phasorGraphic.TextLabelFrequencyI4 });
        }

        /// <summary>
        /// Refreshing is possible while the DAI is connected; on connecting, every setting goes
        /// to the DAI.
        /// </summary>
        public void SetConnectionState(string serialNumber, LVEmsGlobal.ConnectionState state)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { SetConnectionState(serialNumber, state); });
                return;
            }
            // Every state is stored, but only Connected enables Refresh and writes the settings.
            // Write switches each DAI input to match its channel and the reference.
            mConnectionState = state;
            refreshButton.Enabled = (state == LVEmsGlobal.ConnectionState.Connected);
            if (state == LVEmsGlobal.ConnectionState.Connected)
            {
                LVPhasor.GetApp().Module.Settings.Write();
            }
        }

        public LVEmsGlobal.ConnectionState GetConnectionState()
        {
            return mConnectionState;
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            // The cast holds because Main builds the module with an LVPhasorModuleSettings. On any
            // error from Refresh, the graphic keeps its previous data.
            LVPhasorModuleSettings settings = (LVPhasorModuleSettings)LVPhasor.GetApp().Module.Settings;
            if (settings.Refresh() == LVEmsGlobal.ErrorType.NoError)
            {
                phasorGraphic.UpdateData(settings.Controller.GetPhasorData());
            }
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            PrintDocument document = new PrintDocument();
            document.PrintPage += new PrintPageEventHandler(OnPrintPage);
            // HasMorePages is never set, so the document ends after the single page that
            // OnPrintPage draws.
            document.Print();
        }

        /// <summary>
        /// One page: the diagram, then the scales, the reference and the table below it.
        /// </summary>
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // In points: Mono places printed text in points whatever the page unit, so the lines
            // take the same unit. The margins come in hundredths of an inch.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            // Converts hundredths of an inch to points, truncated: a 1-inch margin of 100 becomes
            // 72, and a 6.5-inch width of 650 becomes 468.
            Rectangle margins = new Rectangle(e.MarginBounds.X * 72 / 100, e.MarginBounds.Y * 72 / 100,
                e.MarginBounds.Width * 72 / 100, e.MarginBounds.Height * 72 / 100);
            // room below for the 13 rows of 33 units that PrintData lays out
            int side = Math.Min(margins.Width, margins.Bottom - 450);
            // With letter paper and 1-inch margins, margins.Bottom is 72 + 648 = 720, so side =
            // min(468, 720 - 450) = 270. The diagram is a 270-point square and the table starts at
            // y = 270.
            phasorGraphic.Print(e.Graphics, new Size(side, side));
            phasorGraphic.PrintData(e.Graphics, new Point(margins.Left, side));
        }

        /// <summary>
        /// Builds the tool strip and embeds the three child forms without borders. Controls added
        /// last are docked first, so the tool strip takes the top, the settings area the right 260
        /// pixels, and the graphic fills the rest. Inside the settings area, the phasor grid takes
        /// the top 330 pixels and the colour grid fills the remainder.
        /// </summary>
        private void InitializeComponent()
        {
            this.phasorGraphic = new LVPhasorGraphic();
            this.phasorSettingsPanel = new LVPhasorSettingsPanel();
            this.colorSettingsPanel = new LVPhasorColorSettingsPanel();
            this.settingsArea = new Panel();
            this.toolStrip = new ToolStrip();
            this.refreshButton = new ToolStripButton();
            this.printButton = new ToolStripButton();
            this.SuspendLayout();
            //
            // toolStrip
            //
            this.refreshButton.Image = Properties.Resources.Refresh;
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Text = "Refresh";
            this.refreshButton.Enabled = false;
            this.refreshButton.Click += new EventHandler(refreshButton_Click);
            this.printButton.Image = Properties.Resources.Print;
            this.printButton.Name = "printButton";
            this.printButton.Text = "Print";
            this.printButton.Click += new EventHandler(printButton_Click);
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.refreshButton, this.printButton });
            this.toolStrip.Dock = DockStyle.Top;
            this.toolStrip.Name = "toolStrip";
            //
            // the docked windows, shown as child windows
            //
            this.phasorGraphic.TopLevel = false;
            this.phasorGraphic.FormBorderStyle = FormBorderStyle.None;
            this.phasorGraphic.Dock = DockStyle.Fill;
            this.phasorGraphic.Visible = true;
            this.phasorSettingsPanel.TopLevel = false;
            this.phasorSettingsPanel.FormBorderStyle = FormBorderStyle.None;
            this.phasorSettingsPanel.Dock = DockStyle.Top;
            this.phasorSettingsPanel.Height = 330;
            this.phasorSettingsPanel.Visible = true;
            this.colorSettingsPanel.TopLevel = false;
            this.colorSettingsPanel.FormBorderStyle = FormBorderStyle.None;
            this.colorSettingsPanel.Dock = DockStyle.Fill;
            this.colorSettingsPanel.Visible = true;
            this.settingsArea.Dock = DockStyle.Right;
            this.settingsArea.Width = 260;
            this.settingsArea.Name = "settingsArea";
            this.settingsArea.Controls.Add(this.colorSettingsPanel);
            this.settingsArea.Controls.Add(this.phasorSettingsPanel);
            //
            // LVPhasorModuleForm
            //
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.phasorGraphic);
            this.Controls.Add(this.settingsArea);
            this.Controls.Add(this.toolStrip);
            this.Name = "LVPhasorModuleForm";
            this.Text = "Phasor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
