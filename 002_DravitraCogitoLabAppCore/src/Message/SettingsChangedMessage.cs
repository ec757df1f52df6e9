/*
 * A record that carries the changed settings to its receivers.
 */
using Dravitra.Cogito.Lab.App.Core.Data;

namespace Dravitra.Cogito.Lab.App.Core.Message;

public record SettingsChangedMessage(CogitoSettings Settings);
