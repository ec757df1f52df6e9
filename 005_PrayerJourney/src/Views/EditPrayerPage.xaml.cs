/*
 * Code-behind for a page that edits one prayer. The constructor hands the injected view model a
 * reference to the page and fills the category picker. It builds chip adaptors for the Who, What
 * and Group tags and subscribes to two messenger messages. Shell navigation sets PrayerId, which
 * makes the view model load that prayer. On arrival the text editor takes focus, and leaving the
 * page or changing a chip selection hides the keyboard.
 */
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Models;
using PrayerJourney.ViewModels;
using SelectionChangedEventArgs = Syncfusion.Maui.Core.Chips.SelectionChangedEventArgs;

namespace PrayerJourney.Views;

[QueryProperty(nameof(PrayerId), "PrayerId")]
public partial class EditPrayerPage
{
    #region Fields

    private EditPrayerViewModel _editPrayerViewModel;
    private readonly IKeyboardService? _keyboardService;

    #endregion Fields

    #region Constructors

    public EditPrayerPage( EditPrayerViewModel vm, IKeyboardService keyboardService )
    {
        InitializeComponent();
        _editPrayerViewModel = vm;
        vm.HostPage = this;
        _keyboardService = keyboardService;

        // Populate the category picker with the list of tags.
        PrayerCategories.ItemsSource = _editPrayerViewModel.CategoryTags.ToList();

        // Build the initial tag selection with all the supported types
        _editPrayerViewModel.CreateTagAdaptor(WhoChipLayout, TagType.Who);
        _editPrayerViewModel.CreateTagAdaptor(WhatChipLayout, TagType.What);
        _editPrayerViewModel.CreateTagAdaptor(GroupChipLayout, TagType.Group);

        BindingContext = _editPrayerViewModel;

        // Any HideKeyboardMessage sent through the default messenger reaches this page, and the
        // weak registration does not by itself keep the page alive.
        WeakReferenceMessenger.Default.Register<HideKeyboardMessage>( this, (r, m) => HideKeyboard());

        WeakReferenceMessenger.Default.Register<TagsEditMessage>( this, (recipient, message) =>
        {
            // Only the tag type carried by the message is re-synced.
            _editPrayerViewModel.SyncTags(message.TagType);
        });
    }

    // This will unregister the message handlers of this page
    ~EditPrayerPage()
    {
        WeakReferenceMessenger.Default.Unregister<HideKeyboardMessage>(this);
        WeakReferenceMessenger.Default.Unregister<TagsEditMessage>(this);
    }

    #endregion Constructors

    #region Properties

    public string PrayerId
    {
        set
        {
            // This property is write-only, and Shell passes the query value here to start loading.
            _editPrayerViewModel.RetrievePrayer(value);
        }
    }

    #endregion Properties

    #region Methods

    protected override void OnNavigatedTo(NavigatedToEventArgs args)
    {
        PrayerTextEditor.Focus();
        // This sets the selection length to the prayer text's length, or to 0 when the text is
        // null.
        PrayerTextEditor.SelectionLength = _editPrayerViewModel.Text?.Length ?? 0;
        base.OnNavigatedTo(args);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        HideKeyboard();
    }

    private void ChipLayout_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        HideKeyboard();
    }

    private void HideKeyboard()
    {
        // The editor and the picker are checked separately, and when no keyboard service was
        // supplied only Unfocus runs.
        if (PrayerTextEditor.IsFocused)
        {
            _keyboardService?.HideKeyboard();
            PrayerTextEditor.Unfocus();
        }
        if (PrayerCategories.IsFocused)
        {
            _keyboardService?.HideKeyboard();
            PrayerCategories.Unfocus();
        }
    }

    #endregion Methods
}
