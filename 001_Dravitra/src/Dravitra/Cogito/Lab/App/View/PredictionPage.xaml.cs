namespace Dravitra.Cogito.Lab.App.View;

/// <summary>
/// The prediction tab: no prediction logic exists yet, so it shows its title only.
/// </summary>
public partial class PredictionPage : ContentView
{
    public PredictionPage()
    {
        InitializeComponent();
    }
}
