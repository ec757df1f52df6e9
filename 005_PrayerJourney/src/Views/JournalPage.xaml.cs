using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Models;
using PrayerJourney.ViewModels;
using CommunityToolkit.Mvvm.Messaging;

namespace PrayerJourney.Views;

[QueryProperty(nameof(PrayerId), nameof(PrayerId))]
public partial class JournalPage : ContentPage
{
    private readonly JournalPageViewModel _journalPageViewModel;
    private readonly IKeyboardService _keyboardService;

    [System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    private global::Microsoft.Maui.Controls.ContentPage journalPage;

    [System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    private global::Syncfusion.Maui.Buttons.SfSwitch isAnsweredSwitch;

    [System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    private global::Microsoft.Maui.Controls.Editor JournalEditor;

    [System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    private global::Syncfusion.Maui.Core.SfChipGroup NewJournalStirringsChipLayout;

    public string PrayerId
    {
        set
        {
            _journalPageViewModel.RetrievePrayer(value);
        }
    }

    public JournalPage(JournalPageViewModel vm, IKeyboardService keyboardService)
    {
        InitializeComponent();
        _journalPageViewModel = vm;
        _keyboardService = keyboardService;
        vm.HostPage = this;
        vm.CreateTagAdaptor(NewJournalStirringsChipLayout, TagType.Stirring);
        BindingContext = vm;

        WeakReferenceMessenger.Default.Register<HideKeyboardMessage>(this, (_, _) =>
        {
            HideKeyboard();
        });

        isAnsweredSwitch.StateChanged += (_, args) =>
        {
            _journalPageViewModel.IsAnswered = args.NewValue;
        };
    }

    ~JournalPage()
    {
        WeakReferenceMessenger.Default.Unregister<HideKeyboardMessage>(this);
        (BindingContext as IDisposable)?.Dispose();
    }

    private void NewJournalButtonClicked(object sender, EventArgs e)
    {
        _journalPageViewModel.AddJournalEntry();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        HideKeyboard();
    }

    private void ChipLayout_SelectionChanged(object sender, Syncfusion.Maui.Core.Chips.SelectionChangedEventArgs e)
    {
        HideKeyboard();
    }

    private void HideKeyboard()
    {
        if (JournalEditor.IsFocused)
        {
            _keyboardService?.HideKeyboard();
            JournalEditor.Unfocus();
        }
    }
}
