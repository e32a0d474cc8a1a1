using EDSDKLib;
using System;
using System.Runtime.InteropServices;

namespace BraneVia
{
    /// <summary>
    /// One live-view frame as the controller hands it to observers (marshalled to a pointer).
    /// stream is the SDK memory stream that holds the JPEG; it lives only during the
    /// notification.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct EVFDataSet
    {
        public IntPtr stream;
        public uint zoom;
        public EDSDK.EdsSize sizeJpegLarge;
    }
}
