/*
 * Exposes installed printers to COM clients by caching their names and serving them by index, and
 * reads or sets the system default printer. Call EnumInstalledPrinters before GetPrinterName,
 * since the lookup reads only the cached list.
 */
using GalviTor.Common;
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Runtime.InteropServices;


namespace GalviTor.PrinterManager
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A4DF6F20-24E3-4613-8723-33C5A009FE7A")]
    public class PrinterManager : IPrinterInterface
    {
        /// <summary>
        /// Snapshot filled by EnumInstalledPrinters; stays empty until then.
        /// </summary>
        ArrayList printNames = new ArrayList();

        public PrinterManager() { }

        public int EnumInstalledPrinters()
        {
            int Count = 0;
            // Clearing first keeps repeated enumerations from appending duplicates.
            printNames.Clear();

            for (int j = 0; j < PrinterSettings.InstalledPrinters.Count; ++j)
            {
                ++Count;
                printNames.Add(PrinterSettings.InstalledPrinters[j]);
            }

            return Count;
        }

        public bool SetDefaultPrinter(string name)
        {
            bool Result = false;

            try
            {
                Result = PmSetDefaultPrinter(name);
            }
            catch (Exception excp)
            {
                ExceptionLog.WriteToLogFile(excp);
                // Exceptions from the native call are logged and reported as false rather than
                // thrown to the caller.
                Result = false;
            }

            return Result;
        }
        public string GetDefaultPrinter()
        {
            // A new PrintDocument starts on the system default printer, so its name is the current
            // default.
            PrintDocument pd = new PrintDocument();
            string pkDefaultPrinter = pd.PrinterSettings.PrinterName;
            return pkDefaultPrinter;
        }

        [DllImport("WINSPOOL.DRV", EntryPoint = "SetDefaultPrinter", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool PmSetDefaultPrinter(string name);

        public string GetPrinterName(int index)
        {
            if (0 > index)
                return null;

            string name = null;

            // Out-of-range indexes, including any index before enumeration, yield null; with two
            // cached names, index 2 returns null.
            if (index < printNames.Count)
                name = printNames[index].ToString();
            else
                name = null;

            return name;
        }




    }
}
