/*
 * Code-behind for a Border-based tag control that only loads its XAML layout.
 */
using MauiApp2.Models;

namespace MauiApp2.Pages.Controls;

public partial class TagView : Border
{
	public TagView()
	{
		InitializeComponent();
	}
}
