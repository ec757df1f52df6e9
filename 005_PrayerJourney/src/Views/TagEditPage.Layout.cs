/*
 * Builds the whole visual tree of the tag editing page in code: page resources, a header strip
 * with Cancel and Save buttons, a bordered scrolling area holding a multi-select tag list, an
 * empty-state message with an add button, and a popup whose body is produced on demand by a
 * template loader. InitializeComponent creates every object up front, sets values, bindings,
 * styles and event handlers, and attaches children from the inside out before assigning the page
 * Content. Resource and theme lookups go through CreateValueProvider, which hands each markup
 * extension the chain of ancestors from its target up to the page so that keys can be found.
 * Bindings carry no explicit source, so commands and flags resolve against whatever BindingContext
 * the page receives later. The two named controls are registered in the page's name scope and
 * stored in fields for the code-behind.
 */
namespace PrayerJourney.Views
{
	public partial class TagEditPage : global::Microsoft.Maui.Controls.ContentPage
	{
		/// <summary>
		/// Builds the page tree in one pass and must run before the TagsListView and TagEditPopup
		/// fields are used. The attributes promise both fields are non-null on return, which holds
		/// because they are assigned directly from the local instances partway through. Order
		/// matters throughout: page resources are added before any static resource lookup, each
		/// child is configured before its subtree is attached, and Content is assigned last.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode ("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull ("TagsListView")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull ("TagEditPopup")]
		private void InitializeComponent ()
		{
			// The three converter instances are created once and shared by every lookup of their
			// keys on this page; they only become reachable by key once added to the dictionary
			// below.
			global::PrayerJourney.Converters.BoolToStringConverter boolToStringConverter = new global::PrayerJourney.Converters.BoolToStringConverter ();
			global::PrayerJourney.Converters.InverseBooleanConverter inverseBooleanConverter = new global::PrayerJourney.Converters.InverseBooleanConverter ();
			global::PrayerJourney.Converters.TextNotEmptyConverter textNotEmptyConverter = new global::PrayerJourney.Converters.TextNotEmptyConverter ();
			// Holds the converters and is merged into the page resources rather than replacing
			// them, so entries already on the page stay visible.
			global::Microsoft.Maui.Controls.ResourceDictionary resourceDictionary = new global::Microsoft.Maui.Controls.ResourceDictionary ();
			global::Microsoft.Maui.Controls.Setter setter = new global::Microsoft.Maui.Controls.Setter ();
			global::Microsoft.Maui.Controls.Setter setter2 = new global::Microsoft.Maui.Controls.Setter ();
			// Style whose target type is Entry, so only Entry controls and subclasses can use it.
			global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style (typeof(global::Microsoft.Maui.Controls.Entry));
			// Each StaticResourceExtension is only a key holder here; it resolves its key when
			// ProvideValue is called later with a value provider describing where in the tree the
			// value is going.
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension2 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			// AppThemeBindingExtension collects a Light and a Dark value and turns them into a
			// binding, so the background follows the system theme at run time even though both
			// colours are looked up just once.
			global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension appThemeBindingExtension = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension ();
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension3 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.BindingExtension bindingExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension ();
			// Cancel button of the header strip; the Save button below is configured the same way
			// apart from caption, column, alignment and command.
			global::Microsoft.Maui.Controls.Button button = new global::Microsoft.Maui.Controls.Button ();
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension4 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.BindingExtension bindingExtension2 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension ();
			global::Microsoft.Maui.Controls.Button button2 = new global::Microsoft.Maui.Controls.Button ();
			global::Microsoft.Maui.Controls.Grid grid3 = new global::Microsoft.Maui.Controls.Grid ();
			global::Microsoft.Maui.Controls.StackLayout stackLayout4 = new global::Microsoft.Maui.Controls.StackLayout ();
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension5 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			// Both list templates start empty; their content factories are attached later, after
			// the list and its ancestors exist, because the loaders need references to those
			// ancestors.
			global::Microsoft.Maui.Controls.DataTemplate dataTemplate = new global::Microsoft.Maui.Controls.DataTemplate ();
			global::Microsoft.Maui.Controls.DataTemplate dataTemplate2 = new global::Microsoft.Maui.Controls.DataTemplate ();
			// The list is created here but its name, field and properties are applied further
			// down; creation order does not affect layout, only the order of the Children.Add
			// calls does.
			global::Syncfusion.Maui.ListView.SfListView tagsListView = new global::Syncfusion.Maui.ListView.SfListView ();
			global::Microsoft.Maui.Controls.Xaml.BindingExtension bindingExtension3 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension ();
			global::Microsoft.Maui.Controls.Xaml.BindingExtension bindingExtension5 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension ();
			global::Microsoft.Maui.Controls.Xaml.DynamicResourceExtension dynamicResourceExtension = new global::Microsoft.Maui.Controls.Xaml.DynamicResourceExtension ();
			global::Microsoft.Maui.Controls.Label label = new global::Microsoft.Maui.Controls.Label ();
			global::Microsoft.Maui.Controls.Xaml.BindingExtension bindingExtension6 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension ();
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension6 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.BindingExtension bindingExtension7 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension ();
			global::Syncfusion.Maui.Buttons.SfButton sfButton = new global::Syncfusion.Maui.Buttons.SfButton ();
			global::Microsoft.Maui.Controls.StackLayout stackLayout5 = new global::Microsoft.Maui.Controls.StackLayout ();
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension7 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.BindingExtension bindingExtension4 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension ();
			global::Microsoft.Maui.Controls.Xaml.BindingExtension bindingExtension8 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension ();
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension8 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension9 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension appThemeBindingExtension3 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension ();
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension10 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension staticResourceExtension11 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension appThemeBindingExtension4 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension ();
			global::Microsoft.Maui.Controls.Xaml.DynamicResourceExtension dynamicResourceExtension2 = new global::Microsoft.Maui.Controls.Xaml.DynamicResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.DynamicResourceExtension dynamicResourceExtension3 = new global::Microsoft.Maui.Controls.Xaml.DynamicResourceExtension ();
			global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension appThemeBindingExtension5 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension ();
			global::Syncfusion.Maui.Popup.PopupStyle popupStyle = new global::Syncfusion.Maui.Popup.PopupStyle ();
			global::Microsoft.Maui.Controls.DataTemplate dataTemplate7 = new global::Microsoft.Maui.Controls.DataTemplate ();
			// Created early so it can be registered by name with the other elements; its bindings,
			// style and template are applied near the end.
			global::Syncfusion.Maui.Popup.SfPopup tagEditPopup = new global::Syncfusion.Maui.Popup.SfPopup ();
			global::Microsoft.Maui.Controls.StackLayout stackLayout = new global::Microsoft.Maui.Controls.StackLayout ();
			global::Microsoft.Maui.Controls.ScrollView scrollView = new global::Microsoft.Maui.Controls.ScrollView ();
			global::Microsoft.Maui.Controls.Border border = new global::Microsoft.Maui.Controls.Border ();
			global::Microsoft.Maui.Controls.Grid grid = new global::Microsoft.Maui.Controls.Grid ();
			// Reuses a name scope already attached to the page if there is one, otherwise makes a
			// new one, and attaches it so that FindByName on the page sees the names registered
			// below.
			global::Microsoft.Maui.Controls.Internals.INameScope __ns = global::Microsoft.Maui.Controls.Internals.NameScope.GetNameScope (this) ?? new global::Microsoft.Maui.Controls.Internals.NameScope ();
			global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope (this, __ns);
			// __namescope0 is the same object as __ns, viewed as the concrete NameScope type that
			// the value providers and template loaders take.
			global::Microsoft.Maui.Controls.Internals.NameScope __namescope0 = (global::Microsoft.Maui.Controls.Internals.NameScope)__ns;
			// These two further scopes are not attached to any element in this method; they are
			// only handed to the template loaders.
			global::Microsoft.Maui.Controls.Internals.NameScope __namescope1 = new global::Microsoft.Maui.Controls.Internals.NameScope ();
			global::Microsoft.Maui.Controls.Internals.NameScope __namescope2 = new global::Microsoft.Maui.Controls.Internals.NameScope ();
			// Each element built here records the page scope in transientNamescope, so they all
			// share one set of registered names.
			grid.transientNamescope = __namescope0;
			stackLayout4.transientNamescope = __namescope0;
			grid3.transientNamescope = __namescope0;
			button.transientNamescope = __namescope0;
			button2.transientNamescope = __namescope0;
			border.transientNamescope = __namescope0;
			scrollView.transientNamescope = __namescope0;
			stackLayout.transientNamescope = __namescope0;
			tagsListView.transientNamescope = __namescope0;
			// Registering the name lets FindByName("TagsListView") on the page return this list;
			// the field assignment further down gives the code-behind direct access without a
			// lookup.
			__ns.RegisterName ("TagsListView", tagsListView);
			// StyleId takes the registered name only when nothing has set it, so an explicitly
			// assigned StyleId is kept.
			if (tagsListView.StyleId == null)
				tagsListView.StyleId = "TagsListView";
			stackLayout5.transientNamescope = __namescope0;
			label.transientNamescope = __namescope0;
			sfButton.transientNamescope = __namescope0;
			tagEditPopup.transientNamescope = __namescope0;
			// The popup is the second and last named element; the empty-state label and button
			// stay unnamed and are reached only through bindings.
			__ns.RegisterName ("TagEditPopup", tagEditPopup);
			if (tagEditPopup.StyleId == null)
				tagEditPopup.StyleId = "TagEditPopup";
			popupStyle.transientNamescope = __namescope0;
			// Assigning both fields here satisfies the MemberNotNull promises on the method, so
			// the event handlers wired below can rely on them once InitializeComponent returns.
			this.TagsListView = tagsListView;
			this.TagEditPopup = tagEditPopup;
			// These keys are the ones later StaticResource lookups ask for, such as
			// BoolToStringConverter for the popup title binding, so they must be in place before
			// those lookups run.
			resourceDictionary.Add ("BoolToStringConverter", boolToStringConverter);
			resourceDictionary.Add ("InverseBooleanConverter", inverseBooleanConverter);
			resourceDictionary.Add ("TextNotEmptyConverter", textNotEmptyConverter);
			// Adding a ResourceDictionary to Resources merges it, so the converters are found by
			// key through the page's own resources.
			this.Resources.Add (resourceDictionary);
			// The style sets font size 16 and a margin; the last value assigned to each setter is
			// the one the style applies.
			setter.Property = global::Microsoft.Maui.Controls.Entry.FontSizeProperty;
			setter.Value = "16";
			setter.Value = 16d;
			style.Setters.Add (setter);
			setter2.Property = global::Microsoft.Maui.Controls.View.MarginProperty;
			setter2.Value = "10,20,10,10";
			// Four-argument Thickness is left, top, right, bottom, so an entry using this style
			// sits 20 units below whatever precedes it and 10 from the other sides.
			setter2.Value = new global::Microsoft.Maui.Thickness (10d, 20d, 10d, 10d);
			style.Setters.Add (setter2);
			// Stored under the key PopupEntryStyle and applied only where something asks for that
			// key; nothing in this method references it.
			this.Resources.Add ("PopupEntryStyle", style);
			// Three rows: 55 units for the header, a star row that takes all remaining height, and
			// 5 units at the bottom. On a page 800 units tall the middle row gets 800 - 55 - 5 =
			// 740.
			grid.SetValue (global::Microsoft.Maui.Controls.Grid.RowDefinitionsProperty, new global::Microsoft.Maui.Controls.RowDefinitionCollection (new global::Microsoft.Maui.Controls.RowDefinition (new global::Microsoft.Maui.GridLength (55d)), new global::Microsoft.Maui.Controls.RowDefinition (global::Microsoft.Maui.GridLength.Star), new global::Microsoft.Maui.Controls.RowDefinition (new global::Microsoft.Maui.GridLength (5d))));
			staticResourceExtension.Key = "Tertiary";
			// The parents array lists the object receiving the value first, then its ancestors up
			// to the page; StaticResource walks this chain looking for Tertiary, from the
			// extension through the grid to the page resources and beyond. The target here is the
			// Light property of the extension itself, found by reflection.
			global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider valueProvider = CreateValueProvider (new object[] { appThemeBindingExtension, grid, this }, global::System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty (typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension), "Light"), __namescope0, 27, 11);
			// ProvideValue resolves the key now, once; later replacement of that resource does not
			// reach this extension, unlike the dynamic resources used for the label and the popup
			// header.
			appThemeBindingExtension.Light = staticResourceExtension.ProvideValue (valueProvider);
			staticResourceExtension2.Key = "BackgroundColorDK";
			valueProvider = CreateValueProvider (new object[] { appThemeBindingExtension, grid, this }, global::System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty (typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension), "Dark"), __namescope0, 27, 11);
			appThemeBindingExtension.Dark = staticResourceExtension2.ProvideValue (valueProvider);
			// Light and Dark must both be filled before ProvideValue is called, because the
			// extension builds its binding from the values it holds at that moment.
			valueProvider = CreateValueProvider (new object[] { grid, this }, global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, __namescope0, 27, 11);
			// The binding goes on the root grid's BackgroundColor, giving one background behind
			// the header, the content and the bottom strip.
			grid.SetBinding (global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)appThemeBindingExtension).ProvideValue (valueProvider));
			// Row 0 of the root grid is the fixed 55-unit header row.
			stackLayout4.SetValue (global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
			stackLayout4.SetValue (global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Fill);
			stackLayout4.SetValue (global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Fill);
			// Five units of padding on the left and right only, none top or bottom.
			stackLayout4.SetValue (global::Microsoft.Maui.Controls.Layout.PaddingProperty, new global::Microsoft.Maui.Thickness (5d, 0d, 5d, 0d));
			grid3.SetValue (global::Microsoft.Maui.Controls.Grid.RowDefinitionsProperty, new global::Microsoft.Maui.Controls.RowDefinitionCollection (new global::Microsoft.Maui.Controls.RowDefinition (global::Microsoft.Maui.GridLength.Star)));
			// Two columns of 0.5 star each split the width equally. With a 400-unit header,
			// padding leaves 390, the 10-unit right margin below leaves 380, so each column gets
			// 190.
			grid3.SetValue (global::Microsoft.Maui.Controls.Grid.ColumnDefinitionsProperty, new global::Microsoft.Maui.Controls.ColumnDefinitionCollection (new global::Microsoft.Maui.Controls.ColumnDefinition (new global::Microsoft.Maui.GridLength (0.5, global::Microsoft.Maui.GridUnitType.Star)), new global::Microsoft.Maui.Controls.ColumnDefinition (new global::Microsoft.Maui.GridLength (0.5, global::Microsoft.Maui.GridUnitType.Star))));
			// Height 55 matches the fixed first row of the root grid so the button strip fills it
			// exactly.
			grid3.SetValue (global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, 55d);
			grid3.SetValue (global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness (0d, 0d, 10d, 0d));
			// Button captions are fixed strings, not bound.
			button.SetValue (global::Microsoft.Maui.Controls.Button.TextProperty, "Cancel");
			staticResourceExtension3.Key = "TextButton";
			// The TextButton style is found by walking from the button through grid3, stackLayout4
			// and the root grid to the page; the button is not yet in grid3's Children at this
			// point, which is why the chain is passed explicitly instead of being read from the
			// tree.
			valueProvider = CreateValueProvider (new object[] { button, grid3, stackLayout4, grid, this }, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, __namescope0, 38, 25);
			button.SetValue (global::Microsoft.Maui.Controls.VisualElement.StyleProperty, staticResourceExtension3.ProvideValue(valueProvider));
			button.SetValue (global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
			button.SetValue (global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
			button.SetValue (global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
			button.SetValue (global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
			// The binding has no source, so CancelChangesCommand is read from the button's
			// inherited BindingContext; until the page gets a context with that property the
			// button has no command.
			bindingExtension.Path = "CancelChangesCommand";
			// ProvideValue receives null because a plain binding needs no service information to
			// build itself.
			button.SetBinding (global::Microsoft.Maui.Controls.Button.CommandProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)bindingExtension).ProvideValue (null));
			grid3.Children.Add (button);
			button2.SetValue (global::Microsoft.Maui.Controls.Button.TextProperty, "Save");
			staticResourceExtension4.Key = "TextButton";
			valueProvider = CreateValueProvider (new object[] { button2, grid3, stackLayout4, grid, this }, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, __namescope0, 45, 25);
			button2.SetValue (global::Microsoft.Maui.Controls.VisualElement.StyleProperty, staticResourceExtension4.ProvideValue(valueProvider));
			button2.SetValue (global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
			// Cancel sits in column 0 aligned to the start and Save in column 1 aligned to the
			// end, pushing the two buttons to opposite edges of the strip.
			button2.SetValue (global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.End);
			button2.SetValue (global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
			button2.SetValue (global::Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
			// SaveTagsCommand resolves the same way as the cancel command, against the inherited
			// BindingContext.
			bindingExtension2.Path = "SaveTagsCommand";
			button2.SetBinding (global::Microsoft.Maui.Controls.Button.CommandProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)bindingExtension2).ProvideValue (null));
			grid3.Children.Add (button2);
			stackLayout4.Children.Add (grid3);
			// The header is complete before it is added, so the root grid receives a fully
			// configured subtree.
			grid.Children.Add (stackLayout4);
			// The border occupies the star row, which holds all the scrolling content.
			border.SetValue (global::Microsoft.Maui.Controls.Grid.RowProperty, 1);
			staticResourceExtension5.Key = "BorderItem";
			valueProvider = CreateValueProvider (new object[] { border, grid, this }, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, __namescope0, 55, 17);
			border.SetValue (global::Microsoft.Maui.Controls.VisualElement.StyleProperty, staticResourceExtension5.ProvideValue(valueProvider));
			// Two-argument Thickness is horizontal then vertical: 10 units left and right, none
			// top and bottom.
			border.SetValue (global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness (10d, 0d));
			// Padding is 20 left, 20 top, 10 right and none at the bottom.
			border.SetValue (global::Microsoft.Maui.Controls.Border.PaddingProperty, new global::Microsoft.Maui.Thickness (20d, 20d, 10d, 0d));
			// The outer scroll view hides its own vertical bar while the list inside always shows
			// its bar, so at most one vertical indicator appears.
			scrollView.SetValue (global::Microsoft.Maui.Controls.ScrollView.VerticalScrollBarVisibilityProperty, global::Microsoft.Maui.ScrollBarVisibility.Never);
			tagsListView.SetValue (global::Syncfusion.Maui.ListView.SfListView.ScrollBarVisibilityProperty, global::Microsoft.Maui.ScrollBarVisibility.Always);
			// Multiple selection lets several tags be selected at once; each tap is also reported
			// to TagsListView_OnItemTapped.
			tagsListView.SetValue (global::Syncfusion.Maui.ListView.SfListView.SelectionModeProperty, global::Syncfusion.Maui.ListView.SelectionMode.Multiple);
			tagsListView.ItemTapped += new global::System.EventHandler<global::Syncfusion.Maui.ListView.ItemTappedEventArgs> (TagsListView_OnItemTapped);
			tagsListView.SetValue (global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Fill);
			// dataTemplate3 is another reference to dataTemplate, so setting LoadTemplate through
			// it changes the same object that is assigned to the list below.
			global::Microsoft.Maui.Controls.DataTemplate dataTemplate3 = dataTemplate;
			// The loader builds the group header content whenever the template is instantiated,
			// which happens after this method has returned, so it carries its own copies of the
			// name scopes and the ancestor chain.
			global::PrayerJourney.Views.TagEditPage.GroupHeaderTemplateLoader dataTemplate4 = new global::PrayerJourney.Views.TagEditPage.GroupHeaderTemplateLoader();
			// All 135 slots from _scope0 to _scope134 are filled: _scope12 to _scope14 get
			// __namescope1, _scope15 to _scope17 get __namescope2, and the other 129 get the page
			// scope. The row and popup loaders receive the same pattern.
			dataTemplate4._scope0 = __namescope0;
			dataTemplate4._scope1 = __namescope0;
			dataTemplate4._scope2 = __namescope0;
			dataTemplate4._scope3 = __namescope0;
			dataTemplate4._scope4 = __namescope0;
			dataTemplate4._scope5 = __namescope0;
			dataTemplate4._scope6 = __namescope0;
			dataTemplate4._scope7 = __namescope0;
			dataTemplate4._scope8 = __namescope0;
			dataTemplate4._scope9 = __namescope0;
			dataTemplate4._scope10 = __namescope0;
			dataTemplate4._scope11 = __namescope0;
			dataTemplate4._scope12 = __namescope1;
			dataTemplate4._scope13 = __namescope1;
			dataTemplate4._scope14 = __namescope1;
			dataTemplate4._scope15 = __namescope2;
			dataTemplate4._scope16 = __namescope2;
			dataTemplate4._scope17 = __namescope2;
			dataTemplate4._scope18 = __namescope0;
			dataTemplate4._scope19 = __namescope0;
			dataTemplate4._scope20 = __namescope0;
			dataTemplate4._scope21 = __namescope0;
			dataTemplate4._scope22 = __namescope0;
			dataTemplate4._scope23 = __namescope0;
			dataTemplate4._scope24 = __namescope0;
			dataTemplate4._scope25 = __namescope0;
			dataTemplate4._scope26 = __namescope0;
			dataTemplate4._scope27 = __namescope0;
			dataTemplate4._scope28 = __namescope0;
			dataTemplate4._scope29 = __namescope0;
			dataTemplate4._scope30 = __namescope0;
			dataTemplate4._scope31 = __namescope0;
			dataTemplate4._scope32 = __namescope0;
			dataTemplate4._scope33 = __namescope0;
			dataTemplate4._scope34 = __namescope0;
			dataTemplate4._scope35 = __namescope0;
			dataTemplate4._scope36 = __namescope0;
			dataTemplate4._scope37 = __namescope0;
			dataTemplate4._scope38 = __namescope0;
			dataTemplate4._scope39 = __namescope0;
			dataTemplate4._scope40 = __namescope0;
			dataTemplate4._scope41 = __namescope0;
			dataTemplate4._scope42 = __namescope0;
			dataTemplate4._scope43 = __namescope0;
			dataTemplate4._scope44 = __namescope0;
			dataTemplate4._scope45 = __namescope0;
			dataTemplate4._scope46 = __namescope0;
			dataTemplate4._scope47 = __namescope0;
			dataTemplate4._scope48 = __namescope0;
			dataTemplate4._scope49 = __namescope0;
			dataTemplate4._scope50 = __namescope0;
			dataTemplate4._scope51 = __namescope0;
			dataTemplate4._scope52 = __namescope0;
			dataTemplate4._scope53 = __namescope0;
			dataTemplate4._scope54 = __namescope0;
			dataTemplate4._scope55 = __namescope0;
			dataTemplate4._scope56 = __namescope0;
			dataTemplate4._scope57 = __namescope0;
			dataTemplate4._scope58 = __namescope0;
			dataTemplate4._scope59 = __namescope0;
			dataTemplate4._scope60 = __namescope0;
			dataTemplate4._scope61 = __namescope0;
			dataTemplate4._scope62 = __namescope0;
			dataTemplate4._scope63 = __namescope0;
			dataTemplate4._scope64 = __namescope0;
			dataTemplate4._scope65 = __namescope0;
			dataTemplate4._scope66 = __namescope0;
			dataTemplate4._scope67 = __namescope0;
			dataTemplate4._scope68 = __namescope0;
			dataTemplate4._scope69 = __namescope0;
			dataTemplate4._scope70 = __namescope0;
			dataTemplate4._scope71 = __namescope0;
			dataTemplate4._scope72 = __namescope0;
			dataTemplate4._scope73 = __namescope0;
			dataTemplate4._scope74 = __namescope0;
			dataTemplate4._scope75 = __namescope0;
			dataTemplate4._scope76 = __namescope0;
			dataTemplate4._scope77 = __namescope0;
			dataTemplate4._scope78 = __namescope0;
			dataTemplate4._scope79 = __namescope0;
			dataTemplate4._scope80 = __namescope0;
			dataTemplate4._scope81 = __namescope0;
			dataTemplate4._scope82 = __namescope0;
			dataTemplate4._scope83 = __namescope0;
			dataTemplate4._scope84 = __namescope0;
			dataTemplate4._scope85 = __namescope0;
			dataTemplate4._scope86 = __namescope0;
			dataTemplate4._scope87 = __namescope0;
			dataTemplate4._scope88 = __namescope0;
			dataTemplate4._scope89 = __namescope0;
			dataTemplate4._scope90 = __namescope0;
			dataTemplate4._scope91 = __namescope0;
			dataTemplate4._scope92 = __namescope0;
			dataTemplate4._scope93 = __namescope0;
			dataTemplate4._scope94 = __namescope0;
			dataTemplate4._scope95 = __namescope0;
			dataTemplate4._scope96 = __namescope0;
			dataTemplate4._scope97 = __namescope0;
			dataTemplate4._scope98 = __namescope0;
			dataTemplate4._scope99 = __namescope0;
			dataTemplate4._scope100 = __namescope0;
			dataTemplate4._scope101 = __namescope0;
			dataTemplate4._scope102 = __namescope0;
			dataTemplate4._scope103 = __namescope0;
			dataTemplate4._scope104 = __namescope0;
			dataTemplate4._scope105 = __namescope0;
			dataTemplate4._scope106 = __namescope0;
			dataTemplate4._scope107 = __namescope0;
			dataTemplate4._scope108 = __namescope0;
			dataTemplate4._scope109 = __namescope0;
			dataTemplate4._scope110 = __namescope0;
			dataTemplate4._scope111 = __namescope0;
			dataTemplate4._scope112 = __namescope0;
			dataTemplate4._scope113 = __namescope0;
			dataTemplate4._scope114 = __namescope0;
			dataTemplate4._scope115 = __namescope0;
			dataTemplate4._scope116 = __namescope0;
			dataTemplate4._scope117 = __namescope0;
			dataTemplate4._scope118 = __namescope0;
			dataTemplate4._scope119 = __namescope0;
			dataTemplate4._scope120 = __namescope0;
			dataTemplate4._scope121 = __namescope0;
			dataTemplate4._scope122 = __namescope0;
			dataTemplate4._scope123 = __namescope0;
			dataTemplate4._scope124 = __namescope0;
			dataTemplate4._scope125 = __namescope0;
			dataTemplate4._scope126 = __namescope0;
			dataTemplate4._scope127 = __namescope0;
			dataTemplate4._scope128 = __namescope0;
			dataTemplate4._scope129 = __namescope0;
			dataTemplate4._scope130 = __namescope0;
			dataTemplate4._scope131 = __namescope0;
			dataTemplate4._scope132 = __namescope0;
			dataTemplate4._scope133 = __namescope0;
			dataTemplate4._scope134 = __namescope0;
			// The ancestor chain runs from the template through the list, the scrolling stack, the
			// scroll view, the border and the root grid to the page, in the same inner-to-outer
			// order the value providers use, so lookups in templated content can climb to the page
			// resources.
			dataTemplate4.parentValues = new object[] { dataTemplate,  tagsListView,  stackLayout,  scrollView,  border,  grid, this};
			dataTemplate4.root = this;
			// DataTemplate calls LoadTemplate each time it creates content, so every group header
			// gets a fresh set of views from the loader.
			dataTemplate3.LoadTemplate = dataTemplate4.LoadDataTemplate;
			// The template is assigned only after its loader is attached, so the list never sees a
			// template without a content factory.
			tagsListView.SetValue (global::Syncfusion.Maui.ListView.SfListView.GroupHeaderTemplateProperty, dataTemplate);
			// Item rows follow the same pattern with their own loader; only the loader type and
			// the template object differ.
			global::Microsoft.Maui.Controls.DataTemplate dataTemplate5 = dataTemplate2;
			global::PrayerJourney.Views.TagEditPage.TagRowTemplateLoader dataTemplate6 = new global::PrayerJourney.Views.TagEditPage.TagRowTemplateLoader();
			dataTemplate6._scope0 = __namescope0;
			dataTemplate6._scope1 = __namescope0;
			dataTemplate6._scope2 = __namescope0;
			dataTemplate6._scope3 = __namescope0;
			dataTemplate6._scope4 = __namescope0;
			dataTemplate6._scope5 = __namescope0;
			dataTemplate6._scope6 = __namescope0;
			dataTemplate6._scope7 = __namescope0;
			dataTemplate6._scope8 = __namescope0;
			dataTemplate6._scope9 = __namescope0;
			dataTemplate6._scope10 = __namescope0;
			dataTemplate6._scope11 = __namescope0;
			dataTemplate6._scope12 = __namescope1;
			dataTemplate6._scope13 = __namescope1;
			dataTemplate6._scope14 = __namescope1;
			dataTemplate6._scope15 = __namescope2;
			dataTemplate6._scope16 = __namescope2;
			dataTemplate6._scope17 = __namescope2;
			dataTemplate6._scope18 = __namescope0;
			dataTemplate6._scope19 = __namescope0;
			dataTemplate6._scope20 = __namescope0;
			dataTemplate6._scope21 = __namescope0;
			dataTemplate6._scope22 = __namescope0;
			dataTemplate6._scope23 = __namescope0;
			dataTemplate6._scope24 = __namescope0;
			dataTemplate6._scope25 = __namescope0;
			dataTemplate6._scope26 = __namescope0;
			dataTemplate6._scope27 = __namescope0;
			dataTemplate6._scope28 = __namescope0;
			dataTemplate6._scope29 = __namescope0;
			dataTemplate6._scope30 = __namescope0;
			dataTemplate6._scope31 = __namescope0;
			dataTemplate6._scope32 = __namescope0;
			dataTemplate6._scope33 = __namescope0;
			dataTemplate6._scope34 = __namescope0;
			dataTemplate6._scope35 = __namescope0;
			dataTemplate6._scope36 = __namescope0;
			dataTemplate6._scope37 = __namescope0;
			dataTemplate6._scope38 = __namescope0;
			dataTemplate6._scope39 = __namescope0;
			dataTemplate6._scope40 = __namescope0;
			dataTemplate6._scope41 = __namescope0;
			dataTemplate6._scope42 = __namescope0;
			dataTemplate6._scope43 = __namescope0;
			dataTemplate6._scope44 = __namescope0;
			dataTemplate6._scope45 = __namescope0;
			dataTemplate6._scope46 = __namescope0;
			dataTemplate6._scope47 = __namescope0;
			dataTemplate6._scope48 = __namescope0;
			dataTemplate6._scope49 = __namescope0;
			dataTemplate6._scope50 = __namescope0;
			dataTemplate6._scope51 = __namescope0;
			dataTemplate6._scope52 = __namescope0;
			dataTemplate6._scope53 = __namescope0;
			dataTemplate6._scope54 = __namescope0;
			dataTemplate6._scope55 = __namescope0;
			dataTemplate6._scope56 = __namescope0;
			dataTemplate6._scope57 = __namescope0;
			dataTemplate6._scope58 = __namescope0;
			dataTemplate6._scope59 = __namescope0;
			dataTemplate6._scope60 = __namescope0;
			dataTemplate6._scope61 = __namescope0;
			dataTemplate6._scope62 = __namescope0;
			dataTemplate6._scope63 = __namescope0;
			dataTemplate6._scope64 = __namescope0;
			dataTemplate6._scope65 = __namescope0;
			dataTemplate6._scope66 = __namescope0;
			dataTemplate6._scope67 = __namescope0;
			dataTemplate6._scope68 = __namescope0;
			dataTemplate6._scope69 = __namescope0;
			dataTemplate6._scope70 = __namescope0;
			dataTemplate6._scope71 = __namescope0;
			dataTemplate6._scope72 = __namescope0;
			dataTemplate6._scope73 = __namescope0;
			dataTemplate6._scope74 = __namescope0;
			dataTemplate6._scope75 = __namescope0;
			dataTemplate6._scope76 = __namescope0;
			dataTemplate6._scope77 = __namescope0;
			dataTemplate6._scope78 = __namescope0;
			dataTemplate6._scope79 = __namescope0;
			dataTemplate6._scope80 = __namescope0;
			dataTemplate6._scope81 = __namescope0;
			dataTemplate6._scope82 = __namescope0;
			dataTemplate6._scope83 = __namescope0;
			dataTemplate6._scope84 = __namescope0;
			dataTemplate6._scope85 = __namescope0;
			dataTemplate6._scope86 = __namescope0;
			dataTemplate6._scope87 = __namescope0;
			dataTemplate6._scope88 = __namescope0;
			dataTemplate6._scope89 = __namescope0;
			dataTemplate6._scope90 = __namescope0;
			dataTemplate6._scope91 = __namescope0;
			dataTemplate6._scope92 = __namescope0;
			dataTemplate6._scope93 = __namescope0;
			dataTemplate6._scope94 = __namescope0;
			dataTemplate6._scope95 = __namescope0;
			dataTemplate6._scope96 = __namescope0;
			dataTemplate6._scope97 = __namescope0;
			dataTemplate6._scope98 = __namescope0;
			dataTemplate6._scope99 = __namescope0;
			dataTemplate6._scope100 = __namescope0;
			dataTemplate6._scope101 = __namescope0;
			dataTemplate6._scope102 = __namescope0;
			dataTemplate6._scope103 = __namescope0;
			dataTemplate6._scope104 = __namescope0;
			dataTemplate6._scope105 = __namescope0;
			dataTemplate6._scope106 = __namescope0;
			dataTemplate6._scope107 = __namescope0;
			dataTemplate6._scope108 = __namescope0;
			dataTemplate6._scope109 = __namescope0;
			dataTemplate6._scope110 = __namescope0;
			dataTemplate6._scope111 = __namescope0;
			dataTemplate6._scope112 = __namescope0;
			dataTemplate6._scope113 = __namescope0;
			dataTemplate6._scope114 = __namescope0;
			dataTemplate6._scope115 = __namescope0;
			dataTemplate6._scope116 = __namescope0;
			dataTemplate6._scope117 = __namescope0;
			dataTemplate6._scope118 = __namescope0;
			dataTemplate6._scope119 = __namescope0;
			dataTemplate6._scope120 = __namescope0;
			dataTemplate6._scope121 = __namescope0;
			dataTemplate6._scope122 = __namescope0;
			dataTemplate6._scope123 = __namescope0;
			dataTemplate6._scope124 = __namescope0;
			dataTemplate6._scope125 = __namescope0;
			dataTemplate6._scope126 = __namescope0;
			dataTemplate6._scope127 = __namescope0;
			dataTemplate6._scope128 = __namescope0;
			dataTemplate6._scope129 = __namescope0;
			dataTemplate6._scope130 = __namescope0;
			dataTemplate6._scope131 = __namescope0;
			dataTemplate6._scope132 = __namescope0;
			dataTemplate6._scope133 = __namescope0;
			dataTemplate6._scope134 = __namescope0;
			// Same chain as for the header template, starting from dataTemplate2.
			dataTemplate6.parentValues = new object[] { dataTemplate2,  tagsListView,  stackLayout,  scrollView,  border,  grid, this};
			dataTemplate6.root = this;
			dataTemplate5.LoadTemplate = dataTemplate6.LoadDataTemplate;
			// ItemTemplate decides the view built for each tag row.
			tagsListView.SetValue (global::Syncfusion.Maui.ListView.SfListView.ItemTemplateProperty, dataTemplate2);
			// The list is the first child of the scrolling stack, followed by the empty-state
			// block and then the popup.
			stackLayout.Children.Add (tagsListView);
			bindingExtension3.Path = "IsTagListEmpty";
			// The empty-state block is shown only while IsTagListEmpty on the BindingContext is
			// true; the list has no visibility binding here.
			stackLayout5.SetBinding (global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)bindingExtension3).ProvideValue (null));
			stackLayout5.SetValue (global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Center);
			// CenterAndExpand lets the block take leftover vertical space in the stack and center
			// itself in it.
			stackLayout5.SetValue (global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.CenterAndExpand);
			stackLayout5.SetValue (global::Microsoft.Maui.Controls.Layout.PaddingProperty, new global::Microsoft.Maui.Thickness (20d));
			// Padding of 20 on every side and 15 units between the message and the button.
			stackLayout5.SetValue (global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 15d);
			// Message text comes from NoTagLabelMsg on the BindingContext and is centered both as
			// a view and as text, so wrapped lines stay centered too.
			bindingExtension5.Path = "NoTagLabelMsg";
			label.SetBinding (global::Microsoft.Maui.Controls.Label.TextProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)bindingExtension5).ProvideValue (null));
			label.SetValue (global::Microsoft.Maui.Controls.Label.FontAttributesProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
			label.SetValue (global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Center);
			label.SetValue (global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Center);
			// Gray500 is a dynamic resource, so the label colour follows any later replacement of
			// that resource instead of being fixed at load time.
			dynamicResourceExtension.Key = "Gray500";
			// Only the key is taken from the extension's result; SetDynamicResource then keeps the
			// label tied to that key.
			valueProvider = CreateValueProvider (new object[] { label, stackLayout5, stackLayout, scrollView, border, grid, this }, global::Microsoft.Maui.Controls.Label.TextColorProperty, __namescope0, 124, 32);
			((global::Microsoft.Maui.Controls.Internals.IDynamicResourceHandler)label).SetDynamicResource (global::Microsoft.Maui.Controls.Label.TextColorProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.Internals.DynamicResource>)dynamicResourceExtension).ProvideValue(valueProvider).Key);
			stackLayout5.Children.Add (label);
			bindingExtension6.Path = "NoTagButtonMsg";
			// Button text is bound to NoTagButtonMsg, so the wording comes from the BindingContext
			// rather than the layout.
			sfButton.SetBinding (global::Syncfusion.Maui.Core.ButtonBase.TextProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)bindingExtension6).ProvideValue (null));
			staticResourceExtension6.Key = "ButtonStyle";
			valueProvider = CreateValueProvider (new object[] { sfButton, stackLayout5, stackLayout, scrollView, border, grid, this }, global::Microsoft.Maui.Controls.VisualElement.StyleProperty, __namescope0, 126, 33);
			sfButton.SetValue (global::Microsoft.Maui.Controls.VisualElement.StyleProperty, staticResourceExtension6.ProvideValue(valueProvider));
			sfButton.SetValue (global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Center);
			// Fixed width of 250 centered horizontally, with 10 units of horizontal padding and 10
			// units of space above it.
			sfButton.SetValue (global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, 250d);
			sfButton.SetValue (global::Syncfusion.Maui.Core.ButtonBase.PaddingProperty, new global::Microsoft.Maui.Thickness (10d, 0d));
			sfButton.SetValue (global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness (0d, 10d, 0d, 0d));
			// ShowAddOrEditPopupCommand is resolved from the BindingContext like the other
			// commands.
			bindingExtension7.Path = "ShowAddOrEditPopupCommand";
			sfButton.SetBinding (global::Syncfusion.Maui.Core.ButtonBase.CommandProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)bindingExtension7).ProvideValue (null));
			stackLayout5.Children.Add (sfButton);
			stackLayout.Children.Add (stackLayout5);
			// StaysOpen false lets a tap outside the popup close it.
			tagEditPopup.SetValue (global::Syncfusion.Maui.Popup.SfPopup.StaysOpenProperty, false);
			staticResourceExtension7.Key = "BoolToStringConverter";
			// The target here is the Converter property of bindingExtension4, reached by
			// reflection, and the chain starts at that binding extension and continues through the
			// popup to the page, where the converter was registered under BoolToStringConverter.
			valueProvider = CreateValueProvider (new object[] { bindingExtension4, tagEditPopup, stackLayout, scrollView, border, grid, this }, global::System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty (typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension), "Converter"), __namescope0, 138, 25);
			bindingExtension4.Converter = (global::Microsoft.Maui.Controls.IValueConverter)staticResourceExtension7.ProvideValue (valueProvider);
			// The parameter string is passed unchanged to the converter together with the value of
			// PopupViewModel.IsEditMode; what title comes out is decided by BoolToStringConverter.
			bindingExtension4.ConverterParameter = "Edit,Add";
			// The dotted path reads IsEditMode from the PopupViewModel property of the
			// BindingContext and updates the title when either one raises a change notification.
			bindingExtension4.Path = "PopupViewModel.IsEditMode";
			tagEditPopup.SetBinding (global::Syncfusion.Maui.Popup.SfPopup.HeaderTitleProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)bindingExtension4).ProvideValue (null));
			// Neither a close button nor a footer is shown, so the popup closes through an outside
			// tap or a change to the bound IsPopupOpen value.
			tagEditPopup.SetValue (global::Syncfusion.Maui.Popup.SfPopup.ShowCloseButtonProperty, false);
			bindingExtension8.Path = "IsPopupOpen";
			// Opening and closing follow IsPopupOpen on the BindingContext; TagEditPopup_OnOpened
			// runs whenever the popup raises Opened.
			tagEditPopup.SetBinding (global::Syncfusion.Maui.Popup.SfPopup.IsOpenProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)bindingExtension8).ProvideValue (null));
			tagEditPopup.SetValue (global::Syncfusion.Maui.Popup.SfPopup.AnimationModeProperty, global::Syncfusion.Maui.Popup.PopupAnimationMode.Fade);
			tagEditPopup.Opened += new global::System.EventHandler (TagEditPopup_OnOpened);
			// Height auto-sizing fits the popup's height to its content, while the width is left
			// to the popup's default.
			tagEditPopup.SetValue (global::Syncfusion.Maui.Popup.SfPopup.AutoSizeModeProperty, global::Syncfusion.Maui.Popup.PopupAutoSizeMode.Height);
			tagEditPopup.SetValue (global::Syncfusion.Maui.Popup.SfPopup.ShowFooterProperty, false);
			staticResourceExtension8.Key = "White";
			valueProvider = CreateValueProvider (new object[] { appThemeBindingExtension3, popupStyle, tagEditPopup, stackLayout, scrollView, border, grid, this }, global::System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty (typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension), "Light"), __namescope0, 148, 33);
			appThemeBindingExtension3.Light = staticResourceExtension8.ProvideValue (valueProvider);
			staticResourceExtension9.Key = "BackgroundColorDK";
			valueProvider = CreateValueProvider (new object[] { appThemeBindingExtension3, popupStyle, tagEditPopup, stackLayout, scrollView, border, grid, this }, global::System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty (typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension), "Dark"), __namescope0, 148, 33);
			appThemeBindingExtension3.Dark = staticResourceExtension9.ProvideValue (valueProvider);
			// Background follows the theme: the White resource in light mode and BackgroundColorDK
			// in dark mode.
			valueProvider = CreateValueProvider (new object[] { popupStyle, tagEditPopup, stackLayout, scrollView, border, grid, this }, global::Syncfusion.Maui.Popup.PopupStyle.PopupBackgroundProperty, __namescope0, 148, 33);
			popupStyle.SetBinding (global::Syncfusion.Maui.Popup.PopupStyle.PopupBackgroundProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)appThemeBindingExtension3).ProvideValue (valueProvider));
			// Rounds the popup frame with 15-unit corners.
			popupStyle.SetValue (global::Syncfusion.Maui.Popup.PopupStyle.CornerRadiusProperty, new global::Microsoft.Maui.CornerRadius (15d));
			staticResourceExtension10.Key = "Tertiary";
			valueProvider = CreateValueProvider (new object[] { appThemeBindingExtension4, popupStyle, tagEditPopup, stackLayout, scrollView, border, grid, this }, global::System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty (typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension), "Light"), __namescope0, 150, 33);
			appThemeBindingExtension4.Light = staticResourceExtension10.ProvideValue (valueProvider);
			staticResourceExtension11.Key = "Gray600";
			valueProvider = CreateValueProvider (new object[] { appThemeBindingExtension4, popupStyle, tagEditPopup, stackLayout, scrollView, border, grid, this }, global::System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty (typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension), "Dark"), __namescope0, 150, 33);
			appThemeBindingExtension4.Dark = staticResourceExtension11.ProvideValue (valueProvider);
			// Stroke colour follows the theme with Tertiary for light and Gray600 for dark, drawn
			// 5 units thick with a shadow.
			valueProvider = CreateValueProvider (new object[] { popupStyle, tagEditPopup, stackLayout, scrollView, border, grid, this }, global::Syncfusion.Maui.Popup.PopupStyle.StrokeProperty, __namescope0, 150, 33);
			popupStyle.SetBinding (global::Syncfusion.Maui.Popup.PopupStyle.StrokeProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)appThemeBindingExtension4).ProvideValue (valueProvider));
			popupStyle.SetValue (global::Syncfusion.Maui.Popup.PopupStyle.StrokeThicknessProperty, 5);
			popupStyle.SetValue (global::Syncfusion.Maui.Popup.PopupStyle.HasShadowProperty, true);
			// The header title is drawn at size 20 in bold.
			popupStyle.SetValue (global::Syncfusion.Maui.Popup.PopupStyle.HeaderFontSizeProperty, 20d);
			popupStyle.SetValue (global::Syncfusion.Maui.Popup.PopupStyle.HeaderFontAttributeProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
			// Unlike the other theme values, the header colour pairs two dynamic resources,
			// Primary and White, so the extension receives DynamicResource objects rather than
			// colours resolved at this point.
			dynamicResourceExtension2.Key = "Primary";
			valueProvider = CreateValueProvider (new object[] { appThemeBindingExtension5, popupStyle, tagEditPopup, stackLayout, scrollView, border, grid, this }, global::System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty (typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension), "Light"), __namescope0, 155, 33);
			appThemeBindingExtension5.Light = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.Internals.DynamicResource>)dynamicResourceExtension2).ProvideValue (valueProvider);
			dynamicResourceExtension3.Key = "White";
			valueProvider = CreateValueProvider (new object[] { appThemeBindingExtension5, popupStyle, tagEditPopup, stackLayout, scrollView, border, grid, this }, global::System.Reflection.RuntimeReflectionExtensions.GetRuntimeProperty (typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension), "Dark"), __namescope0, 155, 33);
			appThemeBindingExtension5.Dark = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.Internals.DynamicResource>)dynamicResourceExtension3).ProvideValue (valueProvider);
			valueProvider = CreateValueProvider (new object[] { popupStyle, tagEditPopup, stackLayout, scrollView, border, grid, this }, global::Syncfusion.Maui.Popup.PopupStyle.HeaderTextColorProperty, __namescope0, 155, 33);
			popupStyle.SetBinding (global::Syncfusion.Maui.Popup.PopupStyle.HeaderTextColorProperty, ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)appThemeBindingExtension5).ProvideValue (valueProvider));
			// The style is attached only after all of its properties and bindings are set.
			tagEditPopup.SetValue (global::Syncfusion.Maui.Popup.SfPopup.PopupStyleProperty, popupStyle);
			// The popup body comes from a third loader, prepared with the same scope pattern, so
			// the body is built when the popup instantiates its ContentTemplate.
			global::PrayerJourney.Views.TagEditPage.PopupContentTemplateLoader dataTemplate8 = new global::PrayerJourney.Views.TagEditPage.PopupContentTemplateLoader();
			dataTemplate8._scope0 = __namescope0;
			dataTemplate8._scope1 = __namescope0;
			dataTemplate8._scope2 = __namescope0;
			dataTemplate8._scope3 = __namescope0;
			dataTemplate8._scope4 = __namescope0;
			dataTemplate8._scope5 = __namescope0;
			dataTemplate8._scope6 = __namescope0;
			dataTemplate8._scope7 = __namescope0;
			dataTemplate8._scope8 = __namescope0;
			dataTemplate8._scope9 = __namescope0;
			dataTemplate8._scope10 = __namescope0;
			dataTemplate8._scope11 = __namescope0;
			dataTemplate8._scope12 = __namescope1;
			dataTemplate8._scope13 = __namescope1;
			dataTemplate8._scope14 = __namescope1;
			dataTemplate8._scope15 = __namescope2;
			dataTemplate8._scope16 = __namescope2;
			dataTemplate8._scope17 = __namescope2;
			dataTemplate8._scope18 = __namescope0;
			dataTemplate8._scope19 = __namescope0;
			dataTemplate8._scope20 = __namescope0;
			dataTemplate8._scope21 = __namescope0;
			dataTemplate8._scope22 = __namescope0;
			dataTemplate8._scope23 = __namescope0;
			dataTemplate8._scope24 = __namescope0;
			dataTemplate8._scope25 = __namescope0;
			dataTemplate8._scope26 = __namescope0;
			dataTemplate8._scope27 = __namescope0;
			dataTemplate8._scope28 = __namescope0;
			dataTemplate8._scope29 = __namescope0;
			dataTemplate8._scope30 = __namescope0;
			dataTemplate8._scope31 = __namescope0;
			dataTemplate8._scope32 = __namescope0;
			dataTemplate8._scope33 = __namescope0;
			dataTemplate8._scope34 = __namescope0;
			dataTemplate8._scope35 = __namescope0;
			dataTemplate8._scope36 = __namescope0;
			dataTemplate8._scope37 = __namescope0;
			dataTemplate8._scope38 = __namescope0;
			dataTemplate8._scope39 = __namescope0;
			dataTemplate8._scope40 = __namescope0;
			dataTemplate8._scope41 = __namescope0;
			dataTemplate8._scope42 = __namescope0;
			dataTemplate8._scope43 = __namescope0;
			dataTemplate8._scope44 = __namescope0;
			dataTemplate8._scope45 = __namescope0;
			dataTemplate8._scope46 = __namescope0;
			dataTemplate8._scope47 = __namescope0;
			dataTemplate8._scope48 = __namescope0;
			dataTemplate8._scope49 = __namescope0;
			dataTemplate8._scope50 = __namescope0;
			dataTemplate8._scope51 = __namescope0;
			dataTemplate8._scope52 = __namescope0;
			dataTemplate8._scope53 = __namescope0;
			dataTemplate8._scope54 = __namescope0;
			dataTemplate8._scope55 = __namescope0;
			dataTemplate8._scope56 = __namescope0;
			dataTemplate8._scope57 = __namescope0;
			dataTemplate8._scope58 = __namescope0;
			dataTemplate8._scope59 = __namescope0;
			dataTemplate8._scope60 = __namescope0;
			dataTemplate8._scope61 = __namescope0;
			dataTemplate8._scope62 = __namescope0;
			dataTemplate8._scope63 = __namescope0;
			dataTemplate8._scope64 = __namescope0;
			dataTemplate8._scope65 = __namescope0;
			dataTemplate8._scope66 = __namescope0;
			dataTemplate8._scope67 = __namescope0;
			dataTemplate8._scope68 = __namescope0;
			dataTemplate8._scope69 = __namescope0;
			dataTemplate8._scope70 = __namescope0;
			dataTemplate8._scope71 = __namescope0;
			dataTemplate8._scope72 = __namescope0;
			dataTemplate8._scope73 = __namescope0;
			dataTemplate8._scope74 = __namescope0;
			dataTemplate8._scope75 = __namescope0;
			dataTemplate8._scope76 = __namescope0;
			dataTemplate8._scope77 = __namescope0;
			dataTemplate8._scope78 = __namescope0;
			dataTemplate8._scope79 = __namescope0;
			dataTemplate8._scope80 = __namescope0;
			dataTemplate8._scope81 = __namescope0;
			dataTemplate8._scope82 = __namescope0;
			dataTemplate8._scope83 = __namescope0;
			dataTemplate8._scope84 = __namescope0;
			dataTemplate8._scope85 = __namescope0;
			dataTemplate8._scope86 = __namescope0;
			dataTemplate8._scope87 = __namescope0;
			dataTemplate8._scope88 = __namescope0;
			dataTemplate8._scope89 = __namescope0;
			dataTemplate8._scope90 = __namescope0;
			dataTemplate8._scope91 = __namescope0;
			dataTemplate8._scope92 = __namescope0;
			dataTemplate8._scope93 = __namescope0;
			dataTemplate8._scope94 = __namescope0;
			dataTemplate8._scope95 = __namescope0;
			dataTemplate8._scope96 = __namescope0;
			dataTemplate8._scope97 = __namescope0;
			dataTemplate8._scope98 = __namescope0;
			dataTemplate8._scope99 = __namescope0;
			dataTemplate8._scope100 = __namescope0;
			dataTemplate8._scope101 = __namescope0;
			dataTemplate8._scope102 = __namescope0;
			dataTemplate8._scope103 = __namescope0;
			dataTemplate8._scope104 = __namescope0;
			dataTemplate8._scope105 = __namescope0;
			dataTemplate8._scope106 = __namescope0;
			dataTemplate8._scope107 = __namescope0;
			dataTemplate8._scope108 = __namescope0;
			dataTemplate8._scope109 = __namescope0;
			dataTemplate8._scope110 = __namescope0;
			dataTemplate8._scope111 = __namescope0;
			dataTemplate8._scope112 = __namescope0;
			dataTemplate8._scope113 = __namescope0;
			dataTemplate8._scope114 = __namescope0;
			dataTemplate8._scope115 = __namescope0;
			dataTemplate8._scope116 = __namescope0;
			dataTemplate8._scope117 = __namescope0;
			dataTemplate8._scope118 = __namescope0;
			dataTemplate8._scope119 = __namescope0;
			dataTemplate8._scope120 = __namescope0;
			dataTemplate8._scope121 = __namescope0;
			dataTemplate8._scope122 = __namescope0;
			dataTemplate8._scope123 = __namescope0;
			dataTemplate8._scope124 = __namescope0;
			dataTemplate8._scope125 = __namescope0;
			dataTemplate8._scope126 = __namescope0;
			dataTemplate8._scope127 = __namescope0;
			dataTemplate8._scope128 = __namescope0;
			dataTemplate8._scope129 = __namescope0;
			dataTemplate8._scope130 = __namescope0;
			dataTemplate8._scope131 = __namescope0;
			dataTemplate8._scope132 = __namescope0;
			dataTemplate8._scope133 = __namescope0;
			dataTemplate8._scope134 = __namescope0;
			// Ancestor chain from the popup's template through the popup up to the page, so
			// lookups in the popup body can reach the page resources, including PopupEntryStyle.
			dataTemplate8.parentValues = new object[] { dataTemplate7,  tagEditPopup,  stackLayout,  scrollView,  border,  grid, this};
			dataTemplate8.root = this;
			// Attaching the loader's method gives the popup a factory rather than a built view;
			// nothing in the popup body exists until the template is used.
			dataTemplate7.LoadTemplate = dataTemplate8.LoadDataTemplate;
			tagEditPopup.SetValue (global::Syncfusion.Maui.Popup.SfPopup.ContentTemplateProperty, dataTemplate7);
			// The popup is added to the scrolling stack as its last child, after the list and the
			// empty-state block.
			stackLayout.Children.Add (tagEditPopup);
			// Wiring goes inside out: the stack becomes the scroll view's content and the scroll
			// view the border's.
			scrollView.Content = stackLayout;
			border.Content = scrollView;
			// The border joins the root grid in row 1, after the header strip added earlier.
			grid.Children.Add (border);
			// Content is assigned last, so the page receives the finished tree in one step.
			this.Content = grid;
		}

		/// <summary>
		/// Packs the services a markup extension needs to compute a value: the object and property
		/// being set with the ancestors above them, a name scope for each level, a type resolver
		/// for the page's namespace prefixes, and the two position arguments. A new provider is
		/// made for every call, so nothing is shared between lookups.
		/// </summary>
		private static global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider CreateValueProvider (object[] parents, object targetProperty, global::Microsoft.Maui.Controls.Internals.NameScope scope, int line, int column)
		{
			// One scope slot more than there are parents, all holding the same scope; three
			// parents give four identical entries.
			global::Microsoft.Maui.Controls.Internals.NameScope[] scopes = new global::Microsoft.Maui.Controls.Internals.NameScope[parents.Length + 1];
			for (int index = 0; index < scopes.Length; index++)
				scopes[index] = scope;
			global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ();
			// One object serves as both IProvideValueTarget and IReferenceProvider: the first
			// tells an extension what it is assigning to, the second lets it look up named objects
			// through the parents and scopes.
			global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (parents, targetProperty, scopes, false);
			serviceProvider.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider);
			serviceProvider.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider);
			// The prefixes map markup names to XML namespaces and CLR namespaces, covering the
			// PrayerJourney converter, view-model and behavior namespaces and the Syncfusion list,
			// popup and button assemblies.
			global::Microsoft.Maui.Controls.Xaml.Internals.XmlNamespaceResolver namespaceResolver = new global::Microsoft.Maui.Controls.Xaml.Internals.XmlNamespaceResolver ();
			namespaceResolver.Add ("", "http://schemas.microsoft.com/dotnet/2021/maui");
			namespaceResolver.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
			namespaceResolver.Add ("converter", "clr-namespace:PrayerJourney.Converters");
			namespaceResolver.Add ("localfont", "clr-namespace:PrayerJourney");
			namespaceResolver.Add ("viewModels", "clr-namespace:PrayerJourney.ViewModels");
			namespaceResolver.Add ("behaviors", "clr-namespace:PrayerJourney.Behaviors");
			namespaceResolver.Add ("syncfusion", "clr-namespace:Syncfusion.Maui.ListView;assembly=Syncfusion.Maui.ListView");
			namespaceResolver.Add ("syncfusionpopup", "clr-namespace:Syncfusion.Maui.Popup;assembly=Syncfusion.Maui.Popup");
			namespaceResolver.Add ("buttons", "clr-namespace:Syncfusion.Maui.Buttons;assembly=Syncfusion.Maui.Buttons");
			namespaceResolver.Add ("d", "http://schemas.microsoft.com/dotnet/2021/maui/design");
			// Prefixed type names are resolved against the assembly that contains TagEditPage
			// whenever the mapping names no assembly.
			serviceProvider.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXamlTypeResolver), new global::Microsoft.Maui.Controls.Xaml.Internals.XamlTypeResolver (namespaceResolver, typeof(global::PrayerJourney.Views.TagEditPage).Assembly));
			// The two position arguments are exposed through IXmlLineInfoProvider so an extension
			// that fails can report where its value came from.
			serviceProvider.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (line, column)));
			return serviceProvider;
		}
	}
}
