using MauiApp2.Models;
using SQLite;

namespace MauiApp2.Data;

/// <summary>
/// The app's data file (SQLite) in the app data folder. Nothing in the app creates tasks, so the first
/// start fills it with a small sample set of categories, tags, and projects with their tasks; Reset
/// restores that set.
/// </summary>
public class AppDatabase
{
	readonly SQLiteConnection _db;

	public AppDatabase()
	{
		var path = Path.Combine(FileSystem.AppDataDirectory, "MauiApp2.db3");
		var isNew = !File.Exists(path);
		_db = new SQLiteConnection(path);
		_db.CreateTable<Category>();
		_db.CreateTable<Tag>();
		_db.CreateTable<Project>();
		_db.CreateTable<ProjectTag>();
		_db.CreateTable<ProjectTask>();
		if (isNew)
			Seed();
	}

	public List<Category> GetCategories() => _db.Table<Category>().ToList();

	/// <summary>All tags, top-level and sub-tags, in their sort order.</summary>
	public List<Tag> GetTags() => _db.Table<Tag>().OrderBy(t => t.SortOrder).ToList();

	public List<Project> GetProjects() => _db.Table<Project>().ToList().Select(Fill).ToList();

	public Project? GetProject(int id) => _db.Find<Project>(id) is { } project ? Fill(project) : null;

	public ProjectTask? GetTask(int id) => _db.Find<ProjectTask>(id);

	/// <summary>Updates a stored item, or inserts a new one (ID 0), which then gets its ID.</summary>
	public void Save(object item)
	{
		if (_db.Update(item) == 0)
			_db.Insert(item);
	}

	public void Delete(object item) => _db.Delete(item);

	/// <summary>Deletes the tag, its sub-tags and its links to projects.</summary>
	public void Delete(Tag tag)
	{
		_db.Delete(tag);
		_db.Table<Tag>().Delete(t => t.ParentID == tag.ID);
		_db.Table<ProjectTag>().Delete(link => link.TagID == tag.ID);
	}

	/// <summary>Removes all data and restores the sample set.</summary>
	public void Reset()
	{
		_db.DeleteAll<ProjectTask>();
		_db.DeleteAll<ProjectTag>();
		_db.DeleteAll<Project>();
		_db.DeleteAll<Tag>();
		_db.DeleteAll<Category>();
		Seed();
	}

	Project Fill(Project project)
	{
		project.Tags = _db.Query<Tag>("SELECT Tag.* FROM Tag JOIN ProjectTag ON ProjectTag.TagID = Tag.ID WHERE ProjectTag.ProjectID = ? ORDER BY Tag.SortOrder", project.ID);
		project.Tasks = _db.Table<ProjectTask>().Where(t => t.ProjectID == project.ID).ToList();
		return project;
	}

	void Seed() => _db.RunInTransaction(() =>
	{
		var home = Add(new Category { Title = "Home", Color = "#E3A200" });
		var workshop = Add(new Category { Title = "Workshop", Color = "#3068DF" });
		var clients = Add(new Category { Title = "Clients", Color = "#1A9E3F" });

		var urgent = Add(new Tag { Title = "Urgent", Color = "#E04A4A", SortOrder = 0 });
		var planning = Add(new Tag { Title = "Planning", Color = "#7E57C2", SortOrder = 1 });
		var finishing = Add(new Tag { Title = "Finishing", Color = "#00897B", SortOrder = 2 });
		Add(new Tag { Title = "Budget", Color = "#9575CD", ParentID = planning.ID });

		AddProject(home, "Kitchen Cabinets", "Shaker doors for the kitchen units.", "\uf2e8", [planning, urgent],
			("Measure the door openings", true), ("Cut the rails and stiles", false), ("Fit the hinges", false));
		AddProject(workshop, "Workbench", "A sturdy bench with a face vise.", "\uf36b", [finishing],
			("Glue up the top", true), ("Oil the top", false));
		AddProject(clients, "Client Wardrobe", "Two-door wardrobe with cope and stick doors.", "\uf3e4", [urgent, finishing],
			("Send the quote", false), ("Order the timber", false));
	});

	void AddProject(Category category, string name, string description, string icon, Tag[] tags, params (string Title, bool IsCompleted)[] tasks)
	{
		var project = Add(new Project { Name = name, Description = description, Icon = icon, CategoryID = category.ID });
		foreach (var tag in tags)
			Add(new ProjectTag { ProjectID = project.ID, TagID = tag.ID });
		foreach (var (title, isCompleted) in tasks)
			Add(new ProjectTask { Title = title, IsCompleted = isCompleted, ProjectID = project.ID });
	}

	T Add<T>(T item)
	{
		_db.Insert(item);
		return item;
	}
}
