/*
 * Builds the item template for preference rows. Each row is a transparent border around a
 * two-column grid, with the bound title in the star column and a chevron in the auto column.
 * Tapping the border runs the item's bound Command with its CommandParameter. The nested class
 * creates row content through its PrefPage reference, and FindStyle looks up styles in the page's
 * resources first, then the application's.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using PrayerJourney.ViewModels;
using PrayerJourney.ViewModels.Models;

namespace PrayerJourney.Views;

public partial class PrefPage
{
    /// <summary>
    /// Builds one preference row for the list's item template.
    /// </summary>
    private sealed class PreferenceItemTemplate
    {
        /// <summary>
        /// Must be set before LoadDataTemplate is called, because that method reads it with no null
        /// check.
        /// </summary>
        public PrefPage root;

        /// <summary>
        /// Each call builds a new DataTemplate and then creates one row from it.
        /// </summary>
        public object LoadDataTemplate() => root.CreatePreferenceItemTemplate().CreateContent();
    }

    private DataTemplate CreatePreferenceItemTemplate()
    {
        return new DataTemplate(() =>
        {
            var tapGesture = new TapGestureRecognizer();
            // These path bindings resolve against each row's binding context, so the bound item
            // needs Command and CommandParameter properties.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PreferenceItem.Command));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(PreferenceItem.CommandParameter));

            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };

            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, nameof(PreferenceItem.Title));
            titleLabel.Style = FindStyle("LabelItem");
            // Values set directly here override any FontSize setter in the style. If FindStyle
            // returns null, the label keeps its defaults.
            titleLabel.FontSize = 14d;
            titleLabel.FontAutoScalingEnabled = false;
            Grid.SetColumn(titleLabel, 0);
            grid.Children.Add(titleLabel);

            var chevronLabel = new Label
            {
                Text = "〉",
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetColumn(chevronLabel, 1);
            grid.Children.Add(chevronLabel);

            var border = new Border
            {
                Stroke = Brush.Transparent,
                BackgroundColor = Colors.Transparent,
                Margin = new Thickness(0d, 10d, 0d, 10d)
            };
            // The tap is on the border, so the whole row responds, not only the title.
            border.GestureRecognizers.Add(tapGesture);
            border.Content = grid;
            return border;
        });
    }

    private Style FindStyle(string key)
    {
        if (Resources.TryGetValue(key, out var style))
        {
            // If a value under this key is not a Style, the result is null and the application
            // resources are not checked.
            return style as Style;
        }

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out style))
        {
            return style as Style;
        }

        return null;
    }
}
