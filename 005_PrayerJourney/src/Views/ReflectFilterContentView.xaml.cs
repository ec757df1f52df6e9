/*
 * Builds the XAML filter view and binds it to the FilterViewModel passed in, which it also keeps
 * in a field.
 */
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

public partial class ReflectFilterContentView
{
    private readonly FilterViewModel _filterViewModel;

    public ReflectFilterContentView(FilterViewModel vm)
    {
        _filterViewModel = vm;
        InitializeComponent();
        BindingContext = vm;
    }
}
