/*
 * Sends license activation and validation requests as JSON POSTs to two fixed endpoints and turns
 * each reply into a LannoTroLicenseResult. ActivateAsync and ValidateAsync build a two-field
 * payload from trimmed inputs and pass it to PostJsonAsync, then hand the parsed reply to
 * MapResponse. PostJsonAsync turns timeouts, network errors, empty bodies and malformed JSON into
 * a null reply, and MapResponse reports each of these as a connection failure. One HttpClient is
 * created per instance and reused for every request.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace MauiApp2.Services.Licensing
{
    /// <summary>
    /// Creem activation/validation via the license proxy.
    /// </summary>
    public sealed class LannoTroLicenseClient
    {
        public const string ActivationLimitReachedMessage =
            "Activation limit reached. Deactivate an old device in your Creem customer portal, or email sales@license.example.";

        private static readonly Uri ActivateUri = new("https://www.license.example/api/license/activate.php");
        private static readonly Uri ValidateUri = new("https://www.license.example/api/license/validate.php");

        /// <summary>
        /// Case-insensitive matching lets reply fields bind to ProxyResponse even when the server
        /// changes their letter case. The same options serialize request payloads, and dictionary
        /// keys are written exactly as given.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new()
        {
            PropertyNameCaseInsensitive = true
        };

        private readonly HttpClient _http;

        public LannoTroLicenseClient()
        {
            // Requests that run longer than 25 seconds are cancelled by HttpClient. That surfaces
            // as a TaskCanceledException and ends in the "could not reach" failure.
            _http = new HttpClient
            {
                Timeout = TimeSpan.FromSeconds(25)
            };
            _http.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            _http.DefaultRequestHeaders.UserAgent.ParseAdd("QuickFractionCalculator/1.0 (LannoTro License Client)");
        }

        /// <summary>
        /// A successful reply must carry a non-blank instance id. That id is what LicenseService
        /// stores and later sends to ValidateAsync.
        /// </summary>
        public async Task<LannoTroLicenseResult> ActivateAsync(
            string licenseKey,
            string instanceName,
            CancellationToken cancellationToken = default)
        {
            var payload = new Dictionary<string, string>
            {
                ["key"] = licenseKey.Trim(),
                ["instance_name"] = instanceName.Trim()
            };

            var response = await PostJsonAsync(ActivateUri, payload, cancellationToken);
            return MapResponse(response, requireInstanceId: true);
        }

        public async Task<LannoTroLicenseResult> ValidateAsync(
            string licenseKey,
            string instanceId,
            CancellationToken cancellationToken = default)
        {
            var payload = new Dictionary<string, string>
            {
                ["key"] = licenseKey.Trim(),
                ["instance_id"] = instanceId.Trim()
            };

            var response = await PostJsonAsync(ValidateUri, payload, cancellationToken);
            // Validation replies may omit instance_id. The caller's untrimmed id is passed as a
            // fallback so a success still reports it.
            return MapResponse(response, requireInstanceId: false, fallbackInstanceId: instanceId);
        }

        /// <summary>
        /// Checks run in a fixed order: null reply, then the activation limit, then ok, then the
        /// server message, then a generic failure. For example,
        /// {"ok":true,"activation_limit_reached":true} yields the activation-limit result, not
        /// success.
        /// </summary>
        private static LannoTroLicenseResult MapResponse(
            ProxyResponse? response,
            bool requireInstanceId,
            string? fallbackInstanceId = null)
        {
            if (response == null)
            {
                return LannoTroLicenseResult.Fail(
                    "Could not reach the license server. Check your internet connection and try again.");
            }

            if (response.ActivationLimitReached == true)
            {
                return LannoTroLicenseResult.ForActivationLimit();
            }

            if (response.Ok == true)
            {
                // Example: validating with "abc" against the reply {"ok":true} gives Ok("abc").
                // Activating against the same reply gives null here, which the check below turns
                // into a failure.
                var instanceId = response.InstanceId ?? fallbackInstanceId;
                if (requireInstanceId && string.IsNullOrWhiteSpace(instanceId))
                {
                    return LannoTroLicenseResult.Fail(
                        "Activation succeeded but no instance id was returned. Contact sales@license.example.");
                }

                return LannoTroLicenseResult.Ok(instanceId ?? string.Empty);
            }

            // Reaching this point means ok was false or missing. Server text wins over the generic
            // message, after trimming.
            if (!string.IsNullOrWhiteSpace(response.Message))
            {
                return LannoTroLicenseResult.Fail(response.Message.Trim());
            }

            return LannoTroLicenseResult.Fail(
                "Could not activate this license key. Check for typos or use the key from your Creem receipt email.");
        }

        private async Task<ProxyResponse?> PostJsonAsync(
            Uri uri,
            Dictionary<string, string> payload,
            CancellationToken cancellationToken)
        {
            try
            {
                var json = JsonSerializer.Serialize(payload, JsonOptions);
                using var content = new StringContent(json, Encoding.UTF8, "application/json");
                using var response = await _http.PostAsync(uri, content, cancellationToken);
                // The body is read whatever the HTTP status, so an error response with a JSON body
                // still maps through its message or flags.
                var body = await response.Content.ReadAsStringAsync(cancellationToken);

                // A blank body becomes null, which MapResponse reports as an unreachable server.
                if (string.IsNullOrWhiteSpace(body))
                {
                    return null;
                }

                // A body of the literal JSON null also deserializes to null here.
                return JsonSerializer.Deserialize<ProxyResponse>(body, JsonOptions);
            }
            catch (TaskCanceledException)
            {
                return null;
            }
            catch (HttpRequestException)
            {
                return null;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Every flag is a nullable bool, so a missing field stays null, and MapResponse only acts
        /// on an explicit true.
        /// </summary>
        private sealed class ProxyResponse
        {
            [JsonPropertyName("ok")]
            public bool? Ok { get; set; }

            [JsonPropertyName("message")]
            public string? Message { get; set; }

            [JsonPropertyName("instance_id")]
            public string? InstanceId { get; set; }

            [JsonPropertyName("activation_limit_reached")]
            public bool? ActivationLimitReached { get; set; }

            [JsonPropertyName("status")]
            public string? Status { get; set; }
        }
    }
}
