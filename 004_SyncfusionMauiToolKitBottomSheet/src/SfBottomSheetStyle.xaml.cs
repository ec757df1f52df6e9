using Microsoft.Maui.Controls;
namespace Syncfusion.Maui.ToolKit.BottomSheet
{
	public partial class SfBottomSheetStyle : ResourceDictionary
	{
		public SfBottomSheetStyle()
		{
			// Loads the XAML style; without it the dictionary stays empty.
			InitializeComponent();
		}
	}
}
