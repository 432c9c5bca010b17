/*
 * Carries the eleven phasor settings as public fields, so runtime serialization copies all of them
 * when the object crosses to the host and back.
 */
using System;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.LVPhasor
{
    /// <summary>
    /// The phasor settings as they cross to the host and back.
    /// </summary>
    [Serializable]
    public class LVPhasorEmsSerializable : IEmsSerializable
    {
        /// <summary>
        /// The order and types match what LVPhasorEmsModule's GetSettings and SetSettings read and
        /// write.
        /// </summary>
        public LVPhasorSettings.VoltDiv VoltDiv;
        public OnOffEnumFullText E1;
        public OnOffEnumFullText E2;
        public OnOffEnumFullText E3;
        public OnOffEnumFullText E4;
        public LVPhasorSettings.CurrentDiv CurrentDiv;
        public OnOffEnumFullText I1;
        public OnOffEnumFullText I2;
        public OnOffEnumFullText I3;
        public OnOffEnumFullText I4;
        public LVPhasorSettings.RefPhasor RefPhasor;
    }
}
