using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.Data;

namespace Dravitra.Cogito.Lab.App.Core.Interface;

public interface IDatabaseService
{
    /// <summary>
    /// The stored settings, or new default settings while none are stored.
    /// </summary>
    Task<CogitoSettings> GetSettings();

    Task SaveSettings(CogitoSettings settings);

    /// <summary>
    /// The device last connected, or null.
    /// </summary>
    Task<BLEDevice> GetLastBLEDevice();

    Task SaveLastBLEDevice(BLEDevice device);

    Task<IEnumerable<StoredWorkSession>> GetAllStoredWorkSessionsAsync();

    /// <summary>
    /// Inserts a new session (Id 0, which then gets its own Id) or updates a stored one.
    /// </summary>
    Task SaveStoredWorkSessionAsync(StoredWorkSession session);

    /// <summary>
    /// Returns the number of deleted rows.
    /// </summary>
    Task<int> DeleteStoredWorkSession(int id);
}
