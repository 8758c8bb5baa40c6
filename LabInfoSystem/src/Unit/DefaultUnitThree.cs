/*
 * Maps 21 item codes to default units, both as a list in display order and as a dictionary for
 * lookup by code.
 */
using System.Collections.Generic;

namespace LabInfoSystem.Unit
{
    public class DefaultUnitThree
    {
        private string[] UnitNames = new string[]{ "10^9/L", "10^9/L", "10^9/L", "10^9/L", "%", "%", "%", "10^12/L", "g/L", "g/L", "fL", "pg", "%", "%", "10^9/L", "fL", "", "%", "10^9/L", "%", "fL" };
        private string[] ItemCode = new string[]{ "WBC", "Lymph#", "Mid#", "Gran#", "Lymph%", "Mid%", "Gran%", "RBC", "HGB", "MCHC", "MCV", "MCH", "RDW-CV", "HCT", "PLT", "MPV", "PDW", "PCT", "P-LCC", "P-LCR", "RDW-SD" };
        private Dictionary<string, string> dicUnit = new Dictionary<string, string>();
             
        private List<NameUnit> DisplayList = new List<NameUnit>();//用于显示顺序
        public DefaultUnitThree()
        {
           // Driven by UnitNames.Length and pairing by index, so the arrays must stay equal in
           // length and aligned, and a repeated code would make Add throw; MCH at index 11 pairs
           // with pg.
           for( int i=0; i< this.UnitNames.Length; i++)
           {
               dicUnit.Add(ItemCode[i],UnitNames[i]);

               NameUnit nu = new NameUnit();
               nu.ItemCode = ItemCode[i];
               nu.ItemDefUnit = UnitNames[i];
               DisplayList.Add(nu);
           }
        }

        public  List<NameUnit> DisplayListOrder
        {
            get{ return DisplayList ;}
        }


        public string GetUnit(string ItemCode)
        {
            string unit = "";
            // Lookup is case-sensitive, so "MCH" gives pg while "mch" or any unknown code gives
            // null; a null code throws.
            if (!dicUnit.TryGetValue(ItemCode, out  unit))
            {
                return null;
            }

            return unit;
        }
    }
}
