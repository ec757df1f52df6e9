/*
 * Gates entry to the app behind a trial or an activated license, both held in the injected license
 * service. Each time the page appears it starts the trial if needed and redraws its controls from
 * the service's state. Activation sends the trimmed key to the service, then refreshes the page or
 * shows an error in red. Continue swaps the first window's root page for the shell once the
 * service allows use.
 */
using MauiApp2.Services.Licensing;

namespace MauiApp2.Pages;

public partial class LicenseGatePage : ContentPage
{
    readonly LicenseService _license;

    public LicenseGatePage(LicenseService license)
    {
        InitializeComponent();
        _license = license;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Starting the trial before RefreshUi lets the trial end date and CanUseApp reflect a
        // trial that has begun.
        _license.EnsureTrialStarted();
        RefreshUi();
    }

    void RefreshUi()
    {
        StatusLabel.TextColor = Color.FromArgb("#1A1A1A");
        StatusLabel.Text = _license.BuildStatusLine();
        var showKeyEntry = !_license.IsActivated && !_license.CanUseApp();
        // The key entry and activate button show whenever the license is not activated, even while
        // the trial still allows use.
        KeyEntry.IsVisible = showKeyEntry || !_license.IsActivated;
        ActivateButton.IsVisible = showKeyEntry || !_license.IsActivated;
        ExpiryHintLabel.IsVisible = !_license.IsActivated;
        ExpiryHintLabel.Text = _license.IsActivated
            ? string.Empty
            : $"Trial period ends (UTC): {_license.TrialEndsUtc:yyyy-MM-dd HH:mm}";
        ContinueButton.IsEnabled = _license.CanUseApp();
        ContinueButton.Opacity = ContinueButton.IsEnabled ? 1.0 : 0.45;
    }

    async void OnActivateClicked(object? sender, EventArgs e)
    {
        var key = KeyEntry.Text?.Trim();
        if (string.IsNullOrEmpty(key))
            return;

        // Inputs stay disabled during the await so a second click cannot start another activation;
        // finally re-enables them even if activation throws.
        ActivateButton.IsEnabled = false;
        KeyEntry.IsEnabled = false;
        StatusLabel.TextColor = Color.FromArgb("#1A1A1A");
        StatusLabel.Text = "Checking your license key…";

        try
        {
            var result = await _license.TryActivateAsync(key);
            if (result.Success)
            {
                KeyEntry.Text = string.Empty;
                // RefreshUi also resets the status text and its dark colour.
                RefreshUi();
                return;
            }

            StatusLabel.Text = string.IsNullOrWhiteSpace(result.Message)
                ? "That license key did not activate. Check the key from your receipt email or contact support."
                : result.Message;
            StatusLabel.TextColor = Color.FromArgb("#B71C1C");
        }
        finally
        {
            KeyEntry.IsEnabled = true;
            ActivateButton.IsEnabled = true;
        }
    }

    void OnContinueClicked(object? sender, EventArgs e)
    {
        if (!_license.CanUseApp())
            return;

        // Only the first open window is replaced; with none open, nothing happens.
        var window = Application.Current?.Windows.FirstOrDefault();
        if (window is not null)
        {
            App.ApplyCalculatorWindowSize(window);
            window.Page = new AppShell();
        }
    }
}
