using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace HeyNamespace
{
    public partial class options : Form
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
            this.ctrlo_OptionsList = new System.Windows.Forms.ListBox();
            this.ctrlo_OptionsSelectPanel = new System.Windows.Forms.Panel();
            this.ctrlo_Description = new System.Windows.Forms.TextBox();
            this.ctrlo_Label = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ctrlo_OK = new System.Windows.Forms.Button();
            this.ctrlo_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ctrlo_OptionsList
            // 
            this.ctrlo_OptionsList.BackColor = System.Drawing.SystemColors.Window;
            this.ctrlo_OptionsList.FormattingEnabled = true;
            this.ctrlo_OptionsList.ItemHeight = 15;
            this.ctrlo_OptionsList.Location = new System.Drawing.Point(27, 53);
            this.ctrlo_OptionsList.Name = "ctrlo_OptionsList";
            this.ctrlo_OptionsList.Size = new System.Drawing.Size(137, 244);
            this.ctrlo_OptionsList.TabIndex = 0;
            // 
            // ctrlo_OptionsSelectPanel
            // 
            this.ctrlo_OptionsSelectPanel.BackColor = System.Drawing.SystemColors.Window;
            this.ctrlo_OptionsSelectPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctrlo_OptionsSelectPanel.Location = new System.Drawing.Point(164, 53);
            this.ctrlo_OptionsSelectPanel.Name = "ctrlo_OptionsSelectPanel";
            this.ctrlo_OptionsSelectPanel.Size = new System.Drawing.Size(279, 244);
            this.ctrlo_OptionsSelectPanel.TabIndex = 1;
            // 
            // ctrlo_Description
            // 
            this.ctrlo_Description.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ctrlo_Description.Location = new System.Drawing.Point(164, 304);
            this.ctrlo_Description.Multiline = true;
            this.ctrlo_Description.Name = "ctrlo_Description";
            this.ctrlo_Description.ReadOnly = true;
            this.ctrlo_Description.Size = new System.Drawing.Size(279, 54);
            this.ctrlo_Description.TabIndex = 3;
            // 
            // ctrlo_Label
            // 
            this.ctrlo_Label.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ctrlo_Label.Location = new System.Drawing.Point(27, 304);
            this.ctrlo_Label.Multiline = true;
            this.ctrlo_Label.Name = "ctrlo_Label";
            this.ctrlo_Label.Size = new System.Drawing.Size(131, 54);
            this.ctrlo_Label.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(250, 15);
            this.label1.TabIndex = 5;
            this.label1.Text = "Select from the following the search options:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ctrlo_OK
            // 
            this.ctrlo_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctrlo_OK.Location = new System.Drawing.Point(467, 53);
            this.ctrlo_OK.Name = "ctrlo_OK";
            this.ctrlo_OK.Size = new System.Drawing.Size(75, 38);
            this.ctrlo_OK.TabIndex = 6;
            this.ctrlo_OK.Text = "&OK";
            this.ctrlo_OK.UseVisualStyleBackColor = true;
            // 
            // ctrlo_Cancel
            // 
            this.ctrlo_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctrlo_Cancel.Location = new System.Drawing.Point(467, 103);
            this.ctrlo_Cancel.Name = "ctrlo_Cancel";
            this.ctrlo_Cancel.Size = new System.Drawing.Size(75, 38);
            this.ctrlo_Cancel.TabIndex = 7;
            this.ctrlo_Cancel.Text = "&Cancel";
            this.ctrlo_Cancel.UseVisualStyleBackColor = true;
            // 
            // options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(574, 370);
            this.Controls.Add(this.ctrlo_Cancel);
            this.Controls.Add(this.ctrlo_OK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ctrlo_Label);
            this.Controls.Add(this.ctrlo_Description);
            this.Controls.Add(this.ctrlo_OptionsSelectPanel);
            this.Controls.Add(this.ctrlo_OptionsList);
            this.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "options";
            this.Text = "Hey! Search Options";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private ListBox ctrlo_OptionsList;
        private Panel ctrlo_OptionsSelectPanel;
        private TextBox ctrlo_Description;
        private TextBox ctrlo_Label;
        private Label label1;
        private Button ctrlo_OK;
        private Button ctrlo_Cancel;
        private List<UIValueDescription> currentPossibleValues;
    }
}
