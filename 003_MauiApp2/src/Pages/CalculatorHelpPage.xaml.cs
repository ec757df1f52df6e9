/*
 * Shows help text loaded from a named asset file each time the page appears; the Done button pops
 * the page off the navigation stack.
 */
using MauiApp2;

namespace MauiApp2.Pages;

public partial class CalculatorHelpPage : ContentPage
{
    private readonly string _assetFileName;

    public CalculatorHelpPage(string assetFileName = "CalculatorHelp.txt")
    {
        _assetFileName = assetFileName;
        InitializeComponent();
        // The check is an ordinal, case-sensitive prefix match: "RailHelp.txt" gives "Rail Help",
        // and the default file gives "Help".
        Title = assetFileName.StartsWith("Rail", StringComparison.Ordinal) ? "Rail Help" : "Help";
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        HelpLabel.Text = await AppHelpText.LoadAsync(_assetFileName);
    }

    private async void OnDoneClicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
