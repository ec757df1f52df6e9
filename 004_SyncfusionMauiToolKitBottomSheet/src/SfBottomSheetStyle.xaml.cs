/*
 * Builds a resource dictionary whose contents are loaded from its companion XAML markup when
 * constructed.
 */
using Microsoft.Maui.Controls;
namespace Syncfusion.Maui.Toolkit.BottomSheet
{
	public partial class SfBottomSheetStyle : ResourceDictionary
	{
		public SfBottomSheetStyle()
		{
			InitializeComponent();
		}
	}
}
