/*
 * Code-behind for a Border control whose content is defined in XAML.
 */
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.Toolkit.Charts;

namespace MauiApp2.Pages.Controls;

public partial class CategoryChart : Border
{
    public CategoryChart()
    {
        InitializeComponent();
    }
}
