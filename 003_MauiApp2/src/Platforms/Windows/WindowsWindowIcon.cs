/*
 * Sets the native Windows title-bar icon from appicon.ico in the app's base directory, finding the
 * window through its handle and then its window id.
 */
using Microsoft.UI;
using Microsoft.UI.Windowing;
using WinRT.Interop;

namespace MauiApp2.Platforms.Windows;

internal static class WindowsWindowIcon
{
    public static void Apply(object platformView)
    {
        try
        {
            var iconPath = Path.Combine(AppContext.BaseDirectory, "appicon.ico");
            if (!File.Exists(iconPath))
            {
                // Without the icon file, nothing about the window is changed.
                return;
            }

            // Any failure in these interop calls falls into the empty catch, so the window still
            // opens.
            var hwnd = WindowNative.GetWindowHandle(platformView);
            var windowId = Win32Interop.GetWindowIdFromWindow(hwnd);
            AppWindow.GetFromWindowId(windowId).SetIcon(iconPath);
        }
        catch
        {
            // Icon is cosmetic; do not block window creation.
        }
    }
}
