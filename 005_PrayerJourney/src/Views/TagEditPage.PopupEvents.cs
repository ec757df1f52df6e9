/*
 * Shows a tag editor bound to the given popup view model and closes itself once that model reports
 * a tag change. Both PopupViewModel events are subscribed in the constructor and unsubscribed on
 * either exit path, so a finished page stops reacting to later events.
 */
using Microsoft.Maui.Controls;
using PrayerJourney.ViewModels;
using System.Collections.Specialized;

namespace PrayerJourney.Views;

public partial class TagEditPage : ContentPage
{
    public TagEditPage(PopupViewModel popupViewModel)
    {
        InitializeComponent();

        BindingContext = popupViewModel;
        PopupViewModel.AddedOrRemovedTag += TagEditPage_AddedOrRemovedTag;
        PopupViewModel.CloseAddOrUpdateTagCommand += PopupViewModel_CloseAddOrUpdateTagCommand;
    }

    /// <summary>
    /// This close path only detaches both handlers; it does not pop the page.
    /// </summary>
    private void PopupViewModel_CloseAddOrUpdateTagCommand(object sender, EventArgs e)
    {
        PopupViewModel.AddedOrRemovedTag -= TagEditPage_AddedOrRemovedTag;
        PopupViewModel.CloseAddOrUpdateTagCommand -= PopupViewModel_CloseAddOrUpdateTagCommand;
    }

    private void TagEditPage_AddedOrRemovedTag(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Every action except Move ends editing. Detaching both handlers before popping keeps a
        // further change from popping a second modal page.
        if (e.Action is NotifyCollectionChangedAction.Remove or NotifyCollectionChangedAction.Add or NotifyCollectionChangedAction.Replace or NotifyCollectionChangedAction.Reset)
        {
            PopupViewModel.AddedOrRemovedTag -= TagEditPage_AddedOrRemovedTag;
            PopupViewModel.CloseAddOrUpdateTagCommand -= PopupViewModel_CloseAddOrUpdateTagCommand;
            Navigation.PopModalAsync();
        }
    }

}
