/*
 * Shows the running assembly's name and version and the OS program number that DllAccess reports.
 * The constructor fills both labels once InitializeComponent has created them, so the text is set
 * before the dialog is first shown. OK only closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DllController
{
    /// <summary>
    /// Borderless dialog with no control box: the program's name and version, taken from the
    /// assembly, and the OS program number. OK closes it.
    /// </summary>
    public class VersionForm : Form
    {
        private IContainer components;
        private Label VersionLabel;
        private Label OSPGNumberLabel;
        private Button VersionOKBtn;
        public VersionForm()
        {
            InitializeComponent();
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            VersionLabel.Text = name.Name + "  Ver. " + name.Version.ToString();
            String osnumber;
            // The number comes back through the out parameter, and the call's return value is not
            // used; the label shows whatever osnumber holds after the call.
            DllAccess.WSGetOSPGNumberEx(out osnumber);
            OSPGNumberLabel.Text = "OS Prog# : " + osnumber;
        }
        private void VersionOKBtn_Click(object sender, EventArgs e)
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
            this.VersionLabel = new System.Windows.Forms.Label();
            this.OSPGNumberLabel = new System.Windows.Forms.Label();
            this.VersionOKBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.VersionLabel.Location = new System.Drawing.Point(27, 24);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(494, 21);
            this.VersionLabel.TabIndex = 2;
            // 
            // OSPGNumberLabel
            // 
            this.OSPGNumberLabel.AutoSize = true;
            this.OSPGNumberLabel.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.OSPGNumberLabel.Location = new System.Drawing.Point(27, 62);
            this.OSPGNumberLabel.Name = "OSPGNumberLabel";
            this.OSPGNumberLabel.Size = new System.Drawing.Size(494, 21);
            this.OSPGNumberLabel.TabIndex = 1;
            // 
            // VersionOKBtn
            // 
            this.VersionOKBtn.Location = new System.Drawing.Point(183, 118);
            this.VersionOKBtn.Name = "VersionOKBtn";
            this.VersionOKBtn.Size = new System.Drawing.Size(242, 39);
            this.VersionOKBtn.TabIndex = 0;
            this.VersionOKBtn.Text = "OK";
            this.VersionOKBtn.UseVisualStyleBackColor = true;
            this.VersionOKBtn.Click += new System.EventHandler(this.VersionOKBtn_Click);
            // 
            // VersionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 170);
            this.ControlBox = false;
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.OSPGNumberLabel);
            this.Controls.Add(this.VersionOKBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
