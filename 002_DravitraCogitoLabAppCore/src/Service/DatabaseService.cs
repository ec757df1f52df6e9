using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Interface;
using Dravitra.Cogito.Lab.Data;
using SQLite;

namespace Dravitra.Cogito.Lab.App.Core.Service;

/// <summary>
/// The app's SQLite database: recorded sessions, the settings and the last connected device.
/// </summary>
public class DatabaseService : IDatabaseService
{
    readonly SQLiteAsyncConnection _connection;
    readonly Task _tables;

    public DatabaseService(string path)
    {
        _connection = new SQLiteAsyncConnection(path);
        _tables = _connection.CreateTablesAsync<StoredWorkSession, CogitoSettings, BLEDevice>();
    }

    async Task<SQLiteAsyncConnection> Database()
    {
        await _tables;
        return _connection;
    }

    public async Task<CogitoSettings> GetSettings()
    {
        return await (await Database()).FindAsync<CogitoSettings>(1) ?? new CogitoSettings();
    }

    public async Task SaveSettings(CogitoSettings settings)
    {
        await (await Database()).InsertOrReplaceAsync(settings);
    }

    public async Task<BLEDevice> GetLastBLEDevice()
    {
        return await (await Database()).Table<BLEDevice>().FirstOrDefaultAsync();
    }

    public async Task SaveLastBLEDevice(BLEDevice device)
    {
        await (await Database()).RunInTransactionAsync(db =>
        {
            db.DeleteAll<BLEDevice>();
            db.Insert(device);
        });
    }

    public async Task<IEnumerable<StoredWorkSession>> GetAllStoredWorkSessionsAsync()
    {
        return await (await Database()).Table<StoredWorkSession>().ToListAsync();
    }

    public async Task SaveStoredWorkSessionAsync(StoredWorkSession session)
    {
        var database = await Database();
        if (session.Id == 0)
        {
            await database.InsertAsync(session);
        }
        else
        {
            await database.UpdateAsync(session);
        }
    }

    public async Task<int> DeleteStoredWorkSession(int id)
    {
        return await (await Database()).DeleteAsync<StoredWorkSession>(id);
    }
}
