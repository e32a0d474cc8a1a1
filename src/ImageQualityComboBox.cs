/*
 * A PropertyComboBox that holds a reference to an ActionSource given by its caller.
 */
namespace BraneVia
{
    class ImageQualityComboBox : PropertyComboBox
    {
        private ActionSource _actionSource;

        public void SetActionSource(ref ActionSource actionSource)
        {
            this._actionSource = actionSource;
        }
    }
}
