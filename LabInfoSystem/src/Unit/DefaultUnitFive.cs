/*
 * Builds a fixed list of 30 item codes, each paired with its default unit by array position, kept
 * in the order of ItemCode.
 */
using System.Collections.Generic;

namespace LabInfoSystem.Unit
{
    public class DefaultUnitFive
    {
        private string[] ItemCode = new string[] { "WBC", "Bas#", "Neu#", "Eos#", "Lymph#", "Mon#", "ALY#", "LIC#", "Bas%", "Neu%", "Eos%", "Lymph%", "Mon%", "ALY%", "LIC%", "RBC", "HGB", "MCV", "MCH", "MCHC", "RDW-CV", "RDW-SD", "HCT", "PLT", "MPV", "PDW", "PCT", "P-LCC", "P-LCR", "Eos_P" };
        private string[] UnitNames = new string[] { "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "10^9/L", "%", "%", "%", "%", "%", "%", "%", "10^12/L", "g/L", "fL", "pg", "g/L", "%", "fL", "%", "10^9/L", "fL", "", "%", "10^9/L", "%", "fL" };
        private List<NameUnit> DisplayList = new List<NameUnit>();
        public DefaultUnitFive()
        {
            // The loop runs over ItemCode and reads UnitNames by the same index, so both arrays
            // must stay equal in length and aligned; MCV at index 17 pairs with fL.
            for (int i = 0; i < this.ItemCode.Length; i++)
            {

                NameUnit nu = new NameUnit();
                nu.ItemCode = ItemCode[i];
                nu.ItemDefUnit = UnitNames[i];
                DisplayList.Add(nu);
            }
        }

        public List<NameUnit> DisplayListOrder
        {
            // Returns the same list instance on each call, so a change by one caller is seen by
            // all.
            get { return DisplayList; }
        }
    }
}
