/*
 * Shows the phasor colour settings in a property grid that follows the user's UI language. On
 * construction the panel registers its language provider and applies the current UI culture. Each
 * time the grid is built it reads the colour settings from the running LVPhasor module and keeps
 * only the "Color" category.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;
using System.ComponentModel;

namespace RaltaLia.Instruments.LVPhasor
{
	/// <summary>
	/// Summary description for LVPhasorColorSettingsPanel.
	/// </summary>
	public class LVPhasorColorSettingsPanel : LVSettingsPanel, ITranslatableContainer
    {
        /// <summary>
        /// Owns the language provider created in InitializeComponent and is disposed with the
        /// panel.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;

        #region constructeur
        /// <summary>
        /// InitializeComponent must run first, because it creates languageProvider; registering
        /// before it would store null for this panel.
        /// </summary>
        public LVPhasorColorSettingsPanel()
            : base()
        {
            // This call is required by the MinForm
            InitializeComponent();

            //recherche du parent
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);

            //on met à jour la langue
            SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        #region ITranslatableContainer Members

        /// <summary>
        /// Translations are looked up in this assembly's resources, so keys used by this panel must
        /// exist there.
        /// </summary>
        public System.Resources.ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }
        #endregion ITranslatableContainer Members 

        #endregion


        #region calbacks
        /// <summary>
        /// Rebuilds the grid so that values changed elsewhere show up.
        /// </summary>
        protected void OnSettingsChanged(object sender, EventArgs args)
        {
            RefreshGrid();
        }
        #endregion

        #region Fonction qui initialise la grille pour le panel des couleurs

        /// <summary>
        /// Initialize PropertyGrid for PanelSettingsColor
        /// </summary>
        /// <returns>return PropertyBag of PropertyGrid for PanelSettingsColor</returns>
        protected override PropertyBag InitializePropertyGrid()
        {
            //if phasor application exists
            if (LVPhasor.GetApp() != null)
            {
                // Module may be absent while the application is starting up or shutting down; the
                // grid then gets no bag.
                if (LVPhasor.GetApp().Module != null)
                {
                    //we allocate memory to store propertyGrid inofrmations
                    PropertyBag pBag = new PropertyBag();

                    // Loads only the colour settings in the "Color" category into the bag. All
                    // entries of LVPhasorColorModuleSettings carry that category, so all ten
                    // colours appear.
                    base.ActivateSection(
                        LVPhasor.GetApp().Module.ColorSettings,
                        pBag,
                        new LVSettingCategory("Color"));

                    return pBag;
                }
            }
            // Reached when no LVPhasor application or module exists yet.
            return null;
        }
        #endregion

        private void LVPhasorColorSettingsPanel_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposing components also releases the language provider, which was created with that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Size = new System.Drawing.Size(185, 269);
            this.propertyGrid.ToolbarVisible = false;
            // 
            // LVPhasorColorSettingsPanel
            // 
            this.ClientSize = new System.Drawing.Size(185, 275);
            this.Name = "LVPhasorColorSettingsPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ResumeLayout(false);
        }

    }
}
