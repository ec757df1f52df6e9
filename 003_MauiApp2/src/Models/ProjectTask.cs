/*
 * A task row in SQLite, owned by the project whose ID is ProjectID.
 */
using SQLite;

namespace MauiApp2.Models;

public class ProjectTask
{
	[PrimaryKey, AutoIncrement]
	public int ID { get; set; }
	public string Title { get; set; } = string.Empty;
	public bool IsCompleted { get; set; }
	public int ProjectID { get; set; }
}
