/*
 * Borderless confirmation dialog asking whether to start an update, showing a message the caller
 * can replace and OK and Cancel buttons that carry matching dialog results.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DllController
{
    public class StartUpdateForm : Form
    {
        private IContainer components;
        private Label StartUpdateLabel;
        private Button StartUpdateOKBtn;
        private Button StartUpdateCancelBtn;
        public StartUpdateForm()
        {
            InitializeComponent();
        }
        private void StartUpdateOKBtn_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// With ControlBox off and no border, the two buttons are the only on-screen way to dismiss
        /// the form.
        /// </summary>
        private void StartUpdateCancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Write-only; replaces the whole label text, including the default prompt set in
        /// InitializeComponent.
        /// </summary>
        public String leftTimelabel
        {
            set
            {
                StartUpdateLabel.Text = value;
            }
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
            this.StartUpdateLabel = new System.Windows.Forms.Label();
            this.StartUpdateOKBtn = new System.Windows.Forms.Button();
            this.StartUpdateCancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // StartUpdateLabel
            // 
            this.StartUpdateLabel.AutoSize = true;
            this.StartUpdateLabel.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.StartUpdateLabel.Location = new System.Drawing.Point(27, 38);
            this.StartUpdateLabel.Name = "StartUpdateLabel";
            this.StartUpdateLabel.Size = new System.Drawing.Size(494, 21);
            this.StartUpdateLabel.TabIndex = 5;
            this.StartUpdateLabel.Text = "Start Update OK?  (Total Update time = \" + 10+ \"[min])";
            // 
            // StartUpdateOKBtn
            // 
            this.StartUpdateOKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.StartUpdateOKBtn.Location = new System.Drawing.Point(302, 118);
            this.StartUpdateOKBtn.Name = "StartUpdateOKBtn";
            this.StartUpdateOKBtn.Size = new System.Drawing.Size(242, 39);
            this.StartUpdateOKBtn.TabIndex = 4;
            this.StartUpdateOKBtn.Text = "OK";
            this.StartUpdateOKBtn.UseVisualStyleBackColor = true;
            this.StartUpdateOKBtn.Click += new System.EventHandler(this.StartUpdateOKBtn_Click);
            // 
            // StartUpdateCancelBtn
            // 
            this.StartUpdateCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.StartUpdateCancelBtn.Location = new System.Drawing.Point(31, 118);
            this.StartUpdateCancelBtn.Name = "StartUpdateCancelBtn";
            this.StartUpdateCancelBtn.Size = new System.Drawing.Size(242, 39);
            this.StartUpdateCancelBtn.TabIndex = 3;
            this.StartUpdateCancelBtn.Text = "Cancel";
            this.StartUpdateCancelBtn.UseVisualStyleBackColor = true;
            this.StartUpdateCancelBtn.Click += new System.EventHandler(this.StartUpdateCancelBtn_Click);
            // 
            // StartUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 170);
            this.ControlBox = false;
            this.Controls.Add(this.StartUpdateLabel);
            this.Controls.Add(this.StartUpdateOKBtn);
            this.Controls.Add(this.StartUpdateCancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartUpdateForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
