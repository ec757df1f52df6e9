/*
 * Holds a settable list of quote strings.
 */
using System.Collections.Generic;

namespace PrayerJourney.ViewModels
{
    public class QuotesData
    {
        public List<string> Quotes { get; set; }
    }
}
