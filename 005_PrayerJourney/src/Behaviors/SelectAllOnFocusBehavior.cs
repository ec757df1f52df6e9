namespace PrayerJourney.Behaviors;

/// <summary>
/// Selects the whole text when the entry gets the focus, so typing replaces it.
/// </summary>
public class SelectAllOnFocusBehavior : Behavior<Entry>
{
    protected override void OnAttachedTo(Entry entry)
    {
        base.OnAttachedTo(entry);
        entry.Focused += OnFocused;
    }

    protected override void OnDetachingFrom(Entry entry)
    {
        entry.Focused -= OnFocused;
        base.OnDetachingFrom(entry);
    }

    private static void OnFocused(object? sender, FocusEventArgs e)
    {
        var entry = (Entry)sender!;
        entry.CursorPosition = 0;
        entry.SelectionLength = entry.Text?.Length ?? 0;
    }
}
