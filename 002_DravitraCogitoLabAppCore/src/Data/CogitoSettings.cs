using SQLite;

namespace Dravitra.Cogito.Lab.App.Core.Data;

/// <summary>
/// The app's settings, stored as a single row.
/// </summary>
[Table("Settings")]
public class CogitoSettings
{
    [PrimaryKey]
    public int Id { get; set; } = 1;

    public string Url { get; set; }

    public string ApiKey { get; set; }

    public bool ExcludeGuid { get; set; }

    /// <summary>
    /// The chosen model version.
    /// </summary>
    public int? Version { get; set; }
}
