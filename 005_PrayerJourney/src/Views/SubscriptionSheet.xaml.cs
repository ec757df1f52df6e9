/*
 * Shows a content view whose XAML bindings resolve against a view model passed in through the
 * constructor.
 */
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

public partial class SubscriptionSheet : ContentView
{
    private readonly SubscriptionSheetViewModel _subscriptionSheetViewModel;

    public SubscriptionSheet(SubscriptionSheetViewModel subscriptionSheetViewModel)
    {
        _subscriptionSheetViewModel = subscriptionSheetViewModel;
        InitializeComponent();

        // Set after InitializeComponent, so the bindings the XAML creates resolve against this
        // view model.
        BindingContext = _subscriptionSheetViewModel;
    }
}
