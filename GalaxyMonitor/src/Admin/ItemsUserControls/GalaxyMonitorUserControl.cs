/*
 * Edits one configuration item. FillContent copies the item's name, enabled flag and stored
 * properties into the form, using GalaxySettings defaults for missing keys, and builds the group,
 * zone and output lists from the chosen model and the item's enabled children.
 * ConfigurationIsValid checks required fields before UpdateItem writes the form back into the
 * item's Properties and returns the checked names through out parameters. ClearContent must run
 * between fills, because the lists are appended to and the model handler is attached on each fill.
 * The save progress methods show a modal SaveProgressForm, log each report and close it when the
 * save ends.
 */
using GalaxyMonitor.Admin.ItemsManagement;
using GalaxyMonitor.Properties;
using TORDABEX.Galaxy.Common.Configurations;
using GalaxyModel = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.GalaxyModel;
using GalaxyModelCodes = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.GalaxyModelCodes;
using IGalaxyModel = TORDABEX.Galaxy.Common.Configurations.GalaxyModelsConfigurations.IGalaxyModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VideoOS.Platform;
using GalaxyMonitor.Admin.ItemsUserControls;
using System.IO.Ports;
using System.ComponentModel;



namespace GalaxyMonitor.Admin.ItemsUserControls
{
    public partial class GalaxyMonitorUserControl : UserControl
    {
        /// <summary>
        /// Set by FillContent and by UpdateItem to the item last shown or written.
        /// </summary>
        VideoOS.Platform.Item galaxyItem;


        /// <summary>
        /// Created by ShowSaveProgressStart. The progress and end methods check it for null, so
        /// they leave it alone when no save was started.
        /// </summary>
        SaveProgressForm form;

        /// <summary>
        /// The DevMode settings are read once here, so changing them affects only controls created
        /// afterwards.
        /// </summary>
        public GalaxyMonitorUserControl()
        {


            InitializeComponent();
            // Must follow InitializeComponent, because the labels it renames exist only after that
            // call.
            SetUIStrings();



            if (GalaxySettings.Default.DevMode_Enable)
            {
                txtProtocolPin.UseSystemPasswordChar = false; // PIN visible when DevMode = true
                groupBoxDevMode.Visible = true;
            }
            else
            {
                // PIN non visible when DevMode = false
                txtProtocolPin.UseSystemPasswordChar = true;
                groupBoxDevMode.Visible = false;
            }


        }

        /// <summary>
        /// Reads the text box directly, so UpdateItem stores whatever is typed, even an empty name,
        /// unless ConfigurationIsValid rejected it first.
        /// </summary>
        internal string DisplayName { get => txtName.Text; set => txtName.Text = value; }
        /// <summary>
        /// Parses the combo text back to the enum on every read. It throws if nothing is selected,
        /// for example before FillContent has added the two entries.
        /// </summary>
        public CommunicationModuleType SelectedCommModule => (CommunicationModuleType)Enum.Parse(typeof(CommunicationModuleType), cboCommModule.SelectedItem.ToString());



        // Dev options

        public object RS232_Parity { get; private set; }



        /// <summary>
        /// The order of steps matters. The model combo's handler is attached only after the
        /// selection is set and FillContentChilds has run. If it were attached earlier, the
        /// DataSource and SelectedIndex changes would clear and refill the lists, and the stored
        /// checks would then be appended as duplicates.
        /// </summary>
        internal void FillContent(VideoOS.Platform.Item item)
        {

            galaxyItem = item;
            txtName.Text = item.Name;
            chkEnable.Checked = item.Enabled;


            // Combo values Comm. Modules
            cboCommModule.SelectedIndexChanged -= cboCommModule_SelectedIndexChanged;
            cboCommModule.SelectedIndexChanged += cboCommModule_SelectedIndexChanged; // Show/ocultate RS232 and Ethernet settings on selection
            // The selection handler is attached just above, once, before the items are added, so
            // setting SelectedItem below also shows the matching Ethernet or RS232 box.
            cboCommModule.Items.Clear();
            cboCommModule.Items.Add(CommunicationModuleType.Ethernet.ToString());
            cboCommModule.Items.Add(CommunicationModuleType.RS232.ToString());
            CommunicationModuleType commSelected;
            // A missing key and an unparsable value both end with Ethernet selected. For example,
            // a stored "RS232" selects RS232, while "Serial" selects Ethernet.
            if (item.Properties.ContainsKey(GalaxyItemPropertiesKeys.CommunicationModule.ToString()))
            {
                if (Enum.TryParse<CommunicationModuleType>(item.Properties[GalaxyItemPropertiesKeys.CommunicationModule.ToString()], out commSelected))
                {

                    cboCommModule.SelectedItem = commSelected.ToString();
                }
                else // By deafult Ethernet is selected
                {
                    cboCommModule.SelectedItem = CommunicationModuleType.Ethernet.ToString();
                    commSelected = CommunicationModuleType.Ethernet;
                }
            }
            else // By deafult Ethernet is selected
            {
                cboCommModule.SelectedItem = CommunicationModuleType.Ethernet.ToString();
                commSelected = CommunicationModuleType.Ethernet;
            }


            // Enable/desable combobox depending DevMode option
            cboCommModule.Enabled = GalaxySettings.Default.DevMode_Enable_CommModuleComboBox;




            // Ethernet section
            txtListeningPort.Text = item.GetProperty(GalaxyItemPropertiesKeys.Ethernet_ListenerPort, GalaxySettings.Default.Ethernet_ListenerPort);
            // This falls back to an empty string rather than a setting, so a new Ethernet item
            // fails ConfigurationIsValid until an IP is typed.
            txtIPAddress.Text = item.GetProperty(GalaxyItemPropertiesKeys.Ethernet_GalaxyIP, "");
            txtConnectPort.Text = item.GetProperty(GalaxyItemPropertiesKeys.Ethernet_ClientPort, GalaxySettings.Default.Ethernet_ClientPort);


            // RS232 section
            cboRS232_Portname.DataSource = System.IO.Ports.SerialPort.GetPortNames();
            // The list holds only the serial ports found on this machine at fill time. If none
            // exist, SelectedItem stays null, and ConfigurationIsValid reports a missing port for
            // RS232.
            cboRS232_Portname.SelectedItem = item.GetProperty(GalaxyItemPropertiesKeys.RS232_PortName, GalaxySettings.Default.RS232_PortName);
            txtRS232_BaudRate.Text = item.GetProperty(GalaxyItemPropertiesKeys.RS232_BaudRate, GalaxySettings.Default.RS232_BaudRate);
            // Parity, stop bits and handshake list enum names as strings. The setting defaults
            // therefore go through ToString, so they compare equal to a list entry.
            cboRS232_Parity.DataSource = Enum.GetNames(typeof(Parity));
            cboRS232_Parity.SelectedItem = item.GetProperty(GalaxyItemPropertiesKeys.RS232_Parity, GalaxySettings.Default.RS232_Parity.ToString());
            txtRS232_Databits.Text = item.GetProperty(GalaxyItemPropertiesKeys.RS232_DataBits, GalaxySettings.Default.RS232_Databits);
            cboRS232_Stopbits.DataSource = Enum.GetNames(typeof(StopBits));
            cboRS232_Stopbits.SelectedItem = item.GetProperty(GalaxyItemPropertiesKeys.RS232_StopBits, GalaxySettings.Default.RS232_StopBits.ToString());
            cboRS232_Handshake.DataSource = Enum.GetNames(typeof(Handshake));
            cboRS232_Handshake.SelectedItem = item.GetProperty(GalaxyItemPropertiesKeys.RS232_Handshake, GalaxySettings.Default.RS232_Handshake.ToString());
            txtRS232_Readtimeout.Text = item.GetProperty(GalaxyItemPropertiesKeys.RS232_ReadTimeout, GalaxySettings.Default.RS232_ReadTimeout);
            txtRS232_WriteTimeout.Text = item.GetProperty(GalaxyItemPropertiesKeys.RS232_WriteTimeout, GalaxySettings.Default.RS232_WriteTimeout);






            txtProtocolPin.Text = item.GetProperty(GalaxyItemPropertiesKeys.ProtocolPin, GalaxySettings.Default.ProtocolPIN);

            // Bound to the model objects themselves, so SelectedItem is an IGalaxyModel. The
            // ValueMember and DisplayMember settings only affect what is shown.
            cboModels.DataSource = GalaxyModel.GetModels();
            cboModels.ValueMember = "ModelCode";
            cboModels.DisplayMember = "Description";
            // With no stored code, the Generic model is used. A code that GetModel cannot resolve
            // throws, which stops the fill before the model handler is attached and before the
            // progress box is reset.
            IGalaxyModel selectedModel = GalaxyModel.GetModel(item.GetProperty(GalaxyItemPropertiesKeys.GalaxyModelCode, GalaxyModelCodes.Generic.ToString()));
            if (selectedModel == null)
            {
                throw new ArgumentException("Error getting Galaxy model", GalaxyItemPropertiesKeys.GalaxyModelCode.ToString());
            }


            // FindString does a case-insensitive prefix match and takes the first hit. A
            // description that begins another description's text could therefore select the
            // earlier entry.
            cboModels.SelectedIndex = cboModels.FindString(selectedModel.Description);


            FillContentChilds(item, selectedModel);
            cboModels.SelectedIndexChanged += cboModels_SelectedIndexChanged;



            // Hides and empties the log left by a previous save of another item.
            groupBoxSaveProgress.Visible = false;
            txtSaveProgress.Text = "";
        }

        /// <summary>
        /// This appends to the three lists without clearing them, so ClearContent must run before
        /// filling the control again or entries repeat. A name is checked only if an enabled child
        /// of the matching kind has that GroupZoneOutputId, and children whose ID the model does not list
        /// are not shown.
        /// </summary>
        private void FillContentChilds(VideoOS.Platform.Item item, IGalaxyModel model)
        {
            List<string> allGroups = model.GetGroups();
            List<string> allZones = model.GetZones();
            List<string> allOutputs = model.GetOutputs();


            List<VideoOS.Platform.Item> allChilds = item.GetChildren();
            // A child counts only if its Kind matches and it is enabled, so a disabled child
            // leaves its name unchecked. Example: the model lists G1 and G2, and enabled group
            // children carry G2 and G9. The list then shows G1 unchecked and G2 checked.
            List<string> enabledGroupIds = allChilds.Where(i => (i.FQID.Kind == GalaxyMonitorDefinition.GalaxyMonitorGroupKind && i.Enabled)).Select(i => i.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId)).ToList();
            List<string> enabledZoneIds = allChilds.Where(i => (i.FQID.Kind == GalaxyMonitorDefinition.GalaxyMonitorZoneKind && i.Enabled)).Select(i => i.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId)).ToList();
            List<string> enabledOutputIds = allChilds.Where(i => (i.FQID.Kind == GalaxyMonitorDefinition.GalaxyMonitorOutputKind && i.Enabled)).Select(i => i.GetProperty(GalaxyItemPropertiesKeys.GroupZoneOutputId)).ToList();



            // Groups
            foreach (string gName in allGroups)
            {
                // Check if it was cheked
                bool check = enabledGroupIds.Contains(gName);
                checkedListBoxGroups.Items.Add(gName, check);
            }


            // Zones
            foreach (string zName in allZones)
            {
                // Check if it was cheked
                bool check = enabledZoneIds.Contains(zName);
                checkedListBoxZones.Items.Add(zName, check);
            }


            // Outputs
            foreach (string oName in allOutputs)
            {
                // Check if it was cheked
                bool check = enabledOutputIds.Contains(oName);
                checkedListBoxOutputs.Items.Add(oName, check);
            }

        }



        /// <summary>
        /// Only the keys of the selected link are written, and the other link's keys keep their
        /// stored values. GalaxyId holds the IP address for Ethernet and the port name for RS232.
        /// </summary>
        internal void UpdateItem(VideoOS.Platform.Item item, out IEnumerable<string> groups, out IEnumerable<string> zones, out IEnumerable<string> outputs)
        {
            // Call ConfigurationIsValid first. The RS232 branch calls ToString on the port combo's
            // SelectedItem, which throws when no port is selected.
            galaxyItem = item;
            item.Name = DisplayName;
            item.Enabled = chkEnable.Checked;
            // The module is stored on every save, so FillContent later picks the same branch.
            item.Properties[GalaxyItemPropertiesKeys.CommunicationModule.ToString()] = SelectedCommModule.ToString();
            if (SelectedCommModule == CommunicationModuleType.Ethernet)
            {
                item.Properties[GalaxyItemPropertiesKeys.GalaxyId.ToString()] = txtIPAddress.Text;
                item.Properties[GalaxyItemPropertiesKeys.Ethernet_ListenerPort.ToString()] = txtListeningPort.Text;
                item.Properties[GalaxyItemPropertiesKeys.Ethernet_GalaxyIP.ToString()] = txtIPAddress.Text;
                item.Properties[GalaxyItemPropertiesKeys.Ethernet_ClientPort.ToString()] = txtConnectPort.Text;
                // The PIN is written in both branches, so it follows the item whichever link is
                // used.
                item.Properties[GalaxyItemPropertiesKeys.ProtocolPin.ToString()] = txtProtocolPin.Text;
            }
            else if (SelectedCommModule == CommunicationModuleType.RS232)
            {
                item.Properties[GalaxyItemPropertiesKeys.GalaxyId.ToString()] = cboRS232_Portname.SelectedItem.ToString();
                item.Properties[GalaxyItemPropertiesKeys.RS232_PortName.ToString()] = cboRS232_Portname.SelectedItem.ToString();
                item.Properties[GalaxyItemPropertiesKeys.RS232_BaudRate.ToString()] = txtRS232_BaudRate.Text;
                item.Properties[GalaxyItemPropertiesKeys.RS232_Parity.ToString()] = cboRS232_Parity.SelectedItem.ToString();
                item.Properties[GalaxyItemPropertiesKeys.RS232_DataBits.ToString()] = txtRS232_Databits.Text;
                item.Properties[GalaxyItemPropertiesKeys.RS232_StopBits.ToString()] = cboRS232_Stopbits.SelectedItem.ToString();
                item.Properties[GalaxyItemPropertiesKeys.RS232_Handshake.ToString()] = cboRS232_Handshake.SelectedItem.ToString();
                item.Properties[GalaxyItemPropertiesKeys.RS232_ReadTimeout.ToString()] = txtRS232_Readtimeout.Text;
                item.Properties[GalaxyItemPropertiesKeys.RS232_WriteTimeout.ToString()] = txtRS232_WriteTimeout.Text;
                item.Properties[GalaxyItemPropertiesKeys.ProtocolPin.ToString()] = txtProtocolPin.Text;
            }
            else
            {
                throw new NotSupportedException();
            }

            // This works because the combo is bound to model objects. A combo filled with plain
            // strings would make this cast throw.
            IGalaxyModel selectedModel = (IGalaxyModel)cboModels.SelectedItem;
            if (selectedModel == null)
            {
                throw new ApplicationException("Can't obtain galaxy model");
            }
            item.Properties[GalaxyItemPropertiesKeys.GalaxyModelCode.ToString()] = selectedModel.ModelCode.ToString();
            item.Properties[GalaxyItemPropertiesKeys.GalaxyModelDescription.ToString()] = selectedModel.Description;

            // These are deferred OfType queries over CheckedItems. They read the list boxes when
            // the caller enumerates them, not now, so enumerating after ClearContent or a model
            // change gives the new contents.
            zones = checkedListBoxZones.CheckedItems.OfType<string>();
            groups = checkedListBoxGroups.CheckedItems.OfType<string>();
            outputs = checkedListBoxOutputs.CheckedItems.OfType<string>();

            // Uses local time. The "/" in a custom format is the culture's date separator, so on
            // some cultures it prints as "2024.01.31" rather than with slashes.
            item.Properties[GalaxyItemPropertiesKeys.LastTimeStampUpdate.ToString()] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");




        }


        /// <summary>
        /// Clear the displayed item and stop listening to model changes
        /// </summary>
        internal void ClearContent()
        {
            // The other fields are not reset here, because the next FillContent overwrites them.
            // Removing a handler that is not attached does nothing, so calling this twice does no
            // harm.
            txtName.Text = "";
            checkedListBoxGroups.Items.Clear();
            checkedListBoxOutputs.Items.Clear();
            checkedListBoxZones.Items.Clear();
            cboModels.SelectedIndexChanged -= cboModels_SelectedIndexChanged;




        }



        #region CONFIGURATION_VALIDATION

        /// <summary>
        /// Only checks that required fields are non-empty, stopping at the first failure; formats
        /// and ranges are not checked here. For RS232 a serial port must be selected; the TCP ports
        /// and the PIN are not required.
        /// </summary>
        internal bool ConfigurationIsValid(out string message)
        {
            // Information check
            if (cboModels.SelectedItem == null || string.IsNullOrEmpty(cboModels.SelectedItem.ToString()))
            {
                message = UIMessagesAndLabels.MSG_GalaxyModelRequired;
                return false;
            }
            if (string.IsNullOrEmpty(txtName.Text))
            {
                message = UIMessagesAndLabels.MSG_ItemNameRequired;
                return false;
            }


            // SelectedCommModule throws if the combo is empty, so this check assumes FillContent
            // has run.
            if (SelectedCommModule == CommunicationModuleType.Ethernet)
            {
                if (string.IsNullOrEmpty(txtIPAddress.Text))
                {
                    message = UIMessagesAndLabels.MSG_GalaxyIPRequired;
                    return false;
                }
            }
            else if (SelectedCommModule == CommunicationModuleType.RS232)
            {
                if (cboRS232_Portname.SelectedItem == null)
                {
                    message = UIMessagesAndLabels.MSG_PortNameRequired;
                    return false;
                }
                if (string.IsNullOrEmpty(txtRS232_BaudRate.Text))
                {
                    message = UIMessagesAndLabels.MSG_BaudRateRequeried;
                    return false;
                }
                if (string.IsNullOrEmpty(txtRS232_Readtimeout.Text))
                {
                    message = UIMessagesAndLabels.MSG_ReadTimeOutRequired;
                    return false;
                }
                if (string.IsNullOrEmpty(txtRS232_WriteTimeout.Text))
                {
                    message = UIMessagesAndLabels.MSG_WriteTimeoutRequired;
                    return false;
                }
            }
            else
            {
                throw new NotSupportedException();
            }



            // Success still assigns the out parameter, because C# requires it on every return
            // path.
            message = "Ok";
            return true;
        }

        #endregion








        #region SAVE_ITEMS_MANAGEMENT

        /// <summary>
        /// Clears the inline log and shows the group box before the dialog opens. ShowDialog
        /// returns only after the dialog closes, for example through ShowSaveProgressEnd.
        /// </summary>
        internal void ShowSaveProgressStart(GalaxyMonitorItemSaver saver)
        {
            txtSaveProgress.Text = "";

            groupBoxSaveProgress.Visible = true;
            form = new SaveProgressForm(saver);
            // Show form from Administration_Galaxy for allow stop this component
            form.ShowDialog();

        }

        internal void ShowSaveProgress(ProgressChangedEventArgs args)
        {
            // UserState must be a GalaxyMonitorItemSaverState. Any other type fails the cast, and
            // a null state fails when its Message is read.
            GalaxyMonitorItemSaverState state = (GalaxyMonitorItemSaverState)args.UserState;
            // The "00" format pads to at least two digits. For example, 7 gives "07% - message",
            // and 100 gives "100% - message".
            string progress = $"{args.ProgressPercentage.ToString("00")}% - {state.Message}";
            txtSaveProgress.AppendText(progress + Environment.NewLine);
            if (form != null) form.UpdateProgress(state);
        }
        internal void ShowSaveProgressEnd(RunWorkerCompletedEventArgs args)
        {
            string endMessage;
            // The separator lines frame the final message in both the log and the message box.
            string separator = Environment.NewLine + "-------------------------------------" + Environment.NewLine;
            bool ok = false;
            // EndMesagges

            if (args.Error != null)
            {
                // An error takes precedence over cancellation. Its stack trace goes into both the
                // log and the error message box.
                endMessage = separator + args.Error.Message + Environment.NewLine + args.Error.StackTrace + separator;
                ok = false;
            }
            else if (args.Cancelled)
            {
                endMessage = separator + "Canceled" + separator;
                ok = false;
            }
            else
            {
                endMessage = separator + "End ok" + separator;
                ok = true;

            }


            txtSaveProgress.AppendText(endMessage + Environment.NewLine);
            // The progress dialog is closed before the message box opens, so the result is not
            // shown behind it.
            if (form != null) form.Close(true);
            if (ok)
            {
                MessageBox.Show(endMessage, "Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);


            }
            else
            {
                MessageBox.Show(endMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        #endregion


        #region EVENTS_USER_MODIFY_CONTROLS
        // Notify Wizard complete
        internal event EventHandler ConfigurationChangedByUser;

        /// <summary>
        /// Attached to Load in the designer; it does nothing.
        /// </summary>
        private void GalaxyMonitorUserControl_Load(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Notify user change some setting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void OnUserChange(object sender, EventArgs e)
        {
            // The sender is always this control, whatever raised the change. With no subscribers
            // nothing happens.
            ConfigurationChangedByUser?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// On a model change, each list is refilled unchecked from the new model. Its Select all
        /// box is then set false and its handler called directly, which unchecks every entry and
        /// resets the text to "Select all". Attached only by FillContent and removed by
        /// ClearContent.
        /// </summary>
        private void cboModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            IGalaxyModel model = (IGalaxyModel)cboModels.SelectedItem;
            if (model != null)
            {
                ClearAndFillCheckedListBox(checkedListBoxOutputs, model.GetOutputs());
                chkOutputsAllNone.Checked = false;
                chkOutputsAllNone_Click(null, null);

                ClearAndFillCheckedListBox(checkedListBoxZones, model.GetZones());
                chkZonesAllNone.Checked = false;
                chkZonesAllNone_Click(null, null);


                ClearAndFillCheckedListBox(checkedListBoxGroups, model.GetGroups());
                chkGroupsAllNone.Checked = false;
                chkGroupsAllNone_Click(null, null);
            }
            OnUserChange(sender, e);

        }

        /// <summary>
        /// Attached to Click in the designer. A CheckBox flips Checked before raising Click, so
        /// Check sees the new state.
        /// </summary>
        private void chkOutputsAllNone_Click(object sender, EventArgs e)
        {
            Check(checkedListBoxOutputs, chkOutputsAllNone);




        }


        /// <summary>
        /// Same pattern as the outputs handler, applied to the zone list.
        /// </summary>
        private void chkZonesAllNone_Click(object sender, EventArgs e)
        {
            Check(checkedListBoxZones, chkZonesAllNone);




        }

        /// <summary>
        /// Same pattern as the outputs handler, applied to the group list.
        /// </summary>
        private void chkGroupsAllNone_Click(object sender, EventArgs e)
        {
            Check(checkedListBoxGroups, chkGroupsAllNone);

        }


        #endregion



        #region PULIC_METHODS
        /// <summary>
        /// Entries are added unchecked, and the strings replace any earlier entries.
        /// </summary>
        private void ClearAndFillCheckedListBox(CheckedListBox checkedListBox, List<string> items)
        {
            checkedListBox.Items.Clear();
            foreach (string item in items)
            {
                checkedListBox.Items.Add(item);
            }
        }

        #endregion

        /// <summary>
        /// Only these five labels take localized text; the other labels keep their designer text.
        /// </summary>
        private void SetUIStrings()
        {
            // Galaxy general configuration           
            lblName.Text = UIMessagesAndLabels.LBL_NAME;
            lblIPAddress.Text = UIMessagesAndLabels.LBL_IPADDRESS;
            lblConnectPort.Text = UIMessagesAndLabels.LBL_PORT_CONNECT;
            lblListeningPort.Text = UIMessagesAndLabels.LBL_PORT_LISTENER;
            lblPin.Text = UIMessagesAndLabels.LBL_PINCODE;
        }



        /// <summary>
        /// Every entry is set to the box's state, and the text then names the next action:
        /// "Unselect all" while checked. On an empty list only the text changes. Checking entries
        /// by hand does not update the box.
        /// </summary>
        private void Check(CheckedListBox checkedListBox, CheckBox checkBox)
        {
            for (int i = 0; i < checkedListBox.Items.Count; i++)
            {
                checkedListBox.SetItemChecked(i, checkBox.Checked);
            }
            if (checkBox.Checked)
            {
                checkBox.Text = "Unselect all";
            }
            else
            {
                checkBox.Text = "Select all";
            }
        }

        /// <summary>
        /// Runs on each selection once FillContent has attached it. Only one link's box is shown at
        /// a time.
        /// </summary>
        private void cboCommModule_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (SelectedCommModule)
            {
                case CommunicationModuleType.Ethernet:
                    groupBoxEthernet.Visible = true;
                    groupBoxRS232.Visible = false;
                    break;
                case CommunicationModuleType.RS232:
                    groupBoxEthernet.Visible = false;
                    groupBoxRS232.Visible = true;
                    // The RS232 box moves onto the Ethernet box's spot, so both share one place.
                    // The move is not undone, and when Ethernet is chosen again the RS232 box is
                    // simply hidden.
                    groupBoxRS232.Location = groupBoxEthernet.Location;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
