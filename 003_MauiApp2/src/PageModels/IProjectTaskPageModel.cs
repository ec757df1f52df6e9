using CommunityToolkit.Mvvm.Input;
using MauiApp2.Models;

namespace MauiApp2.PageModels;

/// <summary>A page model whose page shows tasks (TaskView): its busy state and opening a task.</summary>
public interface IProjectTaskPageModel
{
	bool IsBusy { get; }
	IAsyncRelayCommand<ProjectTask> NavigateToTaskCommand { get; }
}
