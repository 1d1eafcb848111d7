/*
 * Loads sponsor data for legacy screens: the sponsor itself, sponsor banners and sponsor map
 * locations. Each request builds a DTO, hooks its OnComplete and OnFailure events to the caller's
 * callbacks and starts it with Get. Locations are fetched after a delay through a second instance
 * and converted to models. Their pin image URLs go into a static queue shared by every instance.
 * Pins not yet on disk are then downloaded, and the caller's callback runs once the queue is empty
 * and no download is still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlreTor.BLL.Net;
using AlreTor.BLL;
using Newtonsoft.Json;
using System.IO;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL.Utilities;
using System.Runtime.CompilerServices;
using System.Threading;

namespace TALTENEX.Fodbold.BLL.ViewModels.Legacy
{ 
    public class SponsorViewModel : LegacyBaseViewModel
    {
        /// <summary>
        /// Sponsor data as converted from SponsorDTO; it can hold nested sponsors in Sponsors.
        /// </summary>
        public class SponsorModel
        {
            public int Id { get; set; }
            public String Name { get; set; }
            public String ReferenceNumber { get; set; }
            public String SplashImageUrl { get; set; }
            public String PageButtonText { get; set; }
            public String PageButtonImageUrl { get; set; }
            public String PageImageUrl { get; set; }
            public String PageUrl { get; set; }

            public List<SponsorModel> Sponsors { get; set; }
        }
        
        /// <summary>
        /// Banner fields; the banner requests in this class hand the raw SponsorBannerDTO to
        /// callers rather than this model.
        /// </summary>
        public class SponsorBannerModel
        {
            public int Id { get; set; }
            public String ReferenceNumber { get; set; }
            public String ImageUrl { get; set; }
            public String Url { get; set; }
            public int Duration { get; set; }
        }
        
        [JsonObject]
        public class SponsorLocationModel
        {
            public int Id { get; set; }
            public String Name { get; set; }
            public String Address { get; set; }
            public int Zip { get; set; }
            public String City { get; set; }
            public String LocationPinImageUrl { get; set; }
            public double Latitude { get; set; }
            public double Longitude { get; set; }
            public String ReferenceNumber { get; set; }

            /// <summary>
            /// Copies every field; Cluster is assigned, so the copy and the original share the same
            /// list object.
            /// </summary>
            public SponsorLocationModel Clone()
            {
                return new SponsorLocationModel().With(c =>
                {
                    c.Id = this.Id;
                    c.Name = this.Name;
                    c.Address = this.Address;
                    c.Zip = this.Zip;
                    c.City = this.City;
                    c.LocationPinImageUrl = this.LocationPinImageUrl;
                    c.Latitude = this.Latitude;
                    c.Longitude = this.Longitude;
                    c.ReferenceNumber = this.ReferenceNumber;
                    c.Cluster = this.Cluster;
                });
            }

            /// <summary>
            /// Full copy whose latitude and longitude are replaced by relocateTo; the original is
            /// left unchanged.
            /// </summary>
            public SponsorLocationModel Clone(AlreTor.BLL.GeoCoding.GeoPoint relocateTo)
            {
                return this.Clone().With(c=>
                {
                    c.Latitude = relocateTo.Latitude;
                    c.Longitude = relocateTo.Longitude;
                });
            }

            public List<SponsorLocationModel> Cluster { get; set; }

            /// <summary>
            /// A location counts as a cluster when its Cluster list has entries.
            /// </summary>
            public bool IsCluster => Cluster.NotNullAndAny();

            /// <summary>
            /// Concatenation turns a null part into empty text, e.g. Address "Main St 1" with a
            /// null City gives "Main St 1, ".
            /// </summary>
            public String DetailText => this.Address+", "+this.City;
        }
        public SponsorModel Sponsor { get; set; }
        public List<SponsorLocationModel> SponsorLocations { get; set; }
        
        public Dictionary<string, object> LocationPinImages;
        /// <summary>
        /// Static, so pin URLs queued by any instance are drained by whichever instance runs the
        /// download loop.
        /// </summary>
        static List<string> locationPinImageUrls = new List<string>();

        /// <summary>
        /// Filled by the constructor and sent with every banner request.
        /// </summary>
        int userId = 0;

        public SponsorViewModel()
        {
            long mobilnr;
            // The phone number out-parameter is read but not kept.
            UserAccount.ReadUserAndPerson(out userId, out mobilnr);
        }

        public void GetSponsor(Action<SponsorModel> completeAction, Action<Exception, string> failureAction)
        {
            var dto = new SponsorDTO();
            dto.OnComplete += (sender, e) =>
            {
                // The converted sponsor is stored on this instance before the caller's callback
                // runs, so the callback can read Sponsor.
                var sponsor = dto.ToSponsorModel();
                this.Sponsor = sponsor;
                completeAction(sponsor);
            };
            dto.OnFailure += (sender, e) => failureAction(e.Exception, e.ErrorDescription);
            dto.Get();
        }
        
        public void GetSponsorBanner(string nameType, Action<SponsorBannerDTO> completeAction, Action<Exception, string> failureAction)
        {
            // Shortcut for the row/club overload with both ids null.
            GetSponsorBanner(nameType, null, null, completeAction, failureAction);
        }

        public void GetSponsorBanner(string nameType, string rowId, string clubId, Action<SponsorBannerDTO> completeAction, Action<Exception, string> failureAction)
        {
            var dto = new SponsorBannerDTO();
            dto.OnComplete += (sender, e) =>
            {
                completeAction(dto);
            };
            dto.OnFailure += (sender, e) => failureAction(e.Exception, e.ErrorDescription);
            // Row and club ids arrive as strings and are converted to numbers here, alongside the
            // user id from the constructor.
            dto.Get(nameType, rowId.ToInt(), clubId.ToInt(), userId);
        }
        
        public void GetSponsorBanner(string nameType, List<Tuple<string, string>> parameters, Action<SponsorBannerDTO> completeAction, Action<Exception, string> failureAction)
        {
            var dto = new SponsorBannerDTO();
            dto.OnComplete += (sender, e) =>
            {
                completeAction(dto);
            };
            dto.OnFailure += (sender, e) => failureAction(e.Exception, e.ErrorDescription);
            dto.Get(nameType, parameters, userId);
        }

        public void GetSponsorLocations(Action<SponsorViewModel> completeAction)
        {
            // Only fetches when nothing is loaded yet; with locations already present the method
            // returns without calling completeAction.
            if (SponsorLocations.NullOrEmpty())
            {
                System.Console.WriteLine("Fetching sponsor locations in {0} seconds...", 1.5f.ToString());
                // 1500f.ToInt() gives 1500, matching the 1.5 seconds logged above.
                var delayedCall = new DelayedCall(1500f.ToInt(), delegate
                {
                    System.Console.WriteLine("Fetching sponsor locations");
                    
                    // The request goes through a new instance; the callback's viewModel is set to
                    // this one, and the result is stored on this.SponsorLocations.
                    var sponsorLocationsVM = new SponsorViewModel();
					sponsorLocationsVM.GetSponsorLocation(delegate(SponsorViewModel viewModel, SponsorLocationDTO dto)
					{
						viewModel = this;
						try
						{
							SponsorLocations = dto.ListOutput.ToSponsorLocationModelList();
							foreach (var location in SponsorLocations)
							{
								// Duplicates are skipped, so locations sharing a pin queue it
								// once: pins A, A, B give the queue [A, B].
								if (!SponsorViewModel.locationPinImageUrls.Contains(location.LocationPinImageUrl))
								{
									SponsorViewModel.locationPinImageUrls.Add(location.LocationPinImageUrl);
								}
							}
							Console.WriteLine("Sponsor locations fetched");
							// With no pins queued there is nothing to wait for, so the caller is
							// called right away.
							if (SponsorViewModel.locationPinImageUrls.Empty())
							{
								completeAction(viewModel);
							} else
							{
								string url;
								int pending = 0;
								Action func = delegate
								{
									url = SponsorViewModel.locationPinImageUrls.First();
									// The cache key is the URL's file name without extension, e.g.
									// a URL ending in pin_red.png gives LocationPinImage_pin_red.
									var key = "LocationPinImage_" + Path.GetFileNameWithoutExtension(url);
									var downloader = new FileDownloader(url, key);
									// A pin already on disk is dequeued with no download.
									// completeAction fires here only if that emptied the queue
									// and no download is still running.
									if (File.Exists(downloader.LocalPath))
									{
										SponsorViewModel.locationPinImageUrls.Remove(downloader.Source);
										if (SponsorViewModel.locationPinImageUrls.Empty() && Volatile.Read(ref pending) == 0)
										{
											completeAction(viewModel);
										}
									} else
									{
										// Failed and saved downloads both finish the same way:
										// completeAction fires only if the queue is empty and this
										// was the last running download when the event arrives.
										downloader.OnFailed += delegate(object sender, EventArgs e)
										{
											Console.WriteLine("FileDownloader OnFailed");
											if (Interlocked.Decrement(ref pending) == 0 && SponsorViewModel.locationPinImageUrls.Empty())
											{
												completeAction(viewModel);
											}
										};
										downloader.OnLocalFileSaved += delegate(object sender, EventArgs e)
										{
											Console.WriteLine("FileDownloader OnLocalFileSaved");
											if (Interlocked.Decrement(ref pending) == 0 && SponsorViewModel.locationPinImageUrls.Empty())
											{
												completeAction(viewModel);
											}
										};
										// The URL leaves the queue and pending rises before Start,
										// so even if the download's events fire during Start they
										// see the right queue and pending never drops below zero.
										SponsorViewModel.locationPinImageUrls.Remove(downloader.Source);
										Interlocked.Increment(ref pending);
										downloader.Start();
									}
								};
								// Drains the whole queue at once, so every download is started
								// before any finishes. Only the last download to finish calls
								// completeAction.
								while (SponsorViewModel.locationPinImageUrls.Any())
								{
									func();
								}

							}
						}
						catch(Exception)
						{
							// Conversion or download-setup errors are only logged; completeAction
							// is not called.
							Console.WriteLine("Error converting sponsor location dto's");
						}
					}, ((exception, description) =>
					{
						// Fetch failures are only logged; the caller is not notified.
						Console.WriteLine("Error fetching sponsor locations: {0}", exception.Message);
					}));
                });
                delayedCall.Execute();
            } 
        }

        /// <summary>
        /// Passes this instance as the callback's first argument; GetSponsorLocations overwrites it
        /// with the outer instance.
        /// </summary>
        public void GetSponsorLocation(Action<SponsorViewModel, SponsorLocationDTO> completeAction, Action<Exception, string> failureAction)
        {
            var dto = new SponsorLocationDTO();
            dto.OnComplete += (sender, e) =>
            {
                completeAction(this, dto);
            };
            dto.OnFailure += (sender, e) => failureAction(e.Exception, e.ErrorDescription);
            dto.Get();
        }
    }
}
