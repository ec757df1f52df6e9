/*
 * Shows one project, chosen by the id in the route query. The id is kept in a field and read on
 * each Appearing, so the project reloads from the database every time the page shows. A missing or
 * unknown id gives a blank Project.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MauiApp2.Data;
using MauiApp2.Models;

namespace MauiApp2.PageModels;

/// <summary>One project ("project?id=N"), or a new one when no id is given.</summary>
public partial class ProjectDetailPageModel(AppDatabase database) : ObservableObject, IQueryAttributable, IProjectTaskPageModel
{
	int _id;

	[ObservableProperty]
	bool _isBusy;

	[ObservableProperty]
	Project _project = new();

	public void ApplyQueryAttributes(IDictionary<string, object> query) =>
		_id = query.TryGetValue("id", out var id) ? int.Parse((string)id) : 0;

	[RelayCommand]
	void Appearing()
	{
		IsBusy = true;
		Project = database.GetProject(_id) ?? new Project();
		IsBusy = false;
	}

	[RelayCommand]
	async Task Save()
	{
		// A new project still has ID 0, so Save's update matches no row and it inserts instead.
		database.Save(Project);
		await Shell.Current.GoToAsync("..");
	}

	[RelayCommand]
	void TaskCompleted(ProjectTask task) => database.Save(task);

	[RelayCommand]
	Task NavigateToTask(ProjectTask task) => Shell.Current.GoToAsync($"task?id={task.ID}");
}
