using Syncfusion.Maui.Toolkit.BottomSheet;

namespace PrayerJourney.Helpers;

/// <summary>
/// Opens a view in a bottom sheet over a page: the page's content moves into the sheet, which opens
/// at the given part of the screen's height. One sheet is open at a time; when it closes (HideAsync,
/// or the user drags it down) the page gets its content back.
/// </summary>
public static class BottomSheetLauncher
{
    private static SfBottomSheet? _sheet;

    public static async Task ShowAsync(View content, ContentPage hostPage, double heightRatio)
    {
        await HideAsync();

        var pageContent = hostPage.Content;
        hostPage.Content = null;
        var sheet = new SfBottomSheet { Content = pageContent, BottomSheetContent = content, HeightRatio = heightRatio };
        sheet.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(SfBottomSheet.IsOpen) && !sheet.IsOpen)
            {
                Restore(sheet, hostPage);
            }
        };
        hostPage.Content = sheet;
        _sheet = sheet;
        sheet.Show();
    }

    public static Task HideAsync()
    {
        _sheet?.Close();
        return Task.CompletedTask;
    }

    private static void Restore(SfBottomSheet sheet, ContentPage hostPage)
    {
        var pageContent = sheet.Content;
        sheet.Content = null;
        sheet.BottomSheetContent = null;
        hostPage.Content = pageContent;
        if (_sheet == sheet)
        {
            _sheet = null;
        }
    }
}
