namespace PhotoLineSolver
{
    partial class FrmMain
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.btResetDialogPosWin10 = new System.Windows.Forms.Button();
            this.lbResetDialogPosWin10 = new System.Windows.Forms.Label();
            this.lbRenamePhotoLineRegistry = new System.Windows.Forms.Label();
            this.btRenamePhotoLineRegistry = new System.Windows.Forms.Button();
            this.lbNamePhotoLineRegistry = new System.Windows.Forms.Label();
            this.btNamePhotoLineRegistry = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btResetDialogPosWin10
            // 
            this.btResetDialogPosWin10.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btResetDialogPosWin10.Location = new System.Drawing.Point(325, 43);
            this.btResetDialogPosWin10.Name = "btResetDialogPosWin10";
            this.btResetDialogPosWin10.Size = new System.Drawing.Size(94, 32);
            this.btResetDialogPosWin10.TabIndex = 0;
            this.btResetDialogPosWin10.Text = "Reset";
            this.btResetDialogPosWin10.UseVisualStyleBackColor = false;
            this.btResetDialogPosWin10.Click += new System.EventHandler(this.btResetDialogPosWin10_Click);
            // 
            // lbResetDialogPosWin10
            // 
            this.lbResetDialogPosWin10.AutoSize = true;
            this.lbResetDialogPosWin10.Location = new System.Drawing.Point(56, 53);
            this.lbResetDialogPosWin10.Name = "lbResetDialogPosWin10";
            this.lbResetDialogPosWin10.Size = new System.Drawing.Size(228, 13);
            this.lbResetDialogPosWin10.TabIndex = 1;
            this.lbResetDialogPosWin10.Text = "Dialogpositionen für Windows 10 zurücksetzen";
            // 
            // lbRenamePhotoLineRegistry
            // 
            this.lbRenamePhotoLineRegistry.AutoSize = true;
            this.lbRenamePhotoLineRegistry.Location = new System.Drawing.Point(56, 104);
            this.lbRenamePhotoLineRegistry.Name = "lbRenamePhotoLineRegistry";
            this.lbRenamePhotoLineRegistry.Size = new System.Drawing.Size(161, 13);
            this.lbRenamePhotoLineRegistry.TabIndex = 3;
            this.lbRenamePhotoLineRegistry.Text = "PhotoLine Registry umbenennen";
            // 
            // btRenamePhotoLineRegistry
            // 
            this.btRenamePhotoLineRegistry.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btRenamePhotoLineRegistry.Location = new System.Drawing.Point(325, 96);
            this.btRenamePhotoLineRegistry.Name = "btRenamePhotoLineRegistry";
            this.btRenamePhotoLineRegistry.Size = new System.Drawing.Size(94, 29);
            this.btRenamePhotoLineRegistry.TabIndex = 2;
            this.btRenamePhotoLineRegistry.Text = "Rename";
            this.btRenamePhotoLineRegistry.UseVisualStyleBackColor = false;
            this.btRenamePhotoLineRegistry.Click += new System.EventHandler(this.btRenamePhotoLineRegistry_Click);
            // 
            // lbNamePhotoLineRegistry
            // 
            this.lbNamePhotoLineRegistry.AutoSize = true;
            this.lbNamePhotoLineRegistry.Location = new System.Drawing.Point(56, 139);
            this.lbNamePhotoLineRegistry.Name = "lbNamePhotoLineRegistry";
            this.lbNamePhotoLineRegistry.Size = new System.Drawing.Size(181, 13);
            this.lbNamePhotoLineRegistry.TabIndex = 5;
            this.lbNamePhotoLineRegistry.Text = "PhotoLine Registry Zurückbenennen";
            // 
            // btNamePhotoLineRegistry
            // 
            this.btNamePhotoLineRegistry.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btNamePhotoLineRegistry.Location = new System.Drawing.Point(325, 131);
            this.btNamePhotoLineRegistry.Name = "btNamePhotoLineRegistry";
            this.btNamePhotoLineRegistry.Size = new System.Drawing.Size(94, 29);
            this.btNamePhotoLineRegistry.TabIndex = 4;
            this.btNamePhotoLineRegistry.Text = "Name";
            this.btNamePhotoLineRegistry.UseVisualStyleBackColor = false;
            this.btNamePhotoLineRegistry.Click += new System.EventHandler(this.btNamePhotoLineRegistry_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ClientSize = new System.Drawing.Size(487, 234);
            this.Controls.Add(this.lbNamePhotoLineRegistry);
            this.Controls.Add(this.btNamePhotoLineRegistry);
            this.Controls.Add(this.lbRenamePhotoLineRegistry);
            this.Controls.Add(this.btRenamePhotoLineRegistry);
            this.Controls.Add(this.lbResetDialogPosWin10);
            this.Controls.Add(this.btResetDialogPosWin10);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmMain";
            this.Text = "PhotoLine Solver";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btResetDialogPosWin10;
        private System.Windows.Forms.Label lbResetDialogPosWin10;
        private System.Windows.Forms.Label lbRenamePhotoLineRegistry;
        private System.Windows.Forms.Button btRenamePhotoLineRegistry;
        private System.Windows.Forms.Label lbNamePhotoLineRegistry;
        private System.Windows.Forms.Button btNamePhotoLineRegistry;
    }
}
