/*
 * Task detail page; its model is bound before the XAML loads.
 */
using MauiApp2.PageModels;

namespace MauiApp2.Pages;

public partial class TaskDetailPage : ContentPage
{
	public TaskDetailPage(TaskDetailPageModel model)
	{
		BindingContext = model;
		InitializeComponent();
	}
}
