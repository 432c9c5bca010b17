// Stand-in for the host application's factory and for the DAI (data-acquisition interface)
// hardware that it owns; neither can be had here. README.md names it.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace LVPhasorHost
{
    /// <summary>
    /// The host's factory, which hands the instrument the DAI controller of an index.
    /// </summary>
    public class HostFactory : MarshalByRefObject, IFactory
    {
        private string mDataFile;
        private Hashtable mControllers = new Hashtable();

        /// <param name="dataFile">the readings that each DAI acquisition takes</param>
        public HostFactory(string dataFile)
        {
            mDataFile = dataFile;
        }

        public object CreateInstance(Type interfaceType, object[] args)
        {
            throw new NotSupportedException("The host creates no " + interfaceType.FullName);
        }

        public object GetMultiInstanceOf(Type type, int index)
        {
            if (type != typeof(IEmsDaiController))
            {
                throw new NotSupportedException("The host has no " + type.FullName);
            }
            lock (mControllers)
            {
                if (!mControllers.ContainsKey(index))
                {
                    mControllers[index] = new DaiController(mDataFile);
                }
                return mControllers[index];
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// The DAI: eight inputs, each on or off; an acquisition reads the lines
    /// "amplitude angle frequency" of E1..E4 then I1..I4 from the data file, again each time,
    /// and an input that is off reads 0 0 0.
    /// </summary>
    public class DaiController : MarshalByRefObject, IEmsDaiController
    {
        private const int nbInputs = 8;

        private string mDataFile;
        private bool[] mInputs = new bool[nbInputs];
        private ArrayList mReadings = new ArrayList();

        public DaiController(string dataFile)
        {
            mDataFile = dataFile;
        }

        public void SetPhasorInput(int input, OnOffEnumFullText state)
        {
            mInputs[input] = (state == OnOffEnumFullText.On);
        }

        public LVEmsGlobal.ErrorType SetStartPhasorAcq(bool start)
        {
            if (!start)
            {
                return LVEmsGlobal.ErrorType.NoError;
            }
            try
            {
                ArrayList lines = new ArrayList();
                foreach (string line in File.ReadAllLines(mDataFile))
                {
                    if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
                    {
                        lines.Add(line);
                    }
                }
                ArrayList readings = new ArrayList();
                for (int input = 0; input < nbInputs; input++)
                {
                    float[] reading = new float[3];
                    if (mInputs[input])
                    {
                        string[] fields = ((string)lines[input]).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < reading.Length; i++)
                        {
                            reading[i] = float.Parse(fields[i], CultureInfo.InvariantCulture);
                        }
                    }
                    readings.Add(reading);
                }
                mReadings = readings;
                return LVEmsGlobal.ErrorType.NoError;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("DAI: no acquisition from " + mDataFile + ": " + e.Message);
                return LVEmsGlobal.ErrorType.AcqFailed;
            }
        }

        public ArrayList GetPhasorData()
        {
            return mReadings;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
