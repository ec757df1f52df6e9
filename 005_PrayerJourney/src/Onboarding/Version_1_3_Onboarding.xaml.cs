/*
 * Onboarding view built like the first, but exposing a distinct preference key string.
 */
using PrayerJourney.Interfaces;

namespace PrayerJourney.Onboarding;

public partial class Version_1_3_Onboarding : ContentView, IOnboarding
{
	public Version_1_3_Onboarding()
	{
		InitializeComponent();
	}

	public static string PreferenceKey => "Onboarding_V_1_3_Shown";
}
