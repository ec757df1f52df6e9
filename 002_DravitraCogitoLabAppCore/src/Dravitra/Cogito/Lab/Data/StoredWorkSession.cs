/*
 * SQLite row in the WorkSessions table with an auto-numbered key; only IsSent raises change
 * notifications, so bound views see it flip after a send.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using SQLite;

namespace Dravitra.Cogito.Lab.Data;

[Table("WorkSessions")]
public partial class StoredWorkSession : ObservableObject
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }

    public string Session { get; set; }

    public DateTime Date { get; set; }

    [ObservableProperty]
    bool isSent;

    public string Tag { get; set; }

    public string Name { get; set; }
}
