using MauiApp2.PageModels;
using MauiApp2.Models;
using Microsoft.Maui.Graphics;

namespace MauiApp2.Pages;

public partial class ManageMetaPage : ContentPage
{
    /// <summary>
    /// Page model comes from the caller; the page never creates its own.
    /// </summary>
    public ManageMetaPage(ManageMetaPageModel model)
    {
        InitializeComponent();
        // Set after InitializeComponent so XAML bindings resolve against this model.
        BindingContext = model;
    }
}
