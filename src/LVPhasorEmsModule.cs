/*
 * Copies the eleven phasor settings between the module's settings list and an
 * LVPhasorEmsSerializable, in both directions. GetSettings fills the fields of an object the
 * caller already holds. SetSettings writes those fields back into the settings, after first moving
 * itself onto the window's thread. Both methods look each setting up by its id in
 * LVPhasorSettings.Setting, so they and the serializable class must name the same eleven values.
 */
using System;
using System.Windows.Forms;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// The phasor module whose settings cross to the host as an LVPhasorEmsSerializable.
    /// </summary>
    public class LVPhasorEmsModule : LVPhasorModule
    {
        /// <summary>
        /// Passes the host window handle and the settings object straight to the base module;
        /// nothing else is set here.
        /// </summary>
        public LVPhasorEmsModule(IntPtr hParent, LVPhasorSettings settings)
            : base(hParent, settings)
        {
        }

        /// <summary>
        /// The object is filled in place, so the caller must pass a non-null instance. Each cast
        /// assumes the setting still holds a value of the field's type; otherwise the cast throws.
        /// </summary>
        public override void GetSettings(ref LVPhasorEmsSerializable phasorSerialize)
        {
            phasorSerialize.VoltDiv = (LVPhasorSettings.VoltDiv)mSettings[(int)LVPhasorSettings.Setting.VoltDiv].Value;
            phasorSerialize.E1 = (OnOffEnumFullText)mSettings[(int)LVPhasorSettings.Setting.E1].Value;
            phasorSerialize.E2 = (OnOffEnumFullText)mSettings[(int)LVPhasorSettings.Setting.E2].Value;
            phasorSerialize.E3 = (OnOffEnumFullText)mSettings[(int)LVPhasorSettings.Setting.E3].Value;
            phasorSerialize.E4 = (OnOffEnumFullText)mSettings[(int)LVPhasorSettings.Setting.E4].Value;
            phasorSerialize.CurrentDiv = (LVPhasorSettings.CurrentDiv)mSettings[(int)LVPhasorSettings.Setting.CurrentDiv].Value;
            phasorSerialize.I1 = (OnOffEnumFullText)mSettings[(int)LVPhasorSettings.Setting.I1].Value;
            phasorSerialize.I2 = (OnOffEnumFullText)mSettings[(int)LVPhasorSettings.Setting.I2].Value;
            phasorSerialize.I3 = (OnOffEnumFullText)mSettings[(int)LVPhasorSettings.Setting.I3].Value;
            phasorSerialize.I4 = (OnOffEnumFullText)mSettings[(int)LVPhasorSettings.Setting.I4].Value;
            phasorSerialize.RefPhasor = (LVPhasorSettings.RefPhasor)mSettings[(int)LVPhasorSettings.Setting.RefPhasor].Value;
        }

        /// <summary>
        /// The graphic follows each setting, so the values are set on the window's thread.
        /// </summary>
        public override void SetSettings(LVPhasorEmsSerializable phasorDeserialize, string daiVersion)
        {
            // Invoke runs the same call on the form's thread and waits for it, so the values are
            // stored before this call returns.
            if (moduleForm.InvokeRequired)
            {
                moduleForm.Invoke((MethodInvoker)delegate { SetSettings(phasorDeserialize, daiVersion); });
                return;
            }
            // The order matches GetSettings, so a round trip through the serializable puts every
            // value back where it came from.
            mSettings[(int)LVPhasorSettings.Setting.VoltDiv].Value = phasorDeserialize.VoltDiv;
            mSettings[(int)LVPhasorSettings.Setting.E1].Value = phasorDeserialize.E1;
            mSettings[(int)LVPhasorSettings.Setting.E2].Value = phasorDeserialize.E2;
            mSettings[(int)LVPhasorSettings.Setting.E3].Value = phasorDeserialize.E3;
            mSettings[(int)LVPhasorSettings.Setting.E4].Value = phasorDeserialize.E4;
            mSettings[(int)LVPhasorSettings.Setting.CurrentDiv].Value = phasorDeserialize.CurrentDiv;
            mSettings[(int)LVPhasorSettings.Setting.I1].Value = phasorDeserialize.I1;
            mSettings[(int)LVPhasorSettings.Setting.I2].Value = phasorDeserialize.I2;
            mSettings[(int)LVPhasorSettings.Setting.I3].Value = phasorDeserialize.I3;
            mSettings[(int)LVPhasorSettings.Setting.I4].Value = phasorDeserialize.I4;
            mSettings[(int)LVPhasorSettings.Setting.RefPhasor].Value = phasorDeserialize.RefPhasor;
        }
    }
}
