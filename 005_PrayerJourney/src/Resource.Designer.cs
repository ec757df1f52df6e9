#pragma warning disable 1591

namespace PrayerJourney
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Android.Resource.Designer", "9.0.0.0")]
	public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant
	{
	}
}
#pragma warning restore 1591
