/*
 * What the WinForms Compose dialog settles on a mapped database before it is composed.
 */
namespace BelteRia.Domain.Interfaces;

public partial interface IMapped
{
    string RealmId { get; set; }
    string Realm { get; set; }
    string RealmPath { get; set; }
    string RealmHost { get; set; }
    ushort? Port { get; set; }
    bool CsMeta { get; set; }
    bool CsContent { get; set; }
    string Culture { get; set; }
    Uri RunHostExe { get; set; }
    ushort? RunHostPort { get; set; }
    string Language { get; set; }
    Uri CodePath { get; set; }
    bool Demo { get; set; }
    bool Docker { get; set; }

    /// <summary>
    /// Drops the mapped models.
    /// </summary>
    void Clear();

    /// <summary>
    /// True when identifier is an Id8; replacementId is its text as an Id8.
    /// </summary>
    bool WillParse(string identifier, out string replacementId);
}
