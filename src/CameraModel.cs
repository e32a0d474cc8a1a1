using EDSDKLib;
using System;

namespace BraneVia
{
    /// <summary>
    /// The camera's state as last read by the controller; observers are told what changed and
    /// read the value from here.
    /// </summary>
    public class CameraModel : Observable
    {
        public CameraModel(IntPtr camera)
        {
            this.Camera = camera;
        }

        public IntPtr Camera { get; private set; }

        public uint Av { get; set; }

        public EDSDK.EdsPropertyDesc AvDesc { get; set; }

        public uint AvailableShot { get; set; }

        // uint.MaxValue means the camera runs on AC power.
        public uint BatteryLebel { get; set; }

        public uint EvfOutputDevice { get; set; }

        public uint EvfAFMode { get; set; }

        public EDSDK.EdsFocusInfo FocusInfo { get; set; }

        public bool isTypeDS { get; set; }

        public bool isEvfEnable { get; set; }
    }
}
