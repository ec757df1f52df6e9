using MauiApp2.PageModels;

namespace MauiApp2.Pages;

public partial class ManageMetaPage : ContentPage
{
    /// <summary>
    /// Model arrives by constructor injection; page never creates its own.
    /// </summary>
    public ManageMetaPage(ManageMetaPageModel model)
    {
        InitializeComponent();
        // Set after InitializeComponent so XAML bindings resolve against this model.
        BindingContext = model;
    }
}
