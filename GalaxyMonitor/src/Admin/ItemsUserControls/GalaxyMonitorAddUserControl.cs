/*
 * Builds a one-row form, a label and a text box, for naming a new item; ItemName gives whatever
 * the text box holds when it is read.
 */
using System.Drawing;
using System.Windows.Forms;
using GalaxyMonitor.Properties;

namespace GalaxyMonitor.Admin.ItemsUserControls
{
    /// <summary>
    /// Asks for the name of an item being added by hand.
    /// </summary>
    public class GalaxyMonitorAddUserControl : UserControl
    {
        private readonly Label lblName;
        private readonly TextBox txtName;

        /// <summary>
        /// Read live from the text box each time, so it returns the text as typed, with no
        /// trimming.
        /// </summary>
        internal string ItemName => txtName.Text;

        public GalaxyMonitorAddUserControl()
        {
            lblName = new Label { AutoSize = true, Location = new Point(11, 19), Text = UIMessagesAndLabels.LBL_NAME };
            txtName = new TextBox { Location = new Point(83, 16), Size = new Size(131, 20), Name = "txtName" };
            Controls.Add(lblName);
            Controls.Add(txtName);
            Name = "GalaxyMonitorAddUserControl";
            Size = new Size(233, 50);
        }
    }
}
