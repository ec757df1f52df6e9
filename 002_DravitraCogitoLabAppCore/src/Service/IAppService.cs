using CommunityToolkit.Maui.Core;
using Plugin.Maui.Audio;
using Dravitra.Cogito.Lab.App.Core.Interface;

namespace Dravitra.Cogito.Lab.App.Core.Service;

/// <summary>
/// The services every view model reaches through one object.
/// </summary>
public interface IAppService
{
    IDatabaseService Data { get; }

    IPopupService Popup { get; }

    IUiDispatcher UiDispatcher { get; }

    IBLEService BLE { get; }

    IAudioManager Audio { get; }

    ICogitoService Cogito { get; }

    IBrainService Brain { get; }

    string GenerateName();
}
