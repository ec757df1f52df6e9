using System.Text;

namespace Dravitra.Cogito.Lab.App.Core.Infrastructure;

public static class StringExtensions
{
    /// <summary>
    /// True for a GUID such as "0f8fad5b-d9cb-469f-a165-70867728950e", which is how a device without a name shows.
    /// </summary>
    public static bool StringIsGuid(this string value)
    {
        return Guid.TryParse(value, out _);
    }

    public static string ToBase64(this string value)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
    }
}
