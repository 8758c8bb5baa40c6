/*
 * Holds two private, fixed lists of item codes: 28 for the five-part list (with Neu, Lym, Mon, Eos
 * and Bas counts and percentages plus GRAN and WBC/BA coordinates) and 12 for the three-part list,
 * which uses Lymph and Gran instead. The empty constructor leaves both lists as declared.
 */
using System.Windows.Forms;

namespace LabInfoSystem.UI.QC
{
    public class QCFliter
    {
        private  string[] FivePartDiff = new string[]
        {
                     "WBC",
                     "RBC",
                     "HGB",
                     "PLT",
                     "Neu#",
                     "Lym#",
                     "Mon#",
                     "Eos#",
                     "Bas#",
                     "Neu%",
                     "Lym%",
                     "Mon%",
                     "Eos%",
                     "Bas%",
                     "HCT",   
                     "MCV",
                     "MCH",
                     "MCHC",
                     "RDW-CV",
                     "RDW-SD",
                     "MPV", 
                     "PDW", 
                     "PCT",
                     "GRAN-X",
                     "GRAN-Y",
                     "GRAN-Y（W)",
                     "WBC/BA-X",
                     "WBC/BA-Y"
        };

        private string[] ThreePartDiff = new string[]
        {
                    "WBC","RBC","HGB","PLT","Lymph#",
                    "Lymph%","Gran#","Gran%","HCT",
                    "MCV","MCH", "MCHC"                  
        };



        public QCFliter()
        {
        }


    }
}
