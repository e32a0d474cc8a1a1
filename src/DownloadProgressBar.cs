/*
 * Progress bar driven by camera events. PROGRESS events set the bar to the event's value.
 * DOWNLOAD_COMPLETE resets it to zero after a one-second pause, then raises OnCameraDataReceive
 * with COMPLETE_TAKE_PICTURE.
 */
using System;

namespace BraneVia
{
    class DownloadProgressBar : ProgressBar, IObserver
    {
        public class OnCameraDataReceiveClass : EventArgs
        {
            public CameraEventData eventData;
        }

        public enum CameraEventData
        {
            COMPLETE_TAKE_PICTURE = 100
        };

        public event EventHandler OnCameraDataReceive;

        public void Update(Observable from, CameraEvent e)
        {
            var model = (CameraModel)from;
            if(e.GetEventType() == CameraEvent.Type.PROGRESS)
            {
                // The argument is unboxed as int first; unboxing an int straight to uint would
                // throw.
                uint progress = (uint)((int)e.GetArg());
                UpdateProperty(progress);
            }

            if(e.GetEventType() == CameraEvent.Type.DOWNLOAD_COMPLETE)
            {
                // Blocks the notifying thread, keeping the last progress visible for a second
                // before the reset.
                System.Threading.Thread.Sleep(1000);
                uint progress = 0;
                UpdateProperty(progress);
                OnCameraDataReceiveClass receiveArgs = new OnCameraDataReceiveClass();
                receiveArgs.eventData = CameraEventData.COMPLETE_TAKE_PICTURE;
                if (OnCameraDataReceive != null)
                {
                    OnCameraDataReceive(this, receiveArgs);
                }
            }
        }
    }
}
