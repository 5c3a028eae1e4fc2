using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DllController
{
    /// <summary>
    /// Borderless black form with no control box. On a screen at least twice as wide as high,
    /// MainForm takes the left half and this form fills the right half.
    /// </summary>
    public class SpanOnlyForm : Form
    {
        private IContainer components;
        public SpanOnlyForm()
        {
            InitializeComponent();
            Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            this.Location = new Point(screen.Width / 2, 0);
            this.Size = new Size(screen.Width - screen.Width / 2, screen.Height);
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
            this.SuspendLayout();
            // 
            // SpanOnlyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpanOnlyForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
