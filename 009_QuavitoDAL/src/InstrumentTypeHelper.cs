using System;

namespace Quavito.DAL
{
    public static class InstrumentTypeHelper
    {
        /// <summary>
        /// Counts the names defined in InstrumentType; aliases with equal values count separately.
        /// </summary>
        public static int GetInstrumentSize()
        {
            return Enum.GetNames(typeof(InstrumentType)).Length;
        }
    }
}
