namespace PrayerJourney.Resources.Strings;

/// <summary>
/// The texts the views read from the app's resources.
/// </summary>
public partial class AppStrings : ResourceDictionary
{
    public AppStrings()
    {
        InitializeComponent();
    }
}
