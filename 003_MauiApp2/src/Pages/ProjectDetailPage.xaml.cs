/*
 * Project detail page; its model is bound before the XAML loads.
 */
using MauiApp2.PageModels;

namespace MauiApp2.Pages;

public partial class ProjectDetailPage : ContentPage
{
	public ProjectDetailPage(ProjectDetailPageModel model)
	{
		BindingContext = model;
		InitializeComponent();
	}
}
