using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.Data;

namespace Dravitra.Cogito.Lab.App.Core.Interface;

/// <summary>
/// The Cogito server: sentiments, recorded sessions and the models trained from them.
/// </summary>
public interface ICogitoService
{
    /// <summary>
    /// Points the client at this server URL instead of the stored one.
    /// </summary>
    void UpdateUrl(string url);

    Task<List<SentimentInfo>> GetSentimentInfos();

    Task<List<MLModel>> GetMLModels();

    /// <summary>
    /// Trains a new model version from the sessions the server holds, and returns it.
    /// </summary>
    Task<MLModel> TrainAsync();

    Task<StoreResult> StoreAsync(StoredWorkSession session);
}
