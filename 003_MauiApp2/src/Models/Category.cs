using SQLite;

namespace MauiApp2.Models;

/// <summary>A kind of project; the dashboard chart counts open tasks per category in its colour.</summary>
public class Category
{
	[PrimaryKey, AutoIncrement]
	public int ID { get; set; }
	public string Title { get; set; } = string.Empty;
	/// <summary>#RGB or #RRGGBB.</summary>
	public string Color { get; set; } = "#808080";
}
