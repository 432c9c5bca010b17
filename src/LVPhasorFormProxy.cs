using System;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.LVDacEms.LVEmsCommon;
using System.Collections;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// Forwards host calls to the wrapped window. The casts below require it to be an
    /// LVPhasorModuleForm, otherwise they throw InvalidCastException.
    /// </summary>
    public class LVPhasorFormProxy : LVAppFormProxy
    {
        public LVPhasorFormProxy(Form f)
            : base(f)
        {
        }

        /// <summary>
        /// The parent link is released before the form is closed.
        /// </summary>
        public override void Close()
        {
            ((LVPhasorModuleForm)mInstrumentMainForm).releaseParent();
            mInstrumentMainForm.Close();
        }

        public override void SetLanguage(String language)
        {           
             // Attention: les evenements utilisateurs changeant la langue arrivent dans un
            // autre thread.
            // tu peux utiliser un delegue sur la methode SetLanguage courante si
            // l'appli control a besoin d'implementer des choses supplémentaires

                if (mInstrumentMainForm.InvokeRequired)
                {
                    // Invoke blocks until the UI thread reruns SetLanguage, which then takes the
                    // else branch.
                    mInstrumentMainForm.Invoke(
                        new SetLanguageGoodThread(SetLanguage),
                        new Object[] { language });
                }
                else
                {
                    // Language changes are ignored once the instrument is closing.
                    if (!mInstrumentIsClosing)
                    {
                        LVLanguage.SetLanguage(language);

                        // set the language in the settings (for persistence and localization)
                        LVPhasor.GetApp().Settings[(int)LVPhasorAppSettings.Setting.Language].Value = language;
                    }
                }
        }

        public override void ResetSettings()
        {
            ((LVPhasorModuleForm)mInstrumentMainForm).ResetSettings();
        }

        // GET/SET DES PROPRIETES DE LA TABLE DE SIGNAUX

        public override void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
        {
            if (mInstrumentMainForm.InvokeRequired)
            {
                // Arguments go through Invoke in an object array, and the ref values are read back
                // from that same array afterwards.
                Object[] ret = new Object[] { instrument, instrumentName, setting };
                mInstrumentMainForm.Invoke(
                    new GetTableSettingThreadSafe(GetTableSetting),
                    ret);

                instrument = (String)ret[0];
                instrumentName = (String)ret[1];
                setting = (ArrayList)ret[2];
            }
            else
            {
                ((LVPhasorModuleForm)mInstrumentMainForm).GetTableSetting(ref instrument, ref instrumentName, ref setting);
            }
        }

        public override void GetTableData(ref ArrayList data)
        {
            //getTableData est executé dans un thread autre que le main Form
            //donc il faut appeler le invoke de LVAppFormProxy (decrit dans la classe mere) qui appelle le invoke du Form qui a la table de signal
            if (mInstrumentMainForm.InvokeRequired)
            {
                // Same round trip as GetTableSetting, with the single ref argument carried in the
                // array.
                Object[] ret = new Object[] { data };
                mInstrumentMainForm.Invoke(
                    new GetTableDataThreadSafe(GetTableData),
                    ret);

                data = (ArrayList)ret[0];
            }
            else
            {
                ((LVPhasorModuleForm)mInstrumentMainForm).GetTableData(ref data);
            }
        }

        /// <summary>
        /// Built from the app's module, the same way LVPhasor.SaveState builds the state it
        /// publishes.
        /// </summary>
        public override IEmsSerializable GetSettings()
        {
            LVPhasorModule module = LVPhasor.GetApp().Module;
            LVPhasorEmsSerializable phasorSerialize = new LVPhasorEmsSerializable();
            module.GetSettings(ref phasorSerialize);
            return phasorSerialize;
        }
        public override void SetSettings(RaltaLia.LVDacEms.LVEmsCommon.IEmsSerializable phasorDeserialize, string daiVersion)
        {
            LVPhasorModule module = LVPhasor.GetApp().Module;
            // The argument must be an LVPhasorEmsSerializable or the cast throws. The grid is
            // refreshed afterwards so the panel shows the loaded values.
            module.SetSettings((LVPhasorEmsSerializable)phasorDeserialize, daiVersion);
            ((LVPhasorModuleForm)mInstrumentMainForm).PhasorSettingsPanel.RefreshGrid();
        }
        public override void SetConnectionState(string serialNumber, LVEmsGlobal.ConnectionState state)
        {
            ((LVPhasorModuleForm)mInstrumentMainForm).SetConnectionState(serialNumber, state);
        }
        public override LVEmsGlobal.ConnectionState GetConnectionState()
        {
            return ((LVPhasorModuleForm)mInstrumentMainForm).GetConnectionState();
        }
    }
}
