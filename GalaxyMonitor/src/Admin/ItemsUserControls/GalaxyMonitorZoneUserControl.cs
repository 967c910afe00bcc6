/*
 * Edits one zone item: FillContent copies the item's enabled flag, name, id and zone type into the
 * inputs, and UpdateItem writes them back into Name, Enabled and Properties. The zone type is held
 * as the enum name string, both in the item's properties and in the combo list. Each input change
 * goes through OnUserChange to the ConfigurationChangedByUser delegate. FillContent has to run
 * before UpdateItem or the ZoneType getter, because only FillContent binds the combo list that
 * both of them read SelectedItem from.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORDABEX.Galaxy.Common.Configurations;
using VideoOS.Platform;

namespace GalaxyMonitor.Admin.ItemsUserControls
{
	/// <summary>
	/// Editor for one zone item. Every input is wired to OnUserChange, so filling the control from
	/// an item also raises the change event.
	/// </summary>
	public class GalaxyMonitorZoneUserControl : UserControl
	{

        private IContainer components;
        private CheckBox cbEnabled;
        private TextBox txtZone;
        private Label lblZone;
        private Label label1;
        private TextBox txtId;
        private ComboBox cboZoneType;
        private Label label2;

        /// <summary>
        /// A delegate property rather than an event, so assigning it replaces any earlier handler.
        /// While it is null, changes are not reported.
        /// </summary>
        public EventHandler ConfigurationChangedByUser { get; internal set; }

        internal string DisplayName
        {
            get
            {
                return txtZone.Text;
            }
            set
            {
                txtZone.Text = value;
            }
        }

        internal bool IsEnabled
        {
            get
            {
                return cbEnabled.Checked;
            }
            set
            {
                cbEnabled.Checked = value;
            }
        }

        internal string Id
        {
            get
            {
                return txtId.Text;
            }
            set
            {
                txtId.Text = value;
            }
        }

        internal ZoneType ZoneType
        {
            get
            {
                // The combo holds the names from Enum.GetNames, so the selected string parses back
                // to a ZoneType. This requires an item to be selected.
                return (ZoneType)Enum.Parse(typeof(ZoneType), cboZoneType.SelectedItem.ToString());
            }
            set
            {
                cboZoneType.SelectedItem = value.ToString();
            }
        }

         public GalaxyMonitorZoneUserControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The sender passed on is always this control, not the input that changed, and the
        /// original event args are dropped.
        /// </summary>
        internal void OnUserChange(object sender, EventArgs e)
        {
            if (ConfigurationChangedByUser != null)
            {
                ConfigurationChangedByUser(this, new EventArgs());
            }
        }

        internal void ClearContent()
        {
            // Only the name is cleared. The Id, enabled state and zone type keep their previous
            // values.
            this.DisplayName = "";
        }

        internal void FillContent(Item item)
        {
            this.IsEnabled = item.Enabled;
            this.DisplayName = item.Name;
            this.Id = item.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId);
            // The list has to be bound before SelectedItem is set, otherwise the stored name has
            // nothing to match.
            this.cboZoneType.DataSource = Enum.GetNames(typeof(ZoneType));
            // An item with no stored zone type falls back to the configured default. The default
            // is turned into its enum name so it can match an entry in the bound list.
            this.cboZoneType.SelectedItem = item.GetProperty(GalaxyItemPropertiesKeys.ZoneType, ((ZoneType)GalaxySettings.Default.DefaultZoneType).ToString());
        }

        internal void UpdateItem(Item currentItem)
        {

            currentItem.Name = this.DisplayName;
            currentItem.Enabled = this.IsEnabled;
            // txtId is disabled, so the user cannot edit it. The id written here is the one
            // FillContent read, unless code has set Id since then.
            currentItem.Properties[GalaxyItemPropertiesKeys.GroupZoneOutputId.ToString()] = Id;
            // The type is stored as the enum name, the same form FillContent selects and the
            // ZoneType getter parses.
            currentItem.Properties[GalaxyItemPropertiesKeys.ZoneType.ToString()] = this.cboZoneType.SelectedItem.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// cboZoneType is a DropDownList, so the user can only pick one of the listed enum names.
        /// This keeps the Enum.Parse in the ZoneType getter valid.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbEnabled = new CheckBox();
            this.txtZone = new TextBox();
            this.lblZone = new Label();
            this.label1 = new Label();
            this.txtId = new TextBox();
            this.cboZoneType = new ComboBox();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // cbEnabled
            // 
            this.cbEnabled.AutoSize = true;
            this.cbEnabled.Location = new Point(81, 69);
            this.cbEnabled.Name = "cbEnabled";
            this.cbEnabled.Size = new Size(65, 17);
            this.cbEnabled.TabIndex = 8;
            this.cbEnabled.Text = "Enabled";
            this.cbEnabled.UseVisualStyleBackColor = true;
            this.cbEnabled.CheckedChanged += new EventHandler(OnUserChange);
            // 
            // txtZone
            // 
            this.txtZone.Location = new Point(81, 17);
            this.txtZone.Name = "txtZone";
            this.txtZone.Size = new Size(131, 20);
            this.txtZone.TabIndex = 7;
            this.txtZone.TextChanged += new EventHandler(OnUserChange);
            // 
            // lblZone
            // 
            this.lblZone.AutoSize = true;
            this.lblZone.Location = new Point(8, 20);
            this.lblZone.Name = "lblZone";
            this.lblZone.Size = new Size(35, 13);
            this.lblZone.TabIndex = 6;
            this.lblZone.Text = "Zone:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 46);
            this.label1.Name = "label1";
            this.label1.Size = new Size(19, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Id:";
            // 
            // txtId
            // 
            this.txtId.Enabled = false;
            this.txtId.Location = new Point(81, 43);
            this.txtId.Name = "txtId";
            this.txtId.Size = new Size(131, 20);
            this.txtId.TabIndex = 10;
            this.txtId.TextChanged += new EventHandler(OnUserChange);
            // 
            // cboZoneType
            // 
            this.cboZoneType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboZoneType.FormattingEnabled = true;
            this.cboZoneType.Location = new Point(81, 92);
            this.cboZoneType.Name = "cboZoneType";
            this.cboZoneType.Size = new Size(131, 21);
            this.cboZoneType.TabIndex = 11;
            this.cboZoneType.SelectedIndexChanged += new EventHandler(OnUserChange);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 95);
            this.label2.Name = "label2";
            this.label2.Size = new Size(58, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Zone type:";
            // 
            // GalaxyMonitorZoneUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboZoneType);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbEnabled);
            this.Controls.Add(this.txtZone);
            this.Controls.Add(this.lblZone);
            this.Name = "GalaxyMonitorZoneUserControl";
            this.Size = new Size(281, 206);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
