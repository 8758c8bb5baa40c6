/*
 * Maps each item code to its export unit by pairing two arrays by index into a dictionary. GetUnit
 * returns the unit, an empty string for PDW, or null for an unknown code.
 */
using System.Collections.Generic;

namespace Quavito.AlleNia
{
    /// <summary>
    /// export record unit for diff model
    /// </summary>
    public class DefaultUnit
    {
        string[] UnitNames = { "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "%", "%",
            "%", "%", "10^12/L", "g/L", "g/L", "fL", "pg", "%", "%", "10^9/L", "fL",
            "", "%", "%", "fL", "%", "%", "fL" };

        string[] ItemCode = { "WBC", "Lymph#", "Mid#", "Mon#", "Gran#", "Lymph%", "Mid%",
            "Mon%", "Gran%", "RBC", "HGB", "MCHC", "MCV", "MCH", "RDW-CV", "HCT", "PLT", "MPV",
            "PDW", "PCT", "P-LCR", "RDW-SD", "RDW", "Eos%", "Eos_P" };

        Dictionary<string, string> dicUnit = new Dictionary<string, string>();

        public DefaultUnit()
        {
            // The arrays must keep the same length and order. Index 9, for example, pairs "RBC"
            // with "10^12/L". A repeated code would make Add throw.
            for (int i = 0; i < UnitNames.Length; i++)
            {
                dicUnit.Add(ItemCode[i], UnitNames[i]);
            }
        }

        public string GetUnit(string ItemCode)
        {
            string unit = "";

            // Lookup is case-sensitive with the default comparer, so "wbc" returns null. A null
            // ItemCode throws ArgumentNullException.
            if (!dicUnit.TryGetValue(ItemCode, out unit))
            {
                return null;
            }

            return unit;
        }
    }
}
