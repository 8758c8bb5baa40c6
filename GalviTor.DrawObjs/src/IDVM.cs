using System.ComponentModel;
using GalviTor.Common;

namespace GalviTor.DrawObjs
{
     /// <summary>
    /// the static variable stored the IDVM list
    /// </summary>
    public class IDVM_GlobalVars
    {
        /// <summary>
        /// This must be assigned before use; Clear, SetItemValue and the converter all dereference
        /// it.
        /// </summary>
        public static string[] listOfIDVM;

        public static void SetItemValue(int index, string value)
        {
            // Indexing throws if index is outside the array.
            listOfIDVM[index] = value;
        }

        public static void Clear()
        {
            int length = listOfIDVM.Length;
            for (int i = 0; i < length; i++)
                listOfIDVM[i] = "";
        }
    }

    /// <summary>
    /// IDVM list shown in the properties window
    /// </summary>
    public class IDVMConverter : StringConverter
    {
        /// <summary>
        /// GetStandardValuesSupported Function
        /// </summary>
        /// <param name="context">ITypeDescriptorContext</param>
        /// <returns>bool</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// GetStandardValuesExclusive Function
        /// </summary>
        /// <param name="context">ITypeDescriptorContext</param>
        /// <returns>bool</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive: the property grid only allows values chosen from the list, not free text.
            return true;
        }

        /// <summary>
        /// GetStandardValues Function
        /// </summary>
        /// <param name="context">ITypeDescriptorContext</param>
        /// <returns>StandardValuesCollection</returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The live shared array is passed in, so the dropdown shows whatever it holds at the
            // time it opens.
            return new StandardValuesCollection(GalviTor.DrawObjs.IDVM_GlobalVars.listOfIDVM);
        }
    }
}
