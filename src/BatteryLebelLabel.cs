/*
 * Label that shows the model's battery level whenever the battery-level property changes. It
 * ignores all other events.
 */
using System;

namespace BraneVia
{
    class BatteryLebelLabel : InfoLabel, IObserver
    {
        public void Update(Observable from, CameraEvent e)
        {
            var curType = CameraEvent.Type.NONE;
            var eventType = e.GetEventType();
            if (eventType == CameraEvent.Type.PROPERTY_CHANGED)
            {
                uint id = (uint)e.GetArg();
                if (id == EDSDKLib.EDSDK.PropID_BatteryLevel)
                {
                    if (curType != eventType)
                    {
                        var model = (CameraModel)from;
                        string chargeStatus = "AC power";
                        // uint.MaxValue is shown as "AC power". Any other value becomes a
                        // percentage, so 80 is shown as "80%".
                        if (uint.MaxValue != model.BatteryLebel)
                        {
                            chargeStatus = model.BatteryLebel.ToString() + "%";
                        }
                        UpdateProperty(chargeStatus);
                    }
                }
            }
        }
    }
}
