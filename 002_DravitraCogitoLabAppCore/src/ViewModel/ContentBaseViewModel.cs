/*
 * Base view model for content screens that holds the injected app service and broadcasts
 * loading-state changes through the shared weak-reference messenger.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Dravitra.Cogito.Lab.App.Core.Service;
using Dravitra.Cogito.Lab.App.Core.Message;

namespace Dravitra.Cogito.Lab.App.Core.ViewModel
{
    public class ContentBaseViewModel : ObservableObject
    {
        public ContentBaseViewModel(IAppService appService)
        { 
            AppService = appService;
        }

        public IAppService AppService { get; private set; }

        public void ShowLoading(bool isBusy)
        {
            // Only recipients registered for ShowLoadingMessage react, and sending with no
            // listeners raises no error.
            WeakReferenceMessenger.Default.Send(new ShowLoadingMessage(isBusy));
        }
    }
}
