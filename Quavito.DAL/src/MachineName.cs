/*
 * Holds three instrument model names as string constants; const values are copied into callers at
 * compile time.
 */
namespace Quavito.DAL
{
    public class MachineName
    {
        public const string BC2800VetInstrumentName = "BC-2800Vet";
        public const string BC5000VetInstrumentName = "BC-5000Vet";
        public const string BC30VetInstrumentName = "BC-30Vet";
    }
}
