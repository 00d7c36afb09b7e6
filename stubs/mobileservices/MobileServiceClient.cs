// Stand-in for the Mobile Services client library, which no registry here serves: only the members
// the app calls, over real HTTP with Newtonsoft.Json. The setting MOBILE_SERVICE_URL, when set,
// replaces the address the app is configured with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.WindowsAzure.MobileServices
{
    public class MobileServiceUser
    {
        public MobileServiceUser(string userId)
        {
            UserId = userId;
        }

        /// <summary>"Provider:id", e.g. "Facebook:1001".</summary>
        public string UserId { get; private set; }
        public string MobileServiceAuthenticationToken { get; set; }
    }

    /// <summary>A non-success answer of the service, with the message it gave.</summary>
    public class MobileServiceInvalidOperationException : InvalidOperationException
    {
        public MobileServiceInvalidOperationException(string message) : base(message)
        {
        }
    }

    public class MobileServiceClient
    {
        private readonly HttpClient http = new HttpClient ();

        public MobileServiceClient(string applicationUrl, string applicationKey)
        {
            var url = Environment.GetEnvironmentVariable ("MOBILE_SERVICE_URL") ?? applicationUrl;
            http.BaseAddress = new Uri (url.TrimEnd ('/') + "/");
            http.DefaultRequestHeaders.Add ("X-ZUMO-APPLICATION", applicationKey);
        }

        public MobileServiceUser CurrentUser { get; set; }

        /// <summary>Signs in with the provider; the service answers with the user and a token.</summary>
        public async Task<MobileServiceUser> LoginAsync(Context context, string provider)
        {
            // Unlike the Mobile Services library, which opens the provider's sign-in page in a
            // browser window, this stub shows no page at all: it posts to login/ plus the
            // lowercased provider name and reads the user id and token from the JSON the service
            // sends back.
            var answer = await SendAsync<JObject> (HttpMethod.Post, "login/" + provider.ToLowerInvariant (), null);
            CurrentUser = new MobileServiceUser ((string)answer ["user"] ["userId"]) {
                MobileServiceAuthenticationToken = (string)answer ["authenticationToken"]
            };
            return CurrentUser;
        }

        public Task<T> InvokeApiAsync<T>(string apiName, HttpMethod method, IDictionary<string, string> parameters)
        {
            var query = parameters == null ? "" : "?" + string.Join ("&", parameters.Select (p => p.Key + "=" + Uri.EscapeDataString (p.Value ?? "")));
            return SendAsync<T> (method, "api/" + apiName + query, null);
        }

        public Task<U> InvokeApiAsync<T, U>(string apiName, T body)
        {
            return SendAsync<U> (HttpMethod.Post, "api/" + apiName, JsonConvert.SerializeObject (body));
        }

        private async Task<T> SendAsync<T>(HttpMethod method, string path, string body)
        {
            var request = new HttpRequestMessage (method, path);
            if (body != null)
                request.Content = new StringContent (body, Encoding.UTF8, "application/json");
            if (CurrentUser != null)
                request.Headers.Add ("X-ZUMO-AUTH", CurrentUser.MobileServiceAuthenticationToken);
            using (var response = await http.SendAsync (request)) {
                var text = await response.Content.ReadAsStringAsync ();
                if (!response.IsSuccessStatusCode)
                    throw new MobileServiceInvalidOperationException ((string)JObject.Parse (text) ["message"]);
                return JsonConvert.DeserializeObject<T> (text);
            }
        }
    }
}
