// Plain stand-in for the DS-RX1 printer's status library and the Windows spooler calls that
// frmPrint makes; not the real thing. The printer here is a CUPS queue: when its port is found
// it answers as an idle printer with paper, and the spooler's job list is the queue's.
using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace BraneVia
{
    public static class DnpPrinter
    {
        private const int STATUS_IDLE = 0x00010001;
        private const int STATUS_OFFLINE = -1;

        // Bytes one queued job counts for in EnumJobs' pcbNeeded.
        private const uint JOB_INFO_SIZE = 64;

        // The port is found when an installed printer has that name (the port name that
        // System.Management answers is the queue's name). Found -> port 1, otherwise 0.
        public static int PortInitialize(string portName)
        {
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                if (name == portName)
                {
                    return 1;
                }
            }
            return 0;
        }

        public static int GetStatus(int port)
        {
            return (port > 0) ? STATUS_IDLE : STATUS_OFFLINE;
        }

        public static int GetFreeBuffer(int port)
        {
            return (port > 0) ? 1 : 0;
        }

        // 인쇄 매수 카운터
        public static int CvGetCounterL(int port)
        {
            return 0;
        }

        public static bool OpenPrinter(string printerName, out IntPtr hPrinter, IntPtr pDefault)
        {
            hPrinter = GCHandle.ToIntPtr(GCHandle.Alloc(printerName));
            return true;
        }

        // Only the sizing call is served (no buffer): pcbNeeded is non-zero while the CUPS queue
        // holds jobs, and pcReturned is 0 since nothing is copied.
        public static bool EnumJobs(IntPtr hPrinter, uint firstJob, uint noJobs, uint level, IntPtr pJob, uint cbBuf, out uint pcbNeeded, out uint pcReturned)
        {
            string printerName = (string)GCHandle.FromIntPtr(hPrinter).Target;

            pcbNeeded = (uint)CountQueuedJobs(printerName) * JOB_INFO_SIZE;
            pcReturned = 0;
            return true;
        }

        public static bool ClosePrinter(IntPtr hPrinter)
        {
            GCHandle.FromIntPtr(hPrinter).Free();
            return true;
        }

        // `lpstat -o <queue>` prints one line per queued job; no lpstat counts as no jobs.
        private static int CountQueuedJobs(string printerName)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("lpstat", "-o " + printerName);
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;

                using (Process process = Process.Start(info))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return output.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
