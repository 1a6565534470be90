/*
 * Builds the Compose dialog's controls and releases them on dispose. InitializeComponent creates
 * every control, sets its layout, nests the controls inside the DataBank and Publish to Realm
 * group boxes, and wires their events to the form's handlers. It also makes btnCompose and
 * btnCancel the accept and cancel buttons. The start and code groups begin disabled.
 */
namespace BelteRia.Visual.Transform;

public partial class Compose : Form
{
    #region Methods

    #region External

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // components is assigned only in InitializeComponent, so it can still be null if disposal
        // happens before that runs.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Form

    /// <summary>
    /// btnCompose carries DialogResult.OK, so a click would close the dialog, but its Click handler
    /// resets DialogResult to None on failed validation, keeping the form open.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Compose));
        lblProgramId = new Label();
        lblPrincipal = new Label();
        btnCompose = new Button();
        grpProgram = new GroupBox();
        txtProgramId = new TextBox();
        txtAlias = new TextBox();
        lblAlias = new Label();
        cboPrincipal = new ComboBox();
        btnCancel = new Button();
        imgMap = new ImageList(components);
        grpPublish = new GroupBox();
        chkCode = new CheckBox();
        chkStartOnFinish = new CheckBox();
        grpStart = new GroupBox();
        lblPort = new Label();
        txtPort = new TextBox();
        btnHostExe = new Button();
        lblHostExe = new Label();
        txtHostExe = new TextBox();
        lblCulture = new Label();
        cboCulture = new ComboBox();
        grpCode = new GroupBox();
        chkUseRealmPath = new CheckBox();
        lblCode = new Label();
        chkDocker = new CheckBox();
        chkTestConsole = new CheckBox();
        cboLanguage = new ComboBox();
        btnCodePath = new Button();
        lblCodePath = new Label();
        txtCodePath = new TextBox();
        chkContent = new CheckBox();
        chkMeta = new CheckBox();
        btnDataBankPath = new Button();
        lblPath = new Label();
        txtDataBankPath = new TextBox();
        cboRealm = new ComboBox();
        lblRealHost = new Label();
        txtRealmHost = new TextBox();
        lblRealmName = new Label();
        chkSensitiveContent = new CheckBox();
        chkSensitiveMeta = new CheckBox();
        grpProgram.SuspendLayout();
        grpPublish.SuspendLayout();
        grpStart.SuspendLayout();
        grpCode.SuspendLayout();
        SuspendLayout();
        // 
        // lblProgramId
        // 
        lblProgramId.AutoSize = true;
        lblProgramId.Location = new Point(29, 51);
        lblProgramId.Margin = new Padding(5, 0, 5, 0);
        lblProgramId.Name = "lblProgramId";
        lblProgramId.Size = new Size(126, 30);
        lblProgramId.TabIndex = 0;
        lblProgramId.Text = "DataBank Id";
        lblProgramId.TextAlign = ContentAlignment.MiddleRight;
        // 
        // lblPrincipal
        // 
        lblPrincipal.AutoSize = true;
        lblPrincipal.Location = new Point(53, 121);
        lblPrincipal.Margin = new Padding(5, 0, 5, 0);
        lblPrincipal.Name = "lblPrincipal";
        lblPrincipal.Size = new Size(92, 30);
        lblPrincipal.TabIndex = 4;
        lblPrincipal.Text = "P&rincipal";
        lblPrincipal.TextAlign = ContentAlignment.MiddleRight;
        // 
        // btnCompose
        // 
        btnCompose.DialogResult = DialogResult.OK;
        btnCompose.Location = new Point(732, 1042);
        btnCompose.Margin = new Padding(5, 8, 5, 8);
        btnCompose.Name = "btnCompose";
        btnCompose.Size = new Size(149, 65);
        btnCompose.TabIndex = 2;
        btnCompose.Text = "Com&pose";
        btnCompose.UseVisualStyleBackColor = true;
        btnCompose.Click += btnCompose_Click;
        // 
        // grpProgram
        // 
        grpProgram.Controls.Add(txtProgramId);
        grpProgram.Controls.Add(txtAlias);
        grpProgram.Controls.Add(lblAlias);
        grpProgram.Controls.Add(cboPrincipal);
        grpProgram.Controls.Add(lblPrincipal);
        grpProgram.Controls.Add(lblProgramId);
        grpProgram.Location = new Point(17, 21);
        grpProgram.Margin = new Padding(5, 8, 5, 8);
        grpProgram.Name = "grpProgram";
        grpProgram.Padding = new Padding(5, 8, 5, 8);
        grpProgram.Size = new Size(1027, 183);
        grpProgram.TabIndex = 0;
        grpProgram.TabStop = false;
        grpProgram.Text = "DataBank";
        // 
        // txtProgramId
        // 
        txtProgramId.Location = new Point(159, 45);
        txtProgramId.Margin = new Padding(5, 8, 5, 8);
        txtProgramId.MaxLength = 8;
        txtProgramId.Name = "txtProgramId";
        txtProgramId.ReadOnly = true;
        txtProgramId.Size = new Size(184, 35);
        txtProgramId.TabIndex = 1;
        txtProgramId.DoubleClick += txtProgramId_DoubleClick;
        txtProgramId.Leave += txtProgramId_Leave;
        // 
        // txtAlias
        // 
        txtAlias.Location = new Point(428, 48);
        txtAlias.Margin = new Padding(5, 8, 5, 8);
        txtAlias.MaxLength = 20;
        txtAlias.Name = "txtAlias";
        txtAlias.PlaceholderText = "User friendly alias, max 15 aplha alpha-numeric characters";
        txtAlias.Size = new Size(575, 35);
        txtAlias.TabIndex = 3;
        txtAlias.KeyPress += txtAlias_TextChanged;
        txtAlias.Leave += txtAlias_Leave;
        // 
        // lblAlias
        // 
        lblAlias.AutoSize = true;
        lblAlias.Location = new Point(367, 48);
        lblAlias.Margin = new Padding(5, 0, 5, 0);
        lblAlias.Name = "lblAlias";
        lblAlias.Size = new Size(57, 30);
        lblAlias.TabIndex = 2;
        lblAlias.Text = "&Alias";
        lblAlias.TextAlign = ContentAlignment.MiddleRight;
        // 
        // cboPrincipal
        // 
        cboPrincipal.DropDownStyle = ComboBoxStyle.DropDownList;
        cboPrincipal.FormattingEnabled = true;
        cboPrincipal.Location = new Point(160, 118);
        cboPrincipal.Margin = new Padding(4);
        cboPrincipal.Name = "cboPrincipal";
        cboPrincipal.Size = new Size(845, 38);
        cboPrincipal.TabIndex = 5;
        cboPrincipal.SelectedIndexChanged += cboPrincipal_SelectedIndexChanged;
        // 
        // btnCancel
        // 
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new Point(895, 1043);
        btnCancel.Margin = new Padding(5, 8, 5, 8);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new Size(149, 61);
        btnCancel.TabIndex = 4;
        btnCancel.Text = "&Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        // 
        // imgMap
        // 
        imgMap.ColorDepth = ColorDepth.Depth8Bit;
        imgMap.ImageStream = (ImageListStreamer) resources.GetObject("imgMap.ImageStream");
        imgMap.TransparentColor = Color.Transparent;
        imgMap.Images.SetKeyName(0, "Open.png");
        imgMap.Images.SetKeyName(1, "Explorer.png");
        // 
        // grpPublish
        // 
        grpPublish.Controls.Add(chkCode);
        grpPublish.Controls.Add(chkStartOnFinish);
        grpPublish.Controls.Add(grpStart);
        grpPublish.Controls.Add(lblCulture);
        grpPublish.Controls.Add(cboCulture);
        grpPublish.Controls.Add(grpCode);
        grpPublish.Controls.Add(chkContent);
        grpPublish.Controls.Add(chkMeta);
        grpPublish.Controls.Add(btnDataBankPath);
        grpPublish.Controls.Add(lblPath);
        grpPublish.Controls.Add(txtDataBankPath);
        grpPublish.Controls.Add(cboRealm);
        grpPublish.Controls.Add(lblRealHost);
        grpPublish.Controls.Add(txtRealmHost);
        grpPublish.Controls.Add(lblRealmName);
        grpPublish.Controls.Add(chkSensitiveContent);
        grpPublish.Controls.Add(chkSensitiveMeta);
        grpPublish.Location = new Point(17, 207);
        grpPublish.Margin = new Padding(4, 4, 4, 4);
        grpPublish.Name = "grpPublish";
        grpPublish.Padding = new Padding(4, 4, 4, 4);
        grpPublish.Size = new Size(1027, 824);
        grpPublish.TabIndex = 1;
        grpPublish.TabStop = false;
        grpPublish.Text = "Publish to Realm";
        // 
        // chkCode
        // 
        chkCode.AutoSize = true;
        chkCode.Checked = true;
        chkCode.CheckState = CheckState.Checked;
        chkCode.Enabled = false;
        chkCode.Location = new Point(33, 508);
        chkCode.Name = "chkCode";
        chkCode.Size = new Size(177, 34);
        chkCode.TabIndex = 18;
        chkCode.Text = "&Generate Code";
        chkCode.UseVisualStyleBackColor = true;
        chkCode.CheckedChanged += chkCode_CheckedChanged;
        // 
        // chkStartOnFinish
        // 
        chkStartOnFinish.AutoSize = true;
        chkStartOnFinish.Location = new Point(33, 361);
        chkStartOnFinish.Name = "chkStartOnFinish";
        chkStartOnFinish.Size = new Size(273, 34);
        chkStartOnFinish.TabIndex = 16;
        chkStartOnFinish.Text = "Start in Console on Finish";
        chkStartOnFinish.UseVisualStyleBackColor = true;
        chkStartOnFinish.CheckedChanged += chkStartOnFinish_CheckedChanged;
        // 
        // grpStart
        // 
        grpStart.Controls.Add(lblPort);
        grpStart.Controls.Add(txtPort);
        grpStart.Controls.Add(btnHostExe);
        grpStart.Controls.Add(lblHostExe);
        grpStart.Controls.Add(txtHostExe);
        grpStart.Enabled = false;
        grpStart.Location = new Point(19, 362);
        grpStart.Name = "grpStart";
        grpStart.Size = new Size(986, 124);
        grpStart.TabIndex = 17;
        grpStart.TabStop = false;
        // 
        // lblPort
        // 
        lblPort.AutoSize = true;
        lblPort.Location = new Point(775, 63);
        lblPort.Margin = new Padding(5, 0, 5, 0);
        lblPort.Name = "lblPort";
        lblPort.Size = new Size(50, 30);
        lblPort.TabIndex = 3;
        lblPort.Text = "&Port";
        lblPort.TextAlign = ContentAlignment.MiddleRight;
        // 
        // txtPort
        // 
        txtPort.Location = new Point(835, 62);
        txtPort.Margin = new Padding(5, 8, 5, 8);
        txtPort.Name = "txtPort";
        txtPort.PlaceholderText = "Listen on";
        txtPort.Size = new Size(127, 35);
        txtPort.TabIndex = 4;
        txtPort.Leave += txtPort_Leave;
        // 
        // btnHostExe
        // 
        btnHostExe.Image = (Image) resources.GetObject("btnHostExe.Image");
        btnHostExe.Location = new Point(8, 52);
        btnHostExe.Margin = new Padding(5, 8, 5, 8);
        btnHostExe.Name = "btnHostExe";
        btnHostExe.Size = new Size(69, 56);
        btnHostExe.TabIndex = 0;
        btnHostExe.UseVisualStyleBackColor = true;
        btnHostExe.Click += btnHostExe_Click;
        // 
        // lblHostExe
        // 
        lblHostExe.AutoSize = true;
        lblHostExe.Location = new Point(80, 65);
        lblHostExe.Margin = new Padding(5, 0, 5, 0);
        lblHostExe.Name = "lblHostExe";
        lblHostExe.Size = new Size(54, 30);
        lblHostExe.TabIndex = 1;
        lblHostExe.Text = "Pa&th";
        lblHostExe.TextAlign = ContentAlignment.MiddleRight;
        // 
        // txtHostExe
        // 
        txtHostExe.Location = new Point(144, 62);
        txtHostExe.Margin = new Padding(5, 8, 5, 8);
        txtHostExe.Name = "txtHostExe";
        txtHostExe.PlaceholderText = "Filepath to BelteRia.Host.exe";
        txtHostExe.Size = new Size(612, 35);
        txtHostExe.TabIndex = 2;
        txtHostExe.Leave += txtHostExe_Leave;
        // 
        // lblCulture
        // 
        lblCulture.AutoSize = true;
        lblCulture.Location = new Point(71, 320);
        lblCulture.Margin = new Padding(5, 0, 5, 0);
        lblCulture.Name = "lblCulture";
        lblCulture.Size = new Size(80, 30);
        lblCulture.TabIndex = 11;
        lblCulture.Text = "Culture";
        lblCulture.TextAlign = ContentAlignment.MiddleRight;
        // 
        // cboCulture
        // 
        cboCulture.DropDownStyle = ComboBoxStyle.DropDownList;
        cboCulture.FormattingEnabled = true;
        cboCulture.Location = new Point(159, 317);
        cboCulture.Name = "cboCulture";
        cboCulture.Size = new Size(356, 38);
        cboCulture.TabIndex = 12;
        cboCulture.SelectedIndexChanged += cboCulture_SelectedIndexChanged;
        // 
        // grpCode
        // 
        grpCode.Controls.Add(chkUseRealmPath);
        grpCode.Controls.Add(lblCode);
        grpCode.Controls.Add(chkDocker);
        grpCode.Controls.Add(chkTestConsole);
        grpCode.Controls.Add(cboLanguage);
        grpCode.Controls.Add(btnCodePath);
        grpCode.Controls.Add(lblCodePath);
        grpCode.Controls.Add(txtCodePath);
        grpCode.Enabled = false;
        grpCode.Location = new Point(17, 507);
        grpCode.Name = "grpCode";
        grpCode.Size = new Size(986, 292);
        grpCode.TabIndex = 18;
        grpCode.TabStop = false;
        // 
        // chkUseRealmPath
        // 
        chkUseRealmPath.AutoSize = true;
        chkUseRealmPath.Checked = true;
        chkUseRealmPath.CheckState = CheckState.Checked;
        chkUseRealmPath.Location = new Point(145, 99);
        chkUseRealmPath.Name = "chkUseRealmPath";
        chkUseRealmPath.Size = new Size(441, 34);
        chkUseRealmPath.TabIndex = 2;
        chkUseRealmPath.Text = "Use new DataBank fie path (recommended)";
        chkUseRealmPath.UseVisualStyleBackColor = true;
        chkUseRealmPath.CheckedChanged += chkUseRealmPath_CheckedChanged;
        // 
        // lblCode
        // 
        lblCode.AutoSize = true;
        lblCode.Location = new Point(26, 46);
        lblCode.Margin = new Padding(5, 0, 5, 0);
        lblCode.Name = "lblCode";
        lblCode.Size = new Size(104, 30);
        lblCode.TabIndex = 0;
        lblCode.Text = "Lang&uage";
        lblCode.TextAlign = ContentAlignment.MiddleRight;
        // 
        // chkDocker
        // 
        chkDocker.AutoSize = true;
        chkDocker.Checked = true;
        chkDocker.CheckState = CheckState.Checked;
        chkDocker.Location = new Point(142, 243);
        chkDocker.Name = "chkDocker";
        chkDocker.Size = new Size(342, 34);
        chkDocker.TabIndex = 7;
        chkDocker.Text = "Include docker-compose.yml File";
        chkDocker.UseVisualStyleBackColor = true;
        // 
        // chkTestConsole
        // 
        chkTestConsole.AutoSize = true;
        chkTestConsole.Checked = true;
        chkTestConsole.CheckState = CheckState.Checked;
        chkTestConsole.Location = new Point(143, 194);
        chkTestConsole.Name = "chkTestConsole";
        chkTestConsole.Size = new Size(434, 34);
        chkTestConsole.TabIndex = 6;
        chkTestConsole.Text = "Include Host Console Demonstration Code";
        chkTestConsole.UseVisualStyleBackColor = true;
        // 
        // cboLanguage
        // 
        cboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
        cboLanguage.FormattingEnabled = true;
        cboLanguage.Location = new Point(145, 43);
        cboLanguage.Name = "cboLanguage";
        cboLanguage.Size = new Size(819, 38);
        cboLanguage.TabIndex = 1;
        cboLanguage.SelectedIndexChanged += cboLanguage_SelectedIndexChanged;
        // 
        // btnCodePath
        // 
        btnCodePath.Enabled = false;
        btnCodePath.Image = (Image) resources.GetObject("btnCodePath.Image");
        btnCodePath.Location = new Point(8, 136);
        btnCodePath.Margin = new Padding(5, 8, 5, 8);
        btnCodePath.Name = "btnCodePath";
        btnCodePath.Size = new Size(69, 56);
        btnCodePath.TabIndex = 3;
        btnCodePath.UseVisualStyleBackColor = true;
        btnCodePath.Click += btnCodePath_Click;
        // 
        // lblCodePath
        // 
        lblCodePath.AutoSize = true;
        lblCodePath.Location = new Point(90, 149);
        lblCodePath.Margin = new Padding(5, 0, 5, 0);
        lblCodePath.Name = "lblCodePath";
        lblCodePath.Size = new Size(42, 30);
        lblCodePath.TabIndex = 4;
        lblCodePath.Text = "&Zip";
        lblCodePath.TextAlign = ContentAlignment.MiddleRight;
        // 
        // txtCodePath
        // 
        txtCodePath.Enabled = false;
        txtCodePath.Location = new Point(144, 144);
        txtCodePath.Margin = new Padding(5, 8, 5, 8);
        txtCodePath.Name = "txtCodePath";
        txtCodePath.PlaceholderText = "Filepath to write zipped code files to, e.g. \\\\BelteRia\\CodeBase";
        txtCodePath.Size = new Size(820, 35);
        txtCodePath.TabIndex = 5;
        txtCodePath.Leave += txtCodePath_Leave;
        // 
        // chkContent
        // 
        chkContent.AutoSize = true;
        chkContent.Checked = true;
        chkContent.CheckState = CheckState.Checked;
        chkContent.Location = new Point(557, 195);
        chkContent.Margin = new Padding(4, 4, 4, 4);
        chkContent.Name = "chkContent";
        chkContent.Size = new Size(113, 34);
        chkContent.TabIndex = 8;
        chkContent.Text = "Content";
        chkContent.UseVisualStyleBackColor = true;
        // 
        // chkMeta
        // 
        chkMeta.AutoSize = true;
        chkMeta.Checked = true;
        chkMeta.CheckState = CheckState.Checked;
        chkMeta.Enabled = false;
        chkMeta.Location = new Point(164, 195);
        chkMeta.Margin = new Padding(4, 4, 4, 4);
        chkMeta.Name = "chkMeta";
        chkMeta.Size = new Size(244, 34);
        chkMeta.TabIndex = 7;
        chkMeta.Text = "Meta Data (Discovery)";
        chkMeta.UseVisualStyleBackColor = true;
        // 
        // btnDataBankPath
        // 
        btnDataBankPath.Image = (Image) resources.GetObject("btnDataBankPath.Image");
        btnDataBankPath.Location = new Point(19, 42);
        btnDataBankPath.Margin = new Padding(5, 8, 5, 8);
        btnDataBankPath.Name = "btnDataBankPath";
        btnDataBankPath.Size = new Size(69, 56);
        btnDataBankPath.TabIndex = 0;
        btnDataBankPath.UseVisualStyleBackColor = true;
        btnDataBankPath.Click += btnDataBankPath_Click;
        // 
        // lblPath
        // 
        lblPath.AutoSize = true;
        lblPath.Location = new Point(95, 53);
        lblPath.Margin = new Padding(5, 0, 5, 0);
        lblPath.Name = "lblPath";
        lblPath.Size = new Size(54, 30);
        lblPath.TabIndex = 1;
        lblPath.Text = "Pat&h";
        lblPath.TextAlign = ContentAlignment.MiddleRight;
        // 
        // txtDataBankPath
        // 
        txtDataBankPath.Location = new Point(161, 50);
        txtDataBankPath.Margin = new Padding(5, 8, 5, 8);
        txtDataBankPath.Name = "txtDataBankPath";
        txtDataBankPath.PlaceholderText = "Realm network share or local folder to write DataBank file to, e.g. \\\\BelteRia\\Realms";
        txtDataBankPath.Size = new Size(844, 35);
        txtDataBankPath.TabIndex = 2;
        txtDataBankPath.TextChanged += txtDataBankPath_TextChanged;
        txtDataBankPath.Leave += txtDataBankPath_Leave;
        // 
        // cboRealm
        // 
        cboRealm.FormattingEnabled = true;
        cboRealm.Location = new Point(159, 121);
        cboRealm.MaxLength = 20;
        cboRealm.Name = "cboRealm";
        cboRealm.Size = new Size(356, 38);
        cboRealm.TabIndex = 4;
        cboRealm.SelectedIndexChanged += cboRealm_SelectedIndexChanged;
        cboRealm.TextChanged += cboRealm_TextChanged;
        cboRealm.KeyPress += cboRealm_KeyPress;
        // 
        // lblRealHost
        // 
        lblRealHost.AutoSize = true;
        lblRealHost.Location = new Point(557, 124);
        lblRealHost.Margin = new Padding(5, 0, 5, 0);
        lblRealHost.Name = "lblRealHost";
        lblRealHost.Size = new Size(111, 30);
        lblRealHost.TabIndex = 5;
        lblRealHost.Text = "PARS &Host";
        lblRealHost.TextAlign = ContentAlignment.MiddleRight;
        // 
        // txtRealmHost
        // 
        txtRealmHost.Enabled = false;
        txtRealmHost.Location = new Point(684, 124);
        txtRealmHost.Margin = new Padding(5, 8, 5, 8);
        txtRealmHost.MaxLength = 30;
        txtRealmHost.Name = "txtRealmHost";
        txtRealmHost.PlaceholderText = "http://127.0.0.1:60001";
        txtRealmHost.Size = new Size(321, 35);
        txtRealmHost.TabIndex = 6;
        txtRealmHost.Enter += txtRealmHost_Enter;
        txtRealmHost.Leave += txtRealmHost_Leave;
        // 
        // lblRealmName
        // 
        lblRealmName.AutoSize = true;
        lblRealmName.Location = new Point(75, 124);
        lblRealmName.Margin = new Padding(5, 0, 5, 0);
        lblRealmName.Name = "lblRealmName";
        lblRealmName.Size = new Size(70, 30);
        lblRealmName.TabIndex = 3;
        lblRealmName.Text = "Real&m";
        lblRealmName.TextAlign = ContentAlignment.MiddleRight;
        // 
        // chkSensitiveContent
        // 
        chkSensitiveContent.AutoSize = true;
        chkSensitiveContent.Location = new Point(557, 250);
        chkSensitiveContent.Margin = new Padding(4, 4, 4, 4);
        chkSensitiveContent.Name = "chkSensitiveContent";
        chkSensitiveContent.Size = new Size(250, 34);
        chkSensitiveContent.TabIndex = 10;
        chkSensitiveContent.Text = "Case Sensitive Content";
        chkSensitiveContent.UseVisualStyleBackColor = true;
        // 
        // chkSensitiveMeta
        // 
        chkSensitiveMeta.AutoSize = true;
        chkSensitiveMeta.Checked = true;
        chkSensitiveMeta.CheckState = CheckState.Checked;
        chkSensitiveMeta.Location = new Point(164, 250);
        chkSensitiveMeta.Margin = new Padding(4, 4, 4, 4);
        chkSensitiveMeta.Name = "chkSensitiveMeta";
        chkSensitiveMeta.Size = new Size(274, 34);
        chkSensitiveMeta.TabIndex = 9;
        chkSensitiveMeta.Text = "Case Sensitive Meta Data";
        chkSensitiveMeta.UseVisualStyleBackColor = true;
        // 
        // Compose
        // 
        AcceptButton = btnCompose;
        AutoScaleDimensions = new SizeF(12F, 30F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnCancel;
        ClientSize = new Size(1065, 1128);
        Controls.Add(grpPublish);
        Controls.Add(btnCancel);
        Controls.Add(btnCompose);
        Controls.Add(grpProgram);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        Margin = new Padding(5, 8, 5, 8);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "Compose";
        Text = "Compose";
        grpProgram.ResumeLayout(false);
        grpProgram.PerformLayout();
        grpPublish.ResumeLayout(false);
        grpPublish.PerformLayout();
        grpStart.ResumeLayout(false);
        grpStart.PerformLayout();
        grpCode.ResumeLayout(false);
        grpCode.PerformLayout();
        ResumeLayout(false);
    }

    #endregion
    
    #endregion

    #region Controls

    /// <summary>
    /// Owns imgMap and is released in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Label lblProgramId;
    private Label lblPrincipal;
    private Button btnCompose;
    private GroupBox grpProgram;
    private Button btnCancel;
    private ImageList imgMap;
    private GroupBox grpPublish;
    private ComboBox cboPrincipal;
    private TextBox txtAlias;
    private Label lblAlias;
    private CheckBox chkSensitiveContent;
    private CheckBox chkSensitiveMeta;
    private Label lblRealmName;
    private Label lblRealHost;
    private TextBox txtRealmHost;
    private CheckBox chkStartOnFinish;
    private ComboBox cboRealm;
    private TextBox txtProgramId;
    private CheckBox chkContent;
    private CheckBox chkMeta;
    private Button btnDataBankPath;
    private Label lblPath;
    private TextBox txtDataBankPath;
    private GroupBox grpCode;
    private Label lblCode;
    private CheckBox chkTestConsole;
    private ComboBox cboLanguage;
    private Button btnCodePath;
    private Label lblCodePath;
    private TextBox txtCodePath;
    private CheckBox chkCode;
    private ComboBox cboCulture;
    private Label lblCulture;
    private GroupBox grpStart;
    private Button btnHostExe;
    private Label lblHostExe;
    private TextBox txtHostExe;
    private CheckBox chkUseRealmPath;
    private CheckBox chkDocker;
    private Label lblPort;
    private TextBox txtPort;

    #endregion
}
