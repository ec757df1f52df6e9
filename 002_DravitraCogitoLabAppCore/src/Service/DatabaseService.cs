/*
 * Opens one SQLite connection that lasts as long as the service and creates any of the three
 * tables that are missing. Each method runs its query at once and returns an already completed
 * task.
 */
using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Interface;
using Dravitra.Cogito.Lab.Data;
using SQLite;

namespace Dravitra.Cogito.Lab.App.Core.Service;

/// <summary>
/// The app's SQLite database: recorded sessions, the settings and the last connected device.
/// Each call runs on the caller's thread.
/// </summary>
public class DatabaseService : IDatabaseService
{
    readonly SQLiteConnection _connection;

    public DatabaseService(string path)
    {
        // FullMutex puts SQLite in serialized mode, so this one connection can be used from
        // several threads.
        _connection = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
        _connection.CreateTables<StoredWorkSession, CogitoSettings, BLEDevice>();
    }

    public Task<CogitoSettings> GetSettings()
    {
        // The settings row has Id 1. While none is stored, a new unsaved default object is
        // returned.
        return Task.FromResult(_connection.Find<CogitoSettings>(1) ?? new CogitoSettings());
    }

    public Task SaveSettings(CogitoSettings settings)
    {
        // Replaces the row with the same Id, or inserts it.
        _connection.InsertOrReplace(settings);
        return Task.CompletedTask;
    }

    public Task<BLEDevice> GetLastBLEDevice()
    {
        // The table holds at most one row, because SaveLastBLEDevice clears it before each insert.
        return Task.FromResult(_connection.Table<BLEDevice>().FirstOrDefault());
    }

    public Task SaveLastBLEDevice(BLEDevice device)
    {
        // The transaction rolls back the delete if the insert fails, so the last device is not
        // lost.
        _connection.RunInTransaction(() =>
        {
            _connection.DeleteAll<BLEDevice>();
            _connection.Insert(device);
        });
        return Task.CompletedTask;
    }

    public Task<IEnumerable<StoredWorkSession>> GetAllStoredWorkSessionsAsync()
    {
        return Task.FromResult<IEnumerable<StoredWorkSession>>(_connection.Table<StoredWorkSession>().ToList());
    }

    public Task SaveStoredWorkSessionAsync(StoredWorkSession session)
    {
        // An Id of 0 means the session has never been stored.
        if (session.Id == 0)
        {
            _connection.Insert(session);
        }
        else
        {
            _connection.Update(session);
        }
        return Task.CompletedTask;
    }

    public Task<int> DeleteStoredWorkSession(int id)
    {
        // Returns 0 when no session has that id.
        return Task.FromResult(_connection.Delete<StoredWorkSession>(id));
    }
}
