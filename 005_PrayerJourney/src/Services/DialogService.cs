/*
 * Shows alerts on whichever page is currently visible. It finds that page by starting at the
 * application's main page and stepping through navigation, tab and flyout containers. When no page
 * is found, the confirm dialog returns false and the plain alert is not shown.
 */
using Microsoft.Maui.Controls;
using PrayerJourney.Interfaces;

namespace PrayerJourney.Services;

public class DialogService : IDialogService
{
	#region Public Functions

	public async Task<bool> ShowConfirmAsync(string title, string message, string ok, string cancel)
	{
		var page = GetCurrentPage();

		if (page is not null)
		{
			return await page.DisplayAlert(title, message, ok, cancel);
		}

		return false;
	}

	public async Task ShowAsync(string title, string message, string ok)
	{
		var page = GetCurrentPage();

		if (page is not null)
		{
			await page.DisplayAlert(title, message, ok);
		}
	}

	public Page? GetCurrentPage()
	{
		var page = Application.Current!.MainPage;

		// The three loops run in a fixed order. A navigation container reached only after its loop
		// has passed, such as one held in a flyout's Detail, is returned without being unwrapped.
		while (page is NavigationPage navigationPage)
		{
			page = navigationPage.CurrentPage;
		}

		while (page is TabbedPage tabbedPage)
		{
			page = tabbedPage.CurrentPage;
		}

		while (page is FlyoutPage flyoutPage)
		{
			page = flyoutPage.Detail;
		}

		return page;
	}

	#endregion
}
