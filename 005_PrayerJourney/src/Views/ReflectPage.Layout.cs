/*
 * Builds the Reflect page in code: a title and add-list button header, a horizontal filter list, a
 * vertical prayer list shown only when PrayersAvailable is true, and a popup. Bindings resolve
 * against the page's binding context by property name.
 */
using Microsoft.Maui.Controls.Xaml;
using PrayerJourney.Converters;
using PrayerJourney.ViewModels;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Popup;
using System.CodeDom.Compiler;

#nullable disable
namespace PrayerJourney.Views;

[XamlFilePath("Views/ReflectPage.xaml")]
public partial class ReflectPage : ContentPage {
    private SfListView ReflectFilterSfListView;
    private SfPopup EmptyReflectListPopup;

    /// <summary>
    /// Returns null when there is no current application or the key is missing, so theme values and
    /// styles fall back to null instead of throwing.
    /// </summary>
    private static object GetResource(string key) =>
        Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) ? value : null;

    /// <summary>
    /// The rows are 90 and 80 high with the rest for prayers; both lists span both columns.
    /// </summary>
    private void InitializeComponent() {
        var resources = new ResourceDictionary();
        resources.Add("inverseBooleanConverter", new InverseBooleanConverter());
        resources.Add("reflectFilterContentViewDataTemplateSelector", new FilterContentViewDataTemplateSelector());
        Resources = resources;

        Shell.SetNavBarIsVisible(this, false);
        this.SetAppTheme<object>(BackgroundColorProperty, GetResource("Tertiary"), GetResource("BackgroundColorDK"));

        var rootGrid = new Grid {
            BackgroundColor = Colors.Transparent,
            Padding = new Thickness(0)
        };
        rootGrid.RowDefinitions.Add(new RowDefinition(new GridLength(90)));
        rootGrid.RowDefinitions.Add(new RowDefinition(new GridLength(80)));
        rootGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));
        rootGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        rootGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));

        var titleLabel = new Label {
            Text = "Reflect",
            Style = GetResource("LabelItemHeader") as Style,
            FontAutoScalingEnabled = false,
            Margin = new Thickness(10, 0, 0, 10)
        };
        titleLabel.SetAppTheme<object>(Label.TextColorProperty, GetResource("Primary"), GetResource("OnBackgroundColorDK"));
        Grid.SetRow(titleLabel, 0);
        Grid.SetColumn(titleLabel, 0);
        rootGrid.Children.Add(titleLabel);

        var headerStack = new HorizontalStackLayout {
            HorizontalOptions = LayoutOptions.End,
            Padding = new Thickness(10, 0, 0, 0)
        };
        Grid.SetRow(headerStack, 0);
        Grid.SetColumn(headerStack, 1);

        var addListStack = new VerticalStackLayout();

        var addListButton = new SfButton {
            FontFamily = "FontIcons",
            Text = "\uF055",
            FontSize = 22,
            FontAutoScalingEnabled = false,
            Margin = new Thickness(0, 10, 20, 0),
            Style = GetResource("CircleButtonStyle") as Style,
            HorizontalOptions = LayoutOptions.End
        };
        addListButton.SetBinding(SfButton.CommandProperty, "CreateReflectionListCommand");
        addListStack.Children.Add(addListButton);

        var addListLabel = new Label {
            Text = "Add\nList",
            Margin = new Thickness(0, -5, 20, 0),
            HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            FontSize = 9,
            FontAutoScalingEnabled = false,
            VerticalOptions = LayoutOptions.End
        };
        addListLabel.SetBinding(IsVisibleProperty, "DisplayHelp");
        addListLabel.SetAppTheme<object>(Label.TextColorProperty, GetResource("Primary"), GetResource("White"));
        addListStack.Children.Add(addListLabel);

        headerStack.Children.Add(addListStack);
        rootGrid.Children.Add(headerStack);

        ReflectFilterSfListView = new SfListView {
            StyleId = "ReflectFilterSfListView",
            SelectionMode = Syncfusion.Maui.ListView.SelectionMode.Single,
            ItemTemplate = resources["reflectFilterContentViewDataTemplateSelector"] as DataTemplate,
            Orientation = ItemsLayoutOrientation.Horizontal,
            HeightRequest = 90,
            ItemSize = 135,
            SelectionGesture = TouchGesture.Tap,
            BackgroundColor = Colors.Transparent,
            Margin = new Thickness(10, 0, 0, 0),
            ScrollBarVisibility = ScrollBarVisibility.Never,
            ItemSpacing = new Thickness(0, 0, 0, 0),
            SelectionBackground = new SolidColorBrush(Colors.Transparent)
        };
        ReflectFilterSfListView.SetBinding(SfListView.ItemsSourceProperty, "ReflectionFilterList");
        Grid.SetRow(ReflectFilterSfListView, 1);
        Grid.SetColumnSpan(ReflectFilterSfListView, 2);
        rootGrid.Children.Add(ReflectFilterSfListView);

        var prayerCollectionView = new CollectionView {
            SelectionMode = Microsoft.Maui.Controls.SelectionMode.None,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            HorizontalOptions = LayoutOptions.Start,
            Margin = new Thickness(10, 10, 10, 0),
            ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 5 },
            ItemTemplate = new DataTemplate(CreatePrayerItemTemplate)
        };
        prayerCollectionView.SetBinding(ItemsView.ItemsSourceProperty, "CompletePrayerList");
        prayerCollectionView.SetBinding(IsVisibleProperty, "PrayersAvailable");
        Grid.SetRow(prayerCollectionView, 2);
        Grid.SetColumnSpan(prayerCollectionView, 2);
        rootGrid.Children.Add(prayerCollectionView);

        var popupStyle = new PopupStyle {
            CornerRadius = new CornerRadius(15),
            StrokeThickness = 5,
            HasShadow = true,
            HeaderFontSize = 15,
            HeaderFontAttribute = FontAttributes.Bold
        };
        popupStyle.SetAppTheme<object>(PopupStyle.PopupBackgroundProperty, GetResource("White"), GetResource("BackgroundColorDK"));
        popupStyle.SetAppTheme<object>(PopupStyle.StrokeProperty, GetResource("Tertiary"), GetResource("Gray600"));
        popupStyle.SetAppTheme<object>(PopupStyle.HeaderTextColorProperty, GetResource("Primary"), GetResource("White"));

        EmptyReflectListPopup = new SfPopup {
            StyleId = "EmptyReflectListPopup",
            StaysOpen = false,
            HeaderTitle = "No Answered Prayers",
            ShowCloseButton = true,
            AnimationMode = PopupAnimationMode.Fade,
            AutoSizeMode = PopupAutoSizeMode.Width,
            ShowFooter = false,
            PopupStyle = popupStyle,
            ContentTemplate = new DataTemplate(CreateEmptyListPopupContent)
        };
        rootGrid.Children.Add(EmptyReflectListPopup);

        Content = rootGrid;
    }
}
