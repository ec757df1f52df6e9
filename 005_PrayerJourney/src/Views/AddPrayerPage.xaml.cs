/*
 * Runs the page for entering a prayer. It gives the view model a reference to the page and one
 * chip layout for each tag type, fills the category list, and listens for messenger messages that
 * hide the keyboard or resync one tag type's chips. The keyboard is hidden when the page
 * disappears and when a chip selection changes.
 */
using CommunityToolkit.Mvvm.Messaging;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Models;
using PrayerJourney.ViewModels;
using SelectionChangedEventArgs = Syncfusion.Maui.Core.Chips.SelectionChangedEventArgs;

namespace PrayerJourney.Views;

public partial class AddPrayerPage : ContentPage
{
    private readonly AddPrayerViewModel _addPrayerViewModel;
    private readonly IKeyboardService _keyboardService;

    public AddPrayerPage(AddPrayerViewModel vm, IKeyboardService keyboardService)
	{
		InitializeComponent();

        _addPrayerViewModel = vm;
        vm.HostPage = this;
        _keyboardService = keyboardService;

        // ToList takes a copy at construction, so later changes to CategoryTags do not reach this
        // control.
        PrayerCategories.ItemsSource = vm.CategoryTags.ToList();

        _addPrayerViewModel.CreateTagAdaptor(WhoChipLayout, TagType.Who);
        _addPrayerViewModel.CreateTagAdaptor(WhatChipLayout, TagType.What);
        _addPrayerViewModel.CreateTagAdaptor(GroupChipLayout, TagType.Group);

        // The messenger holds this page only weakly, so the registrations alone do not keep it
        // alive.
        WeakReferenceMessenger.Default.Register<HideKeyboardMessage>(this, (_, _) => { HideKeyboard(); });

        WeakReferenceMessenger.Default.Register<TagsEditMessage>(this, (recipient, message) =>
        {
            _addPrayerViewModel.SyncTags(message.TagType);
        });


        BindingContext = _addPrayerViewModel;
	}

    ~AddPrayerPage()
    {
        WeakReferenceMessenger.Default.Unregister<HideKeyboardMessage>(this);
        WeakReferenceMessenger.Default.Unregister<TagsEditMessage>(this);
    }

    protected override void OnNavigatedTo(NavigatedToEventArgs args)
    {
        PrayerTextEditor.Focus();
        // Selects all existing text so typing replaces it; with null Text the length is 0.
        PrayerTextEditor.SelectionLength = _addPrayerViewModel.Text?.Length ?? 0;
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

    /// <summary>
    /// Each control is only unfocused, and the keyboard only hidden, if that control currently has
    /// focus.
    /// </summary>
    private void HideKeyboard()
    {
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
}
