namespace PrayerJourney.Interfaces
{
    /// <summary>
    /// Shows (true) or hides (false) the search field with an animation.
    /// </summary>
    public interface ISearchAnimator
    {
        void Animate(bool show);
    }
}
