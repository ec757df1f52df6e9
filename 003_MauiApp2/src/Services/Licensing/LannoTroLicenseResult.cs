/*
 * Holds the outcome of a license activation attempt, built through three factories for success, a
 * plain failure and the activation-limit case, which raises its own flag.
 */
namespace MauiApp2.Services.Licensing;

public readonly record struct LannoTroLicenseResult(
    bool Success,
    string? InstanceId,
    string Message,
    bool ActivationLimitReached)
{
    /// <summary>
    /// Only success sets InstanceId and leaves Message empty; both failure factories leave
    /// InstanceId null.
    /// </summary>
    public static LannoTroLicenseResult Ok(string instanceId) =>
        new(true, instanceId, string.Empty, false);

    public static LannoTroLicenseResult Fail(string message) =>
        new(false, null, message, false);

    public static LannoTroLicenseResult ForActivationLimit() =>
        new(
            false,
            null,
            "Activation limit reached. Deactivate an old device in your Creem customer portal, or email sales@vendor.example.",
            true);
}
