/*
 * Builds the application-wide settings list of language, product version and a year range, and
 * gives typed access to each entry through the Setting enum.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using RaltaLia;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// Represente l'ensemble des parametres de l'application
    /// </summary>
    public class LVPhasorAppSettings : LVCommonSettings
    {
        #region constructeur
        public LVPhasorAppSettings()
        {
            mSettings.Add(new LVSetting("en", 0, typeof(string), (IValidater[])null));

            // The version text is read from the file-version resource of the assembly file that is
            // running, so it follows whatever build is loaded.
            FileVersionInfo fileVer = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            mSettings.Add(new LVSetting(fileVer.ProductVersion, 1, typeof(string)));
            mSettings.Add(new LVSetting(2009, 2, typeof(int)));
            // ToYear is taken from the clock each time this object is built.
            mSettings.Add(new LVSetting(DateTime.Now.Year, 3, typeof(int)));
        }
        #endregion


        #region propriétés
        public LVSetting this[Setting s]
        {
            // Works only because each index passed to the constructor above equals the matching
            // Setting value.
            get { return base[(int)s]; }
        }
        #endregion

        #region Callback
        protected override void OnSettingsChanged(object sender, EventArgs args)
        {
        }
        #endregion
        public enum Setting
        {
            Language = 0,
            Version = 1,
            FromYear = 2,
            ToYear = 3
        }
    }
}
