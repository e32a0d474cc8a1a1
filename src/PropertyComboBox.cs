using EDSDKLib;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraneVia
{
    class PropertyComboBox : ComboBox
    {
        // Display text per property code, filled by the subclass.
        protected Dictionary<uint, string> map = new Dictionary<uint, string>();

        private delegate void _UpdateProperty(uint value);
        private delegate void _UpdatePropertyDesc(EDSDK.EdsPropertyDesc desc);

        /// <summary>
        /// Selects the text of the current value; a value missing from the list clears the
        /// selection.
        /// </summary>
        public void UpdateProperty(uint value)
        {
            if (InvokeRequired)
            {
                Invoke(new _UpdateProperty(UpdateProperty), new object[] { value });
                return;
            }

            string text;
            if (map.TryGetValue(value, out text))
            {
                this.SelectedIndex = Items.IndexOf(text);
            }
            else
            {
                this.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Rebuilds the list with one item per allowed value, in the desc's order, so an item's
        /// index is its position in desc.PropDesc.
        /// </summary>
        public void UpdatePropertyDesc(ref EDSDK.EdsPropertyDesc desc)
        {
            if (InvokeRequired)
            {
                Invoke(new _UpdatePropertyDesc(SetPropertyDesc), new object[] { desc });
                return;
            }

            SetPropertyDesc(desc);
        }

        private void SetPropertyDesc(EDSDK.EdsPropertyDesc desc)
        {
            BeginUpdate();
            Items.Clear();
            for (int i = 0; i < desc.numElements; i++)
            {
                string text;
                if (!map.TryGetValue((uint)desc.PropDesc[i], out text))
                {
                    text = "unknown";
                }
                Items.Add(text);
            }
            EndUpdate();
        }
    }
}
