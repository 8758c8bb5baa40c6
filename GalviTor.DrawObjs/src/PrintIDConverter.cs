/*
 * Gives a string property a fixed drop-down list taken from the shared
 * `PrintID_GlobalVars.listOfPrintID` array. Because the list is exclusive, only those entries can
 * be picked, not free text.
 */
using System.ComponentModel;
using GalviTor.Common;

namespace GalviTor.DrawObjs
{
    public class PrintIDConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The shared array is read each time the list is requested, so it must be assigned
            // before the property is edited.
            return new TypeConverter.StandardValuesCollection(PrintID_GlobalVars.listOfPrintID);
        }

    }
}
