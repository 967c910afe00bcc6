/*
 * Shows a save's progress as a running text log and controls how the window may close. Each
 * UpdateProgress call appends one line, and earlier lines stay. Close(true) closes without a
 * question. A close before that asks the user and, on Yes, asks the saver to cancel, which is the
 * only use of the saver here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalaxyMonitor.Admin.ItemsManagement;

namespace GalaxyMonitor.Admin.ItemsUserControls
{
    class SaveProgressForm : Form
    {
        private IContainer components;
        private TextBox txtSaveProgress;

        /// <summary>
        /// False until Close(bool) sets it. FormClosing reads it to decide whether to ask for
        /// confirmation.
        /// </summary>
        private bool processFinished;
	    private GalaxyMonitorItemSaver saver;

        internal SaveProgressForm(GalaxyMonitorItemSaver saver)
        {
            InitializeComponent();
            txtSaveProgress.Text = "";
	        this.saver = saver;
        }

	    internal void UpdateProgress(GalaxyMonitorItemSaverState state)
	    {
		    // Two-digit padding, so 5 prints as "05" and 100 as "100".
		    txtSaveProgress.AppendText(state.Percentage.ToString("00")+"% - "+state.Message + Environment.NewLine);
	    }

	    /// <summary>
	    /// While the save is still running, closing asks for confirmation. Yes cancels the saver
	    /// and closes the form. No keeps the form open.
	    /// </summary>
	    private void SaveProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (processFinished)
            {
                e.Cancel = false;
            }
            else
            {
                if (MessageBox.Show("Are you sure you want to close the form?", "Close Form",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
	            {
		            // Cancel only requests a stop, so the save may still finish its current step
		            // after the form closes.
		            saver.Cancel();
                    e.Cancel = false;
	            }
	            else
	            {
		            e.Cancel = true;
	            }
            }

        }

        /// <summary>
        /// Close(false) still shows the prompt, since the flag stays false.
        /// </summary>
        internal void Close(bool processFinished)
        {
            // The flag is set before Close so FormClosing skips the confirmation prompt.
            this.processFinished = processFinished;
            Close();
	        
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtSaveProgress = new TextBox();
            this.SuspendLayout();
            // 
            // txtSaveProgress
            // 
            this.txtSaveProgress.Dock = DockStyle.Fill;
            this.txtSaveProgress.Location = new Point(0, 0);
            this.txtSaveProgress.Multiline = true;
            this.txtSaveProgress.Name = "txtSaveProgress";
            this.txtSaveProgress.ScrollBars = ScrollBars.Both;
            this.txtSaveProgress.Size = new Size(248, 226);
            this.txtSaveProgress.TabIndex = 1;
            // 
            // SaveProgressForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(248, 226);
            this.Controls.Add(this.txtSaveProgress);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveProgressForm";
            this.Text = "SaveProgressForm";
            this.FormClosing += new FormClosingEventHandler(SaveProgressForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
