namespace BelteRia.Visual.Transform
{
    partial class Identify
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Identify));
            this.cboServer = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkTable = new System.Windows.Forms.CheckedListBox();
            this.lstDatabase = new System.Windows.Forms.ListBox();
            this.btnAllTables = new System.Windows.Forms.Button();
            this.tvwGraph = new System.Windows.Forms.TreeView();
            this.imgMap = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsProgressMajor = new System.Windows.Forms.ToolStripProgressBar();
            this.tsProgressMinor = new System.Windows.Forms.ToolStripProgressBar();
            this.tsTimeLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnReport = new System.Windows.Forms.Button();
            this.btnCompose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboServer
            // 
            this.cboServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboServer.FormattingEnabled = true;
            this.cboServer.Location = new System.Drawing.Point(27, 30);
            this.cboServer.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.cboServer.Name = "cboServer";
            this.cboServer.Size = new System.Drawing.Size(999, 38);
            this.cboServer.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 86);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = "Databases";
            // 
            // chkTable
            // 
            this.chkTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.chkTable.FormattingEnabled = true;
            this.chkTable.Location = new System.Drawing.Point(27, 466);
            this.chkTable.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.chkTable.Name = "chkTable";
            this.chkTable.Size = new System.Drawing.Size(999, 580);
            this.chkTable.TabIndex = 3;
            this.chkTable.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ChkTable_ItemCheck);
            this.chkTable.SelectedIndexChanged += new System.EventHandler(this.ChkTable_SelectedIndexChanged);
            this.chkTable.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.ChkTable_MouseWheel);
            // 
            // lstDatabase
            // 
            this.lstDatabase.FormattingEnabled = true;
            this.lstDatabase.ItemHeight = 30;
            this.lstDatabase.Location = new System.Drawing.Point(24, 123);
            this.lstDatabase.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.lstDatabase.Name = "lstDatabase";
            this.lstDatabase.ScrollAlwaysVisible = true;
            this.lstDatabase.Size = new System.Drawing.Size(1000, 304);
            this.lstDatabase.TabIndex = 2;
            this.lstDatabase.SelectedIndexChanged += new System.EventHandler(this.LstDatabase_SelectedIndexChanged);
            this.lstDatabase.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.LstDatabase_MouseWheel);
            // 
            // btnAllTables
            // 
            this.btnAllTables.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAllTables.Enabled = false;
            this.btnAllTables.Location = new System.Drawing.Point(25, 1088);
            this.btnAllTables.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.btnAllTables.Name = "btnAllTables";
            this.btnAllTables.Size = new System.Drawing.Size(149, 52);
            this.btnAllTables.TabIndex = 4;
            this.btnAllTables.Text = "&Select All";
            this.btnAllTables.UseVisualStyleBackColor = true;
            this.btnAllTables.Click += new System.EventHandler(this.BtnAllTables_Click);
            // 
            // tvwGraph
            // 
            this.tvwGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvwGraph.CheckBoxes = true;
            this.tvwGraph.ImageIndex = 0;
            this.tvwGraph.ImageList = this.imgMap;
            this.tvwGraph.Location = new System.Drawing.Point(1040, 123);
            this.tvwGraph.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.tvwGraph.Name = "tvwGraph";
            this.tvwGraph.SelectedImageIndex = 0;
            this.tvwGraph.Size = new System.Drawing.Size(1028, 908);
            this.tvwGraph.TabIndex = 10;
            this.tvwGraph.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TvwGraph_AfterCheck);
            this.tvwGraph.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.TvwGraph_MouseWheel);
            // 
            // imgMap
            // 
            this.imgMap.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgMap.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgMap.ImageStream")));
            this.imgMap.TransparentColor = System.Drawing.Color.Transparent;
            this.imgMap.Images.SetKeyName(0, "Pass.png");
            this.imgMap.Images.SetKeyName(1, "Fail.png");
            this.imgMap.Images.SetKeyName(2, "Exclude.png");
            this.imgMap.Images.SetKeyName(3, "Unsupported.png");
            this.imgMap.Images.SetKeyName(4, "warn.png");
            this.imgMap.Images.SetKeyName(5, "Resolved.png");
            this.imgMap.Images.SetKeyName(6, "IdentityKey.png");
            this.imgMap.Images.SetKeyName(7, "PrimaryKeyHS.png");
            this.imgMap.Images.SetKeyName(8, "FK.jpg");
            this.imgMap.Images.SetKeyName(9, "Identity.png");
            this.imgMap.Images.SetKeyName(10, "pos.png");
            this.imgMap.Images.SetKeyName(11, "neg.png");
            this.imgMap.Images.SetKeyName(12, "Rel.png");
            this.imgMap.Images.SetKeyName(13, "Host.png");
            this.imgMap.Images.SetKeyName(14, "Binary.png");
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatusLabel,
            this.tsProgressMajor,
            this.tsProgressMinor,
            this.tsTimeLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 1195);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(3, 0, 28, 0);
            this.statusStrip1.Size = new System.Drawing.Size(2096, 44);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip";
            // 
            // tsStatusLabel
            // 
            this.tsStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsStatusLabel.Name = "tsStatusLabel";
            this.tsStatusLabel.Size = new System.Drawing.Size(1965, 35);
            this.tsStatusLabel.Spring = true;
            this.tsStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsProgressMajor
            // 
            this.tsProgressMajor.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsProgressMajor.Name = "tsProgressMajor";
            this.tsProgressMajor.Size = new System.Drawing.Size(300, 34);
            this.tsProgressMajor.Visible = false;
            // 
            // tsProgressMinor
            // 
            this.tsProgressMinor.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsProgressMinor.Name = "tsProgressMinor";
            this.tsProgressMinor.Size = new System.Drawing.Size(300, 34);
            this.tsProgressMinor.Visible = false;
            // 
            // tsTimeLabel
            // 
            this.tsTimeLabel.AutoSize = false;
            this.tsTimeLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsTimeLabel.Name = "tsTimeLabel";
            this.tsTimeLabel.Size = new System.Drawing.Size(100, 35);
            this.tsTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(193, 1088);
            this.btnClear.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(149, 52);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "Clea&r All";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // btnReport
            // 
            this.btnReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReport.Enabled = false;
            this.btnReport.Location = new System.Drawing.Point(1583, 1088);
            this.btnReport.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(149, 52);
            this.btnReport.TabIndex = 15;
            this.btnReport.Text = "Report";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Visible = false;
            this.btnReport.Click += new System.EventHandler(this.BtnReport_Click);
            // 
            // btnCompose
            // 
            this.btnCompose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCompose.Enabled = false;
            this.btnCompose.Location = new System.Drawing.Point(1920, 1088);
            this.btnCompose.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.btnCompose.Name = "btnCompose";
            this.btnCompose.Size = new System.Drawing.Size(149, 52);
            this.btnCompose.TabIndex = 16;
            this.btnCompose.Text = "Com&pose";
            this.btnCompose.UseVisualStyleBackColor = true;
            this.btnCompose.Click += new System.EventHandler(this.BtnCompose_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1040, 86);
            this.label2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 30);
            this.label2.TabIndex = 9;
            this.label2.Text = "Entity Graph";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(1760, 1088);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(149, 52);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // Identify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 30F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2096, 1239);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnReport);
            this.Controls.Add(this.btnCompose);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tvwGraph);
            this.Controls.Add(this.btnAllTables);
            this.Controls.Add(this.lstDatabase);
            this.Controls.Add(this.chkTable);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboServer);
            this.Margin = new System.Windows.Forms.Padding(5, 8, 5, 8);
            this.MinimumSize = new System.Drawing.Size(2083, 1188);
            this.Name = "Identify";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BelteRia Transform";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cboServer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox chkTable;
        private System.Windows.Forms.ListBox lstDatabase;
        private System.Windows.Forms.Button btnAllTables;
        private System.Windows.Forms.TreeView tvwGraph;
        private System.Windows.Forms.ImageList imgMap;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar tsProgressMajor;
        private System.Windows.Forms.ToolStripProgressBar tsProgressMinor;
        private System.Windows.Forms.Button btnReport;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnCompose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolStripStatusLabel tsTimeLabel;
    }
}
