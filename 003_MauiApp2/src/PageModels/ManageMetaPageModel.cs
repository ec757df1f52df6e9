using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MauiApp2.Data;
using MauiApp2.Models;

namespace MauiApp2.PageModels;

/// <summary>Categories and tags: listed, edited in place, added, deleted and saved; Reset restores the sample data.</summary>
public partial class ManageMetaPageModel(AppDatabase database) : ObservableObject
{
	[ObservableProperty]
	ObservableCollection<Category> _categories = [];

	/// <summary>The top-level tags, each with its sub-tags in AllowedChildren.</summary>
	[ObservableProperty]
	ObservableCollection<Tag> _tags = [];

	[RelayCommand]
	void Appearing()
	{
		Categories = new(database.GetCategories());
		var tags = database.GetTags();
		foreach (var tag in tags)
			tag.AllowedChildren = tags.Where(child => child.ParentID == tag.ID).ToList();
		Tags = new(tags.Where(tag => tag.ParentID == 0));
	}

	[RelayCommand]
	void Reset()
	{
		database.Reset();
		Appearing();
	}

	[RelayCommand]
	void SaveCategories()
	{
		foreach (var category in Categories)
			database.Save(category);
	}

	[RelayCommand]
	void AddCategory() => Categories.Add(new Category { Title = "New Category" });

	[RelayCommand]
	void DeleteCategory(Category category)
	{
		database.Delete(category);
		Categories.Remove(category);
	}

	[RelayCommand]
	async Task SaveTags()
	{
		foreach (var tag in Tags.Concat(Tags.SelectMany(t => t.AllowedChildren ?? [])))
			await SaveTagAsync(tag);
	}

	[RelayCommand]
	void AddTag() => Tags.Add(new Tag { Title = "New Tag", SortOrder = Tags.Count });

	[RelayCommand]
	Task DeleteTag(Tag tag)
	{
		database.Delete(tag);
		// A sub-tag sits in its parent's list: reload to show the parent without it.
		if (!Tags.Remove(tag) && tag.ParentID != 0)
			Appearing();
		return Task.CompletedTask;
	}

	public Task SaveTagAsync(Tag tag)
	{
		database.Save(tag);
		return Task.CompletedTask;
	}
}
