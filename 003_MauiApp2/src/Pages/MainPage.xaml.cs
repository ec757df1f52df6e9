/*
 * Dashboard page; its model is bound before the XAML loads.
 */
using MauiApp2.PageModels;

namespace MauiApp2.Pages;

public partial class MainPage : ContentPage
{
	public MainPage(MainPageModel model)
	{
		BindingContext = model;
		InitializeComponent();
	}
}
