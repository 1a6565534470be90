using System.Security;
using System.Threading;
using BelteRia.Domain.Interfaces;
using Microsoft.Data.SqlClient;

namespace BelteRia.Visual.Transform;

/// <summary>
/// Asks for the server and login. OK tests the connection through the transform and, when it
/// opens, leaves the result in ConnectionInfo.
/// </summary>
public sealed class Connect : Form
{
    private readonly ITransform _transform;
    private readonly TextBox txtServer = new() { Left = 130, Top = 15, Width = 330 };
    private readonly CheckBox chkImpersonate = new() { Left = 130, Top = 48, Width = 330, Text = "&Windows authentication (Realm\\User)" };
    private readonly TextBox txtUser = new() { Left = 130, Top = 80, Width = 330 };
    private readonly TextBox txtPassword = new() { Left = 130, Top = 112, Width = 330, UseSystemPasswordChar = true };
    private readonly Button btnOk = new() { Left = 270, Top = 150, Width = 90, Text = "&Connect" };
    private readonly Button btnCancel = new() { Left = 370, Top = 150, Width = 90, Text = "Cancel", DialogResult = DialogResult.Cancel };

    /// <param name="server">Server text shown at start</param>
    /// <param name="known">True when the server comes from the list and is not edited</param>
    /// <param name="transform">Transform the connection is tested with</param>
    public Connect(string server, bool known, ITransform transform)
    {
        _transform = transform;
        Text = "Connect";
        ClientSize = new Size(480, 190);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = false;
        txtServer.Text = server;
        txtServer.ReadOnly = known;
        Controls.AddRange(new Control[]
        {
            new Label { Left = 10, Top = 18, Width = 115, Text = "&Server" }, txtServer, chkImpersonate,
            new Label { Left = 10, Top = 83, Width = 115, Text = "&User" }, txtUser,
            new Label { Left = 10, Top = 115, Width = 115, Text = "&Password" }, txtPassword, btnOk, btnCancel
        });
        AcceptButton = btnOk;
        CancelButton = btnCancel;
        btnOk.Click += BtnOk_Click;
    }

    /// <summary>
    /// Set when OK found the connection working.
    /// </summary>
    public ConnectionInfo ConnectionInfo { get; private set; }

    private void BtnOk_Click(object? sender, EventArgs e)
    {
        try
        {
            var server = txtServer.Text.Trim();
            if (server.Length == 0)
            {
                this.DisplayMessage(MessageBoxIcon.Warning, "Server", "Server name is required");
                return;
            }

            var password = new SecureString();
            foreach (var c in txtPassword.Text)
                password.AppendChar(c);

            // With Windows authentication the account and password travel beside the connection
            // string; otherwise the login is part of it.
            var builder = new SqlConnectionStringBuilder { DataSource = server, IntegratedSecurity = chkImpersonate.Checked };
            if (!chkImpersonate.Checked)
            {
                builder.UserID = txtUser.Text;
                builder.Password = txtPassword.Text;
            }

            Cursor = Cursors.WaitCursor;
            var info = new ConnectionInfo(builder.ConnectionString, txtUser.Text, password, chkImpersonate.Checked);
            if (!_transform.ValidateConnection(info.InitialSource, info.UserId, info.Password, info.Impersonate, CancellationToken.None))
            {
                this.DisplayMessage(MessageBoxIcon.Warning, "Connect", $"Unable to connect to {server}");
                return;
            }

            ConnectionInfo = info;
            DialogResult = DialogResult.OK;
        }
        catch (Exception ex)
        {
            this.DisplayError(ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }
}
