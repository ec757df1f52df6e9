/*
 * Builds the content for the empty-list popup: a padded stack of four explanatory labels followed
 * by a check box whose state changes go to ToggleButton_OnStateChanged. The layout sits inside a
 * DataTemplate, and CreateEmptyListPopupContent instantiates it, so each call yields a new view
 * tree.
 */
using Syncfusion.Maui.Buttons;

namespace PrayerJourney.Views;

public partial class ReflectPage : ContentPage
{
    private DataTemplate EmptyReflectionView()
    {
        // The factory runs on every CreateContent call, so each instance gets its own labels,
        // check box and handler subscription.
        return new DataTemplate(() =>
        {
            // Thickness order is left, top, right, bottom: 20 on three sides, 40 below.
            var reflectionView = new StackLayout
            {
                Padding = new Thickness(20, 20, 20, 40)
            };

            reflectionView.Children.Add(CreateReflectionMessage("It seems there are no any answered prayers showing up right now. This might be because you have not marked any prayers as answered yet, or your Reflection List criteria may be too specific."));
            reflectionView.Children.Add(CreateReflectionMessage("To see better results, mark prayers as answered when God responds and keep your Reflection List criteria simple."));
            reflectionView.Children.Add(CreateReflectionMessage("Remember, answered prayers need to match all selected criteria to appear in your list."));
            reflectionView.Children.Add(CreateReflectionMessage("Need extra help? Visit our support page in Preferences for more tips."));

            var doNotShowAgain = new SfCheckBox
            {
                Text = "Do not show again?"
            };
            doNotShowAgain.StateChanged += ToggleButton_OnStateChanged;
            // A dynamic resource re-applies the style if the keyed resource changes later.
            doNotShowAgain.SetDynamicResource(VisualElement.StyleProperty, "CheckBoxStyle");
            reflectionView.Children.Add(doNotShowAgain);

            return reflectionView;
        });
    }

    private object CreateEmptyListPopupContent() => EmptyReflectionView().CreateContent();

    private static Label CreateReflectionMessage(string text)
    {
        var message = new Label
        {
            HorizontalTextAlignment = TextAlignment.Start,
            Margin = new Thickness(0, 0, 0, 15),
            Text = text
        };
        message.SetDynamicResource(VisualElement.StyleProperty, "LabelListItem");
        return message;
    }
}
