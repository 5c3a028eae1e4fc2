/*
 * Asks whether to end the program. OK calls DllAccess.EndNN3Dlls and then ends the process with
 * exit code 0. Cancel only closes the dialog, so the program and the DLLs keep running.
 * MainFormTests presses Cancel only, because OK would end the test process.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DllController
{
    /// <summary>
    /// Borderless exit confirmation with no control box. OK shuts the DLLs down and ends the
    /// program as MainForm.Start_Click does; Cancel only closes the dialog.
    /// </summary>
    public class AppExitForm : Form
    {
        private IContainer components;
        private Label AppExitLabel;
        private Button ExitOKBtn;
        private Button ExitCancelBtn;
        public AppExitForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The DLLs are shut down first because Environment.Exit ends the process and does not
        /// return to this handler.
        /// </summary>
        private void ExitOKBtn_Click(object sender, EventArgs e)
        {
            DllAccess.EndNN3Dlls();
            System.Environment.Exit(0);
        }
        private void ExitCancelBtn_Click(object sender, EventArgs e)
        {
            // Close ends the modal loop that shows this dialog, and EndNN3Dlls is not called on
            // this path.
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
            this.AppExitLabel = new System.Windows.Forms.Label();
            this.ExitOKBtn = new System.Windows.Forms.Button();
            this.ExitCancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // AppExitLabel
            // 
            this.AppExitLabel.AutoSize = true;
            this.AppExitLabel.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.AppExitLabel.Location = new System.Drawing.Point(27, 38);
            this.AppExitLabel.Name = "AppExitLabel";
            this.AppExitLabel.Size = new System.Drawing.Size(494, 21);
            this.AppExitLabel.TabIndex = 5;
            this.AppExitLabel.Text = "Exit OK?";
            // 
            // ExitOKBtn
            // 
            this.ExitOKBtn.Location = new System.Drawing.Point(302, 118);
            this.ExitOKBtn.Name = "ExitOKBtn";
            this.ExitOKBtn.Size = new System.Drawing.Size(242, 39);
            this.ExitOKBtn.TabIndex = 4;
            this.ExitOKBtn.Text = "OK";
            this.ExitOKBtn.UseVisualStyleBackColor = true;
            this.ExitOKBtn.Click += new System.EventHandler(this.ExitOKBtn_Click);
            // 
            // ExitCancelBtn
            // 
            this.ExitCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ExitCancelBtn.Location = new System.Drawing.Point(31, 118);
            this.ExitCancelBtn.Name = "ExitCancelBtn";
            this.ExitCancelBtn.Size = new System.Drawing.Size(242, 39);
            this.ExitCancelBtn.TabIndex = 3;
            this.ExitCancelBtn.Text = "Cancel";
            this.ExitCancelBtn.UseVisualStyleBackColor = true;
            this.ExitCancelBtn.Click += new System.EventHandler(this.ExitCancelBtn_Click);
            // 
            // AppExitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 170);
            this.ControlBox = false;
            this.Controls.Add(this.AppExitLabel);
            this.Controls.Add(this.ExitOKBtn);
            this.Controls.Add(this.ExitCancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppExitForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
