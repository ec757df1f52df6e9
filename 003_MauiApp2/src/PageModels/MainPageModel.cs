/*
 * Each Appearing reloads all projects with their tasks from the database, flattens the tasks into
 * one list and rebuilds the category chart. Ticking a task saves only that task, then recounts the
 * chart.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MauiApp2.Data;
using MauiApp2.Models;

namespace MauiApp2.PageModels;

/// <summary>The dashboard: open tasks per category (chart), the projects, and all tasks.</summary>
public partial class MainPageModel(AppDatabase database) : ObservableObject, IProjectTaskPageModel
{
	[ObservableProperty]
	bool _isBusy;

	[ObservableProperty]
	List<CategoryChartData> _todoCategoryData = [];

	[ObservableProperty]
	List<Brush> _todoCategoryColors = [];

	[ObservableProperty]
	List<Project> _projects = [];

	[ObservableProperty]
	List<ProjectTask> _tasks = [];

	[RelayCommand]
	void Appearing()
	{
		IsBusy = true;
		Projects = database.GetProjects();
		Tasks = Projects.SelectMany(p => p.Tasks).ToList();
		UpdateChart();
		IsBusy = false;
	}

	void UpdateChart()
	{
		var categories = database.GetCategories();
		// Counts come from the already loaded Projects, and a category with no projects gets 0.
		// With the sample data, Home's three tasks, one of them done, give 2.
		TodoCategoryData = categories.Select(c => new CategoryChartData(c.Title,
			Projects.Where(p => p.CategoryID == c.ID).SelectMany(p => p.Tasks).Count(t => !t.IsCompleted))).ToList();
		// The colours are built in the same category order as the data, so each colour lines up
		// with its segment by position.
		TodoCategoryColors = categories.Select(c => (Brush)new SolidColorBrush(Color.FromArgb(c.Color))).ToList();
	}

	[RelayCommand]
	void TaskCompleted(ProjectTask task)
	{
		database.Save(task);
		UpdateChart();
	}

	[RelayCommand]
	Task NavigateToTask(ProjectTask task) => Shell.Current.GoToAsync($"task?id={task.ID}");
}
