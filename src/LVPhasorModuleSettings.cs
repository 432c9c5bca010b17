using System;
using RaltaLia;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// The phasor settings of the DAI's phasor module: its eight inputs follow the settings.
    /// </summary>
    public class LVPhasorModuleSettings : LVPhasorSettings
    {
        // The on/off setting of each DAI input, in input order E1..E4 then I1..I4.
        private static readonly Setting[] inputSettings = new Setting[] {
            Setting.Phasor1, Setting.Phasor2, Setting.Phasor3, Setting.Phasor4,
            Setting.Phasor5, Setting.Phasor6, Setting.Phasor7, Setting.Phasor8 };

        /// <summary>
        /// The controller that Refresh uses: instance module9063Index of the host's factory.
        /// </summary>
        public IEmsDaiController Controller
        {
            get
            {
                return (IEmsDaiController)LVPhasor.GetApp().Module.AcqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);
            }
        }

        /// <summary>
        /// Switches each input On when its channel is On or is the reference, Off otherwise.
        /// </summary>
        public override void Write()
        {
            IEmsDaiController controller = Controller;
            int reference = (int)this[(int)Setting.RefPhasor].Value;
            for (int input = 0; input < inputSettings.Length; input++)
            {
                bool on = (OnOffEnumFullText)this[(int)inputSettings[input]].Value == OnOffEnumFullText.On || input == reference;
                controller.SetPhasorInput(input, on ? OnOffEnumFullText.On : OnOffEnumFullText.Off);
            }
        }

        /// <summary>
        /// The scales stay in the instrument; a channel or the reference changes the inputs.
        /// </summary>
        public override void Write(LVSetting setting)
        {
            if (setting.Id != (int)Setting.VoltDiv && setting.Id != (int)Setting.CurrentDiv)
            {
                Write();
            }
        }

        /// <summary>
        /// The ids that LVPhasorSettings registers, under the names of the DAI's inputs.
        /// </summary>
        public new enum Setting
        {
            VoltDiv = 0,
            Phasor1 = 1,
            Phasor2 = 2,
            Phasor3 = 3,
            Phasor4 = 4,
            CurrentDiv = 5,
            Phasor5 = 6,
            Phasor6 = 7,
            Phasor7 = 8,
            Phasor8 = 9,
            RefPhasor = 10
        }
    }
}
