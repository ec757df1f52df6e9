namespace MauiApp2.Pages.Controls;

/// <summary>The add button of a list page: the IconAdd icon, at the bottom right.</summary>
public class AddButton : Button
{
	public AddButton()
	{
		ImageSource = (ImageSource)Application.Current!.Resources["IconAdd"];
		HorizontalOptions = LayoutOptions.End;
		VerticalOptions = LayoutOptions.End;
		SemanticProperties.SetDescription(this, "Add");
	}
}
