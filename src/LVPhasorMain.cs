using System;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// The instrument's start, as the host runs it:
    /// LVPhasor.exe HOST_FACTORY_URI PARENT_WINDOW_HANDLE INSTANCE_INDEX PORT
    /// </summary>
    public static class LVPhasorMain
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string uri = args[0];
            string hMainWnd = args[1];
            int index = int.Parse(args[2]);

            LVPhasorEmsModule module = new LVPhasorEmsModule(new IntPtr(long.Parse(hMainWnd)), new LVPhasorModuleSettings());
            module.ClientPort = int.Parse(args[3]);
            module.Initialize();

            LVPhasor phasor = new LVPhasor(module, uri, hMainWnd, index);
            phasor.run();
        }
    }
}
