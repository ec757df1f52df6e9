/*
 * Hosts the filter editor page, whose view model is built only when Shell navigation supplies
 * FilterPageParameters. The setter asks the factory for a create or edit view model, wires the
 * category list and the three chip layouts, loads the stored filter when editing, and binds the
 * page last. The soft keyboard is dismissed on a HideKeyboardMessage, on a chip selection change
 * and when the page disappears.
 */
using CommunityToolkit.Mvvm.Messaging;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Models;
using PrayerJourney.ViewModels;

namespace PrayerJourney.Views;

[QueryProperty(nameof(FilterPageParameters), nameof(FilterPageParameters))]
public partial class FilterPage : ContentPage
{
    private readonly IFilterViewModelFactory _filterViewModelFactory;
    private readonly IKeyboardService _keyboardService;
    /// <summary>
    /// Stays null until the FilterPageParameters setter runs, so OnNavigatedTo depends on the query
    /// parameters being applied first.
    /// </summary>
    private FilterPageViewModel _filterPageViewModel;

    public FilterPageParameters FilterPageParameters
    {
        set
        {
            var filterPageViewModel = _filterViewModelFactory.CreateFilterViewModel(value.IsEdit);
            _filterPageViewModel = filterPageViewModel;
            filterPageViewModel.HostPage = this;
            filterPageViewModel.FilterType = value.FilterType;
            // ToList hands the picker a separate list, so later changes to CategoryTags do not
            // reach it.
            PrayerCategories.ItemsSource = filterPageViewModel.CategoryTags.ToList();
            filterPageViewModel.CreateTagAdaptor(WhoChipLayout, TagType.Who);
            filterPageViewModel.CreateTagAdaptor(WhatChipLayout, TagType.What);
            filterPageViewModel.CreateTagAdaptor(GroupChipLayout, TagType.Group);

            if (filterPageViewModel is EditFilterPageViewModel editFilterPageViewModel)
            {
                editFilterPageViewModel.RetrieveFilter(value.FilterId);
            }

            // Bound last, so bindings first read a model whose tags and, when editing, retrieved
            // filter are already in place.
            BindingContext = filterPageViewModel;
        }
    }

    public FilterPage(IFilterViewModelFactory filterViewModelFactory, IKeyboardService keyboardService)
    {
        InitializeComponent();
        _filterViewModelFactory = filterViewModelFactory;
        _keyboardService = keyboardService;

        WeakReferenceMessenger.Default.Register<FilterPage, HideKeyboardMessage>(this, (_, _) =>
        {
            HideKeyboard();
        });
    }

    ~FilterPage()
    {
        WeakReferenceMessenger.Default.Unregister<HideKeyboardMessage>(this);
    }

    protected override void OnNavigatedTo(NavigatedToEventArgs args)
    {
        FilterNameEntry.Focus();
        // Select the text, so when the user starts typing it replaces the current text.
        FilterNameEntry.SelectionLength = _filterPageViewModel.Name?.Length ?? 0;
        base.OnNavigatedTo(args);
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
        // Both checks run, so if either control has focus the keyboard is hidden and that control
        // loses focus.
        if (FilterNameEntry.IsFocused)
        {
            _keyboardService?.HideKeyboard();
            FilterNameEntry.Unfocus();
        }

        if (PrayerCategories.IsFocused)
        {
            _keyboardService?.HideKeyboard();
            PrayerCategories.Unfocus();
        }
    }
}
