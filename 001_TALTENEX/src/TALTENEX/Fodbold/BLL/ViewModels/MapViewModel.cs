/*
 * Drives a map screen. GetTarget picks the point to centre on: stored coordinates when present,
 * otherwise a geocoded search string or location name, and the user's own location when geocoding
 * finds nothing. GetSponsorLocations loads sponsor locations once and downloads each distinct pin
 * image as base64 into LocationPinImages. Only after that does it publish the locations, with keys
 * that match those images. The nested classes hold map-ready sponsor data, and
 * GetLocationServiceNotAvailableInfoText supplies the text for a location-disabled notice.
 */
using Newtonsoft.Json;
using ReactiveUI;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Reactive.Linq;
using AlreTor.BLL;
using System.Threading;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using AlreTor.BLL.GeoCoding;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote;
using AlreTor.BLL.Maps;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MapViewModel : ViewModelBase
    {
        public MapModel MapModel { get; set; }

        public SponsorView Sponsor { get; set; }

        /// <summary>
        /// Holds the last geocoder result; only its first point is used.
        /// </summary>
        private List<GeoPoint> GeoPoints;

        private GeoPoint targetGeoPoint;
        public GeoPoint TargetGeoPoint
        {
            get => targetGeoPoint;
            set => this.RaiseAndSetIfChanged(ref targetGeoPoint, value);
        }

        private bool showMyLocation;
        public bool ShowMyLocation
        {
            get => showMyLocation;
            set => this.RaiseAndSetIfChanged(ref showMyLocation, value);
        }

        private List<SponsorLocationView> sponsorLocations;
        public List<SponsorLocationView> SponsorLocations
        {
            get => sponsorLocations;
            set => this.RaiseAndSetIfChanged(ref sponsorLocations, value);
        }

        /// <summary>
        /// Each entry pairs a key, the pin URL's file name without extension, with base64 image
        /// data; ReferenceObject is always added as null here.
        /// </summary>
        public List<(string Key, string ImageData, object ReferenceObject)> LocationPinImages = new List<(string Key, string ImageData, object ReferenceObject)>();
        /// <summary>
        /// Queue of distinct pin image URLs still to download; the download loop empties it from
        /// the front.
        /// </summary>
        private List<string> locationPinImageUrls = new List<string>();

        public MapViewModel(MapModel mapModel)
        {
            MapModel = mapModel;
            ViewTitle = TXT.Get("map");
        }

        /// <summary>
        /// Priority order: stored coordinates first, then GeoLocateSearchString, then LocationName,
        /// and finally LocateTarget with no argument.
        /// </summary>
        public void GetTarget()
        {
            // Coordinates count unless both are zero; 0,0 counts as missing and triggers geocoding.
            if (MapModel.Latitude != 0 || MapModel.Longitude != 0)
                TargetGeoPoint = new GeoPoint(MapModel.Latitude, MapModel.Longitude);
            else if (MapModel.GeoLocateSearchString.HasVisibleCharacters() || MapModel.LocationName.HasVisibleCharacters())
                LocateTarget(MapModel.GeoLocateSearchString.HasVisibleCharacters() ? MapModel.GeoLocateSearchString : MapModel.LocationName);
            else
                LocateTarget();
        }

        /// <summary>
        /// Runs one geocoding request and handles whichever completion or failure event comes
        /// first, on the context captured here. subscription is declared before it is assigned so
        /// the handler can dispose it, which makes the subscription one-shot. Run is called only
        /// after subscribing, so neither event can be missed. An empty result and a failure both
        /// set ShowMyLocation, but only a failure shows an alert.
        /// </summary>
        private void LocateTarget(string GeoLocateSearchString = "")
        {
            IsBusy = true;

            // A blank argument falls back to MapModel.GeoLocateSearchString, so the no-argument
            // call from GetTarget still passes that field to the geocoder.
            GoogleMapsGeoCoder geoCoder = new GoogleMapsGeoCoder(GeoLocateSearchString.HasVisibleCharacters() ? GeoLocateSearchString : MapModel.GeoLocateSearchString, ApiKeys.GoogleMapsServerApiKey);

            IDisposable subscription = null;
            subscription = Observable.Merge(Observable.FromEventPattern<GeoCoderEventArgs>(geoCoder, "OnComplete"),
                                            Observable.FromEventPattern<GeoCoderEventArgs>(geoCoder, "OnFailure"))
                                                      .ObserveOn(SynchronizationContext.Current)
                                                      .Subscribe(result =>
                                                      {
                                                          IsBusy = false;
                                                          switch (result.EventArgs.EventName)
                                                          {
                                                              case "OnComplete":

                                                                  GeoPoints = result.EventArgs.Result;

                                                                  if (GeoPoints.NotNullAndAny())
                                                                  {
                                                                      // The first hit is written back into MapModel, so a
                                                                      // later GetTarget call takes the coordinate branch
                                                                      // instead of geocoding again.
                                                                      MapModel.Latitude = GeoPoints[0].Latitude;
                                                                      MapModel.Longitude = GeoPoints[0].Longitude;

                                                                      TargetGeoPoint = GeoPoints[0];
                                                                  }
                                                                  else
                                                                      ShowMyLocation = true;

                                                                  break;

                                                              case "OnFailure":
                                                                  {
                                                                      RxInteraction.Command.ShowAlertDialog("Der blev ikke fundet en lokation");
                                                                      ShowMyLocation = true;

                                                                      break;
                                                                  }
                                                          }

                                                          subscription.Dispose();
                                                      });

            geoCoder.Run();
        }

        /// <summary>
        /// Loads only while SponsorLocations is null or empty, so a successful load is not
        /// repeated. Errors inside the completion callback are caught and only logged, and the
        /// fetch failure callback only logs too.
        /// </summary>
        public void GetSponsorLocations()
        {
            if (SponsorLocations.NullOrEmpty())
            {
                var vm = new SponsorViewModel();

                vm.GetSponsorLocation(async (viewModel, dto) =>
                {
                    try
                    {
                        var sponsorLocationsTemp = ToSponsorLocationViewList(dto.ListOutput);

                        sponsorLocationsTemp.ForEach(x =>
                        {
                            if (!locationPinImageUrls.Contains(x.LocationPinImageUrl))
                                locationPinImageUrls.Add(x.LocationPinImageUrl);
                        });

                        Console.WriteLine("Sponsor locations fetched");

                        // Without pin URLs the locations are published at once with no image keys;
                        // otherwise publication waits until every queued URL has been tried.
                        if (locationPinImageUrls.Empty())
                            SponsorLocations = sponsorLocationsTemp;
                        else
                            await Task.Run(async () =>
                            {
                                // Downloads one URL at a time from the front of the queue. A null
                                // or empty byte result adds no image, but its URL is still
                                // removed. Example: pins/red.png is stored under the key red.
                                while (!locationPinImageUrls.Empty())
                                {
                                    var url = locationPinImageUrls.First();
                                    var dictKey = Path.GetFileNameWithoutExtension(url);

                                    var bytes = await FileAPI.DownloadBytes(url);
                                    if (bytes.NotNullAndAny())
                                    {
                                        var base64 = Convert.ToBase64String(bytes);
                                        LocationPinImages.Add((dictKey, base64, null));
                                    }

                                    locationPinImageUrls.RemoveAt(0);
                                }

                                // Every location gets a key computed the same way as the image
                                // keys, including locations whose image yielded no bytes.
                                sponsorLocationsTemp.ForEach(x => x.LocationPinImageKey = Path.GetFileNameWithoutExtension(x.LocationPinImageUrl));

                                SponsorLocations = sponsorLocationsTemp;
                            });
                    }
                    catch
                    {
                        Console.WriteLine("Error converting sponsor location dto's");
                    }
                },
                (ex, description) =>
                {
                    Console.WriteLine("Error fetching sponsor locations: {0}", ex.Message);
                });
            }
        }

        /// <summary>
        /// Handlers are attached before Get so that a completion or failure raised during Get still
        /// reaches the callbacks; the complete callback receives the DTO itself.
        /// </summary>
        public void GetSponsorLocation(Action<SponsorLocationDTO> completeAction, Action<Exception, string> failureAction)
        {
            var dto = new SponsorLocationDTO();
            dto.OnComplete += ((object sender, DtoEventArgs e) =>
            {
                completeAction.Invoke(dto);
            });

            dto.OnFailure += ((object sender, DtoEventArgs e) =>
            {
                failureAction.Invoke(e.Exception, e.ErrorDescription);
            });

            dto.Get();
        }

        /// <summary>
        /// A sponsor location ready for the map: a non-empty Cluster makes IsCluster true, and
        /// DetailText joins Address and City with a comma.
        /// </summary>
        [JsonObject]
        public class SponsorLocationView
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string Address { get; set; }
            public int Zip { get; set; }
            public string City { get; set; }
            public string LocationPinImageUrl { get; set; }
            public string LocationPinImageKey { get; set; }
            public double Latitude { get; set; }
            public double Longitude { get; set; }
            public string ReferenceNumber { get; set; }

            public List<SponsorLocationView> Cluster { get; set; }

            public bool IsCluster => Cluster.NotNullAndAny();
            public string DetailText => Address + ", " + City;

            /// <summary>
            /// Copies every property except LocationPinImageKey, which stays null on the copy;
            /// Cluster is copied as a reference, so both objects share one list.
            /// </summary>
            public SponsorLocationView Clone()
            {
                return new SponsorLocationView()
                    .With(x =>
                    {
                        x.Id = Id;
                        x.Name = Name;
                        x.Address = Address;
                        x.Zip = Zip;
                        x.City = City;
                        x.LocationPinImageUrl = LocationPinImageUrl;
                        x.Latitude = Latitude;
                        x.Longitude = Longitude;
                        x.ReferenceNumber = ReferenceNumber;
                        x.Cluster = Cluster;
                    });
            }

            /// <summary>
            /// Same copy, with its coordinates replaced by those of relocateTo.
            /// </summary>
            public SponsorLocationView Clone(GeoPoint relocateTo)
            {
                return Clone()
                    .With(x =>
                    {
                        x.Latitude = relocateTo.Latitude;
                        x.Longitude = relocateTo.Longitude;
                    });
            }
        }

        /// <summary>
        /// Converts each DTO and drops null results. An empty input gives an empty list, and any
        /// exception, including one from a null input, gives null.
        /// </summary>
        public List<SponsorLocationView> ToSponsorLocationViewList(List<SponsorLocationDTO> l)
        {
            try
            {
                var result = new List<SponsorLocationView>();

                if (l.Any())
                {
                    foreach (var item in l)
                    {
                        var sl = SponsorLocationDTO.ToSponsorLocationView(item);
                        if (sl != null)
                            result.Add(sl);
                    }
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Plain sponsor data; Sponsors lets one entry carry further sponsor entries.
        /// </summary>
        public class SponsorView
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string ReferenceNumber { get; set; }
            public string SplashImageUrl { get; set; }
            public string PageButtonText { get; set; }
            public string PageButtonImageUrl { get; set; }
            public string PageImageUrl { get; set; }
            public string PageUrl { get; set; }

            public List<SponsorView> Sponsors { get; set; }
        }

        public class SponsorBannerView
        {
            public int Id { get; set; }
            public string ReferenceNumber { get; set; }
            public string ImageUrl { get; set; }
            public string Url { get; set; }
            public int Duration { get; set; }
        }

        /// <summary>
        /// Returns a (title, message) pair; the two CRLF breaks put an empty line between the
        /// message's two sentences.
        /// </summary>
        public (string, string) GetLocationServiceNotAvailableInfoText()
        {
            var lb = "\r\n";
            return ("lokation ikke tilgængelig",
                    $"Lokation er slået fra for denne app, og kortet derfor ikke vise destinationer.{lb}{lb}Tjek telefonens indstillinger og aktiver lokation for `Fodbold`.");
        }
    }
}
