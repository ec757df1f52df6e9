/*
 * Reads a help text asset from the app package and caches it in memory by exact, case-sensitive
 * file name, so repeated calls for the same name skip the file read.
 */
namespace MauiApp2.Pages;

internal static class AppHelpText
{
    private static readonly Dictionary<string, string> Cache = new(StringComparer.Ordinal);

    public static async Task<string> LoadAsync(string assetFileName)
    {
        if (Cache.TryGetValue(assetFileName, out var cachedText))
            return cachedText;

        try
        {
            await using var stream = await FileSystem.OpenAppPackageFileAsync(assetFileName);
            using var reader = new StreamReader(stream);
            var text = await reader.ReadToEndAsync();
            Cache[assetFileName] = text;
            return text;
        }
        catch
        {
            // Any failure returns this fixed message without caching it, so a later call tries the
            // read again.
            return "Help file could not be loaded. See Calculator Help.txt in the program folder.";
        }
    }
}
