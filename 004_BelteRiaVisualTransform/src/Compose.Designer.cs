using System.Collections.ObjectModel;
using System.Net;
using System.Net.NetworkInformation;
using BelteRia.Domain;
using BelteRia.Domain.Interfaces;
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;

namespace BelteRia.Visual.Transform;

public partial class Compose : Form
{
    #region Fields

    private readonly IMapped _mapped;
    private readonly IModel _model;
    private readonly ToolTip _toolTip = new ToolTip();
    private Collection<Realm> _realms = new ();
    private readonly Collection<Culture> _cultures = new ();
    private readonly Collection<CodeVersion> _codeVersions = new ();
    private readonly Dictionary<string, string> _deCompose = new ();
    private bool _loading;
    private const string Prompt = "Please select the root aggregate object";
    private const string Space = "";
    private const string Http = "http";
    private const string HttpDash = "http://";
    private const string Https = "https";
    private const string Localhost = "localhost";
    private const string CulturePrompt = "Program Culture...";
    private const string CodePrompt = "Please select the code language to generate";
    private const string Transact = "TRANSACT";
    private bool _sniffed;
    private bool _repopulateRealm;
    private bool _setFromRealm;

    #endregion

    #region Constructors and Destructors

    public Compose(IMapped mapped)
    {
        if (mapped.Models.Count != 1)
        {
            throw new Exception("Single Model expected");
        }

        _model = mapped.Models[0];
        _mapped = mapped;
        InitializeComponent();
        Initialize();
    }

    #endregion

    #region application code

    #region Form

    private void Initialize()
    {
        try
        {
            _loading = true;

            txtProgramId.Text = _model.ProgramId;
            chkMeta.Checked = _model.Meta;
            chkContent.Checked = _model.Content;

            IEntity? principal = null;

            foreach (IEntity entity in _model.Entities)
            {
                if (!entity.Include)
                {
                    continue;
                }

                cboPrincipal.Items.Add(entity);

                if (entity.Affiliate.Equals(Affiliate.Principal))
                {
                    principal = entity;
                }
            }

            if (principal != null)
            {
                cboPrincipal.SelectedItem = principal;
            }
            else
            {
                cboPrincipal.Items.Insert(0, Space);
                cboPrincipal.Items.Insert(0, Prompt);
                cboPrincipal.SelectedIndex = 0;
            }

            _cultures.Add(new Culture("en-GB", "English - United Kingdom", "0x0809", "ENG"));
            _cultures.Add(new Culture("en-US", "English - United States", "0x0409", "ENU"));
            _cultures.Add(new Culture("en-AU", "English - Australia", "0x0C09", "ENA"));
            _cultures.Add(new Culture("en-BZ", "English - Belize", "0x2809", "ENL"));
            _cultures.Add(new Culture("en-CA", "English - Canada", "0x1009", "ENC"));
            _cultures.Add(new Culture("en-CB", "English - Caribbean", "0x2409", "ENB"));
            _cultures.Add(new Culture("en-IE", "English - Ireland", "0x1809", "ENI"));
            _cultures.Add(new Culture("en-JM", "English - Jamaica", "0x2009", "ENJ"));
            _cultures.Add(new Culture("en-NZ", "English - New Zealand", "0x1409", "ENZ"));
            _cultures.Add(new Culture("en-PH", "English - Philippines", "0x3409", "ENP"));
            _cultures.Add(new Culture("en-ZA", "English - South Africa", "0x1C09", "ENS"));
            _cultures.Add(new Culture("en-TT", "English - Trinidad and Tobago", "0x2C09", "ENT"));
            _cultures.Add(new Culture("en-ZW", "English - Zimbabwe", "0x3009", "ENW"));

            cboCulture.Items.Add(CulturePrompt);
            cboCulture.Items.Add(Space);

            foreach (Culture culture in _cultures)
            {
                cboCulture.Items.Add(culture);
            }

            cboCulture.ValueMember = nameof(Culture.Name);
            cboCulture.DisplayMember = nameof(Culture.Display);
            cboCulture.SelectedIndex = 0;

            cboLanguage.Items.Add(new CodeVersion("Cs11", "Microsoft .NET CSharp v11"));
            cboLanguage.ValueMember = nameof(CodeVersion.Code);
            cboLanguage.DisplayMember = nameof(CodeVersion.Version);
            cboLanguage.SelectedIndex = 0;

            _toolTip.InitialDelay = 100;
            _toolTip.ReshowDelay = 100;
            _toolTip.AutoPopDelay = 5000;

            _toolTip.SetToolTip(txtAlias,
                "Maximum 15 alpha-numeric characters, first character an alpha." + Environment.NewLine +
                "Used in place of DataBank Id in Hyper-Connected Sql");
            _toolTip.SetToolTip(cboPrincipal,
                "Principal is equivalent to Root Aggregate in Domain Driven Design parlance.");
            _toolTip.SetToolTip(txtDataBankPath,
                "A Realm represents the Transactional Boundary of one or more conceptual Domains." +
                Environment.NewLine + "Do not include individual Realm folder in selection.");
            _toolTip.SetToolTip(cboRealm,
                "Enter the name of a new Realm or select an existing Realm to append Transformation to." +
                Environment.NewLine + "Maximum 20 alpha-numeric characters, first character an alpha.");
            _toolTip.SetToolTip(txtRealmHost, "Designated Host and Port number of Realm Service. " +
                                              "Either existing Active Network Realm Service or localhost." +
                                              Environment.NewLine + "Port number between 2,000 and 65,535.");
            _toolTip.SetToolTip(chkContent, "Transform database content.");
            _toolTip.SetToolTip(chkSensitiveMeta, "Use case-sensitive comparison on structure.");
            _toolTip.SetToolTip(chkSensitiveContent, "Use case-sensitive comparison on content.");
            _toolTip.SetToolTip(chkContent, "Transform database content.");
            _toolTip.SetToolTip(cboCulture, "Limited to English only cultures for now.");
            _toolTip.SetToolTip(chkStartOnFinish, "Start transformed program with BelteRia.Host on completion?");
            _toolTip.SetToolTip(txtHostExe, "Path to BelteRia.Host executable. Download from https://downloads.example");
            _toolTip.SetToolTip(txtPort, "Port for service to listen on.");
            _toolTip.SetToolTip(chkCode, "Generate language specific code?");
            _toolTip.SetToolTip(cboLanguage, "Code language to generate.");
            _toolTip.SetToolTip(txtCodePath, "Path to write generated code to.");
            _toolTip.SetToolTip(chkTestConsole, "Generate Host Console Demonstration Code?");
            _toolTip.SetToolTip(chkDocker, "Generate container script?");
            _toolTip.SetToolTip(btnDataBankPath, "Open Folder Browser Dialog to select path.");
            _toolTip.SetToolTip(btnHostExe, "Open Folder Browser Dialog to select path.");
            _toolTip.SetToolTip(btnCodePath, "Open Folder Browser Dialog to select path.");
        }
        finally
        {
            _loading = false;
        }
    }

    #endregion

    #region Program

    private void txtProgramId_DoubleClick(object? sender, EventArgs e)
    {
    }

    private void txtProgramId_Leave(object? sender, EventArgs e)
    {
        if (!txtProgramId.ReadOnly)
        {
            ProgramIdCompose(true, out string? _);
        }
    }

    private bool ProgramIdCompose(bool inform, out string programId)
    {
        programId = txtProgramId.Text;

        if (txtProgramId.Text.Length == 0)
        {
            txtProgramId.ForeColor = SystemColors.WindowText;

            if (!inform)
            {
                _deCompose.Add("DataBank Id", "DataBank Id is required");
            }

            return false;
        }

        string containedId = string.Empty;
        bool valid = txtProgramId.Text.Length == 8 && _mapped.WillParse(txtProgramId.Text, out containedId);

        if (!valid)
        {
            if (inform)
            {
                this.InvokeEx(c => c.DisplayMessage(
                    MessageBoxIcon.Warning, "DataBank Id Invalid",
                    "DataBank Id '" + txtProgramId.Text +
                    "' is invalid, it must be eight upper case alpha-numeric characters beginning with an alpha"));
            }
            else
            {
                _deCompose.Add("DataBank Id", "DataBank Id Invalid");
            }
        }
        else if (string.CompareOrdinal(_model.ProgramId, containedId) != 0)
        {
            string prior = _model.ProgramId;
            _model.ProgramId = containedId;

            foreach (IEntity entity in _model.Entities)
            {
                foreach (IAssociate assoc in entity.Associates)
                {
                    if (string.CompareOrdinal(assoc.ProgramId, prior) != 0)
                    {
                        continue;
                    }

                    assoc.ProgramId = containedId;
                }
            }
        }

        txtProgramId.ForeColor = valid
            ? SystemColors.WindowText
            : Color.Crimson;

        return valid;
    }

    private void txtAlias_TextChanged(object? sender, KeyPressEventArgs e)
    {
        if (_loading)
        {
            return;
        }

        if (txtAlias.Text.Length == 0)
        {
            if (e.KeyChar < 'A' || e.KeyChar > 'Z')
            {
                if (e.KeyChar < 'a' || e.KeyChar > 'z')
                {
                    e.Handled = true;

                    return;
                }
            }
        }

        if (e.KeyChar == '\b')
        {
            return;
        }

        if (e.KeyChar >= '0' && e.KeyChar <= '9')
        {
            return;
        }

        if (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
        {
            return;
        }

        if (e.KeyChar >= 'a' && e.KeyChar <= 'z')
        {
            return;
        }

        e.Handled = true;
    }

    private void txtAlias_Leave(object sender, EventArgs e)
    {
        AliasCompose(true, out string _);
    }

    private bool AliasCompose(bool inform, out string alias)
    {
        alias = txtAlias.Text;
        bool valid = txtAlias.Text.Length != 0 && !string.IsNullOrWhiteSpace(txtAlias.Text);

        if (!inform)
        {
            if (!valid)
            {
                _deCompose.Add("Alias", "Alias is required");
            }
        }

        return valid;
    }

    #endregion

    #region Principal

    private void cboPrincipal_SelectedIndexChanged(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        if (cboPrincipal.SelectedIndex == -1)
        {
            return;
        }

        if (cboPrincipal.SelectedItem.ToString() == Prompt)
        {
            return;
        }

        if (cboPrincipal.Items.Contains(Prompt))
        {
            cboPrincipal.Items.RemoveAt(0);
        }

        if (cboPrincipal.SelectedItem.ToString() == Space)
        {
            cboPrincipal.Items.RemoveAt(cboPrincipal.SelectedIndex);
            cboPrincipal.SelectedIndex = -1;

            return;
        }

        if (cboPrincipal.Items.Contains(Space))
        {
            cboPrincipal.Items.RemoveAt(0);
        }

        PrincipalCompose(true);
    }

    private bool PrincipalCompose(bool inform)
    {
        if (cboPrincipal.SelectedIndex == -1 || cboPrincipal.SelectedItem.ToString() == Prompt)
        {
            if (inform)
            {
                this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Principal", "Principal is required"));
            }
            else
            {
                _deCompose.Add("Principal", "Principal is required");
            }

            return false;
        }

        bool valid = true;
        string candidate = ((IEntity) cboPrincipal.SelectedItem).LinearId8;
        string failure = string.Empty;

        foreach (IEntity entity in _model.Entities)
        {
            int iCount = 0;

            if (!entity.Include)
            {
                continue;
            }

            foreach (IAssociate assoc in entity.Associates)
            {
                if (!assoc.Include())
                {
                    continue;
                }

                if (string.CompareOrdinal(assoc.Donor, candidate) == 0)
                {
                    iCount++;
                }
            }

            if (iCount <= 1)
            {
                continue;
            }

            valid = false;
            failure = entity.Formal;

            break;
        }

        if (!valid)
        {
            if (inform)
            {
                this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning,
                    "Invalid Principal", $"{cboPrincipal.SelectedItem} has circular or multiple aggregate associations with {failure}"));
            }
            else
            {
                _deCompose.Add("Principal", "Principal is required");
            }

            cboPrincipal.SelectedIndex = -1;
        }
        else
        {
            foreach (IEntity entity in _model.Entities)
            {
                if (entity.Affiliate == Affiliate.Principal)
                {
                    entity.Affiliate = Affiliate.None;
                }
            }

            ((IEntity) cboPrincipal.SelectedItem).Affiliate = Affiliate.Principal;
        }

        return valid;
    }

    #endregion

    #region Realm

    #region DataBank Realm Path

    private void txtDataBankPath_TextChanged(object? sender, EventArgs e)
    {
        _sniffed = txtDataBankPath.Text.Length > 0 &&
                   cboRealm.SelectedIndex != -1 &&
                   string.Compare(txtDataBankPath.Text, ((Realm) cboRealm.SelectedItem).Path.OriginalString,
                       StringComparison.OrdinalIgnoreCase) == 0;
        _setFromRealm = false;
    }

    private void btnDataBankPath_Click(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        using var dialog = new FolderBrowserDialog();
        dialog.Description = "Network share or local folder to write DataBank file to";

        if (dialog.ShowDialog() != DialogResult.OK || string.IsNullOrWhiteSpace(dialog.SelectedPath))
        {
            return;
        }

        txtDataBankPath.Text = dialog.SelectedPath;
        DataBankPathCompose(true, out string _);
    }

    private void txtDataBankPath_Leave(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        if (txtDataBankPath.Text.Length == 0)
        {
            _repopulateRealm = true;
            cboRealm.SelectedIndex = -1;
            _realms.Clear();
            cboRealm.DataSource = null;
            _repopulateRealm = false;
        }

        if (!_sniffed && !_setFromRealm)
        {
            DataBankPathCompose(true, out string _);
        }
    }

    private bool DataBankPathCompose(bool inform, out string dataBankRealmPath)
    {
        dataBankRealmPath = cboRealm.SelectedIndex == -1
            ? txtDataBankPath.Text.EndsWith('\\') || txtDataBankPath.Text.EndsWith('/')
                ? txtDataBankPath.Text + cboRealm.Text
                : $"{txtDataBankPath.Text}{Path.DirectorySeparatorChar}{cboRealm.Text}"
            : txtDataBankPath.Text;

        bool valid = true;

        if (txtDataBankPath.Text.Length == 0)
        {
            txtDataBankPath.ForeColor = SystemColors.WindowText;

            if (!inform)
            {
                _deCompose.Add("DataBank Path", "DataBank path is required");
            }

            valid = false;
        }
        else
        {
            Uri? path = null;

            try
            {
                path = new Uri(txtDataBankPath.Text);

                if (!path.IsFile)
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid DataBanPath",
                            "The path entered is not a directory" + Environment.NewLine + txtDataBankPath.Text));
                    }
                    else
                    {
                        _deCompose.Add("DataBank Path", "DataBank path is not a directory");
                    }

                    valid = false;
                }

                if (valid && !Directory.Exists(txtDataBankPath.Text))
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Path",
                            "The path entered does not exist" + Environment.NewLine + txtDataBankPath.Text));
                    }
                    else
                    {
                        _deCompose.Add("DataBank Path", "DataBank path does not exist");
                    }

                    valid = false;
                }

                if (valid)
                {
                    if (Directory.Exists($"{txtDataBankPath.Text}{Path.DirectorySeparatorChar}{txtProgramId.Text}"))
                    {
                        if (inform)
                        {
                            this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Collision",
                                $"The DataBank already exist{Environment.NewLine}{txtDataBankPath.Text}{Path.DirectorySeparatorChar}{txtProgramId.Text}"));
                        }
                        else
                        {
                            _deCompose.Add("DataBank Collision", "DataBankId already exist");
                        }

                        valid = false;
                    }
                }

                if (valid && !_sniffed)
                {
                    btnCompose.Enabled = false;
                    _realms = SniffRealm(path);
                    _sniffed = true;

                    bool userInput = cboRealm.SelectedIndex == -1 && cboRealm.Text.Length > 0;
                    string text = cboRealm.Text;
                    _repopulateRealm = true;
                    cboRealm.SelectedIndex = -1;
                    cboRealm.DataSource = _realms;
                    cboRealm.ValueMember = nameof(Realm.RealmId);
                    cboRealm.DisplayMember = nameof(Realm.RealmName);
                    cboRealm.SelectedIndex = -1;
                    _repopulateRealm = false;

                    if (userInput)
                    {
                        cboRealm.Text = text;
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                if (string.Compare(Directory.GetDirectoryRoot(path.OriginalString), path.LocalPath, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    _repopulateRealm = true;
                    cboRealm.SelectedIndex = -1;
                    _realms.Clear();
                    cboRealm.DataSource = null;
                    _repopulateRealm = false;
                }
                else
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Path",
                            "The path entered is inaccessible" + Environment.NewLine +
                            txtDataBankPath.Text));
                    }
                    else
                    {
                        _deCompose.Add("DataBank Path", "DataBank path is inaccessible");
                    }

                    valid = false;
                }
            }
            catch
            {
                if (inform)
                {
                    this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Path",
                            "The path entered is invalid" + Environment.NewLine +
                            txtDataBankPath.Text));
                }
                else
                {
                    _deCompose.Add("DataBank Path", "DataBank path is invalid");
                }

                valid = false;
            }

            btnCompose.Enabled = true;
            txtDataBankPath.ForeColor = valid ? SystemColors.WindowText : Color.Crimson;
        }

        return valid;
    }

    private Collection<Realm> SniffRealm(Uri path)
    {
        Collection<Realm> programs = new ();
        string[]? directories = Directory.GetDirectories(path.OriginalString, Transact, SearchOption.AllDirectories);

        if (directories == null)
        {
            throw new Exception($"Null Directory: {path.OriginalString}");
        }

        string containScope = null;

        foreach (string directory in directories)
        {
            Uri realmScope = new Uri(directory);
            int iLast = realmScope.Segments.Length - 1;
            string[] segments = new string[iLast];

            for (int i = 1; i < iLast + 1; i++)
            {
                segments[i - 1] =
                    realmScope.Segments[i].EndsWith('\\') || realmScope.Segments[i].EndsWith('/')
                        ? realmScope.Segments[i].Remove(realmScope.Segments[i].Length - 1)
                        : realmScope.Segments[i];
            }

            string programScope;

            if (!_mapped.WillParse(segments[segments.Length - 2], out containScope))
            {
                continue;
            }

            programScope = segments[segments.Length - 3];
            string localScope = string.Empty;

            for (int i = 0; i < realmScope.Segments.Length - 3; i++)
            {
                if (i == 0)
                {
                    localScope += segments[i];
                }
                else
                {
                    localScope = localScope + Path.DirectorySeparatorChar + segments[i];
                }
            }

            if (path.IsUnc)
            {
                localScope = $@"{Path.DirectorySeparatorChar}{Path.DirectorySeparatorChar}{path.IdnHost}{Path.DirectorySeparatorChar}{localScope}";
            }

            programs.Add(new Realm(new Uri(localScope), programScope, containScope));
        }

        return programs;
    }

    #endregion

    #region Realm Parameters

    private void cboRealm_KeyPress(object? sender, KeyPressEventArgs e)
    {
        if (_loading)
        {
            return;
        }

        if (cboRealm.Text.Length == 0)
        {
            if (e.KeyChar < 'A' || e.KeyChar > 'Z')
            {
                if (e.KeyChar < 'a' || e.KeyChar > 'z')
                {
                    e.Handled = true;

                    return;
                }
            }
        }

        if (e.KeyChar == '\b')
        {
            return;
        }

        if (e.KeyChar >= '0' && e.KeyChar <= '9')
        {
            return;
        }

        if (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
        {
            return;
        }

        if (e.KeyChar >= 'a' && e.KeyChar <= 'z')
        {
            return;
        }

        e.Handled = true;
    }

    private void cboRealm_TextChanged(object? sender, EventArgs e)
    {
        if (_loading || _repopulateRealm)
        {
            return;
        }

        RealmCompose(true, out string _, out string? _);
    }

    private void cboRealm_SelectedIndexChanged(object? sender, EventArgs e)
    {
        if (_loading || _repopulateRealm)
        {
            return;
        }

        if (cboRealm.SelectedIndex != -1)
        {
            txtDataBankPath.Text = ((Realm?) cboRealm.SelectedItem)?.Path.OriginalString;
            _setFromRealm = true;
        }

        RealmCompose(true, out string _, out string? _);
    }

    private bool RealmCompose(bool inform, out string realm, out string? realmId)
    {
        realm = cboRealm.SelectedIndex == -1 ? cboRealm.Text : ((Realm?) cboRealm.SelectedItem)?.RealmName;
        realmId = cboRealm.SelectedIndex == -1 ? null : ((Realm?) cboRealm.SelectedItem)?.RealmId;
        txtRealmHost.Enabled = cboRealm.SelectedIndex != -1;

        bool valid = realm!.Length != 0;

        txtPort.Enabled = cboRealm.SelectedIndex == -1;

        if (!inform)
        {
            if (!valid)
            {
                _deCompose.Add("Realm", "Realm is required");
            }
        }

        return valid;
    }

    private void txtRealmHost_Enter(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        if (txtRealmHost.Text.Length != 0)
        {
            return;
        }

        txtRealmHost.Text = HttpDash;
        txtRealmHost.SelectionStart = txtRealmHost.Text.Length;
        txtRealmHost.SelectionLength = 0;
    }

    private void txtRealmHost_Leave(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        if (string.CompareOrdinal(txtRealmHost.Text.ToLower(), HttpDash) == 0)
        {
            txtRealmHost.Text = string.Empty;
        }

        RealmHostCompose(true, out string _, out ushort _);
    }

    private bool RealmHostCompose(bool inform, out string realmHost, out ushort port)
    {
        Uri serviceUri;
        bool valid = true;

        realmHost = Localhost;
        port = 0;

        if (cboRealm.SelectedIndex == -1)
        {
            return valid;
        }

        if (txtRealmHost.Text.Length == 0 || string.CompareOrdinal(txtRealmHost.Text.ToLower(), HttpDash) == 0)
        {
            txtRealmHost.ForeColor = SystemColors.WindowText;

            if (!inform)
            {
                _deCompose.Add("Realm Host", "Realm Host is required");
            }

            valid = false;
        }
        else
        {
            try
            {
                serviceUri = new Uri(txtRealmHost.Text);
            }
            catch
            {
                if (inform)
                {
                    this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Url",
                        "The Url entered is invalid: " + txtRealmHost.Text + Environment.NewLine+
                        "Url expected in the form http://127.0.0.1:60001"));
                }
                else
                {
                    _deCompose.Add("Realm Host", "Realm host Url is invalid");
                }

                txtRealmHost.ForeColor = Color.Crimson;

                return false;
            }

            if (string.CompareOrdinal(serviceUri.Scheme, Http) != 0 &&
                string.CompareOrdinal(serviceUri.Scheme, Https) != 0)
            {
                if (inform)
                {
                    this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Url",
                        "The Url entered is invalid: " + txtRealmHost.Text + Environment.NewLine+
                        "Url expected in the form http://127.0.0.1:60001"));
                }
                else
                {
                    _deCompose.Add("Realm Host", "Realm host Url is invalid");
                }

                txtRealmHost.ForeColor = Color.Crimson;

                return false;
            }

            int servicePort = serviceUri.Port;

            if (servicePort is < 2000 or > ushort.MaxValue)
            {
                if (inform)
                {
                    string msg = serviceUri.Port == 80
                        ? "Url Port number required between 2,000 and 65,535"
                        : $"The Url Port number is invalid: {serviceUri.Port}{Environment.NewLine}" +
                          "Only values between 2,000 and 65,535 are accepted";

                    this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Port", msg));
                }
                else
                {
                    _deCompose.Add("Realm Host", "Realm host port number is invalid");
                }

                txtRealmHost.ForeColor = Color.Crimson;

                return false;
            }

            port = (ushort) serviceUri.Port;

            if (cboRealm.SelectedIndex == -1)
            {
                if (cboRealm.Text.Length == 0)
                {
                    return true;
                }

                if (!serviceUri.IsLoopback)
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, Localhost,
                            "Create new realm using localhost (127.0.0.1)"));
                    }
                    else
                    {
                        _deCompose.Add("Localhost", "Create new realm using localhost (127.0.0.1)");
                    }

                    valid = false;
                }

                if (valid && !PortAvailable(port))
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Port Unavailable",
                            $"The supplied port '{serviceUri.Port}' is in use! Please choose another port or select existing local Realm."));
                    }
                    else
                    {
                        _deCompose.Add("Realm Host", "Realm host port unavailable");
                    }

                    valid = false;
                }

                txtPort.Enabled = true;
            }
            else
            {
                Realm? realm = (Realm?) cboRealm.SelectedItem ?? throw new Exception
                    ("Realm expected but not the SelectedItem");

                Cursor = Cursors.WaitCursor;

                int ping = TransformMsSql.TryPing(serviceUri.Host, port, false,
                    realm.RealmName, realm.RealmId);

                Cursor = Cursors.Default;

                txtPort.Enabled = ping != 0;

                if (ping == 0)
                {
                    txtPort.Text = port.ToString();
                }
                else if (ping == 1)
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Ping",
                            "Active Realm Service '" + serviceUri.OriginalString + "' not available!"));
                    }
                    else
                    {
                        _deCompose.Add("Realm Host", "Realm host active Realm Service unavailable");
                    }

                    valid = false;
                }
                else
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Realm",
                            "Active Realm Service '" + serviceUri.OriginalString + "' does not match selected Realm!"));
                    }
                    else
                    {
                        _deCompose.Add("Realm Host", "Realm host active Realm Service does not match selected Realm");
                    }

                    valid = false;
                }
            }

            if (valid)
            {
                realmHost = serviceUri.Host;
            }

            txtRealmHost.ForeColor = valid
                ? SystemColors.WindowText
                : Color.Crimson;
        }

        return valid;
    }

    private static bool PortAvailable(int port)
    {
        IPGlobalProperties? ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
        IPEndPoint[] ipEndPoints = ipGlobalProperties.GetActiveTcpListeners();

        return ipEndPoints.Select(point => point.Port).All(localPort => localPort != port);
    }

    #endregion

    #endregion

    #region Transform

    #region Language

    private void cboCulture_SelectedIndexChanged(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        if (cboCulture.SelectedIndex == -1)
        {
            return;
        }

        if (cboCulture.SelectedItem.ToString() == CulturePrompt)
        {
            return;
        }

        if (cboCulture.Items.Contains(CulturePrompt))
        {
            cboCulture.Items.RemoveAt(0);
        }

        if (cboCulture.SelectedItem.ToString() == Space)
        {
            cboCulture.Items.RemoveAt(cboCulture.SelectedIndex);
            cboCulture.SelectedIndex = -1;

            return;
        }

        if (cboCulture.Items.Contains(Space))
        {
            cboCulture.Items.RemoveAt(0);
        }

        ProgramCompose(true, out string _);
    }

    private bool ProgramCompose(bool inform, out string culture)
    {
        culture =
            cboCulture.SelectedIndex < 0 || cboCulture.SelectedItem.ToString() == CulturePrompt
                ? string.Empty
                : ((Culture) cboCulture.SelectedItem).Name;

        chkSensitiveMeta.Enabled = chkMeta.Checked;
        chkSensitiveContent.Enabled = chkContent.Checked;

        bool valid = true;

        if (cboCulture.SelectedIndex == -1 || cboCulture.SelectedItem.ToString() == CulturePrompt)
        {
            if (!inform)
            {
                _deCompose.Add("Culture", "Culture is required");
            }

            valid = false;
        }

        return valid;
    }

    #endregion

    #region DataBanking Initialization

    private void chkStartOnFinish_CheckedChanged(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        StartOnFinishCompose(true, out Uri? _, out ushort _);
    }

    private void txtHostExe_Leave(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        StartOnFinishCompose(true, out Uri? _, out ushort _);
    }

    private void txtPort_Leave(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        StartOnFinishCompose(true, out Uri? _, out ushort _);
    }

    private void btnHostExe_Click(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        using (FolderBrowserDialog dialog = new ())
        {
            dialog.Description = "Filepath to BelteRia.Host.exe";

            if (dialog.ShowDialog() != DialogResult.OK || string.IsNullOrWhiteSpace(dialog.SelectedPath))
            {
                return;
            }

            txtHostExe.Text = dialog.SelectedPath;
        }

        StartOnFinishCompose(true, out Uri? _, out ushort _);
    }

    private bool StartOnFinishCompose(bool inform, out Uri? hostExe, out ushort port)
    {
        grpStart.Enabled = chkStartOnFinish.Checked;
        hostExe = null;
        port = 0;

        if (!chkStartOnFinish.Checked)
        {
            return true;
        }

        bool valid = true;

        if (chkStartOnFinish.Checked)
        {
            if (txtHostExe.Text.Length == 0 || txtPort.Text.Length == 0)
            {
                txtHostExe.ForeColor = SystemColors.WindowText;

                if (!inform)
                {
                    _deCompose.Add("Start Path", "Start on finish path and port is required");
                }

                valid = false;
            }
            else
            {
                try
                {
                    hostExe = new Uri(txtHostExe.Text);

                    if (!hostExe.IsFile)
                    {
                        if (inform)
                        {
                            this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Path",
                                "The path entered is not a directory" + Environment.NewLine + txtHostExe.Text));
                        }
                        else
                        {
                            _deCompose.Add("Start Path", "Start on finish path is not a directory");
                        }

                        valid = false;
                    }
                }
                catch
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Path",
                            "The path entered is invalid" + Environment.NewLine + txtHostExe.Text));
                    }
                    else
                    {
                        _deCompose.Add("Start Path", "Start on finish path is invalid");
                    }

                    valid = false;
                }

                if (valid && !Directory.Exists(txtHostExe.Text))
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Path",
                            "The path entered does not exist" + Environment.NewLine + txtHostExe.Text));
                    }
                    else
                    {
                        _deCompose.Add("Start Path", "Start on finish path does not exist");
                    }

                    valid = false;
                }

                if (valid && !File.Exists($"{txtHostExe.Text}{Path.DirectorySeparatorChar}{nameof(BelteRia)}.Host.exe"))
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Path",
                            "The path entered does not contain BelteRia.Host.exe" + Environment.NewLine +
                            txtHostExe.Text));
                    }
                    else
                    {
                        _deCompose.Add("Start Path", "Start on finish path does not contain BelteRia.Host.exe");
                    }

                    valid = false;
                }

                if (!ushort.TryParse(txtPort.Text, out port) || port is > ushort.MinValue and < 2000)
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Port",
                            "The Host Port number is invalid: " + txtPort.Text +
                            Environment.NewLine +
                            "Only values between 2,000 and 65,535 are accepted"));
                    }
                    else
                    {
                        _deCompose.Add("Host Port", "Host port number is invalid");
                    }

                    txtPort.ForeColor = Color.Crimson;

                    return false;
                }

                txtPort.ForeColor = SystemColors.WindowText;

                if (!valid)
                {
                    hostExe = null;
                }

                txtHostExe.ForeColor = valid
                    ? SystemColors.WindowText
                    : Color.Crimson;
            }
        }

        return valid;
    }

    #endregion

    #region Code Generation

    private void chkCode_CheckedChanged(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        CodeCompose(true, out string _, out Uri _, out bool _, out bool _);
    }

    private void cboLanguage_SelectedIndexChanged(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        if (cboLanguage.SelectedIndex == -1)
        {
            return;
        }

        if (cboLanguage.SelectedValue?.ToString() == CodePrompt)
        {
            return;
        }

        if (cboLanguage.Items.Contains(CodePrompt))
        {
            cboLanguage.Items.RemoveAt(0);
        }

        if (cboLanguage.SelectedValue?.ToString() == Space)
        {
            cboLanguage.Items.RemoveAt(cboLanguage.SelectedIndex);
            cboLanguage.SelectedIndex = -1;

            return;
        }

        if (cboLanguage.Items.Contains(Space))
        {
            cboLanguage.Items.RemoveAt(0);
        }

        CodeCompose(true, out string _, out Uri _, out bool _, out bool _);
    }

    private void txtCodePath_Leave(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        CodeCompose(true, out string _, out Uri _, out bool _, out bool _);
    }

    private void btnCodePath_Click(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        using (FolderBrowserDialog dialog = new ())
        {
            dialog.Description = "Filepath to write zipped code files to";

            if (dialog.ShowDialog() != DialogResult.OK || string.IsNullOrWhiteSpace(dialog.SelectedPath))
            {
                return;
            }

            txtCodePath.Text = dialog.SelectedPath;
        }

        CodeCompose(true, out string _, out Uri _, out bool _, out bool _);
    }

    private void chkUseRealmPath_CheckedChanged(object? sender, EventArgs e)
    {
        if (_loading)
        {
            return;
        }

        CodeCompose(true, out string _, out Uri _, out bool _, out bool _);
    }

    private bool CodeCompose(bool inform, out string? language, out Uri? codePath, out bool demo, out bool docker)
    {
        grpCode.Enabled = chkCode.Enabled && chkCode.Checked;

        btnCodePath.Enabled = !chkUseRealmPath.Checked;
        txtCodePath.Enabled = !chkUseRealmPath.Checked;

        language = chkCode.Checked &&
                   cboLanguage.SelectedIndex >= 0 && cboLanguage.SelectedItem.ToString() != CodePrompt
            ? ((CodeVersion) cboLanguage.SelectedItem).Code
            : null;

        codePath = null;
        demo = chkTestConsole.Checked;
        docker = chkDocker.Checked;

        if (!chkCode.Checked)
        {
            return true;
        }

        bool valid = true;

        if (cboLanguage.SelectedIndex != -1 && cboLanguage.SelectedItem.ToString() == CodePrompt)
        {
            if (!inform)
            {
                _deCompose.Add("Language", "Language is required");
            }

            valid = false;
        }

        if (chkUseRealmPath.Checked)
        {
            txtCodePath.ForeColor = SystemColors.WindowText;

            return valid;
        }

        if (txtCodePath.Text.Length == 0)
        {
            txtCodePath.ForeColor = SystemColors.WindowText;

            if (!inform)
            {
                _deCompose.Add("Code Path", "Code Zip path is required");
            }

            valid = false;
        }
        else
        {
            try
            {
                codePath = new Uri(txtCodePath.Text);

                if (!codePath.IsFile)
                {
                    if (inform)
                    {
                        this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Path",
                            "The path entered is not a directory" + Environment.NewLine + txtCodePath.Text));
                    }
                    else
                    {
                        _deCompose.Add("Code Path", "Code Zip path is not a directory");
                    }

                    valid = false;
                }
            }
            catch
            {
                if (inform)
                {
                    this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Path",
                        "The path entered is invalid" + Environment.NewLine + txtCodePath.Text));
                }
                else
                {
                    _deCompose.Add("Code Path", "Code Zip path is invalid");
                }

                valid = false;
            }

            if (valid && !Directory.Exists(txtCodePath.Text))
            {
                if (inform)
                {
                    this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Invalid Path",
                        "The path entered does not exist" + Environment.NewLine + txtCodePath.Text));
                }
                else
                {
                    _deCompose.Add("Code Path", "Code Zip path does not exist");
                }

                valid = false;
            }

            if (!valid)
            {
                    codePath = null;
            }

            txtCodePath.ForeColor = valid
                ? SystemColors.WindowText
                : Color.Crimson;
        }

        return valid;
    }

    #endregion

    #endregion

    #region DataBank Creation

    private void btnCompose_Click(object? sender, EventArgs e)
    {
        if (WillCompose(_mapped))
        {
            DialogResult = DialogResult.OK;

            return;
        }

        DialogResult = DialogResult.None;
    }

    private bool WillCompose(IMapped mapped)
    {
        if (_loading)
        {
            return false;
        }
        
        _deCompose.Clear();
        
        bool valid = ProgramIdCompose(false, out string programId);

        if (!AliasCompose(false, out string alias) && valid)
        {
            valid = false;
        }

        if (!PrincipalCompose(false) && valid)
        {
            valid = false;
        }

        if (!DataBankPathCompose(false, out string dataBankPath) && valid)
        {
            valid = false;
        }

        if (!RealmCompose(false, out string realm, out string? realmId) && valid)
        {
            valid = false;
        }

        if (!RealmHostCompose(false, out string realmHost, out ushort port) && valid)
        {
            valid = false;
        }

        if (!ProgramCompose(false, out string culture) && valid)
        {
            valid = false;
        }

        if (!StartOnFinishCompose(false, out Uri? hostExe, out ushort hostPort) && valid)
        {
            valid = false;
        }

        if (!CodeCompose(false, out string? language, out Uri codePath, out bool demo, out bool docker) && valid)
        {
            valid = false;
        }

        if (!valid)
        {
            string msg = "The following issues arose" + Environment.NewLine + Environment.NewLine;

            foreach (var (issue, remedy) in _deCompose)
            {
                msg += remedy + Environment.NewLine;
            }
            
            this.InvokeEx(c => c.DisplayMessage(MessageBoxIcon.Warning, "Compose Failure", msg));

            return valid;
        }

        mapped.RealmId = realmId;
        mapped.Realm = realm;
        mapped.RealmPath = dataBankPath;
        mapped.RealmHost = realmHost;
        mapped.Port = port;
        mapped.CsMeta = chkSensitiveMeta.Checked;
        mapped.CsContent = chkSensitiveContent.Checked;
        mapped.Culture = culture;
        mapped.RunHostExe = hostExe;
        mapped.RunHostPort = hostPort;
        mapped.Language = language;
        mapped.CodePath = codePath;
        mapped.Demo = demo;
        mapped.Docker = docker;

        mapped.Models[0].Alias = alias;
        mapped.Models[0].ProgramId = programId;
        mapped.Models[0].Meta = chkMeta.Checked;
        mapped.Models[0].Content = chkContent.Checked;

        return valid;
    }

    #endregion

    #endregion
}
