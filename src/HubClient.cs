/*
 * Talks to a hub HTTP API with a bearer API key: it reads the account's user, organization,
 * currently valid billing plans and remaining hyphenation quota, lists dictionaries, and posts
 * text for hyphenation. Every call reads the base URL from UserSettings.Load() again, builds its
 * own HttpClient and blocks on .Result. GetMe and GetDictionaries return null on any failure.
 * Hyphenate throws HyphenationException for a non-success status and returns null for other
 * errors. Private nested classes map the JSON responses through JsonPropertyName.
 */
namespace EvviTia {
    using System;
    using System.Linq;
    using System.IO;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Flattened result of GetMe. BillingPlan is null when no plan is currently valid, and
    /// RemainingQuota is 0 when the response has no usage data.
    /// </summary>
    public class HubMe {
        public string UserName { get; set; }
        public string Organization { get; set; }
        public string BillingPlan { get; set; }
        public int RemainingQuota { get; set; }
    }

    public class HubClient {
        /// <summary>
        /// The value is joined directly with relative paths such as "auth/me", so it must end with
        /// a slash for the URLs to be well formed.
        /// </summary>
        private static String ApiBaseUrl {
            get { return UserSettings.Load().HubApiBaseUrl; }
        }

        public string ApiKey { get; }

        /// <summary>
        /// Runs once before the first use of the class. It sets the process-wide
        /// ServicePointManager protocol, so it affects every connection in the process, not only
        /// these requests.
        /// </summary>
        static HubClient() {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        }

        public HubClient(string apiKey) {
            ApiKey = apiKey;
        }

        /// <summary>
        /// Returns null on a non-success status, on a missing user or organization, and on any
        /// exception from the network or from deserialization.
        /// </summary>
        public HubMe GetMe() {
            var url = ApiBaseUrl + "auth/me";

            try {
                using var client = new HttpClient();
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", ApiKey);

                var result = client.GetAsync(url).Result;
                if (!result.IsSuccessStatusCode) return null;

                var resultJson = result.Content.ReadAsStringAsync().Result;
                var data = System.Text.Json.JsonSerializer.Deserialize<MeResponse>(resultJson);
                var userData = data?.UserData;
                var org = userData?.Organization;
                if (org == null) return null;

                // find a valid billing plan
                string bp = null;
                // A plan is kept unless IsValid is explicitly false, and a null bound counts as
                // open. Example: plans "pro" (no dates), "pro" again, and "trial" whose ValidUntil
                // has passed give "pro". Two distinct valid plans "a" and "b" give "a / b".
                if (org.BillingPlan != null) {
                    bp = string.Join(
                        separator: " / ",
                        values: org.BillingPlan
                            .Where(bp =>
                                (bp.IsValid != false) &&
                                (bp.ValidFrom == null || bp.ValidFrom <= DateTimeOffset.UtcNow) &&
                                (bp.ValidUntil == null || bp.ValidUntil >= DateTimeOffset.UtcNow))
                            .Select((bp) => bp.PlanIdentifier).Distinct());
                }
                // Joining an empty sequence yields "", which is turned into null so that callers
                // see a single "no plan" value.
                if (string.IsNullOrEmpty(bp)) bp = null;

                // A missing feature_usage or remaining object yields a quota of 0.
                int remainingQuota = org.FeatureUsage?.Remaining?.Hyphenation ?? 0;

                return new HubMe {
                    UserName = userData.UserName,
                    Organization = org.Name,
                    BillingPlan = bp,
                    RemainingQuota = remainingQuota
                };
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Returns the "data" array of the response, or null when the status fails, the body lacks
        /// it, or anything throws.
        /// </summary>
        public HubDictionary[] GetDictionaries() {
            var url = ApiBaseUrl + "dictionaries";

            try {
                using var client = new HttpClient();
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", ApiKey);

                var result = client.GetAsync(url).Result;
                if (!result.IsSuccessStatusCode) return null;

                var resultJson = result.Content.ReadAsStringAsync().Result;
                var data = System.Text.Json.JsonSerializer.Deserialize<MeData<HubDictionary>>(resultJson);
                return data?.Data;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Dictionaries and style come from settings loaded on each call. A null text throws inside
        /// the try and is caught, so the method returns null.
        /// </summary>
        public string Hyphenate(string text, string textLanguage) {
            var url = ApiBaseUrl + "hyphenate";

            try {
                using var client = new HttpClient();
                using var mpcontent = new MultipartFormDataContent();

                var sets = UserSettings.Load();
                // A null setting means that no dictionaries[] parts are sent.
                var dicts = sets.ActiveDictionaries ?? new string[0];
                var hyphenationStyle = ToApiName(sets.HyphenationStyle);

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", ApiKey);
                client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("text/plain")
                );

                // prepare the request with multi-part request
                text = text.Replace("\u001F", "");
                // The text is sent as UTF-8 bytes in a file part named input.txt.
                var textcontent = new ByteArrayContent(Encoding.UTF8.GetBytes(text));
                textcontent.Headers.ContentType = new MediaTypeHeaderValue("text/plain");
                mpcontent.Add(textcontent, "file", "input.txt");
                // One repeated dictionaries[] field is added for each dictionary name.
                foreach (var item in dicts) mpcontent.Add(new StringContent(item), "dictionaries[]");
                mpcontent.Add(new StringContent(hyphenationStyle ?? string.Empty), "hyphenation-standard");
                mpcontent.Add(new StringContent(textLanguage ?? string.Empty), "text-language");
                mpcontent.Add(new StringContent("0"), "preview");
                mpcontent.Add(new StringContent("0"), "persist");

                var result = client.PostAsync(url, mpcontent).Result;
                // The exception carries the status code and reason phrase. The catch below
                // rethrows it so that the generic catch cannot turn it into null.
                if (!result.IsSuccessStatusCode) throw new HyphenationException(result.StatusCode, result.ReasonPhrase);

                // The whole response body is buffered and decoded as UTF-8.
                using var resultStream = result.Content.ReadAsStreamAsync().Result;
                using var resultBuffer = new MemoryStream();
                resultStream.CopyTo(resultBuffer);
                var resultData = resultBuffer.ToArray();
                return System.Text.Encoding.UTF8.GetString(resultData);
            } catch (HyphenationException) {
                throw;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Wrapper for responses of the form {"data": [...]}.
        /// </summary>
        private class MeData<T> {
            [JsonPropertyName("data")]
            public T[] Data { get; set; }
        }

        class MeResponse {
            [JsonPropertyName("userData")]
            public MeUserData UserData { get; set; }
        }

        class MeUserData {
            [JsonPropertyName("name")]
            public string UserName { get; set; }
            [JsonPropertyName("organization")]
            public MeOrganization Organization { get; set; }
        }

        class MeOrganization {
            [JsonPropertyName("name")]
            public string Name { get; set; }
            [JsonPropertyName("billing_plans")]
            public MeBillingPlan[] BillingPlan { get; set; }
            [JsonPropertyName("feature_usage")]
            public MeFeatureUsage FeatureUsage { get; set; }
        }

        /// <summary>
        /// The nullable fields let absent values count as "not false" or as open date bounds in the
        /// filter in GetMe.
        /// </summary>
        class MeBillingPlan {
            [JsonPropertyName("billing_plan_identifier")]
            public String PlanIdentifier { get; set; }
            [JsonPropertyName("is_valid")]
            public Boolean? IsValid { get; set; }
            [JsonPropertyName("valid_until")]
            public DateTimeOffset? ValidUntil { get; set; }
            [JsonPropertyName("valid_from")]
            public DateTimeOffset? ValidFrom { get; set; }
        }

        class MeFeatureUsage {
            [JsonPropertyName("remaining")]
            public MeRemaining Remaining { get; set; }
        }

        /// <summary>
        /// Not nullable, so a missing "hyphenation" value deserializes as 0.
        /// </summary>
        class MeRemaining {
            [JsonPropertyName("hyphenation")]
            public int Hyphenation { get; set; }
        }

        /// <summary>
        /// Maps the enum to the API's hyphenation-standard identifiers. Any value not listed falls
        /// back to "all".
        /// </summary>
        private static string ToApiName(HyphenationStyle style) => style switch {
            HyphenationStyle.All => "all",
            HyphenationStyle.AllButUnaesthetic => "all-except-unaesthetic",
            HyphenationStyle.PreferAesthetic => "preferred-aesthetic",
            HyphenationStyle.AestheticOnly => "aesthetic",
            HyphenationStyle.Tallaren => "tallaren-recommendations",
            HyphenationStyle.Pronounciation => "pronounciation",
            _ => "all",
        };
    }
}
