using Dravitra.Cogito.Lab.App.Core.Data;
using Dravitra.Cogito.Lab.App.Core.Model;

namespace Dravitra.Cogito.Lab.App.Core.Interface;

public interface IBrainService
{
    /// <summary>
    /// Adds a chunk of the headset's stream and calls back once for each whole wave it completes.
    /// </summary>
    void BuildWave(byte[] values, Func<EEGWave, Task> callback);

    /// <summary>
    /// The radial chart's points: one per band.
    /// </summary>
    IEnumerable<EEGChart> BuildChart(EEGWave wave);

    /// <summary>
    /// The line chart's point, or null when the wave has no attention and meditation levels.
    /// </summary>
    EEGTimeChart BuildTimeChart(EEGWave wave);

    /// <summary>
    /// Counts down, showing "mm:ss" each second; done(true) when the time runs out, done(false) when stopped.
    /// </summary>
    void StartTimer(int seconds, Action<string> tick, Func<bool, Task> done);

    void StopTimer();
}
