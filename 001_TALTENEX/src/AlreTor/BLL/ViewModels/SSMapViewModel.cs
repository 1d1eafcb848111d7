/*
 * Resolves where a map should point. Stored coordinates come first; failing that, a search string
 * or location name is geocoded; failing both, the view falls back to the user's own location. The
 * geocoder reports through its OnComplete and OnFailure events, which are merged into one stream.
 * The first event is handled on the synchronization context current at the time of the call, and
 * then the subscription is disposed. The Complete, Failure and Aborted actions let the view react
 * to each outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using ReactiveUI;

namespace AlreTor.BLL.ViewModels
{
    public class SSMapViewModel : ReactiveViewModelBase
    {
        AlreTor.BLL.Maps.MapModel _model;
        public AlreTor.BLL.Maps.MapModel Model
        {
            get => _model;
            set => _model = this.RaiseAndSetIfChanged(ref _model, value);
        }


        public System.Action  GetTargetCompleteAction {get;set;}
        public System.Action  GetTargetFailureAction {get;set;}
        public System.Action  GetTargetAbortedAction {get;set;}

        #region constructors


        /// <summary>
        /// Through the constructor chain, the title-only constructors store the title as the
        /// model's LocationName, while ViewTitle ends up empty. Coordinates default to 0,0, which
        /// GetTarget treats as none.
        /// </summary>
        public SSMapViewModel() : this(String.Empty) { }
        
		public SSMapViewModel(double latitude, double longitude) 
			: this(string.Empty, latitude, longitude) { }

		public SSMapViewModel(string viewTitle) 
			: this(viewTitle, 0, 0) { }


		public SSMapViewModel(string viewTitle, double latitude, double longitude) 
            : this(new AlreTor.BLL.Maps.MapModel()
            {
                LocationName = viewTitle,
                Latitude = latitude,
                Longitude = longitude
            })
        { }
		
        public SSMapViewModel(AlreTor.BLL.Maps.MapModel model)
			: this(model, String.Empty) { }

		public SSMapViewModel(AlreTor.BLL.Maps.MapModel model, string viewTitle)
        {
            ViewTitle = viewTitle;
            Model = model;
        }
        #endregion

        /// <summary>
        /// Skips the lookup once TargetGeoPoint is set, so repeated calls do not geocode again.
        /// </summary>
        public void GetTargetIfNeeded()
        {
            if(_model.TargetGeoPoint == null)
            {
                GetTarget();
            }
        }

        public void GetTarget()
        {
            // Coordinates count unless both are zero; a model with 0,0 is treated as having no
            // coordinates and goes on to the text search.
            if (_model.Latitude != 0 || _model.Longitude != 0)
            {
                _model.TargetGeoPoint = new GeoCoding.GeoPoint(_model.Latitude, _model.Longitude);
                return;
            }

            // When both texts have visible characters, GeoLocateSearchString is preferred over
            // LocationName.
            if (_model.GeoLocateSearchString.HasVisibleCharacters() || _model.LocationName.HasVisibleCharacters())
            {
                SearchGeoLocation(_model.GeoLocateSearchString.HasVisibleCharacters() ? _model.GeoLocateSearchString : _model.LocationName);
                return;
            }

            // Reached only when both coordinates are zero and neither text has visible characters.
            GetTargetAbortedAction?.Invoke();
            _model.ShowMyLocation = true;
        }

        private void SearchGeoLocation(string GeoLocateSearchString)
        {
            // Cleared when the first event arrives; if no event arrives, it stays set.
            IsBusy = true;

            var coder = new GeoCoding.GoogleMapsGeoCoder(GeoLocateSearchString, _model.MapsApiKey);
            // Declared before Subscribe so that the handler can dispose its own subscription.
            IDisposable subscription = null;

            subscription = Observable.Merge(
                Observable.FromEventPattern<GeoCoding.GeoCoderEventArgs>(coder, "OnComplete"),
                Observable.FromEventPattern<GeoCoding.GeoCoderEventArgs>(coder, "OnFailure")
            )
            .ObserveOn(System.Threading.SynchronizationContext.Current)
            .Subscribe(result =>
            {
                IsBusy = false;

                switch (result.EventArgs.EventName)
                {
                    case "OnComplete":
                        // The first result wins. Three matches put all three into GeoPoints, but
                        // only the first sets the coordinates and the target.
                        _model.GeoPoints = result.EventArgs.Result.ToList();

                        if (_model.GeoPoints.NotNullAndAny())
                        {
                            // The coordinates are copied before PrepareTargetPinIfNeeded, because
                            // the pin is built from them and is skipped while both are zero.
                            _model.Longitude = _model.GeoPoints[0].Longitude;
                            _model.Latitude = _model.GeoPoints[0].Latitude;
                            PrepareTargetPinIfNeeded();
                            _model.TargetGeoPoint = _model.GeoPoints[0];
                        }
                        else
                        {
                            _model.ShowMyLocation = true;
                        }

                        // Runs after both branches, including when the search returned no points.
                        GetTargetCompleteAction?.Invoke();
                        break;
                    case "OnFailure":
                        GetTargetFailureAction?.Invoke();
                        _model.ShowMyLocation = true;
                        break;
                    default:
                        break;
                }

                // Disposing after the first event means any later event from the same coder is
                // ignored.
                subscription.Dispose();
            });

            // Run is called after subscribing, so an event raised during Run is not missed.
            coder.Run();
        }
        
        

        /// <summary>
        /// Creates the target pin only once, and only when the coordinates are not both zero.
        /// </summary>
        public void PrepareTargetPinIfNeeded()
        {
            if (_model.TargetPin != null)
                return;

            if(_model.Latitude != 0 || _model.Longitude != 0)
            {
                _model.TargetPin = new AlreTor.BLL.Maps.MapPinModel(_model.Latitude, _model.Longitude, _model.LocationName)
                {
                    IconName = "__default__",
                    PinType = Maps.MapPinModel.MapPinType.Target
                };
            }
        }
        

        /// <summary>
        /// Replaces PrimaryPins with a new list holding only the target pin, or an empty list when
        /// there is no target pin.
        /// </summary>
        public void PreparePins()
        {
            var pins = new List<Maps.MapPinModel>{};
            if(_model.TargetPin != null)
                pins.Add(_model.TargetPin);
            _model.PrimaryPins = pins ?? new List<Maps.MapPinModel>{};
        }
    }
}
