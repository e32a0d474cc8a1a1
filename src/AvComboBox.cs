/*
 * Combo box for the Av property that keeps its list and selection in step with the camera model
 * and sends the user's choice back as a command. As an observer it reacts only to property and
 * property-description events whose argument is the Av property ID. A description change stores
 * the new description and rebuilds the list, then shows the current value again. A committed
 * selection uses the item's index to pick the raw value from the stored description, so the list
 * order must match the description's value order.
 */
using EDSDKLib;
using System;

namespace BraneVia
{
    class AvComboBox : PropertyComboBox, IObserver
    {
        private ActionSource _actionSource;
        private EDSDK.EdsPropertyDesc _desc;

        /// <summary>
        /// Must be called before the user commits a selection.
        /// </summary>
        public void SetActionSource(ref ActionSource actionSource)
        {
            this._actionSource = actionSource;
        }

        public AvComboBox()
        {
            // Table from raw property values to display text, filled once at construction. Several
            // raw values share one text, and uint.MaxValue is shown as "unknown".
            map.Add(0x00, "");
            map.Add(0x08, "1.0");
            map.Add(0x0B, "1.1");
            map.Add(0x0C, "1.2");
            map.Add(0x0D, "1.2");
            map.Add(0x10, "1.4");
            map.Add(0x13, "1.6");
            map.Add(0x14, "1.8");
            map.Add(0x15, "1.8");
            map.Add(0x18, "2.0");
            map.Add(0x1B, "2.2");
            map.Add(0x1C, "2.5");
            map.Add(0x1D, "2.5");
            map.Add(0x20, "2.8");
            map.Add(0x23, "3.2");
            map.Add(0x80, "3.3");
            map.Add(0x85, "3.4");
            map.Add(0x24, "3.5");
            map.Add(0x25, "3.5");
            map.Add(0x28, "4.0");
            map.Add(0x2B, "4.5");
            map.Add(0x2C, "4.5");
            map.Add(0x2D, "5.0");
            map.Add(0x30, "5.6");
            map.Add(0x33, "6.3");
            map.Add(0x34, "6.7");
            map.Add(0x35, "7.1");
            map.Add(0x38, "8.0");
            map.Add(0x3B, "9.0");
            map.Add(0x3C, "9.5");
            map.Add(0x3D, "10");
            map.Add(0x40, "11");
            map.Add(0x43, "13");
            map.Add(0x44, "13");
            map.Add(0x45, "14");
            map.Add(0x48, "16");
            map.Add(0x4B, "18");
            map.Add(0x4C, "19");
            map.Add(0x4D, "20");
            map.Add(0x50, "22");
            map.Add(0x53, "25");
            map.Add(0x54, "27");
            map.Add(0x55, "29");
            map.Add(0x58, "32");
            map.Add(0x5B, "36");
            map.Add(0x5C, "38");
            map.Add(0x5D, "40");
            map.Add(0x60, "45");
            map.Add(0x63, "51");
            map.Add(0x64, "54");
            map.Add(0x65, "57");
            map.Add(0x68, "64");
            map.Add(0x6B, "72");
            map.Add(0x6C, "76");
            map.Add(0x6D, "80");
            map.Add(0x70, "91");
            map.Add(0xFF, "Auto");
            map.Add(uint.MaxValue, "unknown");
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            if (SelectedItem != null)
            {
                // SelectedIndex indexes the description saved at the last PROPERTY_DESC_CHANGED.
                // For example, index 2 sends PropDesc[2] as the pointer-sized argument of SET_AV.
                uint av = (uint)this._desc.PropDesc[SelectedIndex];
                this._actionSource.FireEvent(ActionEvent.Command.SET_AV, (IntPtr)av);
            }
        }

        public void Update(Observable from, CameraEvent e)
        {
            // The cast assumes only a CameraModel notifies this box.
            var model = (CameraModel)from;
            var curType = CameraEvent.Type.NONE;
            var eventType = e.GetEventType();

            if(eventType == CameraEvent.Type.PROPERTY_CHANGED 
                || eventType == CameraEvent.Type.PROPERTY_DESC_CHANGED)
            {
                uint id = (uint)e.GetArg();
                if(id == EDSDK.PropID_Av)
                {
                    uint av = model.Av;
                    switch (eventType)
                    {
                        case CameraEvent.Type.PROPERTY_CHANGED:
                            UpdateProperty(av);
                            break;
                        case CameraEvent.Type.PROPERTY_DESC_CHANGED:
                            // The description is stored before the list is rebuilt, so later
                            // selections index the same values that are shown. The current value
                            // is then applied against the new list.
                            this._desc = model.AvDesc;
                            UpdatePropertyDesc(ref this._desc);
                            UpdateProperty(av);
                            break;
                        default:
                            break;
                    }
                    return;
                }
            }
        }

    }
}
