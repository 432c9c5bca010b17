// Stand-in for the maker's framework (RaltaLia.Acq, RaltaLia.AcqInterfaces): instruments and the
// host's factory, which no registry serves. Written from what the Phasor instrument calls;
// README.md names it.
using System;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.AcqInterfaces
{
    /// <summary>
    /// Creates, or hands out, the objects that one side of the host and instrument pair serves.
    /// </summary>
    public interface IFactory
    {
        object CreateInstance(Type interfaceType, object[] args);

        object GetMultiInstanceOf(Type type, int index);
    }
}

namespace RaltaLia.Acq
{
    public delegate void InstrumentLoadedHandler(LVInstrumentEventArgs e);

    public delegate void InstrumentClosingHandler(LVInstrumentEventArgs e);

    public delegate void InstrumentSavingStateHandler(LVSavedStateEventArgs e);

    /// <summary>
    /// The instrument as the host sees it.
    /// </summary>
    public interface IInstrument
    {
        event InstrumentLoadedHandler Loaded;

        event InstrumentClosingHandler Closing;
    }

    /// <summary>
    /// An instrument that hands its settings to the host when it closes.
    /// </summary>
    public interface ISavingStateInstrument
    {
        event InstrumentSavingStateHandler SavingState;
    }

    /// <summary>
    /// Sent to the host; the instrument itself stays in its process, its instance index goes.
    /// </summary>
    [Serializable]
    public class LVInstrumentEventArgs : EventArgs
    {
        private int mIndex;

        public LVInstrumentEventArgs(object instrument, int index)
        {
            mIndex = index;
        }

        public int Index
        {
            get { return mIndex; }
        }
    }

    /// <summary>
    /// Sent to the host with the instrument's settings when it closes.
    /// </summary>
    [Serializable]
    public class LVSavedStateEventArgs : EventArgs
    {
        private IEmsSerializable mState;
        private Type mStateType;

        public LVSavedStateEventArgs(IEmsSerializable state, Type stateType)
        {
            mState = state;
            mStateType = stateType;
        }

        public IEmsSerializable State
        {
            get { return mState; }
        }

        public Type StateType
        {
            get { return mStateType; }
        }
    }

    /// <summary>
    /// An instrument started by the host: its main window, its settings and the host's
    /// factory.
    /// </summary>
    public abstract class LVInstrument : LVApp
    {
        internal static IFactory HostFactory;

        protected Form mMainForm;
        protected LVCommonSettings mSettings;
        protected IFactory mAcqFactory;

        /// <param name="mainWnd">the host's main window handle; the module's form takes it as its parent</param>
        protected LVInstrument(IFactory acqFactory, string mainWnd)
        {
            mAcqFactory = acqFactory;
            HostFactory = acqFactory;
        }

        public Form MainForm
        {
            get { return mMainForm; }
        }

        public LVCommonSettings Settings
        {
            get { return mSettings; }
        }

        /// <summary>
        /// Unregisters the channel on which the instrument serves the host.
        /// </summary>
        public override void Dispose()
        {
            IChannel channel = ChannelServices.GetChannel(GetType().FullName + ".Channel");
            if (channel != null)
            {
                ChannelServices.UnregisterChannel(channel);
            }
            base.Dispose();
        }
    }
}
