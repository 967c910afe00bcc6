namespace GalaxyMonitor.Admin.ItemsUserControls
{
    partial class GalaxyMonitorUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.lblEnable = new System.Windows.Forms.Label();
            this.lblListeningPort = new System.Windows.Forms.Label();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.txtListeningPort = new System.Windows.Forms.TextBox();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.txtConnectPort = new System.Windows.Forms.TextBox();
            this.lblConnectPort = new System.Windows.Forms.Label();
            this.checkedListBoxGroups = new System.Windows.Forms.CheckedListBox();
            this.label6 = new System.Windows.Forms.Label();
            this.checkedListBoxZones = new System.Windows.Forms.CheckedListBox();
            this.checkedListBoxOutputs = new System.Windows.Forms.CheckedListBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblPin = new System.Windows.Forms.Label();
            this.txtProtocolPin = new System.Windows.Forms.TextBox();
            this.cboModels = new System.Windows.Forms.ComboBox();
            this.lblModel = new System.Windows.Forms.Label();
            this.chkGroupsAllNone = new System.Windows.Forms.CheckBox();
            this.chkZonesAllNone = new System.Windows.Forms.CheckBox();
            this.chkOutputsAllNone = new System.Windows.Forms.CheckBox();
            this.groupBoxSaveProgress = new System.Windows.Forms.GroupBox();
            this.txtSaveProgress = new System.Windows.Forms.TextBox();
            this.groupBoxDevMode = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboCommModule = new System.Windows.Forms.ComboBox();
            this.groupBoxEthernet = new System.Windows.Forms.GroupBox();
            this.groupBoxRS232 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cboRS232_Portname = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboRS232_Handshake = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cboRS232_Stopbits = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboRS232_Parity = new System.Windows.Forms.ComboBox();
            this.txtRS232_BaudRate = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtRS232_WriteTimeout = new System.Windows.Forms.TextBox();
            this.txtRS232_Databits = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtRS232_Readtimeout = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxSaveProgress.SuspendLayout();
            this.groupBoxEthernet.SuspendLayout();
            this.groupBoxRS232.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(15, 16);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(97, 13);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(145, 20);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.OnUserChange);
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Location = new System.Drawing.Point(97, 39);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(15, 14);
            this.chkEnable.TabIndex = 2;
            this.chkEnable.UseVisualStyleBackColor = true;
            this.chkEnable.CheckedChanged += new System.EventHandler(this.OnUserChange);
            // 
            // lblEnable
            // 
            this.lblEnable.AutoSize = true;
            this.lblEnable.Location = new System.Drawing.Point(15, 39);
            this.lblEnable.Name = "lblEnable";
            this.lblEnable.Size = new System.Drawing.Size(43, 13);
            this.lblEnable.TabIndex = 3;
            this.lblEnable.Text = "Enable:";
            // 
            // lblListeningPort
            // 
            this.lblListeningPort.AutoSize = true;
            this.lblListeningPort.Location = new System.Drawing.Point(13, 27);
            this.lblListeningPort.Name = "lblListeningPort";
            this.lblListeningPort.Size = new System.Drawing.Size(106, 13);
            this.lblListeningPort.TabIndex = 4;
            this.lblListeningPort.Text = "Listening alarms port:";
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.Location = new System.Drawing.Point(13, 53);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(55, 13);
            this.lblIPAddress.TabIndex = 5;
            this.lblIPAddress.Text = "Galaxy IP:";
            // 
            // txtListeningPort
            // 
            this.txtListeningPort.Location = new System.Drawing.Point(124, 24);
            this.txtListeningPort.Name = "txtListeningPort";
            this.txtListeningPort.Size = new System.Drawing.Size(53, 20);
            this.txtListeningPort.TabIndex = 6;
            this.txtListeningPort.TextChanged += new System.EventHandler(this.OnUserChange);
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Location = new System.Drawing.Point(124, 50);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(99, 20);
            this.txtIPAddress.TabIndex = 7;
            this.txtIPAddress.TextChanged += new System.EventHandler(this.OnUserChange);
            // 
            // txtConnectPort
            // 
            this.txtConnectPort.Location = new System.Drawing.Point(124, 76);
            this.txtConnectPort.Name = "txtConnectPort";
            this.txtConnectPort.Size = new System.Drawing.Size(53, 20);
            this.txtConnectPort.TabIndex = 9;
            this.txtConnectPort.TextChanged += new System.EventHandler(this.OnUserChange);
            // 
            // lblConnectPort
            // 
            this.lblConnectPort.AutoSize = true;
            this.lblConnectPort.Location = new System.Drawing.Point(13, 79);
            this.lblConnectPort.Name = "lblConnectPort";
            this.lblConnectPort.Size = new System.Drawing.Size(83, 13);
            this.lblConnectPort.TabIndex = 8;
            this.lblConnectPort.Text = "SIA control port:";
            // 
            // checkedListBoxGroups
            // 
            this.checkedListBoxGroups.CheckOnClick = true;
            this.checkedListBoxGroups.FormattingEnabled = true;
            this.checkedListBoxGroups.Location = new System.Drawing.Point(17, 67);
            this.checkedListBoxGroups.Name = "checkedListBoxGroups";
            this.checkedListBoxGroups.ScrollAlwaysVisible = true;
            this.checkedListBoxGroups.Size = new System.Drawing.Size(168, 244);
            this.checkedListBoxGroups.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(44, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Groups:";
            // 
            // checkedListBoxZones
            // 
            this.checkedListBoxZones.CheckOnClick = true;
            this.checkedListBoxZones.FormattingEnabled = true;
            this.checkedListBoxZones.Location = new System.Drawing.Point(201, 67);
            this.checkedListBoxZones.Name = "checkedListBoxZones";
            this.checkedListBoxZones.ScrollAlwaysVisible = true;
            this.checkedListBoxZones.Size = new System.Drawing.Size(168, 244);
            this.checkedListBoxZones.TabIndex = 12;
            // 
            // checkedListBoxOutputs
            // 
            this.checkedListBoxOutputs.CheckOnClick = true;
            this.checkedListBoxOutputs.FormattingEnabled = true;
            this.checkedListBoxOutputs.Location = new System.Drawing.Point(386, 67);
            this.checkedListBoxOutputs.Name = "checkedListBoxOutputs";
            this.checkedListBoxOutputs.ScrollAlwaysVisible = true;
            this.checkedListBoxOutputs.Size = new System.Drawing.Size(168, 244);
            this.checkedListBoxOutputs.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(201, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Zones:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(386, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(47, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Outputs:";
            // 
            // lblPin
            // 
            this.lblPin.AutoSize = true;
            this.lblPin.Location = new System.Drawing.Point(18, 214);
            this.lblPin.Name = "lblPin";
            this.lblPin.Size = new System.Drawing.Size(89, 13);
            this.lblPin.TabIndex = 16;
            this.lblPin.Text = "SIA protocol PIN:";
            // 
            // txtProtocolPin
            // 
            this.txtProtocolPin.Location = new System.Drawing.Point(113, 211);
            this.txtProtocolPin.Name = "txtProtocolPin";
            this.txtProtocolPin.Size = new System.Drawing.Size(53, 20);
            this.txtProtocolPin.TabIndex = 17;
            this.txtProtocolPin.UseSystemPasswordChar = true;
            this.txtProtocolPin.TextChanged += new System.EventHandler(this.OnUserChange);
            // 
            // cboModels
            // 
            this.cboModels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboModels.FormattingEnabled = true;
            this.cboModels.Location = new System.Drawing.Point(79, 23);
            this.cboModels.Name = "cboModels";
            this.cboModels.Size = new System.Drawing.Size(194, 21);
            this.cboModels.TabIndex = 18;
            // 
            // lblModel
            // 
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new System.Drawing.Point(18, 26);
            this.lblModel.Name = "lblModel";
            this.lblModel.Size = new System.Drawing.Size(39, 13);
            this.lblModel.TabIndex = 19;
            this.lblModel.Text = "Model:";
            // 
            // chkGroupsAllNone
            // 
            this.chkGroupsAllNone.AutoSize = true;
            this.chkGroupsAllNone.Location = new System.Drawing.Point(20, 317);
            this.chkGroupsAllNone.Name = "chkGroupsAllNone";
            this.chkGroupsAllNone.Size = new System.Drawing.Size(69, 17);
            this.chkGroupsAllNone.TabIndex = 20;
            this.chkGroupsAllNone.Text = "Select all";
            this.chkGroupsAllNone.UseVisualStyleBackColor = true;
            this.chkGroupsAllNone.Click += new System.EventHandler(this.chkGroupsAllNone_Click);
            // 
            // chkZonesAllNone
            // 
            this.chkZonesAllNone.AutoSize = true;
            this.chkZonesAllNone.Location = new System.Drawing.Point(204, 317);
            this.chkZonesAllNone.Name = "chkZonesAllNone";
            this.chkZonesAllNone.Size = new System.Drawing.Size(69, 17);
            this.chkZonesAllNone.TabIndex = 22;
            this.chkZonesAllNone.Text = "Select all";
            this.chkZonesAllNone.UseVisualStyleBackColor = true;
            this.chkZonesAllNone.Click += new System.EventHandler(this.chkZonesAllNone_Click);
            // 
            // chkOutputsAllNone
            // 
            this.chkOutputsAllNone.AutoSize = true;
            this.chkOutputsAllNone.Location = new System.Drawing.Point(389, 317);
            this.chkOutputsAllNone.Name = "chkOutputsAllNone";
            this.chkOutputsAllNone.Size = new System.Drawing.Size(69, 17);
            this.chkOutputsAllNone.TabIndex = 24;
            this.chkOutputsAllNone.Text = "Select all";
            this.chkOutputsAllNone.UseVisualStyleBackColor = true;
            this.chkOutputsAllNone.Click += new System.EventHandler(this.chkOutputsAllNone_Click);
            // 
            // groupBoxSaveProgress
            // 
            this.groupBoxSaveProgress.Controls.Add(this.txtSaveProgress);
            this.groupBoxSaveProgress.Location = new System.Drawing.Point(316, 16);
            this.groupBoxSaveProgress.Name = "groupBoxSaveProgress";
            this.groupBoxSaveProgress.Size = new System.Drawing.Size(268, 168);
            this.groupBoxSaveProgress.TabIndex = 27;
            this.groupBoxSaveProgress.TabStop = false;
            this.groupBoxSaveProgress.Text = "Save progress";
            this.groupBoxSaveProgress.Visible = false;
            // 
            // txtSaveProgress
            // 
            this.txtSaveProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSaveProgress.Location = new System.Drawing.Point(3, 16);
            this.txtSaveProgress.Multiline = true;
            this.txtSaveProgress.Name = "txtSaveProgress";
            this.txtSaveProgress.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSaveProgress.Size = new System.Drawing.Size(262, 149);
            this.txtSaveProgress.TabIndex = 0;
            // 
            // groupBoxDevMode
            // 
            this.groupBoxDevMode.Location = new System.Drawing.Point(18, 585);
            this.groupBoxDevMode.Name = "groupBoxDevMode";
            this.groupBoxDevMode.Size = new System.Drawing.Size(982, 178);
            this.groupBoxDevMode.TabIndex = 28;
            this.groupBoxDevMode.TabStop = false;
            this.groupBoxDevMode.Text = "Dev Mode";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Comm. module:";
            // 
            // cboCommModule
            // 
            this.cboCommModule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCommModule.FormattingEnabled = true;
            this.cboCommModule.Location = new System.Drawing.Point(97, 60);
            this.cboCommModule.Name = "cboCommModule";
            this.cboCommModule.Size = new System.Drawing.Size(121, 21);
            this.cboCommModule.TabIndex = 0;
            // 
            // groupBoxEthernet
            // 
            this.groupBoxEthernet.Controls.Add(this.txtIPAddress);
            this.groupBoxEthernet.Controls.Add(this.lblListeningPort);
            this.groupBoxEthernet.Controls.Add(this.lblIPAddress);
            this.groupBoxEthernet.Controls.Add(this.txtListeningPort);
            this.groupBoxEthernet.Controls.Add(this.lblConnectPort);
            this.groupBoxEthernet.Controls.Add(this.txtConnectPort);
            this.groupBoxEthernet.Location = new System.Drawing.Point(18, 87);
            this.groupBoxEthernet.Name = "groupBoxEthernet";
            this.groupBoxEthernet.Size = new System.Drawing.Size(234, 114);
            this.groupBoxEthernet.TabIndex = 29;
            this.groupBoxEthernet.TabStop = false;
            this.groupBoxEthernet.Text = "Ethernet comm. module";
            // 
            // groupBoxRS232
            // 
            this.groupBoxRS232.Controls.Add(this.panel1);
            this.groupBoxRS232.Location = new System.Drawing.Point(258, 87);
            this.groupBoxRS232.Name = "groupBoxRS232";
            this.groupBoxRS232.Size = new System.Drawing.Size(234, 114);
            this.groupBoxRS232.TabIndex = 30;
            this.groupBoxRS232.TabStop = false;
            this.groupBoxRS232.Text = "RS232 comm. module";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.cboRS232_Portname);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.cboRS232_Handshake);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.cboRS232_Stopbits);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.cboRS232_Parity);
            this.panel1.Controls.Add(this.txtRS232_BaudRate);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.txtRS232_WriteTimeout);
            this.panel1.Controls.Add(this.txtRS232_Databits);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.txtRS232_Readtimeout);
            this.panel1.Location = new System.Drawing.Point(6, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(222, 86);
            this.panel1.TabIndex = 28;
            // 
            // cboRS232_Portname
            // 
            this.cboRS232_Portname.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRS232_Portname.FormattingEnabled = true;
            this.cboRS232_Portname.Location = new System.Drawing.Point(96, 9);
            this.cboRS232_Portname.Name = "cboRS232_Portname";
            this.cboRS232_Portname.Size = new System.Drawing.Size(53, 21);
            this.cboRS232_Portname.TabIndex = 35;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Port name:";
            // 
            // cboRS232_Handshake
            // 
            this.cboRS232_Handshake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRS232_Handshake.Enabled = false;
            this.cboRS232_Handshake.FormattingEnabled = true;
            this.cboRS232_Handshake.Location = new System.Drawing.Point(96, 138);
            this.cboRS232_Handshake.Name = "cboRS232_Handshake";
            this.cboRS232_Handshake.Size = new System.Drawing.Size(53, 21);
            this.cboRS232_Handshake.TabIndex = 34;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 64);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Parity:";
            // 
            // cboRS232_Stopbits
            // 
            this.cboRS232_Stopbits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRS232_Stopbits.Enabled = false;
            this.cboRS232_Stopbits.FormattingEnabled = true;
            this.cboRS232_Stopbits.Location = new System.Drawing.Point(96, 111);
            this.cboRS232_Stopbits.Name = "cboRS232_Stopbits";
            this.cboRS232_Stopbits.Size = new System.Drawing.Size(53, 21);
            this.cboRS232_Stopbits.TabIndex = 33;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Baud rate:";
            // 
            // cboRS232_Parity
            // 
            this.cboRS232_Parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRS232_Parity.Enabled = false;
            this.cboRS232_Parity.FormattingEnabled = true;
            this.cboRS232_Parity.Location = new System.Drawing.Point(96, 60);
            this.cboRS232_Parity.Name = "cboRS232_Parity";
            this.cboRS232_Parity.Size = new System.Drawing.Size(53, 21);
            this.cboRS232_Parity.TabIndex = 32;
            // 
            // txtRS232_BaudRate
            // 
            this.txtRS232_BaudRate.Location = new System.Drawing.Point(96, 35);
            this.txtRS232_BaudRate.Name = "txtRS232_BaudRate";
            this.txtRS232_BaudRate.Size = new System.Drawing.Size(53, 20);
            this.txtRS232_BaudRate.TabIndex = 13;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(14, 142);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 13);
            this.label10.TabIndex = 20;
            this.label10.Text = "Handshake:";
            // 
            // txtRS232_WriteTimeout
            // 
            this.txtRS232_WriteTimeout.Location = new System.Drawing.Point(96, 191);
            this.txtRS232_WriteTimeout.Name = "txtRS232_WriteTimeout";
            this.txtRS232_WriteTimeout.Size = new System.Drawing.Size(53, 20);
            this.txtRS232_WriteTimeout.TabIndex = 25;
            // 
            // txtRS232_Databits
            // 
            this.txtRS232_Databits.Enabled = false;
            this.txtRS232_Databits.Location = new System.Drawing.Point(96, 87);
            this.txtRS232_Databits.Name = "txtRS232_Databits";
            this.txtRS232_Databits.Size = new System.Drawing.Size(53, 20);
            this.txtRS232_Databits.TabIndex = 18;
            this.txtRS232_Databits.Text = "8";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(14, 168);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(73, 13);
            this.label11.TabIndex = 22;
            this.label11.Text = "Read timeout:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(14, 116);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(51, 13);
            this.label9.TabIndex = 17;
            this.label9.Text = "Stop bits:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(14, 194);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 13);
            this.label12.TabIndex = 23;
            this.label12.Text = "Write timeout:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Databits:";
            // 
            // txtRS232_Readtimeout
            // 
            this.txtRS232_Readtimeout.Location = new System.Drawing.Point(96, 165);
            this.txtRS232_Readtimeout.Name = "txtRS232_Readtimeout";
            this.txtRS232_Readtimeout.Size = new System.Drawing.Size(53, 20);
            this.txtRS232_Readtimeout.TabIndex = 24;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblModel);
            this.groupBox1.Controls.Add(this.checkedListBoxGroups);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.checkedListBoxZones);
            this.groupBox1.Controls.Add(this.checkedListBoxOutputs);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.chkOutputsAllNone);
            this.groupBox1.Controls.Add(this.cboModels);
            this.groupBox1.Controls.Add(this.chkZonesAllNone);
            this.groupBox1.Controls.Add(this.chkGroupsAllNone);
            this.groupBox1.Location = new System.Drawing.Point(18, 237);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(566, 342);
            this.groupBox1.TabIndex = 31;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Groups, zones and outputs";
            // 
            // GalaxyMonitorUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxRS232);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboCommModule);
            this.Controls.Add(this.groupBoxDevMode);
            this.Controls.Add(this.groupBoxSaveProgress);
            this.Controls.Add(this.txtProtocolPin);
            this.Controls.Add(this.lblPin);
            this.Controls.Add(this.lblEnable);
            this.Controls.Add(this.chkEnable);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.groupBoxEthernet);
            this.Name = "GalaxyMonitorUserControl";
            this.Size = new System.Drawing.Size(1216, 824);
            this.Load += new System.EventHandler(this.GalaxyMonitorUserControl_Load);
            this.groupBoxSaveProgress.ResumeLayout(false);
            this.groupBoxSaveProgress.PerformLayout();
            this.groupBoxEthernet.ResumeLayout(false);
            this.groupBoxEthernet.PerformLayout();
            this.groupBoxRS232.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.CheckBox chkEnable;
        private System.Windows.Forms.Label lblEnable;
        private System.Windows.Forms.Label lblListeningPort;
        private System.Windows.Forms.Label lblIPAddress;
        private System.Windows.Forms.TextBox txtListeningPort;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.TextBox txtConnectPort;
        private System.Windows.Forms.Label lblConnectPort;
        private System.Windows.Forms.CheckedListBox checkedListBoxGroups;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckedListBox checkedListBoxZones;
        private System.Windows.Forms.CheckedListBox checkedListBoxOutputs;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblPin;
        private System.Windows.Forms.TextBox txtProtocolPin;
        private System.Windows.Forms.ComboBox cboModels;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.CheckBox chkGroupsAllNone;
        private System.Windows.Forms.CheckBox chkZonesAllNone;
        private System.Windows.Forms.CheckBox chkOutputsAllNone;
        private System.Windows.Forms.GroupBox groupBoxSaveProgress;
        private System.Windows.Forms.TextBox txtSaveProgress;
        private System.Windows.Forms.GroupBox groupBoxDevMode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboCommModule;
        private System.Windows.Forms.GroupBox groupBoxEthernet;
        private System.Windows.Forms.GroupBox groupBoxRS232;
        private System.Windows.Forms.TextBox txtRS232_WriteTimeout;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtRS232_Readtimeout;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtRS232_Databits;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtRS232_BaudRate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cboRS232_Stopbits;
        private System.Windows.Forms.ComboBox cboRS232_Parity;
        private System.Windows.Forms.ComboBox cboRS232_Portname;
        private System.Windows.Forms.ComboBox cboRS232_Handshake;
    }
}
