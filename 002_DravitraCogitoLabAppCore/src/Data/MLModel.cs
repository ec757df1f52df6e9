using CommunityToolkit.Mvvm.ComponentModel;

namespace Dravitra.Cogito.Lab.App.Core.Data;

/// <summary>
/// A model version the Cogito server trained from the sessions it holds.
/// </summary>
public partial class MLModel : ObservableObject
{
    public int Version { get; set; }

    /// <summary>
    /// How many sessions it was trained from.
    /// </summary>
    public int Sessions { get; set; }

    [ObservableProperty]
    bool isSelected;

    [ObservableProperty]
    bool isExpanded;
}
