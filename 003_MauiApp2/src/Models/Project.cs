using SQLite;

namespace MauiApp2.Models;

public class Project
{
	[PrimaryKey, AutoIncrement]
	public int ID { get; set; }
	public string Name { get; set; } = string.Empty;
	public string Description { get; set; } = string.Empty;
	/// <summary>A glyph of the FluentUI icon font.</summary>
	public string Icon { get; set; } = string.Empty;
	public int CategoryID { get; set; }

	[Ignore]
	public List<Tag> Tags { get; set; } = [];

	[Ignore]
	public List<ProjectTask> Tasks { get; set; } = [];

	[Ignore]
	public string AccessibilityDescription => $"{Name} Project. {Description}";
}

/// <summary>Joins a project to one of its tags.</summary>
public class ProjectTag
{
	[PrimaryKey, AutoIncrement]
	public int ID { get; set; }
	public int ProjectID { get; set; }
	public int TagID { get; set; }
}
