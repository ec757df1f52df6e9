/*
 * Builds the preferences page in code as a scrolling column of bordered sections whose text,
 * switch and commands bind by name to the binding context.
 */
using PrayerJourney.ViewModels;
using Plugin.LocalNotification;
using PrayerJourney.ViewModels.Models;
using Microsoft.Maui.Controls.Internals;
using Syncfusion.Maui.Buttons;


namespace PrayerJourney.Views
{
    public partial class PrefPage : ContentPage
	{
		#region layout
		private void InitializeComponent()
		{
			Shell.SetNavBarIsVisible(this, false);
			this.SetAppTheme<object>(BackgroundProperty, Resource("Tertiary"), Resource("BackgroundColorDK"));

			var content = new VerticalStackLayout
			{
				Padding = new Thickness(15, 20, 15, 20)
			};

			// Header
			var headerLabel = new Label
			{
				Text = "Preferences",
				Style = (Style)Resource("LabelItemHeader"),
				Margin = new Thickness(0, 0, 0, 10)
			};
			SetThemeDynamic(headerLabel, Label.TextColorProperty, "Primary", "White");
			content.Children.Add(headerLabel);

			// Subscription
			var subscriptionBorder = new Border
			{
				Style = (Style)Resource("BorderItem"),
				BackgroundColor = Colors.Transparent,
				Stroke = Brush.Transparent,
				Margin = new Thickness(0, 0, 0, 10)
			};
			var subscriptionLayout = new VerticalStackLayout();

			var subscriptionLabel = new Label();
			subscriptionLabel.SetBinding(Label.TextProperty, new Binding("SubscriptionMessage"));
			subscriptionLabel.Style = (Style)Resource("LabelItem");
			subscriptionLabel.FontSize = 14;
			subscriptionLabel.FontAutoScalingEnabled = false;
			SetThemeDynamic(subscriptionLabel, Label.TextColorProperty, "Primary", "White");
			subscriptionLabel.VerticalTextAlignment = TextAlignment.Center;
			subscriptionLabel.HorizontalTextAlignment = TextAlignment.Start;
			subscriptionLayout.Children.Add(subscriptionLabel);

			var subscribeButton = new SfButton
			{
				Text = "Subscription",
				Style = (Style)Resource("ButtonStyle"),
				Margin = new Thickness(0, 15, 0, 0)
			};
			subscribeButton.SetBinding(SfButton.CommandProperty, new Binding("SubscribeCommand"));
			SetThemeDynamic(subscribeButton, SfButton.BackgroundProperty, "Primary", "Gray900");
			SetThemeDynamic(subscribeButton, SfButton.StrokeProperty, "White", "Gray500");
			subscribeButton.StrokeThickness = 2;
			subscribeButton.HorizontalOptions = LayoutOptions.Start;
			subscriptionLayout.Children.Add(subscribeButton);

			subscriptionBorder.Content = subscriptionLayout;
			content.Children.Add(subscriptionBorder);

			// Help
			var helpBorder = new Border
			{
				Style = (Style)Resource("BorderItem"),
				Margin = new Thickness(0, 0, 0, 20)
			};
			var helpLayout = new HorizontalStackLayout
			{
				Padding = new Thickness(10, 5, 10, 5)
			};

			var helpLabel = new Label
			{
				Text = "Help",
				Style = (Style)Resource("LabelItem"),
				FontSize = 14,
				FontAutoScalingEnabled = false,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Start
			};
			helpLayout.Children.Add(helpLabel);

			var helpSwitch = new SfSwitch();
			helpSwitch.SetBinding(SfSwitch.IsOnProperty, new Binding("DisplayHelp", BindingMode.TwoWay));
			helpSwitch.HorizontalOptions = LayoutOptions.End;
			helpLayout.Children.Add(helpSwitch);

			helpBorder.Content = helpLayout;
			content.Children.Add(helpBorder);

			// Preference items
			var preferenceBorder = new Border
			{
				Style = (Style)Resource("BorderItem"),
				Margin = new Thickness(0, 0, 0, 20)
			};
			var preferenceList = new CollectionView();
			preferenceList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("PreferenceItems"));
			preferenceList.Margin = new Thickness(10, 20, 0, 0);
			preferenceList.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
			{
				ItemSpacing = 5
			};
			var itemTemplate = new PreferenceItemTemplate { root = this };
			preferenceList.ItemTemplate = new DataTemplate(itemTemplate.LoadDataTemplate);

			preferenceBorder.Content = preferenceList;
			content.Children.Add(preferenceBorder);

			// Version
			var versionBorder = new Border
			{
				Style = (Style)Resource("BorderItem"),
				Margin = new Thickness(0, 0, 0, 20)
			};
			var versionLayout = new HorizontalStackLayout
			{
				Padding = new Thickness(10, 5, 10, 5)
			};

			var versionCaption = new Label
			{
				Text = "Version: ",
				Style = (Style)Resource("LabelItemFooter")
			};
			SetThemeStatic(versionCaption, Label.TextColorProperty, "Black", "White");
			versionLayout.Children.Add(versionCaption);

			var versionLabel = new Label();
			versionLabel.SetBinding(Label.TextProperty, new Binding("AppVersion"));
			versionLabel.Style = (Style)Resource("LabelItemFooter");
			SetThemeStatic(versionLabel, Label.TextColorProperty, "Black", "White");
			versionLayout.Children.Add(versionLabel);

			versionBorder.Content = versionLayout;
			content.Children.Add(versionBorder);

			// Copyright
			var copyrightBorder = new Border
			{
				Stroke = Brush.Transparent,
				Margin = new Thickness(0, 0, 0, 20)
			};
			var emailLogsTap = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 2
			};
			emailLogsTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("EmailLogsCommand"));
			copyrightBorder.GestureRecognizers.Add(emailLogsTap);

			var copyrightLayout = new HorizontalStackLayout
			{
				Padding = new Thickness(10, 5, 10, 5)
			};

			var copyrightLabel = new Label
			{
				Text = "Copyright Valdavo LLC ",
				Style = (Style)Resource("LabelItemFooter")
			};
			SetThemeStatic(copyrightLabel, Label.TextColorProperty, "Black", "White");
			copyrightLayout.Children.Add(copyrightLabel);

			var yearLabel = new Label
			{
				Text = "2025",
				Style = (Style)Resource("LabelItemFooter")
			};
			SetThemeStatic(yearLabel, Label.TextColorProperty, "Black", "White");
			copyrightLayout.Children.Add(yearLabel);

			copyrightBorder.Content = copyrightLayout;
			content.Children.Add(copyrightBorder);

			var scrollView = new ScrollView
			{
				Content = content
			};
			var grid = new Grid();
			grid.Children.Add(scrollView);

			Content = grid;
		}

		/// <summary>
		/// Returns null when there is no current application or the key is missing.
		/// </summary>
		private static object Resource(string key)
		{
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
				return value;
			return null;
		}

		private static void SetThemeStatic(BindableObject target, BindableProperty property, string lightKey, string darkKey)
		{
			target.SetAppTheme<object>(property, Resource(lightKey), Resource(darkKey));
		}

		/// <summary>
		/// Unlike SetThemeStatic, which looks values up once, this sets DynamicResource references
		/// so later resource changes still apply.
		/// </summary>
		private static void SetThemeDynamic(BindableObject target, BindableProperty property, string lightKey, string darkKey)
		{
			target.SetAppTheme<object>(property, new DynamicResource(lightKey), new DynamicResource(darkKey));
		}
		#endregion
    }
}
