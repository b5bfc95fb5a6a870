namespace GenApp
{
    partial class MainForm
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
            this.m_btnGenerateMap = new System.Windows.Forms.Button();
            this.m_tbxMapDefPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_btnSelectMapDef = new System.Windows.Forms.Button();
            this.m_chkbxUseCustomSeed = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_tbxMapName = new System.Windows.Forms.TextBox();
            this.m_nupWidth = new System.Windows.Forms.NumericUpDown();
            this.m_nupHeight = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_tbxOutputDir = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.m_btnSelectOutputDir = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.m_dlgSelectMapDef = new System.Windows.Forms.OpenFileDialog();
            this.m_dlgSelectOutputDir = new System.Windows.Forms.FolderBrowserDialog();
            this.m_tbxCustomSeed = new System.Windows.Forms.MaskedTextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.m_labStatus = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_nupWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_nupHeight)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnGenerateMap
            // 
            this.m_btnGenerateMap.Location = new System.Drawing.Point(494, 153);
            this.m_btnGenerateMap.Name = "m_btnGenerateMap";
            this.m_btnGenerateMap.Size = new System.Drawing.Size(75, 23);
            this.m_btnGenerateMap.TabIndex = 0;
            this.m_btnGenerateMap.Text = "Generate";
            this.m_btnGenerateMap.UseVisualStyleBackColor = true;
            this.m_btnGenerateMap.Click += new System.EventHandler(this.BtnGenerateMapClick);
            // 
            // m_tbxMapDefPath
            // 
            this.m_tbxMapDefPath.Location = new System.Drawing.Point(129, 12);
            this.m_tbxMapDefPath.Name = "m_tbxMapDefPath";
            this.m_tbxMapDefPath.Size = new System.Drawing.Size(359, 20);
            this.m_tbxMapDefPath.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Map definition file:";
            // 
            // m_btnSelectMapDef
            // 
            this.m_btnSelectMapDef.Location = new System.Drawing.Point(494, 10);
            this.m_btnSelectMapDef.Name = "m_btnSelectMapDef";
            this.m_btnSelectMapDef.Size = new System.Drawing.Size(75, 23);
            this.m_btnSelectMapDef.TabIndex = 3;
            this.m_btnSelectMapDef.Text = "Select";
            this.m_btnSelectMapDef.UseVisualStyleBackColor = true;
            this.m_btnSelectMapDef.Click += new System.EventHandler(this.BtnSelectMapDefClick);
            // 
            // m_chkbxUseCustomSeed
            // 
            this.m_chkbxUseCustomSeed.AutoSize = true;
            this.m_chkbxUseCustomSeed.Location = new System.Drawing.Point(15, 45);
            this.m_chkbxUseCustomSeed.Name = "m_chkbxUseCustomSeed";
            this.m_chkbxUseCustomSeed.Size = new System.Drawing.Size(111, 17);
            this.m_chkbxUseCustomSeed.TabIndex = 4;
            this.m_chkbxUseCustomSeed.Text = "Use custom seed:";
            this.m_chkbxUseCustomSeed.UseVisualStyleBackColor = true;
            this.m_chkbxUseCustomSeed.CheckedChanged += new System.EventHandler(this.ChkbxUseCustomSeedCheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(63, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Map name:";
            // 
            // m_tbxMapName
            // 
            this.m_tbxMapName.Location = new System.Drawing.Point(129, 74);
            this.m_tbxMapName.Name = "m_tbxMapName";
            this.m_tbxMapName.Size = new System.Drawing.Size(124, 20);
            this.m_tbxMapName.TabIndex = 7;
            // 
            // m_nupWidth
            // 
            this.m_nupWidth.Location = new System.Drawing.Point(129, 100);
            this.m_nupWidth.Maximum = new decimal(new int[] {
            84000,
            0,
            0,
            0});
            this.m_nupWidth.Minimum = new decimal(new int[] {
            800,
            0,
            0,
            0});
            this.m_nupWidth.Name = "m_nupWidth";
            this.m_nupWidth.Size = new System.Drawing.Size(124, 20);
            this.m_nupWidth.TabIndex = 8;
            this.m_nupWidth.Value = new decimal(new int[] {
            4200,
            0,
            0,
            0});
            // 
            // m_nupHeight
            // 
            this.m_nupHeight.Location = new System.Drawing.Point(314, 100);
            this.m_nupHeight.Maximum = new decimal(new int[] {
            2400,
            0,
            0,
            0});
            this.m_nupHeight.Minimum = new decimal(new int[] {
            800,
            0,
            0,
            0});
            this.m_nupHeight.Name = "m_nupHeight";
            this.m_nupHeight.Size = new System.Drawing.Size(120, 20);
            this.m_nupHeight.TabIndex = 9;
            this.m_nupHeight.Value = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(85, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Width:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(267, 102);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Height:";
            // 
            // m_tbxOutputDir
            // 
            this.m_tbxOutputDir.Location = new System.Drawing.Point(129, 126);
            this.m_tbxOutputDir.Name = "m_tbxOutputDir";
            this.m_tbxOutputDir.Size = new System.Drawing.Size(359, 20);
            this.m_tbxOutputDir.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(57, 129);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Output dir:";
            // 
            // m_btnSelectOutputDir
            // 
            this.m_btnSelectOutputDir.Location = new System.Drawing.Point(494, 124);
            this.m_btnSelectOutputDir.Name = "m_btnSelectOutputDir";
            this.m_btnSelectOutputDir.Size = new System.Drawing.Size(75, 23);
            this.m_btnSelectOutputDir.TabIndex = 14;
            this.m_btnSelectOutputDir.Text = "Select";
            this.m_btnSelectOutputDir.UseVisualStyleBackColor = true;
            this.m_btnSelectOutputDir.Click += new System.EventHandler(this.BtnSelectOutputDirClick);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(126, 158);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(128, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "v0.6 - 06/20/2011, sam.";
            // 
            // m_dlgSelectMapDef
            // 
            this.m_dlgSelectMapDef.Filter = "*.xml|*.xml";
            // 
            // m_tbxCustomSeed
            // 
            this.m_tbxCustomSeed.Enabled = false;
            this.m_tbxCustomSeed.Location = new System.Drawing.Point(132, 43);
            this.m_tbxCustomSeed.Mask = "000000000000";
            this.m_tbxCustomSeed.Name = "m_tbxCustomSeed";
            this.m_tbxCustomSeed.Size = new System.Drawing.Size(122, 20);
            this.m_tbxCustomSeed.TabIndex = 16;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_labStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 180);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(581, 22);
            this.statusStrip1.TabIndex = 17;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // m_labStatus
            // 
            this.m_labStatus.Name = "m_labStatus";
            this.m_labStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(581, 202);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.m_tbxCustomSeed);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.m_btnSelectOutputDir);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_tbxOutputDir);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_nupHeight);
            this.Controls.Add(this.m_nupWidth);
            this.Controls.Add(this.m_tbxMapName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_chkbxUseCustomSeed);
            this.Controls.Add(this.m_btnSelectMapDef);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_tbxMapDefPath);
            this.Controls.Add(this.m_btnGenerateMap);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.Text = "Sam\'s Terraria MapGen";
            ((System.ComponentModel.ISupportInitialize)(this.m_nupWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_nupHeight)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button m_btnGenerateMap;
        private System.Windows.Forms.TextBox m_tbxMapDefPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button m_btnSelectMapDef;
        private System.Windows.Forms.CheckBox m_chkbxUseCustomSeed;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_tbxMapName;
        private System.Windows.Forms.NumericUpDown m_nupWidth;
        private System.Windows.Forms.NumericUpDown m_nupHeight;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox m_tbxOutputDir;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button m_btnSelectOutputDir;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.OpenFileDialog m_dlgSelectMapDef;
        private System.Windows.Forms.FolderBrowserDialog m_dlgSelectOutputDir;
        private System.Windows.Forms.MaskedTextBox m_tbxCustomSeed;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel m_labStatus;

    }
}
