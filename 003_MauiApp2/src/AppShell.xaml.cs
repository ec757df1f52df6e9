/*
 * Shell that registers the "project" and "task" routes to their detail pages.
 */
using MauiApp2.Pages;

namespace MauiApp2;

public partial class AppShell : Shell
{
	public AppShell()
	{
		InitializeComponent();
		Routing.RegisterRoute("project", typeof(ProjectDetailPage));
		Routing.RegisterRoute("task", typeof(TaskDetailPage));
	}
}
