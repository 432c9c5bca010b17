/*
 * Defines the phasor settings and gives typed access to them. The constructor fills the inherited
 * mSettings list with one combo-box entry per Setting value, all in the Phasor category: a voltage
 * scale, on/off switches for E1 to E4, a current scale, on/off switches for I1 to I4, and a
 * reference phasor. When a setting changes, the OnSettingsChanged override hands it to the
 * abstract Write(LVSetting), which subclasses implement. Refresh asks the controller instance
 * chosen by module9063Index to start phasor acquisition, so SetModule9063Index must be called
 * first when that instance is not 0.
 */
using System;
using System.ComponentModel;
using RaltaLia;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.LVPhasor
{
    public abstract class LVPhasorSettings : LVCommonSettings
    {
        /// <summary>
        /// Selects which IEmsDaiController instance Refresh requests from the factory; it stays 0
        /// until SetModule9063Index changes it.
        /// </summary>
        protected int module9063Index = 0;

        public LVPhasorSettings()
        {
            // Entries are added in the same order as the Setting enum, and each uses
            // (int)Setting.X as its id, so list position and id agree; the indexer relies on this
            // when it casts a Setting to int. The first argument is the default, here
            // VoltDiv._2_V.
            mSettings.Add(new LVComboBoxSetting(VoltDiv._2_V, (int)Setting.VoltDiv,
                                                "LKEY_448",
                                                "LKEY_301", "LKEY_448", typeof(VoltDiv), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
            // All eight channel switches default to Off.
            mSettings.Add(new LVComboBoxSetting(OnOffEnumFullText.Off, (int)Setting.E1,
                                                "LKEY_402",
                                                "LKEY_301", "LKEY_402", typeof(OnOffEnumFullText), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
            mSettings.Add(new LVComboBoxSetting(OnOffEnumFullText.Off, (int)Setting.E2,
                                                "LKEY_403",
                                                "LKEY_301", "LKEY_403", typeof(OnOffEnumFullText), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
            mSettings.Add(new LVComboBoxSetting(OnOffEnumFullText.Off, (int)Setting.E3,
                                                "LKEY_404",
                                                "LKEY_301", "LKEY_404", typeof(OnOffEnumFullText), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
            mSettings.Add(new LVComboBoxSetting(OnOffEnumFullText.Off, (int)Setting.E4,
                                                "LKEY_405",
                                                "LKEY_301", "LKEY_405", typeof(OnOffEnumFullText), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
            mSettings.Add(new LVComboBoxSetting(CurrentDiv._100_mA, (int)Setting.CurrentDiv,
                                                "LKEY_448",
                                                "LKEY_351", "LKEY_448", typeof(CurrentDiv), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
            mSettings.Add(new LVComboBoxSetting(OnOffEnumFullText.Off, (int)Setting.I1,
                                                "LKEY_406",
                                                "LKEY_351", "LKEY_406", typeof(OnOffEnumFullText), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
            mSettings.Add(new LVComboBoxSetting(OnOffEnumFullText.Off, (int)Setting.I2,
                                                "LKEY_407",
                                                "LKEY_351", "LKEY_407", typeof(OnOffEnumFullText), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
            mSettings.Add(new LVComboBoxSetting(OnOffEnumFullText.Off, (int)Setting.I3,
                                                "LKEY_408",
                                                "LKEY_351", "LKEY_408", typeof(OnOffEnumFullText), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
            mSettings.Add(new LVComboBoxSetting(OnOffEnumFullText.Off, (int)Setting.I4,
                                                "LKEY_409",
                                                "LKEY_351", "LKEY_409", typeof(OnOffEnumFullText), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
            // Defaults to E1; its choices are the eight RefPhasor members.
            mSettings.Add(new LVComboBoxSetting(RefPhasor.E1, (int)Setting.RefPhasor,
                                                "LKEY_401",
                                                "LKEY_401", "LKEY_401", typeof(RefPhasor), new LVSettingCategory[] { new LVSettingCategory("Phasor") }, null, null));
        }

        /// <summary>
        /// Each value is the named voltage times 1000, e.g. _2_V is 2000 and _100_V is 100000, so
        /// the values read as millivolts.
        /// </summary>
        public enum VoltDiv : int
        {
            [Description("LKEY_302")]
            _2_V = 2000,
            [Description("LKEY_303")]
            _5_V = 5000,
            [Description("LKEY_304")]
            _10_V = 10000,
            [Description("LKEY_305")]
            _20_V = 20000,
            [Description("LKEY_306")]
            _50_V = 50000,
            [Description("LKEY_307")]
            _100_V = 100000,
        }

        /// <summary>
        /// Each value is the named current in milliamps, e.g. _100_mA is 100 and _1_A is 1000.
        /// </summary>
        public enum CurrentDiv : int
        {
            [Description("LKEY_352")]
            _100_mA = 100,
            [Description("LKEY_353")]
            _200_mA = 200,
            [Description("LKEY_354")]
            _500_mA = 500,
            [Description("LKEY_355")]
            _1_A = 1000,
            [Description("LKEY_356")]
            _2_A = 2000,
            [Description("LKEY_357")]
            _5_A = 5000,
        }

        /// <summary>
        /// Numbers E1 to E4 as 0 to 3 and I1 to I4 as 4 to 7, and reuses the description keys of
        /// the matching on/off settings.
        /// </summary>
        public enum RefPhasor : int
        {
            [Description("LKEY_402")]
            E1 = 0,
            [Description("LKEY_403")]
            E2 = 1,
            [Description("LKEY_404")]
            E3 = 2,
            [Description("LKEY_405")]
            E4 = 3,
            [Description("LKEY_406")]
            I1 = 4,
            [Description("LKEY_407")]
            I2 = 5,
            [Description("LKEY_408")]
            I3 = 6,
            [Description("LKEY_409")]
            I4 = 7
        }

        /// <summary>
        /// Member order fixes the setting ids, from 0 for VoltDiv to 10 for RefPhasor; adding or
        /// moving a member shifts every later id, so the constructor has to follow the same order.
        /// </summary>
        public enum Setting
        {
            VoltDiv,
            E1,
            E2,
            E3,
            E4,
            CurrentDiv,
            I1,
            I2,
            I3,
            I4,
            RefPhasor
        }
        
        /// <summary>
        /// Subclasses decide how the whole set, or one changed setting, is written out;
        /// OnSettingsChanged calls the single-setting form.
        /// </summary>
        public abstract override void Write();
        public abstract override void Write(LVSetting setting);

        /// <summary>
        /// Resolves the app's module, its acquisition factory and the controller at
        /// module9063Index, then starts phasor acquisition and returns the controller's error code.
        /// LVPhasor.GetApp() and its Module are used without a null check here, unlike in the
        /// panel.
        /// </summary>
        public LVEmsGlobal.ErrorType Refresh()
        {
            LVModule module = LVPhasor.GetApp().Module;
            IFactory factory = module.AcqFactory;
            IEmsDaiController emsDaiController = (IEmsDaiController)factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);

            return emsDaiController.SetStartPhasorAcq(true);
        }
        
        /// <summary>
        /// Casts the enum for the base lookup, e.g. Setting.CurrentDiv becomes 5.
        /// </summary>
        public LVSetting this[LVPhasorSettings.Setting s]
        {
            get
            {
                return base[(int)s];
            }
        }

        public void SetModule9063Index(int index)
        {
            module9063Index = index;
        }

        /// <summary>
        /// The sender has to be an LVSetting; any other sender makes the cast throw.
        /// </summary>
        protected override void OnSettingsChanged(object sender, EventArgs e)
        {
            this.Write((LVSetting)sender);
        }
    }
}
