/*
 * Code-behind for a MAUI page that receives its page model through the constructor and binds to
 * it.
 */
using CommunityToolkit.Maui.Behaviors;
using MauiApp2.Models;
using MauiApp2.PageModels;
using Microsoft.Maui.Controls;
namespace MauiApp2.Pages;

public partial class ProjectListPage : ContentPage
{
    public ProjectListPage(ProjectListPageModel model)
    {
        // Assigned before InitializeComponent, so bindings built from the XAML see the model from
        // the start.
        BindingContext = model;

        InitializeComponent();
    }
}
