/*
 * Lists all projects and reloads them on each Appearing. Picking one opens its "project" route
 * with its id, and adding opens the route with no id, for a blank project.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MauiApp2.Data;
using MauiApp2.Models;

namespace MauiApp2.PageModels;

public partial class ProjectListPageModel(AppDatabase database) : ObservableObject
{
	[ObservableProperty]
	List<Project> _projects = [];

	[ObservableProperty]
	Project? _selectedProject;

	[RelayCommand]
	void Appearing() => Projects = database.GetProjects();

	[RelayCommand]
	Task NavigateToProject(Project? project) =>
		project is null ? Task.CompletedTask : Shell.Current.GoToAsync($"project?id={project.ID}");

	[RelayCommand]
	Task AddProject() => Shell.Current.GoToAsync("project");
}
