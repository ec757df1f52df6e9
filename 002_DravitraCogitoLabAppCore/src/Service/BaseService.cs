/*
 * Gives services a shared way to raise toasts: SendToast broadcasts a ToastMessage on the default
 * weak-reference messenger to any registered receiver.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Message;
using Dravitra.Cogito.Lab.App.Core.ViewModel;

namespace Dravitra.Cogito.Lab.App.Core.Service
{
    public class BaseService : ObservableObject
    {
        public void SendToast(string message)
        {
            WeakReferenceMessenger.Default.Send(new ToastMessage(message));
        }
    }
}
