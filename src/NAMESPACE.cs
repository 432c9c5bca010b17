/*
 * Declares an empty internal class NAMESPACE with only a parameterless constructor.
 */
namespace RaltaLia.Instruments.LVPhasor
{
    internal class NAMESPACE
    {
        public NAMESPACE()
        {
        }
    }
}
