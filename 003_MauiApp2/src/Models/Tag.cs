using SQLite;

namespace MauiApp2.Models;

public class Tag
{
	[PrimaryKey, AutoIncrement]
	public int ID { get; set; }
	public string Title { get; set; } = string.Empty;
	/// <summary>#RGB or #RRGGBB.</summary>
	public string Color { get; set; } = "#808080";
	/// <summary>Place among the tags beside it; top-level tags are reordered by dragging.</summary>
	public int SortOrder { get; set; }
	/// <summary>The tag this one sits under; 0 for a top-level tag.</summary>
	public int ParentID { get; set; }

	[Ignore]
	public Microsoft.Maui.Graphics.Color DisplayColor => Microsoft.Maui.Graphics.Color.FromArgb(Color);

	/// <summary>The sub-tags under this tag.</summary>
	[Ignore]
	public List<Tag>? AllowedChildren { get; set; }
}
