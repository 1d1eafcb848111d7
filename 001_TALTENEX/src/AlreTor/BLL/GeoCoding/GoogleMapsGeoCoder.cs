using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace AlreTor.BLL.GeoCoding
{
    /// <summary>
    /// Looks up the positions of an address or place name with the Google Maps Geocoding API.
    /// Run starts the lookup; OnComplete follows with the points found (none when the address is
    /// unknown), OnFailure when the request or the service fails.
    /// </summary>
    public class GoogleMapsGeoCoder
    {
        const string GeocodeUrl = "https://maps.googleapis.com/maps/api/geocode/json";

        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string _searchString;
        readonly string _apiKey;

        public GoogleMapsGeoCoder(string searchString, string apiKey)
        {
            _searchString = searchString;
            _apiKey = apiKey;
        }

        public event EventHandler<GeoCoderEventArgs> OnComplete;

        public event EventHandler<GeoCoderEventArgs> OnFailure;

        public void Run()
        {
            _ = RunAsync();
        }

        async Task RunAsync()
        {
            GeoCoderEventArgs outcome;
            try
            {
                var url = $"{GeocodeUrl}?address={Uri.EscapeDataString(_searchString ?? "")}&key={Uri.EscapeDataString(_apiKey ?? "")}";
                var json = JObject.Parse(await Client.GetStringAsync(url).ConfigureAwait(false));
                outcome = Read(json);
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is Newtonsoft.Json.JsonException)
            {
                outcome = new GeoCoderEventArgs(nameof(OnFailure), null, ex.Message);
            }

            if (outcome.EventName == nameof(OnComplete))
                OnComplete?.Invoke(this, outcome);
            else
                OnFailure?.Invoke(this, outcome);
        }

        /// <summary>
        /// Reads a geocoding answer: status "OK" gives each result's geometry.location,
        /// "ZERO_RESULTS" an empty list; any other status is a failure.
        /// </summary>
        internal static GeoCoderEventArgs Read(JObject json)
        {
            var status = (string)json["status"];
            if (status == "ZERO_RESULTS")
                return new GeoCoderEventArgs(nameof(OnComplete), new List<GeoPoint>());
            if (status != "OK")
                return new GeoCoderEventArgs(nameof(OnFailure), null, (string)json["error_message"] ?? status);

            var points = new List<GeoPoint>();
            foreach (var result in json["results"] ?? new JArray())
            {
                var location = result["geometry"]?["location"];
                if (location == null)
                    continue;
                points.Add(new GeoPoint((double)location["lat"], (double)location["lng"]));
            }
            return new GeoCoderEventArgs(nameof(OnComplete), points);
        }
    }
}
