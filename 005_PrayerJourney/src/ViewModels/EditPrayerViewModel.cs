/*
 * Edits a stored prayer on top of the add page's view model. RetrievePrayer loads the prayer and
 * fills the inherited fields and chip adaptors. UpdatePrayer writes those fields back inside a
 * Realm write and reschedules the reminder. DeletePrayer removes the prayer after the user
 * confirms. All three share the loaded prayer field, so RetrievePrayer must run before
 * UpdatePrayer, which uses that field without a null check.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Misc;
using PrayerJourney.Models;
using PrayerJourney.Services;

namespace PrayerJourney.ViewModels;

/// <summary>
/// Edits a stored prayer: the add page's fields, filled from the prayer, saved back to it; or
/// deletes it.
/// </summary>
public partial class EditPrayerViewModel : AddPrayerViewModel
{
    private readonly IPrayerService prayerService;
    private readonly IDialogService dialogService;
    private readonly IReminderService reminderService;
    /// <summary>
    /// Set by RetrievePrayer, and null when no prayer has the given id.
    /// </summary>
    private Prayer? prayer;

    public EditPrayerViewModel(IPrayerService prayerService, ITagService tagService, IDialogService dialogService, IPreferenceService preferenceService, IReminderService reminderService)
        : base(prayerService, tagService, dialogService, preferenceService, reminderService)
    {
        this.prayerService = prayerService;
        this.dialogService = dialogService;
        this.reminderService = reminderService;
    }

    public IEnumerable<Tag> Categories => CategoryTags;

    /// <summary>
    /// The switch has only a discard arm, so every sheet type gets the same title and text.
    /// </summary>
    public static InfoParameters GetSheetInfo(SheetType sheetType) => sheetType switch
    {
        _ => new InfoParameters
        {
            Title = "Enter Prayer and Prayer Type",
            Text = "Enter your prayer, be as specific or general as you like. \n\nSelect from one of the prayer types to help organize your prayers and create personalized lists."
        }
    };

    /// <summary>
    /// Fills the fields and chips from the prayer; the chip adaptors must exist.
    /// </summary>
    public void RetrievePrayer(string prayerId)
    {
        prayer = prayerService.FindById(prayerId);
        // An unknown id leaves the fields as they were and prayer null, so DeletePrayer then
        // returns at once.
        if (prayer == null)
        {
            return;
        }

        Text = prayer.Text;
        // This is null when the stored category id matches none of the loaded category tags;
        // UpdatePrayer then keeps the stored id.
        CategoryTag = CategoryTags.FirstOrDefault(tag => tag.Id == prayer.CategoryTagId);
        Reminder = prayer.Reminder;
        whoTagAdaptor.SetChips(prayer.WhoTags);
        whatTagAdaptor.SetChips(prayer.WhatTags);
        groupTagAdaptor.SetChips(prayer.GroupTags);
    }

    [RelayCommand]
    private async Task UpdatePrayer()
    {
        // The old reminder is cancelled before the write, so the one scheduled afterwards reflects
        // the edited Reminder.
        reminderService.Cancel(prayer!);
        // Realm objects can only be changed inside a write transaction, so every field update
        // happens in this block.
        RealmManager.Instance.Write(() =>
        {
            prayer!.Text = Text.Trim();
            prayer.CategoryTagId = CategoryTag?.Id ?? prayer.CategoryTagId;
            // The Realm lists are get-only properties, so they are cleared and refilled in place
            // rather than replaced.
            Replace(prayer.WhoTags, whoTagAdaptor.SelectedTags());
            Replace(prayer.WhatTags, whatTagAdaptor.SelectedTags());
            Replace(prayer.GroupTags, groupTagAdaptor.SelectedTags());
            prayer.Reminder = Reminder;
        });
        reminderService.Schedule(prayer!);
        prayerService.Upsert(prayer!);
        await Shell.Current.GoToAsync("..");
    }

    private static void Replace(IList<string> tags, IEnumerable<string> selected)
    {
        tags.Clear();
        foreach (var tag in selected)
        {
            tags.Add(tag);
        }
    }

    [RelayCommand]
    private async Task CancelUpdatePrayer()
    {
        await Shell.Current.GoToAsync("..");
    }

    /// <summary>
    /// After the user confirms, the lists that show the prayer drop it, its reminder is cancelled and
    /// it is deleted; the journal page that showed it closes too.
    /// </summary>
    [RelayCommand]
    private async Task DeletePrayer()
    {
        if (prayer == null || !await dialogService.ShowConfirmAsync("Delete?", "Are you sure you want to delete this prayer?", "Yes", "No"))
        {
            return;
        }

        // Receivers get the prayer object itself while it is still stored and readable.
        WeakReferenceMessenger.Default.Send(new PrayerDeleteMessage(prayer));
        reminderService.Cancel(prayer);
        prayerService.Delete(prayer);
        // "../.." goes back two levels of the navigation stack.
        await Shell.Current.GoToAsync("../..");
    }
}
