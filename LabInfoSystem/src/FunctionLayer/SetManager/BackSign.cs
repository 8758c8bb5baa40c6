/*
 * Holds the reserved parameter names for two result-parameter sets and checks whether a given name
 * is one of them.
 */
namespace LabInfoSystem.FunctionLayer.SetManager
{
    class BackSign
    {
        #region 禁止与底版图已经添加的参数名称重复
        /// <summary>
        /// Names that a new parameter must not reuse.
        /// </summary>
        public static string[] FivePartDiffBackSign = { "WBC", "Bas#", "Neu#", "Eos#", "Lymph#", "Mon#", "ALY#", "LIC#", "Bas%", "Neu%", "Eos%", "Lymph%", "Mon%", "ALY%", "LIC%", "RBC", "HGB", "MCV", "MCH", "MCHC", "RDW-CV", "RDW-SD", "HCT","PLT", "MPV", "PDW", "PCT", "P-LCC", "P-LCR", "GRAN-X", "GRAN-Y", "GRAN-Y(W)", "WBC/BA-X", "WBC/BA-Y" }; 
        public static string[] ThreePartDiffBackSign = { "WBC", "Lymph#", "Mid#", "Gran#", "Lymph%", "Mid%", "Gran%", "RBC", "HGB", "MCHC", "MCV", "MCH", "RDW-CV", "HCT", "PLT", "MPV", "PDW", "PCT", "P-LCC", "P-LCR", "RDW-SD" };

        /// <summary>
        /// Returns true on an exact, case-sensitive match in either array. For example, "WBC"
        /// matches but "wbc" does not. Null matches nothing and returns false. Names found in both
        /// arrays are caught by the first loop.
        /// </summary>
        public static bool CheckBackSignIsReserve(string BackSign)
        {
            for (int i = 0; i < FivePartDiffBackSign.Length ; i++)
            {
                if (BackSign == FivePartDiffBackSign[i])
                {
                    return true;
                }
            }
            for (int i =0; i < ThreePartDiffBackSign.Length; i++)
            {
                if (BackSign == ThreePartDiffBackSign[i])
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
