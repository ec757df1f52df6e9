/*
 * Border-derived card control whose constructor builds its content from the companion XAML.
 */
using MauiApp2.PageModels;

namespace MauiApp2.Pages.Controls;

public partial class ProjectCardView : Border
{
	public ProjectCardView()
	{
		InitializeComponent();
	}
}
