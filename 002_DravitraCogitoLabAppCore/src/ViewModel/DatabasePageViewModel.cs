/*
 * Shows stored work sessions and lets the user delete one or send one not yet sent. On load it
 * reads all sessions from the data store into Sessions, and messages announcing a newly stored
 * session append to that list. A send goes through the Cogito service and, if it completes, marks
 * the session sent and saves it back so the flag persists.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Dravitra.Cogito.Lab.App.Core.Event;
using Dravitra.Cogito.Lab.App.Core.Service;
using Dravitra.Cogito.Lab.Data;
using System.Collections.ObjectModel;

namespace Dravitra.Cogito.Lab.App.Core.ViewModel
{
    public partial class DatabasePageViewModel : ContentBaseViewModel
    {
        ObservableCollection<StoredWorkSession> _sessions;

        public DatabasePageViewModel(IAppService appService) 
            : base(appService)
        {
            // Sessions stored elsewhere are appended to the list as they arrive; a message without
            // a session, or one before the list is loaded (the load reads it from the store), is
            // ignored.
            WeakReferenceMessenger.Default.Register<StoreWorkSessionEventArgs>(this, (r, m) =>
            {
                if (m != null && m.WorkSession != null)
                {
                    Sessions?.Add(m.WorkSession);
                }
            });
        }

        public ObservableCollection<StoredWorkSession> Sessions
        {
            get => _sessions;
            set => SetProperty(ref _sessions, value);
        }

        [RelayCommand]
        private async Task ViewLoaded()
        {
            await Initialize();
        }

        /// <summary>
        /// The row leaves the list only when the store reports at least one deleted record, so the
        /// list and the database stay in step.
        /// </summary>
        [RelayCommand]
        private async Task Delete(StoredWorkSession session)
        {
            if (session != null)
            {
                var deleted = await AppService.Data.DeleteStoredWorkSession(session.Id);

                if (deleted > 0)
                {
                    Sessions.Remove(session);
                }
            }
        }

        /// <summary>
        /// Each load replaces Sessions with a new collection, so sessions appended by earlier
        /// messages are not listed twice.
        /// </summary>
        private async Task Initialize()
        {
            try
            {
                var items = Task.Run(async () => await AppService.Data.GetAllStoredWorkSessionsAsync()).Result;

                Sessions = new ObservableCollection<StoredWorkSession>(items);
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", $"Unexpected Error: {ex.Message}", "OK");
            }
        }

        /// <summary>
        /// A session already sent only gets a notice; an unsent one is sent, and only a completed
        /// result sets IsSent and saves it.
        /// </summary>
        [RelayCommand]
        private async Task SessionIconClicked(StoredWorkSession session)
        {
            try
            {
                if (session != null)
                {
                    if (session.IsSent)
                    {
                        await Application.Current.MainPage.DisplayAlert("Info", $"Work Session already sent.", "OK");
                    }
                    else
                    {
                        var done = await AppService.Cogito.StoreAsync(session);

                        // Any result that is not completed is reported as a failed send and leaves
                        // the session unsent, so it can be tried again.
                        if (!done.IsCompleted)
                        {
                            await Application.Current.MainPage.DisplayAlert("Error", $"Failed to send Work Session.", "OK");
                        }
                        else
                        {
                            // Setting IsSent first updates the bound row; the save then writes the
                            // flag to the store so a later load still sees the session as sent.
                            session.IsSent = true;

                            Task.Run(async () => await AppService.Data.SaveStoredWorkSessionAsync(session)).Wait();
                            
                            await Application.Current.MainPage.DisplayAlert("Info", $"Work Session sent successffuly.", "OK");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", $"Unexpected Error: {ex.Message}", "OK");
            }
        }
    }
}
