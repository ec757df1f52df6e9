/*
 * Messages that hand a list card's or journal entry's view model to the view models that show
 * them.
 */
using PrayerJourney.ViewModels;

namespace PrayerJourney.Messages;

public record FilterAddMessage(FilterViewModel FilterViewModel);

public record FilterEditMessage(FilterViewModel FilterViewModel);

public record FilterDeleteMessage(FilterViewModel FilterViewModel);

public record JournalDeleteMessage(JournalViewModel JournalViewModel);
