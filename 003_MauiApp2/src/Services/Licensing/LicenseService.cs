/*
 * Tracks a trial period and a stored license activation in MAUI Preferences, and decides whether
 * the app may be used. EnsureTrialStarted saves the trial start once as UTC ticks, and the trial
 * properties derive the end date and the remaining days from it. TryActivateAsync screens the
 * input locally, calls LannoTroLicenseClient.ActivateAsync with a persisted device name, and
 * stores the key and instance id only on success. ValidateStoredLicenseAsync rechecks the stored
 * pair and clears both on any failure, which puts the app back under trial rules.
 */
using System;
using System.Globalization;
using System.Linq;

using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace MauiApp2.Services.Licensing
{
    /// <summary>
    /// Manages Creem-backed commercial licensing for Quick Fraction Calculator.
    /// </summary>
    public sealed class LicenseService
    {
        /// <summary>
        /// Renaming any of these keys orphans its stored value. Renaming the trial key, for
        /// instance, starts a fresh trial on existing installs.
        /// </summary>
        private const string PrefTrialStartTicks = "license_v1_trial_start_ticks";
        private const string PrefLicenseKey = "license_v3_creem_key";
        private const string PrefInstanceId = "license_v3_creem_instance_id";
        private const string PrefDeviceName = "license_v2_device_name";

        private readonly LannoTroLicenseClient _licenseClient;

        public const int TrialDays = 14;

        public LicenseService(LannoTroLicenseClient licenseClient)
        {
            _licenseClient = licenseClient;
        }

        /// <summary>
        /// An existing value is never overwritten, so repeated calls keep the first start. Until
        /// this has run, TrialStartedUtc reads as the current time.
        /// </summary>
        public void EnsureTrialStarted()
        {
            if (!Preferences.ContainsKey(PrefTrialStartTicks))
            {
                Preferences.Set(PrefTrialStartTicks, DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// A key without an instance id, or an id without a key, counts as not activated.
        /// </summary>
        public bool IsActivated =>
            !string.IsNullOrWhiteSpace(StoredLicenseKey) && !string.IsNullOrWhiteSpace(StoredInstanceId);

        public string StoredLicenseKey => Preferences.Get(PrefLicenseKey, string.Empty).Trim();

        public string StoredInstanceId => Preferences.Get(PrefInstanceId, string.Empty).Trim();

        public DateTime TrialStartedUtc
        {
            get
            {
                // Both a missing preference and an unparseable one resolve to the current time. In
                // that case the full trial length always remains.
                if (!long.TryParse(
                        Preferences.Get(PrefTrialStartTicks, DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture)),
                        NumberStyles.Integer,
                        CultureInfo.InvariantCulture,
                        out var ticks))
                {
                    return DateTime.UtcNow;
                }

                return new DateTime(ticks, DateTimeKind.Utc);
            }
        }

        public DateTime TrialEndsUtc => TrialStartedUtc.AddDays(TrialDays);

        public int TrialDaysRemaining
        {
            get
            {
                // This returns 0 once activated, so 0 alone does not mean the trial expired.
                // BuildStatusLine checks IsActivated before reading this.
                if (IsActivated)
                {
                    return 0;
                }

                var remainingTicks = TrialEndsUtc - DateTime.UtcNow;
                // Ceiling counts a partial day as a whole day. With 13.2 days left it reports 14,
                // with 0.1 days it reports 1, and once past the end the negative value clamps to
                // 0.
                var remainingDays = (int)Math.Ceiling(remainingTicks.TotalDays);
                return Math.Max(0, remainingDays);
            }
        }

        public bool CanUseApp() => IsActivated || TrialDaysRemaining > 0;

        /// <summary>
        /// Unlike CanUseApp, the gate also shows during an active trial.
        /// </summary>
        public bool ShouldShowLicenseGate() => !IsActivated;

        public async System.Threading.Tasks.Task<LannoTroLicenseResult> TryActivateAsync(
            string licenseKey,
            System.Threading.CancellationToken cancellationToken = default)
        {
            // The trimmed key is both the one sent to the server and the one stored.
            var key = licenseKey.Trim();
            if (key.Length == 0)
            {
                return LannoTroLicenseResult.Fail("Paste the license key from your Creem receipt email.");
            }

            // This check runs before any network call, so phrase-like input never reaches the
            // server.
            if (LooksLikeLegacyUnlockPhrase(key))
            {
                return LannoTroLicenseResult.Fail(
                    "This app no longer accepts unlock phrases or passcodes (for example a single word like \"Andromeda\"). " +
                    "Paste the license key from your Creem receipt email — it is longer and usually contains dashes.");
            }

            var instanceName = GetOrCreateDeviceName();
            var result = await _licenseClient.ActivateAsync(key, instanceName, cancellationToken);
            // ActivateAsync already fails a success with a blank id. This check also guarantees
            // Preferences never store a blank instance id.
            if (!result.Success || string.IsNullOrWhiteSpace(result.InstanceId))
            {
                return result;
            }

            Preferences.Set(PrefLicenseKey, key);
            Preferences.Set(PrefInstanceId, result.InstanceId);
            return result;
        }

        public async System.Threading.Tasks.Task ValidateStoredLicenseAsync(
            System.Threading.CancellationToken cancellationToken = default)
        {
            var key = StoredLicenseKey;
            var instanceId = StoredInstanceId;
            // A partial pair is cleared so that a lone key or id does not linger.
            if (string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(instanceId))
            {
                ClearStoredLicense();
                return;
            }

            var result = await _licenseClient.ValidateAsync(key, instanceId, cancellationToken);
            // Every failure clears the stored pair. That includes replies the client maps from
            // timeouts or offline errors.
            if (!result.Success)
            {
                ClearStoredLicense();
            }
        }

        /// <summary>
        /// The trial start and the device name are kept, so the trial resumes from its original
        /// start date.
        /// </summary>
        public void ClearStoredLicense()
        {
            Preferences.Remove(PrefLicenseKey);
            Preferences.Remove(PrefInstanceId);
        }

        /// <summary>
        /// Activation is checked first, then an expired trial, then the remaining days. The plural
        /// follows the count: 1 gives "1 day" and 3 gives "3 days".
        /// </summary>
        public string BuildStatusLine()
        {
            if (IsActivated)
            {
                return "Licensed — thank you for your purchase.";
            }

            if (TrialDaysRemaining <= 0)
            {
                return $"Trial ended ({TrialDays}-day evaluation). Paste your license key from your Creem receipt email.";
            }

            return
                $"Welcome — your {TrialDays}-day trial has started.\n" +
                $"{TrialDaysRemaining} day{(TrialDaysRemaining == 1 ? string.Empty : "s")} remaining.";
        }

        /// <summary>
        /// The name is persisted, so later activations from this install send the same instance
        /// name.
        /// </summary>
        private string GetOrCreateDeviceName()
        {
            var saved = Preferences.Get(PrefDeviceName, string.Empty).Trim();
            if (saved.Length > 0)
            {
                return saved;
            }

            var name = $"{DeviceInfo.Platform}-{DeviceInfo.Model}-{DeviceInfo.Name}".Trim();
            // The name is cut to its first 64 characters.
            if (name.Length > 64)
            {
                name = name[..64];
            }

            if (name.Length == 0)
            {
                name = $"{DeviceInfo.Platform}-device";
            }

            Preferences.Set(PrefDeviceName, name);
            return name;
        }

        /// <summary>
        /// Legacy beta used short phrases like "Andromeda". Creem keys are longer and contain dashes.
        /// </summary>
        internal static bool LooksLikeLegacyUnlockPhrase(string licenseKey)
        {
            // Examples: "Hello World" and "my_code" return true. "ABCD-1234" is rejected by the
            // dash and "abc123" by its digits, and so is any key shorter than 3 or longer than 48
            // characters.
            if (licenseKey.Length < 3 || licenseKey.Length > 48)
            {
                return false;
            }

            if (licenseKey.Contains('-', StringComparison.Ordinal))
            {
                return false;
            }

            return licenseKey.All(c => char.IsLetter(c) || c == ' ' || c == '_');
        }
    }
}
