using System;
using System.Collections.Generic;

namespace Quavito.DAL
{
    public static class InstrumentTypeHelper
    {
        /// <summary>
        /// Counts the instruments defined in InstrumentType; aliases with equal values count once.
        /// </summary>
        public static int GetInstrumentSize()
        {
            List<InstrumentType> types = new List<InstrumentType>();
            foreach (InstrumentType type in Enum.GetValues(typeof(InstrumentType)))
            {
                if (!types.Contains(type))
                {
                    types.Add(type);
                }
            }
            return types.Count;
        }
    }
}
