/*
 * Shows the settings tab, bound to the singleton view model, so a new view keeps its state.
 */
using Dravitra.Cogito.Lab.App.Core.ViewModel;

namespace Dravitra.Cogito.Lab.App.View;

public partial class SettingsPage : ContentView
{
    public SettingsPage(SettingsPageViewModel settingsPageViewModel)
    {
        InitializeComponent();
        BindingContext = settingsPageViewModel;
    }
}
