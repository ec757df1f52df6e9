/*
 * XAML-backed onboarding view that loads its layout on construction and exposes a static
 * preference key.
 */
using PrayerJourney.Interfaces;

namespace PrayerJourney.Onboarding
{
    public partial class OnboardingContentView : ContentView, IOnboarding
    {
        public OnboardingContentView()
        {
            InitializeComponent();
        }

        public static string PreferenceKey => "OnboardingShown";
    }
}
