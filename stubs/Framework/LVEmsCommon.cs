// Stand-in for the maker's framework (RaltaLia.LVDacEms.LVEmsCommon): what the host and its
// instruments share, which no registry serves. Written from what the Phasor instrument calls;
// README.md names it.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaltaLia.LVDacEms.LVEmsCommon
{
    /// <summary>
    /// A snapshot of an instrument's settings that crosses to the host and back.
    /// </summary>
    public interface IEmsSerializable
    {
    }

    public class LVEmsGlobal
    {
        public enum ConnectionState
        {
            Disconnected,
            Connected
        }

        public enum ErrorType
        {
            NoError,
            AcqFailed
        }
    }

    /// <summary>
    /// An input's state; Off and OFF are the same value.
    /// </summary>
    public enum OnOffEnumFullText
    {
        [Description("Off")]
        Off = 0,
        [Description("Off")]
        OFF = 0,
        [Description("On")]
        On = 1
    }

    /// <summary>
    /// The data-acquisition interface that the host hands out.
    /// </summary>
    public interface IEmsDaiController
    {
        /// <summary>
        /// Starts (true) an acquisition of the phasors of the inputs that are on.
        /// </summary>
        LVEmsGlobal.ErrorType SetStartPhasorAcq(bool start);

        void SetPhasorInput(int input, OnOffEnumFullText state);

        /// <summary>
        /// The last acquisition: a float[3] (amplitude, angle in degrees, frequency) for each
        /// input, E1 to E4 then I1 to I4.
        /// </summary>
        ArrayList GetPhasorData();
    }

    /// <summary>
    /// What the host asks of an instrument's main window.
    /// </summary>
    public interface IWindowsFormProxy
    {
        void Close();

        void SetLanguage(string language);

        void ResetSettings();

        void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting);

        void GetTableData(ref ArrayList data);

        IEmsSerializable GetSettings();

        void SetSettings(IEmsSerializable settings, string daiVersion);

        void SetConnectionState(string serialNumber, LVEmsGlobal.ConnectionState state);

        LVEmsGlobal.ConnectionState GetConnectionState();
    }

    /// <summary>
    /// Serves an instrument's main window to the host; the host's calls arrive on remoting
    /// threads.
    /// </summary>
    public abstract class LVAppFormProxy : MarshalByRefObject, IWindowsFormProxy
    {
        public delegate void SetLanguageGoodThread(string language);

        public delegate void GetTableSettingThreadSafe(ref string instrument, ref string instrumentName, ref ArrayList setting);

        public delegate void GetTableDataThreadSafe(ref ArrayList data);

        protected Form mInstrumentMainForm;
        protected bool mInstrumentIsClosing;

        protected LVAppFormProxy(Form f)
        {
            mInstrumentMainForm = f;
            f.FormClosing += new FormClosingEventHandler(OnFormClosing);
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            mInstrumentIsClosing = true;
        }

        public abstract void Close();

        public abstract void SetLanguage(string language);

        public abstract void ResetSettings();

        public abstract void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting);

        public abstract void GetTableData(ref ArrayList data);

        public abstract IEmsSerializable GetSettings();

        public abstract void SetSettings(IEmsSerializable settings, string daiVersion);

        public abstract void SetConnectionState(string serialNumber, LVEmsGlobal.ConnectionState state);

        public abstract LVEmsGlobal.ConnectionState GetConnectionState();

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
