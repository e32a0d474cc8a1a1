using System.Windows.Forms;

namespace BraneVia
{
    class InfoLabel : Label
    {
        private delegate void _UpdateProperty(string text);

        /// <summary>
        /// Camera events arrive on other threads; the text is set on the UI thread.
        /// </summary>
        public void UpdateProperty(string text)
        {
            if (InvokeRequired)
            {
                Invoke(new _UpdateProperty(UpdateProperty), new object[] { text });
                return;
            }

            this.Text = text;
        }
    }
}
