/*
 * Loads the task named by the route's id as soon as the query arrives, then saves or deletes it
 * and goes back a page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MauiApp2.Data;
using MauiApp2.Models;

namespace MauiApp2.PageModels;

/// <summary>One task ("task?id=N"): its title and whether it is done.</summary>
public partial class TaskDetailPageModel(AppDatabase database) : ObservableObject, IQueryAttributable
{
	[ObservableProperty]
	ProjectTask _projectTask = new();

	public void ApplyQueryAttributes(IDictionary<string, object> query) =>
		ProjectTask = database.GetTask(int.Parse((string)query["id"])) ?? new ProjectTask();

	[RelayCommand]
	async Task Save()
	{
		database.Save(ProjectTask);
		await Shell.Current.GoToAsync("..");
	}

	[RelayCommand]
	async Task Delete()
	{
		database.Delete(ProjectTask);
		await Shell.Current.GoToAsync("..");
	}
}
