namespace HeyNamespace
{
    partial class PreviewControl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.ctrl_checkBox = new System.Windows.Forms.CheckBox();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.ctrl_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxCaption = new System.Windows.Forms.TextBox();
            this.ctrl_PreviewProgressBar = new System.Windows.Forms.ProgressBar();
            this.ctrl_duration = new System.Windows.Forms.Label();
            this.ctrl_statistics = new System.Windows.Forms.LinkLabel();
            this.ctrl_PreviewClose = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ctrl_checkBox
            // 
            this.ctrl_checkBox.AutoSize = true;
            this.ctrl_checkBox.Location = new System.Drawing.Point(5, 122);
            this.ctrl_checkBox.Name = "ctrl_checkBox";
            this.ctrl_checkBox.Size = new System.Drawing.Size(15, 14);
            this.ctrl_checkBox.TabIndex = 38;
            this.ctrl_checkBox.UseVisualStyleBackColor = true;
            this.ctrl_checkBox.Click += new System.EventHandler(this.checkBox_Click);
            // 
            // pictureBox
            // 
            this.pictureBox.InitialImage = global::HeyNamespace.Properties.Resources.emptyImage2;
            this.pictureBox.Location = new System.Drawing.Point(25, 20);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(141, 97);
            this.pictureBox.TabIndex = 37;
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            this.pictureBox.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.pictureBox_LoadCompleted);
            this.pictureBox.Click += new System.EventHandler(this.pictureBox_Click);
            this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
            this.pictureBox.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            // 
            // ctrl_toolTip
            // 
            this.ctrl_toolTip.BackColor = System.Drawing.Color.LemonChiffon;
            // 
            // textBoxCaption
            // 
            this.textBoxCaption.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxCaption.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCaption.Location = new System.Drawing.Point(25, 122);
            this.textBoxCaption.Multiline = true;
            this.textBoxCaption.Name = "textBoxCaption";
            this.textBoxCaption.Size = new System.Drawing.Size(141, 29);
            this.textBoxCaption.TabIndex = 40;
            // 
            // ctrl_PreviewProgressBar
            // 
            this.ctrl_PreviewProgressBar.Location = new System.Drawing.Point(25, 5);
            this.ctrl_PreviewProgressBar.Name = "ctrl_PreviewProgressBar";
            this.ctrl_PreviewProgressBar.Size = new System.Drawing.Size(141, 10);
            this.ctrl_PreviewProgressBar.TabIndex = 41;
            // 
            // ctrl_duration
            // 
            this.ctrl_duration.AutoSize = true;
            this.ctrl_duration.BackColor = System.Drawing.SystemColors.ControlText;
            this.ctrl_duration.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.ctrl_duration.Location = new System.Drawing.Point(29, 23);
            this.ctrl_duration.Margin = new System.Windows.Forms.Padding(0);
            this.ctrl_duration.Name = "ctrl_duration";
            this.ctrl_duration.Size = new System.Drawing.Size(10, 13);
            this.ctrl_duration.TabIndex = 42;
            this.ctrl_duration.Text = "-";
            // 
            // ctrl_statistics
            // 
            this.ctrl_statistics.AutoSize = true;
            this.ctrl_statistics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctrl_statistics.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrl_statistics.Location = new System.Drawing.Point(25, 3);
            this.ctrl_statistics.Margin = new System.Windows.Forms.Padding(0);
            this.ctrl_statistics.Name = "ctrl_statistics";
            this.ctrl_statistics.Size = new System.Drawing.Size(49, 15);
            this.ctrl_statistics.TabIndex = 43;
            this.ctrl_statistics.TabStop = true;
            this.ctrl_statistics.Text = "XXYYZZ";
            this.ctrl_statistics.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ctrl_statistics_LinkClicked);
            // 
            // ctrl_PreviewClose
            // 
            this.ctrl_PreviewClose.BackColor = System.Drawing.SystemColors.Window;
            this.ctrl_PreviewClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ctrl_PreviewClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctrl_PreviewClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrl_PreviewClose.ForeColor = System.Drawing.Color.Brown;
            this.ctrl_PreviewClose.Location = new System.Drawing.Point(0, 0);
            this.ctrl_PreviewClose.Margin = new System.Windows.Forms.Padding(0);
            this.ctrl_PreviewClose.Name = "ctrl_PreviewClose";
            this.ctrl_PreviewClose.Size = new System.Drawing.Size(17, 17);
            this.ctrl_PreviewClose.TabIndex = 44;
            this.ctrl_PreviewClose.Text = "x";
            this.ctrl_PreviewClose.Click += new System.EventHandler(this.ctrl_PreviewClose_Click);
            // 
            // PreviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ctrl_PreviewClose);
            this.Controls.Add(this.ctrl_statistics);
            this.Controls.Add(this.ctrl_duration);
            this.Controls.Add(this.ctrl_PreviewProgressBar);
            this.Controls.Add(this.textBoxCaption);
            this.Controls.Add(this.ctrl_checkBox);
            this.Controls.Add(this.pictureBox);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "PreviewControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(185, 155);
            this.Load += new System.EventHandler(this.PreviewControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.ToolTip ctrl_toolTip;
        private System.Windows.Forms.TextBox textBoxCaption;
        private System.Windows.Forms.CheckBox ctrl_checkBox;
        public System.Windows.Forms.ProgressBar ctrl_PreviewProgressBar;
        private System.Windows.Forms.Label ctrl_duration;
        private System.Windows.Forms.Label ctrl_PreviewClose;
        private System.Windows.Forms.LinkLabel ctrl_statistics;
    }
}
