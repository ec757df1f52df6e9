using PrayerJourney.Models;

namespace PrayerJourney.Messages;

/// <summary>
/// Sent before a prayer is deleted, so the lists that show it drop it.
/// </summary>
public record PrayerDeleteMessage(Prayer Prayer);

/// <summary>
/// Sent when the tags of a type were edited, so the chips of that type reload.
/// </summary>
public record TagsEditMessage(TagType TagType);

public record HideKeyboardMessage;

/// <summary>
/// Sent when the receipt service has checked the subscription again.
/// </summary>
public record ReceiptVerificationMessage;
