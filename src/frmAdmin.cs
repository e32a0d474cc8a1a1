/*
 * Blank form; the constructor only runs the designer setup.
 */
using System.Windows.Forms;

namespace BraneVia
{
    public partial class frmAdmin : Form
    {
        public frmAdmin()
        {
            InitializeComponent();
        }
    }
}
