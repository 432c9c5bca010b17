// Stand-in for the maker's framework (RaltaLia): applications and modules, which no registry
// serves. Written from what the Phasor instrument calls; README.md names it.
using System;
using System.Collections;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;

namespace RaltaLia
{
    /// <summary>
    /// A running application of this process, found again by its type.
    /// </summary>
    public abstract class LVApp : MarshalByRefObject, IDisposable
    {
        private static Hashtable sApps = Hashtable.Synchronized(new Hashtable());

        protected LVApp()
        {
            sApps[GetType()] = this;
        }

        /// <summary>
        /// The running instance of that type, or null.
        /// </summary>
        public static LVApp GetApp(Type type)
        {
            return type == null ? null : (LVApp)sApps[type];
        }

        public virtual void Dispose()
        {
            sApps.Remove(GetType());
        }

        /// <summary>
        /// The host keeps its proxy for as long as the application runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// A part of an instrument: its settings, its windows and the host's acquisition factory.
    /// </summary>
    public abstract class LVModule : IDisposable
    {
        protected LVCommonSettings mSettings;
        private ArrayList mControls = new ArrayList();
        private int mClientPort;

        public LVCommonSettings Settings
        {
            get { return mSettings; }
        }

        /// <summary>
        /// The host's factory that the instrument was given.
        /// </summary>
        public IFactory AcqFactory
        {
            get { return LVInstrument.HostFactory; }
        }

        /// <summary>
        /// The port on which the instrument serves its own factory.
        /// </summary>
        public int ClientPort
        {
            get { return mClientPort; }
            set { mClientPort = value; }
        }

        /// <summary>
        /// The module's windows, disposed with it.
        /// </summary>
        public IList Controls
        {
            get { return mControls; }
        }

        public virtual void Dispose()
        {
            foreach (IDisposable control in mControls)
            {
                control.Dispose();
            }
            mControls.Clear();
        }

        public abstract void StartInstrument(Type instrument);

        protected abstract void InitializeAcq();

        protected abstract void OnInstrumentClosing(LVInstrumentEventArgs e);

        protected abstract void OnInstrumentLoaded(LVInstrumentEventArgs e);

        protected abstract void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri);
    }
}
