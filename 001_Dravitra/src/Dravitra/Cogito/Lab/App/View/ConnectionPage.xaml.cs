/*
 * Shows the connection tab, bound to the singleton view model, so a new view keeps its state.
 */
using Dravitra.Cogito.Lab.App.Core.ViewModel;

namespace Dravitra.Cogito.Lab.App.View;

public partial class ConnectionPage : ContentView
{
    public ConnectionPage(ConnectionPageViewModel connectionPageViewModel)
    {
        InitializeComponent();
        BindingContext = connectionPageViewModel;
    }
}
