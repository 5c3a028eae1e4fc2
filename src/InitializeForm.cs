using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DllController
{
    /// <summary>
    /// Borderless splash with no control box, shown on its own thread while the product
    /// information is read. MainForm.EndInitializeWindow ends it.
    /// </summary>
    public class InitializeForm : Form
    {
        private IContainer components;
        private Label InitializeLabel;
        public InitializeForm()
        {
            InitializeComponent();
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
            this.InitializeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // InitializeLabel
            // 
            this.InitializeLabel.AutoSize = true;
            this.InitializeLabel.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.InitializeLabel.Location = new System.Drawing.Point(27, 38);
            this.InitializeLabel.Name = "InitializeLabel";
            this.InitializeLabel.Size = new System.Drawing.Size(494, 21);
            this.InitializeLabel.TabIndex = 0;
            this.InitializeLabel.Text = "Reading the product information. Please wait...";
            // 
            // InitializeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 100);
            this.ControlBox = false;
            this.Controls.Add(this.InitializeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InitializeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
