/*
 * Edits a saved filter. RetrieveFilter loads the filter by id and fills the name, category and the
 * three chip adaptors inherited from FilterPageViewModel. ExecuteCommand then upserts a filter
 * under the same id, broadcasts it and closes the page. RetrieveFilter must run after the adaptors
 * exist and before saving, since ExecuteCommand reads filter.Id.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using PrayerJourney.Interfaces;
using PrayerJourney.Messages;
using PrayerJourney.Models;
using System.Collections.Generic;
using System.Linq;

namespace PrayerJourney.ViewModels
{
    public class EditFilterPageViewModel : FilterPageViewModel
    {
        #region Private Properties

        private Filter filter;

        #endregion


        #region Public Methods

        public EditFilterPageViewModel(ITagService tagService
                                        , IFilterService filterService
                                        , IDialogService dialogService
                                        , IPreferenceService preferenceService)
            : base(tagService, filterService, dialogService, preferenceService)
        {
            Title = "Edit List";
            // Points SaveCommand at this class's ExecuteCommand, gated by IsSaveEnabled.
            SaveCommand = new RelayCommand(ExecuteCommand, () => IsSaveEnabled);
        }

        /// <summary>
        /// Retrieves the filter from the database based on the filter id.
        /// Calls into the base class to set the ui properties.
        /// </summary>
        /// <param name="filterId"></param>
        public void RetrieveFilter(string filterId)
        {
            filter = _filterService.FindById(filterId);
            // An unknown id leaves the form fields as they were.
            if (filter != null)
            {
                Name = filter.Name;
                // If the stored category id matches no category tag, this is null, and the save
                // then passes a null category id.
                CategoryTag = CategoryTags.FirstOrDefault(x => x.Id == filter.CategoryTagId);
                whoTagAdaptor.SetChips(filter.WhoTags);
                whatTagAdaptor.SetChips(filter.WhatTags);
                groupTagAdaptor.SetChips(filter.GroupTags);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Button Handler
        /// </summary>
        private async void ExecuteCommand()
        {
            List<string> whoTags = whoTagAdaptor.SelectedTags();
            List<string> whatTags = whatTagAdaptor.SelectedTags();
            List<string> groupTags = groupTagAdaptor.SelectedTags();

            // Passes the loaded filter's id along with the trimmed name and the currently selected
            // tags. The fifth argument is an empty string and the last list is new and empty.
            var addedFilter = _filterService.Upsert(new Filter(
                                                        (filter.Id),
                                                        Name.Trim(),
                                                        FilterType,
                                                        CategoryTag?.Id,
                                                        string.Empty,
                                                        whoTags,
                                                        whatTags,
                                                        groupTags,
                                                        new List<string>()));

            // Recipients registered with the default messenger get the updated filter wrapped in a
            // FilterViewModel before the page closes.
            WeakReferenceMessenger.Default.Send(new FilterEditMessage(
                                                new FilterViewModel(
                                                addedFilter, FilterType, _dialogService)));

            await Dismiss();
        }

        /// <summary>
        /// After the base handler reacts to the new name, the save command re-checks IsSaveEnabled.
        /// </summary>
        protected override void OnNameChangedHandler(string value)
        {
            base.OnNameChangedHandler(value);
            SaveCommand.NotifyCanExecuteChanged();
        }

        #endregion
    }
}
