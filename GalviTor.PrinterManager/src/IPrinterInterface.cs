/*
 * COM-visible contract for listing installed printers by index and reading or changing the system
 * default printer.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviTor.PrinterManager
{
    [Guid("A57F5C10-C63B-4f03-B1D0-9D8E5AB2F06D")]
    public interface IPrinterInterface
    {
        int EnumInstalledPrinters();
        string GetPrinterName(int index);

        bool SetDefaultPrinter(string name);
        string GetDefaultPrinter();
    }
}
