/*
 * Shows the phasor settings in a property grid with translated labels. The constructor builds the
 * components, registers this panel's language provider and applies the current UI culture.
 * InitializePropertyGrid then fills a PropertyBag from the module's Phasor-category settings, and
 * OnSettingsChanged redraws the grid after a change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.LVPhasor
{
    public class LVPhasorSettingsPanel : LVSettingsPanel, ITranslatableContainer
    {
        private System.ComponentModel.IContainer components;
        private LVLanguagePropertyProvider languageProvider;

        public LVPhasorSettingsPanel()
        {
            // Has to run first, because it creates languageProvider, which the next line
            // registers.
            this.InitializeComponent();

            LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.languageProvider);
            base.SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
        }

        public System.Resources.ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }

        protected void OnSettingsChanged(object sender, EventArgs args)
        {
            base.RefreshGrid();
        }

        protected override PropertyBag InitializePropertyGrid()
        {
            // Returns null while the app or its module is not yet available, which avoids
            // dereferencing a null Module below.
            if (LVPhasor.GetApp() == null || LVPhasor.GetApp().Module == null)
            {
                return null;
            }
            else
            {
                PropertyBag propertyBag = new PropertyBag();
                base.ActivateSection(LVPhasor.GetApp().Module.Settings, propertyBag, new LVSettingCategory("Phasor"));
                return propertyBag;
            }
        }

        private void LVPhasorSettingsPanel_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.languageProvider = new LVLanguagePropertyProvider(this.components);
            this.SuspendLayout();
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.HelpVisible = false;
            base.ClientSize = new System.Drawing.Size(200, 200);
            base.Name = "LVPhasorSettingsPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ResumeLayout(false);
        }
    }
}
