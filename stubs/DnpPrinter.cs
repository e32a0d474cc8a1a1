// Plain stand-in for the DS-RX1 printer's status library and the Windows spooler calls that
// frmPrint makes; not the real thing. The printer here is a CUPS queue, and every answer is read
// from that queue's state with lpstat: idle or printing, stopped (an error), accepting jobs or
// not (free buffer), and the jobs it still holds.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace BraneVia
{
    public static class DnpPrinter
    {
        private const int STATUS_IDLE = 0x00010001;
        private const int STATUS_PRINTING = 0x00010002;
        private const int STATUS_SYSTEM_ERROR = 0x00080000;
        // Negative with none of the class bits, which GetStateStr reads as "OFF LINE".
        private const int STATUS_OFFLINE = int.MinValue;

        // Bytes one queued job counts for in EnumJobs' pcbNeeded.
        private const uint JOB_INFO_SIZE = 64;

        // Port n is the queue ports[n - 1].
        private static readonly List<string> ports = new List<string>();

        // The port is found when an installed printer has that name (the port name that
        // System.Management answers is the queue's name). Found -> its port number (1 and up),
        // otherwise 0.
        public static int PortInitialize(string portName)
        {
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                if (name == portName)
                {
                    lock (ports)
                    {
                        if (!ports.Contains(name))
                        {
                            ports.Add(name);
                        }
                        return ports.IndexOf(name) + 1;
                    }
                }
            }
            return 0;
        }

        // `lpstat -p`: "is idle" -> Idle, "now printing" -> Printing, a stopped (disabled) queue
        // -> system error; no such queue -> offline.
        public static int GetStatus(int port)
        {
            string state = Lpstat("-p", port);
            if (state.Contains(" disabled "))
            {
                return STATUS_SYSTEM_ERROR;
            }
            if (state.Contains(" now printing "))
            {
                return STATUS_PRINTING;
            }
            if (state.Contains(" is idle."))
            {
                return STATUS_IDLE;
            }
            return STATUS_OFFLINE;
        }

        // A queue that accepts jobs has room for one more (`lpstat -a`).
        public static int GetFreeBuffer(int port)
        {
            string accepting = Lpstat("-a", port);
            return (accepting.Contains(" accepting requests") && !accepting.Contains(" not accepting")) ? 1 : 0;
        }

        // 인쇄 매수 카운터: the jobs the queue has completed.
        public static int CvGetCounterL(int port)
        {
            return Lines(Lpstat("-W completed -o", port));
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

            // `lpstat -o <queue>` prints one line per queued job.
            pcbNeeded = (uint)Lines(Run("-o " + printerName)) * JOB_INFO_SIZE;
            pcReturned = 0;
            return true;
        }

        public static bool ClosePrinter(IntPtr hPrinter)
        {
            GCHandle.FromIntPtr(hPrinter).Free();
            return true;
        }

        private static string Lpstat(string options, int port)
        {
            string name;
            lock (ports)
            {
                if (port <= 0 || port > ports.Count)
                {
                    return "";
                }
                name = ports[port - 1];
            }
            return Run(options + " " + name);
        }

        private static int Lines(string output)
        {
            return output.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        // lpstat's answer; no lpstat or no scheduler answers nothing.
        private static string Run(string arguments)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("lpstat", arguments);
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;
                // lpstat's words are matched above: keep them in English.
                info.EnvironmentVariables["LC_ALL"] = "C";

                using (Process process = Process.Start(info))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return output;
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
