/*
 * Offers staff three buttons: reboot, sleep or cancel. Reboot and Sleep each send their request
 * through DllAccess and then close the dialog, so the request is made before the caller gets
 * control back. Cancel closes the dialog without calling the DLL. MainFormTests presses Reboot and
 * then Sleep and expects RebootSystem and then SleepSystem in the call log, in that order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DllController
{
    /// <summary>
    /// Borderless staff dialog with no control box, opened by the keys S, T, A, F, F. Each button
    /// closes it; Reboot and Sleep first pass the request to the DLL.
    /// </summary>
    public class StaffForm : Form
    {
        private IContainer components;
        private Button RebootBtn;
        private Button SleepBtn;
        private Button StaffCancelBtn;
        public StaffForm()
        {
            InitializeComponent();
        }
        private void RebootBtn_Click(object sender, EventArgs e)
        {
            // Close runs only after RebootSystem returns; if the call throws, the dialog stays
            // open.
            DllAccess.RebootSystem();
            Close();
        }
        private void SleepBtn_Click(object sender, EventArgs e)
        {
            // Same order as Reboot: the DLL request comes first and the dialog closes only after
            // it returns.
            DllAccess.SleepSystem();
            Close();
        }
        private void StaffCancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.RebootBtn = new System.Windows.Forms.Button();
            this.SleepBtn = new System.Windows.Forms.Button();
            this.StaffCancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // RebootBtn
            // 
            this.RebootBtn.Location = new System.Drawing.Point(31, 30);
            this.RebootBtn.Name = "RebootBtn";
            this.RebootBtn.Size = new System.Drawing.Size(242, 39);
            this.RebootBtn.TabIndex = 0;
            this.RebootBtn.Text = "Reboot";
            this.RebootBtn.UseVisualStyleBackColor = true;
            this.RebootBtn.Click += new System.EventHandler(this.RebootBtn_Click);
            // 
            // SleepBtn
            // 
            this.SleepBtn.Location = new System.Drawing.Point(302, 30);
            this.SleepBtn.Name = "SleepBtn";
            this.SleepBtn.Size = new System.Drawing.Size(242, 39);
            this.SleepBtn.TabIndex = 1;
            this.SleepBtn.Text = "Sleep";
            this.SleepBtn.UseVisualStyleBackColor = true;
            this.SleepBtn.Click += new System.EventHandler(this.SleepBtn_Click);
            // 
            // StaffCancelBtn
            // 
            this.StaffCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.StaffCancelBtn.Location = new System.Drawing.Point(166, 118);
            this.StaffCancelBtn.Name = "StaffCancelBtn";
            this.StaffCancelBtn.Size = new System.Drawing.Size(242, 39);
            this.StaffCancelBtn.TabIndex = 2;
            this.StaffCancelBtn.Text = "Cancel";
            this.StaffCancelBtn.UseVisualStyleBackColor = true;
            this.StaffCancelBtn.Click += new System.EventHandler(this.StaffCancelBtn_Click);
            // 
            // StaffForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 170);
            this.ControlBox = false;
            this.Controls.Add(this.RebootBtn);
            this.Controls.Add(this.SleepBtn);
            this.Controls.Add(this.StaffCancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StaffForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
