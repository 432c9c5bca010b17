/*
 * Base for the phasor module: it holds the parent window handle, the persisted phasor settings,
 * the colour settings and the hosted phasor form. The constructor loads the settings from the
 * "Phasor" XML store, and Dispose saves them back to the same store. The form exists only after
 * Initialize runs, so ModuleForm and SettingsPanel depend on that call having been made first.
 */
using System;
using System.Reflection;

using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// Subclasses supply the real settings exchange by overriding GetSettings and SetSettings.
    /// </summary>
    public abstract class LVPhasorModule : LVModule, IInitializable
	{
        /// <summary>
        /// encapulated phasor window
        /// </summary>
        protected LVPhasorModuleForm moduleForm;        
        /// <summary>
        /// Built fresh in the constructor and never loaded or saved here, so the colours start from
        /// their defaults each time.
        /// </summary>
        protected LVPhasorColorModuleSettings colorSettings;
        /// <summary>
        /// Kept until Initialize runs, which hands it to the new form as its parent.
        /// </summary>
        private IntPtr mParentWindow;
        #region constructeur
        public LVPhasorModule(IntPtr hParent, LVPhasorSettings settings)
        {
            mParentWindow = hParent;
            mSettings = settings;

            // load module's settings
            mSettings.Load(new LVXmlSettingsPersistor("Phasor"));

            // Created after the phasor settings are loaded; it does not depend on them.
            colorSettings = new LVPhasorColorModuleSettings();
        }
        #endregion

        #region Fonction qui permet de detruire  le Module

        /// <summary>
        /// This method destroy LVPhasorModule (Phasor).
        /// </summary>
        public override void Dispose()
        {
            // save module's settings
            mSettings.Save(new LVXmlSettingsPersistor("Phasor"));

            // everything else is taken care of by the closing event
            base.Dispose();
        }
        #endregion


        public int Initialize()
        {
             // Fills moduleForm; until this runs, ModuleForm returns null and SettingsPanel fails.
             Controls.Add(moduleForm = new LVPhasorModuleForm(mParentWindow));
             return 0;
        }

        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void OnSettingsChanged(object sender, EventArgs args) { }

        // must override the module settings event handler
        public virtual void GetSettings(ref LVPhasorEmsSerializable phasorSerialize)
        {
        }
  
        /// <summary>
        /// daiVersion is handed on untouched so overrides can handle data saved by other versions;
        /// the base does nothing.
        /// </summary>
        public virtual void SetSettings(LVPhasorEmsSerializable phasorDeserialize , string daiVersion)
        {
        }

        #region Properties

        public LVPhasorColorModuleSettings ColorSettings
        {
            get { return colorSettings; }
        }

        public LVPhasorModuleForm ModuleForm
        {
            get { return moduleForm; }
        }

        /// <summary>
        /// Reads through moduleForm, so Initialize must have been called first.
        /// </summary>
        public LVPhasorSettingsPanel SettingsPanel
        {
            get { return moduleForm.PhasorSettingsPanel; }
        }
        #endregion

        /// <summary>
        /// Does nothing, as do the acquisition, load, close and remoting hooks that follow.
        /// </summary>
        public override void StartInstrument(Type instrument)
        {
            // nothing for now
        }

        protected override void InitializeAcq()
        {
            // nothing for now
        }

        protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
        {
            // nothing for now
        }

        protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
        {
            // nothing for now
        }

        protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
        {
            // nothing for now
        }
    }
}
