/*
 * Builds the journal content view, connecting the view model's stirring tags to the chip layout
 * before binding to that view model.
 */
using System.Diagnostics.CodeAnalysis;
using PrayerJourney.Models;
using PrayerJourney.ViewModels;
using Syncfusion.Maui.Core;

namespace PrayerJourney.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class JournalContentView : ContentView
{
    public JournalContentView(JournalContentViewModel vm)
    {
        InitializeComponent();
        // Runs after InitializeComponent, which creates the named chip layout this call needs.
        vm.CreateTagAdaptor(JournalStirringsChipLayout, TagType.Stirring);
        BindingContext = vm;
    }
}
