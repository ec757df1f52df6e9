using Dravitra.Cogito.Lab.App.Core.Model;

namespace Dravitra.Cogito.Lab.App.Core.Data;

/// <summary>
/// A recording under way: the waves measured since it started.
/// </summary>
public class WorkSession
{
    public DateTime StartDate { get; private set; }

    public DateTime EndDate { get; private set; }

    public List<EEGWave> Waves { get; } = new();

    public void Start()
    {
        StartDate = DateTime.Now;
    }

    public void End()
    {
        EndDate = DateTime.Now;
    }
}
