using MauiApp2.PageModels;

namespace MauiApp2.Pages;

public partial class ManageMetaPage : ContentPage
{
    /// <summary>
    /// Model comes from dependency injection; the page never constructs it.
    /// </summary>
    public ManageMetaPage(ManageMetaPageModel model)
    {
        InitializeComponent();
        // Set after InitializeComponent so bindings resolve against this model.
        BindingContext = model;
    }
}
