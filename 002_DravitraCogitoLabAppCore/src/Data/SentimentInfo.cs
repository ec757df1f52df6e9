namespace Dravitra.Cogito.Lab.App.Core.Data;

/// <summary>
/// A sentiment a session can be recorded for, as the Cogito server lists them.
/// </summary>
public class SentimentInfo
{
    public string Sentiment { get; set; }
}
