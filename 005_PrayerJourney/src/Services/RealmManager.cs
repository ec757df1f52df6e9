/*
 * Holds the one Realm that all repositories use. The static constructor fixes the file path,
 * schema version and migration once. Instance opens the Realm on first access and returns that
 * cached object after that. Opening a file whose stored schema version is lower than the
 * configured one runs the migration callback first.
 */
using System.Security.Cryptography;
using Realms;

namespace PrayerJourney.Services
{
    public static class RealmManager
    {
        private static Realm? _instance;
        private const string RealmEncryptionKey = "RealmEncryptionKey";

        private static readonly string RealmPath;
        private static readonly RealmConfiguration Config;

        public static Realm Instance
        {
            get
            {
                // The null check only guards the path log and the folder creation; the documents
                // folder must exist before Realm can create its file there.
                if (_instance == null)
                {
                    Console.WriteLine("The Realm path is: " + RealmPath);

                    string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

                    if (!Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                    }
                }

                // Config is used only on the first access; every later get returns the cached
                // instance.
                _instance ??= Realm.GetInstance(Config);
                return _instance;
            }
        }

        private static byte[] GetOrCreateRealmEncryptionKey()
        {

            // Let's just get or create the key
            byte[]? key = RetrieveKeyFromSecureStorage(RealmEncryptionKey).GetAwaiter().GetResult();
            if (key == null)
            {
                // If it doesn't exist, generate a new one
                key = GenerateRealmEncryptionKey();
                StoreKeyInSecureStorage(RealmEncryptionKey, key).Wait();
            }
            return key;
        }

        private static byte[] GenerateRealmEncryptionKey()
        {
            byte[] key = new byte[64]; // 512 bit
            RandomNumberGenerator.Fill(key);
            return key;
        }

        private static string ByteArrayToHexString(byte[] byteArray)
        {
            return BitConverter.ToString(byteArray).Replace("-", "").ToLower();
        }

        private static async Task<byte[]?> RetrieveKeyFromSecureStorage(string key)
        {
            try
            {
                string? value = await SecureStorage.GetAsync(key);
                return value != null ? Convert.FromBase64String(value) : null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        private static async Task StoreKeyInSecureStorage(string key, byte[] value)
        {
            string valueStr = Convert.ToBase64String(value);
            try
            {
                await SecureStorage.SetAsync(key, valueStr);
            }
            catch (Exception ex)
            {
            }
        }

        static RealmManager()
        {
            var appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            RealmPath = Path.Combine(appDataDir, "prayerJourney.realm");

            var config = new RealmConfiguration(RealmPath);
            // Raising this number is what makes Realm run the migration callback on files stored
            // with an older version.
            config.SchemaVersion = 3;
            config.MigrationCallback = (migration, oldSchemaVersion) =>
            {
                // Only files older than version 1 get this step: every existing Tag has Displayed
                // set to true through the dynamic API, which names the property by string. Files
                // at version 1 or 2 move to 3 with no data changes here.
                if (oldSchemaVersion < 1)
                {
                    var newRealm = migration.NewRealm;

                    foreach (var tag in newRealm.All<Models.Tag>())
                    {
                        tag.DynamicApi.Set("Displayed", true);
                    }
                }
            };
            Config = config;
        }
    }
}
