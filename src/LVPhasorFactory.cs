using System;
using System.Collections;
using System.Reflection.Emit;
using System.Diagnostics;
using System.Windows.Forms;

using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// This class is an example of transparent client/server factory to create
    /// object instance living on the server or locally depending
    /// on the remotability of the instance.
    /// </summary>
    public sealed class LVPhasorFactory : MarshalByRefObject, IFactory
    {
        private Hashtable mRemoteObjects = new Hashtable();

        /// <summary>
        /// Mandatory constructor to avoid the expected default constructor
        /// </summary>
        public LVPhasorFactory()
        {
            Trace.WriteLine("Création d'une instance de " + GetType().FullName);
        }

        #region IFactory members

        /// <summary>
        /// Create an instance of the given type. The instance will be a remote
        /// instance if needed. First argument is the type of the object to create.
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public object CreateInstance(Type interfaceType, object[] args)
        {
            // there is a limitation on types. We can't have arbitrary types.
            string name = interfaceType.Name;
            object o = null;

            // Dispatches on the simple type name, so any interface named IInstrument or
            // IWindowsFormProxy matches regardless of namespace. args is ignored.
            switch (name)
            {
                case "IInstrument":
                    {
                        // Returns the already registered instrument, not a new object, so repeated
                        // calls yield the same instance.
                        o = LVApp.GetApp(typeof(LVPhasor));
                        break;
                    }
                case "IWindowsFormProxy":
                    {
                        Form f = LVPhasor.GetApp().MainForm;

                        // null form if acq device creation failure
                        if (f != null)
                        {
                            // o stays null when the main form is null, so callers must check the
                            // result.
                            o = new LVPhasorFormProxy(f);
                        }
                        break;
                    }
                default:
                    {
                        // Any other interface name throws rather than returning null.
                        throw new Exception("Le type " + interfaceType.FullName + " n'est pas connu de " + GetType().FullName);
                    }
            }
            return o;
        }

        /// <summary>
        /// Returns the instance of the given Type registered in this factory.
        /// In stand-alone or client/server model, returns the object instance as 
        /// used in the application.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public object GetInstanceOf(Type type)
        {
            // Only CreateInstance serves objects. The lookup and count methods throw for every
            // type.
            throw new NotSupportedException();
        }

        public object CreateMultiInstance(Type type, int index, object[] args)
        {
            // Multi-instance creation always yields null.
            return null;
        }

        /// <summary>
        /// Returns the instance of the given Type registered in
        /// this factory. In stand-alone or client/server model, returns the object instance as 
        /// used in the application.
        /// </summary>
        /// <param name="type">The type of the instance to create</param>
        /// <param name="index">The index of the instance to create</param>
        /// <returns>Returns an Object whose type is the parameter type 
        /// IInstrument</returns>
        public object GetMultiInstanceOf(Type type, int index)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// number of instance of this type, if there are multiple type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int GetNbInstance(Type type)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Ensure that the instance is valid outside the LifetimeService.
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // A null lease keeps the singleton factory alive for the whole process, so remote
            // proxies never see it expire.
            return null;
        }
        #endregion
    }
}
