// Stand-in for Syncfusion's list data source: the group descriptors a list view groups its items by,
// and the groups it builds from them.
using System.Collections;
using System.Collections.ObjectModel;

namespace Syncfusion.Maui.DataSource;

/// <summary>Groups items by the key KeySelector returns, else by the value of the property named PropertyName.</summary>
public class GroupDescriptor
{
	public string? PropertyName { get; set; }

	public Func<object, object?>? KeySelector { get; set; }

	public object? KeyOf(object item) =>
		KeySelector is not null ? KeySelector(item) : item.GetType().GetProperty(PropertyName ?? string.Empty)?.GetValue(item);
}

/// <summary>What a list view shows its items through: the descriptors to group them by.</summary>
public class ListDataSource
{
	public ObservableCollection<GroupDescriptor> GroupDescriptors { get; } = new();

	/// <summary>The items grouped by the first descriptor, groups in the order their first item comes.</summary>
	public IEnumerable<GroupResult> Group(IEnumerable items) => GroupDescriptors.FirstOrDefault() is { } descriptor
		? items.Cast<object>().GroupBy(descriptor.KeyOf).Select(g => new GroupResult(g.Key, g.ToList()))
		: [];
}

/// <summary>One group: its key and its items. A group header is bound to it and shows the key.</summary>
public class GroupResult(object? key, IList<object> items)
{
	public object? Key { get; } = key;

	public IList<object> Items { get; } = items;

	public override string ToString() => Key?.ToString() ?? string.Empty;
}
