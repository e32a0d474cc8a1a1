namespace BraneVia
{
    class ProgressBar : System.Windows.Forms.ProgressBar
    {
        private delegate void _UpdateProperty(uint value);

        public ActionEvent.Command Command { get; set; }

        /// <summary>
        /// Download progress arrives on the controller's thread; the value is set on the UI
        /// thread.
        /// </summary>
        public void UpdateProperty(uint value)
        {
            if (InvokeRequired)
            {
                Invoke(new _UpdateProperty(UpdateProperty), new object[] { value });
                return;
            }

            this.Value = (int)value;
        }
    }
}
