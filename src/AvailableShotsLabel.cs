/*
 * Label that shows the model's available-shot count as text when the available-shots property
 * changes. Every other event is ignored.
 */
namespace BraneVia
{
    class AvailableShotsLabel : InfoLabel, IObserver
    {
        public void Update(Observable from, CameraEvent e)
        {
            var curType = CameraEvent.Type.NONE;
            var eventType = e.GetEventType();
            if (eventType == CameraEvent.Type.PROPERTY_CHANGED)
            {
                uint id = (uint)e.GetArg();
                if (id == EDSDKLib.EDSDK.PropID_AvailableShots)
                {
                    if (curType != eventType)
                    {
                        // The source is cast to CameraModel, so only a model may notify this
                        // label.
                        var model = (CameraModel)from;
                        string str = model.AvailableShot.ToString();

                        UpdateProperty(str);
                    }
                }
            }
        }
    }
}
