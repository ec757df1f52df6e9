// Stand-in for the event data of Syncfusion's chip group selection.
namespace Syncfusion.Maui.Core.Chips;

public class SelectionChangedEventArgs(object? parameter, IList<object> removedItems) : EventArgs
{
	/// <summary>The item the tap selected; null when it only deselected.</summary>
	public object? Parameter { get; } = parameter;

	/// <summary>The items the tap deselected.</summary>
	public IList<object> RemovedItems { get; } = removedItems;
}
