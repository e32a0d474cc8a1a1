// Plain stand-in for the DS-RX1 driver's DEVMODE helper that frmPrint uses; not the real thing.
// Under CUPS there is no driver DEVMODE: PrintSetting applies what a PrintDocument can carry
// (printer name, copies, orientation) and the driver-only settings are kept but not applied.
using System.Drawing.Printing;

namespace BraneVia
{
    public static class Devmode1
    {
        public static string PrinterName;

        public struct PRINT_SETTING
        {
            public short Orientation;       // 1 = 세로, 2 = 가로
            public short PaperSize;
            public short PrintQuality;
            public short YResolution;
            public int Copies;
            public short Border;
            public short Sharpness;
            public short OvercoatFinish;
            public short PrintRetry;
            public short ICMMethod;
            public short ColorAdjustment;
            public short Cut2inch;
        }

        // The driver's extra DEVMODE block does not exist here, so there is nothing to search.
        public static void ExDevModeTopSearch()
        {
        }

        public static void PrintSetting(PRINT_SETTING setting, PrintDocument document)
        {
            document.PrinterSettings.PrinterName = PrinterName;
            document.PrinterSettings.Copies = (short)setting.Copies;
            document.DefaultPageSettings.Landscape = (setting.Orientation == 2);
        }
    }
}
