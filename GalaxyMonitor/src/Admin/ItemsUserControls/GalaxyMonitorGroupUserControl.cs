/*
 * A WinForms panel edits one VideoOS Platform Item through a name text box, an enabled checkbox
 * and a disabled Id box. FillContent copies the item's Name, Enabled and GroupZoneOutputId
 * property into these inputs, and UpdateItem writes them back, so an item is normally filled
 * before it is updated. Changes to any of the three inputs go through OnUserChange to the
 * ConfigurationChangedByUser handler.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalaxyMonitor.Properties;
using TORDABEX.Galaxy.Common.Configurations;
using VideoOS.Platform;

#endregion

namespace GalaxyMonitor.Admin.ItemsUserControls
{
    public class GalaxyMonitorGroupUserControl : UserControl
    {
        private IContainer components;
        private Label lblGroup;
        private TextBox tbGroup;
        private CheckBox cbEnabled;
        private TextBox txtId;
        private Label label1;

        /// <summary>
        /// Only code in the same assembly can assign this handler; while it is null, change
        /// notifications are dropped.
        /// </summary>
        public EventHandler ConfigurationChangedByUser { get; internal set; }


        internal string DisplayName
        {
            get => tbGroup.Text;
            set => tbGroup.Text = value;
        }
        internal bool IsEnabled
        {
            get => cbEnabled.Checked;
            set => cbEnabled.Checked = value;
        }
        internal string Id
        {
            get => txtId.Text;
            set => txtId.Text = value;
        }

        /// <summary>
        /// This constructor keeps the designer captions "Group:" and "Enabled".
        /// </summary>
        public GalaxyMonitorGroupUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// labelName replaces the "Group:" caption.
        /// </summary>
        public GalaxyMonitorGroupUserControl(string labelName)
        {
            InitializeComponent();
            lblGroup.Text = labelName;

            // Fixed labels
            cbEnabled.Text = UIMessagesAndLabels.LBL_ENABLED;
        }

        /// <summary>
        /// Shared by all three inputs; the sender passed on is this control, not the edited field.
        /// </summary>
        internal void OnUserChange(object sender, EventArgs e)
        {
            // Checking for null first avoids a NullReferenceException when nothing has subscribed.
            if (ConfigurationChangedByUser != null)
                ConfigurationChangedByUser(this, new EventArgs());
        }

        /// <summary>
        /// Only the name is reset; IsEnabled and Id keep their last values.
        /// </summary>
        internal void ClearContent()
        {
            DisplayName = "";
        }

        /// <summary>
        /// Setting these properties raises TextChanged or CheckedChanged when a value differs, so
        /// filling also reports ConfigurationChangedByUser.
        /// </summary>
        internal void FillContent(Item item)
        {
            // Enabled is set before the name, so a caller may see CheckedChanged before
            // TextChanged.
            IsEnabled = item.Enabled;
            DisplayName = item.Name;
            Id = item.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId);
        }

        internal void UpdateItem(Item currentItem)
        {
            // The item's current values are overwritten without comparison, even when nothing was
            // edited.
            currentItem.Name = DisplayName;
            currentItem.Enabled = IsEnabled;
            // txtId is disabled, so the Id written back is the one FillContent loaded.
            currentItem.Properties[GalaxyItemPropertiesKeys.GroupZoneOutputId.ToString()] = Id;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Because txtId is disabled, its TextChanged handler fires only when code sets Id, as
        /// FillContent does.
        /// </summary>
        private void InitializeComponent()
        {
            lblGroup = new Label();
            tbGroup = new TextBox();
            cbEnabled = new CheckBox();
            txtId = new TextBox();
            label1 = new Label();
            SuspendLayout();
            // 
            // lblGroup
            // 
            lblGroup.AutoSize = true;
            lblGroup.Location = new Point(11, 19);
            lblGroup.Name = "lblGroup";
            lblGroup.Size = new Size(39, 13);
            lblGroup.TabIndex = 0;
            lblGroup.Text = "Group:";
            // 
            // tbGroup
            // 
            tbGroup.Location = new Point(83, 16);
            tbGroup.Name = "tbGroup";
            tbGroup.Size = new Size(131, 20);
            tbGroup.TabIndex = 1;
            tbGroup.TextChanged += OnUserChange;
            // 
            // cbEnabled
            // 
            cbEnabled.AutoSize = true;
            cbEnabled.Location = new Point(83, 68);
            cbEnabled.Name = "cbEnabled";
            cbEnabled.Size = new Size(65, 17);
            cbEnabled.TabIndex = 2;
            cbEnabled.Text = "Enabled";
            cbEnabled.UseVisualStyleBackColor = true;
            cbEnabled.CheckedChanged += OnUserChange;
            // 
            // txtId
            // 
            txtId.Enabled = false;
            txtId.Location = new Point(83, 42);
            txtId.Name = "txtId";
            txtId.Size = new Size(131, 20);
            txtId.TabIndex = 12;
            txtId.TextChanged += OnUserChange;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(11, 45);
            label1.Name = "label1";
            label1.Size = new Size(19, 13);
            label1.TabIndex = 11;
            label1.Text = "Id:";
            // 
            // GalaxyMonitorGroupUserControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(txtId);
            Controls.Add(label1);
            Controls.Add(cbEnabled);
            Controls.Add(tbGroup);
            Controls.Add(lblGroup);
            Name = "GalaxyMonitorGroupUserControl";
            Size = new Size(233, 104);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
