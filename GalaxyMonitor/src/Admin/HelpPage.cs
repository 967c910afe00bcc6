using System.Drawing;
using System.Windows.Forms;
using GalaxyMonitor.Properties;

namespace GalaxyMonitor.Admin
{
    /// <summary>
    /// Page shown in the Management Client when the plug-in's top node is selected.
    /// </summary>
    public class HelpPage : UserControl
    {
        private readonly Label lblDescription;

        public HelpPage()
        {
            lblDescription = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(420, 200),
                Text = UIMessagesAndLabels.HelpPageDescription
            };
            Controls.Add(lblDescription);
            Name = "HelpPage";
            Size = new Size(450, 230);
        }
    }
}
