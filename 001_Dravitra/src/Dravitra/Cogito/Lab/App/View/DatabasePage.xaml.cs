/*
 * XAML content view for the database page that shows the injected view model through data binding.
 */
using Dravitra.Cogito.Lab.App.Core.Model;
using Dravitra.Cogito.Lab.App.Core.ViewModel;

namespace Dravitra.Cogito.Lab.App.View;

public partial class DatabasePage : ContentView
{
    public DatabasePage(DatabasePageViewModel databasePageViewModel)
    {
        InitializeComponent();
     
        // Assigned after InitializeComponent, so the bindings declared in the XAML resolve against
        // this view model.
        BindingContext = databasePageViewModel;
    }
}
