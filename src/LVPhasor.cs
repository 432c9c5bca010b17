using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Reflection.Emit;
using System.Threading;

using RaltaLia.AcqInterfaces;
using RaltaLia.Localization;
using RaltaLia.Acq;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Windows.Forms;
using System.Runtime.Serialization.Formatters;
using RaltaLia.LVDacEms;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// Instrument client side (visible and executed in the client)
    /// </summary>
    public class LVPhasor : LVInstrument, IInstrument, IDisposable, ISavingStateInstrument
    {
        #region attributs

        protected LVPhasorModule module;
        /// <summary>
        /// Static so the static GetApp can find the running instance without a reference. The
        /// constructor sets it, and each new instance overwrites it with its own runtime type.
        /// </summary>
        protected static Type PhasorType;
        InstrumentClosingHandler mInstrumentClosingEvt = null;
        InstrumentLoadedHandler mInstrumentLoadedEvt = null;
        private int instance;
        InstrumentSavingStateHandler mInstrumentSavingStateHandler = null;
        #endregion

        #region constructeur surchargé
        /// <summary>
        /// This methode is used to construct the LVPhasor application
        /// </summary>
        /// <param name="PhasorModule"></param>
        /// <param name="uri"></param>
        /// <param name="ahMainWnd"></param>
        public LVPhasor(LVPhasorModule PhasorModule, string uri, string ahMainWnd, int index)
            : base((IFactory)Activator.GetObject(typeof(IFactory), uri), ahMainWnd)
        {
            // init remoting with the factory proxy
            InitRemoteService(typeof(LVPhasor), typeof(LVPhasorFactory), PhasorModule.ClientPort);

            // Passed back in every LVInstrumentEventArgs so listeners can tell which instance
            // loaded or closed.
            instance = index;
            // ModuleForm is only set by LVPhasorModule.Initialize, so the module must be
            // initialized before this constructor runs. Otherwise the event hookups below throw
            // NullReferenceException.
            mMainForm = PhasorModule.ModuleForm;
            module = PhasorModule;
            // GetType rather than typeof, so a derived instrument is looked up under its own type.
            PhasorType = GetType();
            mSettings = new LVPhasorAppSettings();

            // Closing the window drives saving state, the Closing notification and Dispose.
            // Dispose unhooks both handlers again.
            mMainForm.Closed += new EventHandler(OnMainFormClosing);
            mMainForm.Load += new EventHandler(OnMainFormLoading);
        }
        #endregion

        #region Fonction qui permet de detruire une instance du LVPhasor

        /// <summary>
        /// This method destroy the LVPhasor Application 
        /// </summary>
        public override void Dispose()
        {
            // unregister the handler
            mMainForm.Closed -= new EventHandler(OnMainFormClosing);
            // Removing with a new delegate instance works because delegates compare equal when
            // their target and method match.
            mMainForm.Load -= new EventHandler(OnMainFormLoading);

            // this will call the closing of the acq2000... probably unnecessary
            Module.Dispose();
            // call acq and remoting cleanup
            base.Dispose();
        }
        #endregion


        #region Fonction qui permet d'initialiser des variables de  LVApp

        /// <summary>
        /// This method used to initialize some LVApp variables.
        /// </summary>
        /// <returns></returns>
        public static LVPhasor GetApp()
        {
            // Looks up the type recorded by the most recently constructed instance.
            return (LVPhasor)LVApp.GetApp(PhasorType);
        }
        #endregion

        #region accesseurs
        public IFactory AcqFactory
        {
            get { return (IFactory)mAcqFactory; }
        }

        public LVPhasorModule Module
        {
            get { return module; }
        }

        #endregion Accesseurs


        #region get et set

        #region GET ET SET DE LVPhasor
        /// <summary>
        /// get and set the event to closing the Phasor
        /// </summary>
        public event InstrumentClosingHandler Closing
        {
            // Explicit accessors keep the backing fields visible, so the raise sites can test them
            // for null.
            add { mInstrumentClosingEvt += value; }
            remove { mInstrumentClosingEvt -= value; }
        }
        /// <summary>
        /// get and set the event to loaded the Phasor
        /// </summary>
        public event InstrumentLoadedHandler Loaded
        {
            add { mInstrumentLoadedEvt += value; }
            remove { mInstrumentLoadedEvt -= value; }
        }

        /// <summary>
        /// get and set the event to saving state the Phasor
        /// </summary>
        public event InstrumentSavingStateHandler SavingState
        {
            add { mInstrumentSavingStateHandler += value; }
            remove { mInstrumentSavingStateHandler -= value; }
        }
        #endregion

        #endregion

        #region callback
        // called by LVPhasorModule.OnSettingsChanged();
        public void OnSettingsChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region Fonction qui permet de démarrer l'application

        /// <summary>
        /// This methode is used to start the application.
        /// </summary>
        public void run()
        {
            // Blocks until mMainForm closes.
            Application.Run(mMainForm);
        }
        #endregion

        #region Fonction qui permet d'initialiser le service distant.

        /// <summary>
        /// This methode is used to initialize remote service.
        /// </summary>
        /// <param name="instrumentType"></param>
        /// <param name="instrumentFactoryType"></param>
        /// <param name="portNumber"></param>
        private static void InitRemoteService(Type instrumentType, Type instrumentFactoryType, int portNumber)
        {
            // create channel part of the URI
            string channelUri = instrumentType.FullName + ".Channel";

            // change the channel port number info
            IDictionary myPropColl = new Hashtable();
            // Channel name derived from the type, e.g.
            // "RaltaLia.Instruments.LVPhasor.LVPhasor.Channel". Registering a second channel with
            // the same name throws, so this can succeed only once per process.
            myPropColl["name"] = channelUri;
            myPropColl["port"] = portNumber;
            // the host application runs on this machine (it parents our window)
            myPropColl["rejectRemoteRequests"] = true;

            //Create a server sink and set its TypeFilterLevel
            BinaryServerFormatterSinkProvider serverSinkProv = new BinaryServerFormatterSinkProvider();
            // Full lets the server deserialize delegates and by-reference objects sent by clients;
            // Low would reject them.
            serverSinkProv.TypeFilterLevel = TypeFilterLevel.Full;

            // register a channel serving on portNumbers
            IChannel channel = new TcpChannel(
                myPropColl,
                new BinaryClientFormatterSinkProvider(),
                serverSinkProv);

            // The factory is then published as "LVPhasorFactory.rem" in Singleton mode, so one
            // factory object answers every client.
            ChannelServices.RegisterChannel(channel, false);

            // Register a remote service
            // the no default ctor allows us to make a singleton

            RemotingConfiguration.RegisterWellKnownServiceType(
                instrumentFactoryType,
                instrumentFactoryType.Name + ".rem",
                WellKnownObjectMode.Singleton
                );
        }
        #endregion

        private void InitializeComponent()
        {

        }

        private void OnMainFormLoading(object sender, EventArgs e)
        {
            // Waits up to 10 × 100 ms (about one second) for a Loaded subscriber. It pumps
            // messages meanwhile so the window stays responsive. If nobody subscribes in time,
            // Loaded is never raised.
            for (int i = 0; mInstrumentLoadedEvt == null && i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }

            if (mInstrumentLoadedEvt != null)
            {
                mInstrumentLoadedEvt(new LVInstrumentEventArgs(this, instance));
            }
        }

        private void OnMainFormClosing(object sender, EventArgs e)
        {
            // State is saved first, while the module still holds its settings and before Dispose
            // tears it down.
            SaveState();

            if (mInstrumentClosingEvt != null)
            {
                mInstrumentClosingEvt(new LVInstrumentEventArgs(this, instance));
            }
            Dispose();
        }

        private void SaveState()
        {
            if (mInstrumentSavingStateHandler != null)
            {
                // Reads the module of the instance GetApp finds, not this object's field.
                LVPhasorModule module = LVPhasor.GetApp().Module;
                LVPhasorEmsSerializable phasorSerialize = new LVPhasorEmsSerializable();
                module.GetSettings(ref phasorSerialize);
                mInstrumentSavingStateHandler(
                    new LVSavedStateEventArgs(phasorSerialize, phasorSerialize.GetType())
                    );
            }
        }
    }
}
