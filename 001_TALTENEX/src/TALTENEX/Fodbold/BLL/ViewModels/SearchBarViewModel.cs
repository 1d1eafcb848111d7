/*
 * Turns typed search text into a debounced, length-filtered search term for a search bar. Every
 * change to SearchString first reaches OnSearchStringChanged. The change then goes through one Rx
 * subscription, stored in _searchStringObserver, which waits ThrottleDuration milliseconds before
 * writing ThrottledSearchString and calling OnThrottledSearchStringChanged. The subscription is
 * rebuilt whenever the throttle changes, either through SetThrottleDuration or through a
 * CoreSettings message on the bus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels.SegmentViewModels;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class SearchBarViewModel : ViewModelBase
    {
        #region Panel variables
        private string _searchString;
        private string _throttledSearchString;
        /// <summary>
        /// Holds the only live search pipeline; ObserveSearchString disposes it before creating a
        /// new one, so no two pipelines ever fire together.
        /// </summary>
        private IDisposable _searchStringObserver;
        private List<SearchResult> _result;
        #endregion

        #region Panel properties
        public string SearchString
        {
            get { return _searchString; }
            set
            {
                this.RaiseAndSetIfChanged(ref _searchString, value);
                // Runs on every set, even when RaiseAndSetIfChanged finds the value unchanged and
                // raises nothing.
                OnSearchStringChanged?.Invoke(_searchString);
            }
        }

        public string ThrottledSearchString
        {
            get { return _throttledSearchString; }
            set { this.RaiseAndSetIfChanged(ref _throttledSearchString, value); }
        }

        public List<SearchResult> Result
        {
            get { return _result; }
            set { this.RaiseAndSetIfChanged(ref _result, value); }
        }
        public Action<string> OnSearchStringChanged { get; set; }
        public Action<string> OnThrottledSearchStringChanged { get; set; }

        /// <summary>
        /// Changing this alone does not affect the running pipeline, which captured the old value;
        /// it must be followed by ObserveSearchString.
        /// </summary>
        public int ThrottleDuration { get; private set; } = 650;
        /// <summary>
        /// Read inside the subscriber on each value, so a change applies at once without
        /// rebuilding. With 2, "a" is dropped and "ab" is forwarded.
        /// </summary>
        public int MinSearchStringLength { get; set; } = 2;
        #endregion

        #region Constructor
        public SearchBarViewModel()
        {
            ObserveSearchString();
            // Each CoreSettings update replaces the throttle with ClubSearchThrottle and rebuilds
            // the pipeline. Observing on the context captured here brings the callback back to the
            // constructing thread.
            RxMessageBus.Listen<CoreSettings>("CoreSettingsUpdated")
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    ThrottleDuration = x.ClubSearchThrottle;
                    ObserveSearchString();
                });
        }

        public SearchBarViewModel(int throttleDuration)
        {
            ThrottleDuration = throttleDuration;
            ObserveSearchString();
            RxMessageBus.Listen<CoreSettings>("CoreSettingsUpdated")
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    ThrottleDuration = x.ClubSearchThrottle;
                    ObserveSearchString();
                });
        }
        #endregion

        #region Setup methods
        private void ObserveSearchString()
        {
            Console.WriteLine("-> SearchBarViewModel.ObserveSearchString with throttle " + ThrottleDuration);
            if (_searchStringObserver != null)
            { _searchStringObserver.Dispose(); }

            if (ThrottleDuration > 0)
            {
                // WhenAnyValue emits the current value first. SkipWhile only drops leading blank
                // values; after the first non-blank value, later values reach the length check.
                // Throttle emits a value only after the set delay passes with no newer value: with
                // 650, typing "ab" then "abc" within 650 ms forwards only "abc".
                _searchStringObserver = this.WhenAnyValue(vm => vm.SearchString)
                    .SkipWhile(x => x.IsNullEmptyOrWhiteSpace())
                    .Throttle(TimeSpan.FromMilliseconds(ThrottleDuration))
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(x =>
                    {
                        if (x.Length >= MinSearchStringLength)
                        {
                            ThrottledSearchString = x;
                            OnThrottledSearchStringChanged?.Invoke(x);
                        }
                    });
            }
            else
            {
                // A zero or negative duration forwards each qualifying change right away, on the
                // thread that set SearchString.
                _searchStringObserver = this.WhenAnyValue(vm => vm.SearchString)
                    .SkipWhile(x => x.IsNullEmptyOrWhiteSpace())
                    .Subscribe(x =>
                    {
                        if (x.Length >= MinSearchStringLength)
                        {
                            ThrottledSearchString = x;
                            OnThrottledSearchStringChanged?.Invoke(x);
                        }
                    });
            }
        }

        public void SetThrottleDuration(int durationMS)
        {
            this.ThrottleDuration = durationMS;
            // The rebuilt pipeline re-reads the current SearchString, so existing text is
            // forwarded again once the new delay passes.
            ObserveSearchString();
        }
        #endregion

        #region Method Interactions
        public class SearchBarInteraction : RxViewInteractionConfiguration
        {
            public bool ForceSearchBar { get; set; }
            /// <summary>
            /// Defaults to 20 unless the int constructor sets it; the bool constructor leaves it at
            /// 20.
            /// </summary>
            public int MinimumItems { get; set; } = 20;

            public SearchBarInteraction() { }
            public SearchBarInteraction(bool forceSearchBar)
            {
                this.ForceSearchBar = forceSearchBar;
            }
            public SearchBarInteraction(int minimumItems)
            {
                this.MinimumItems = minimumItems;
            }
        }
        #endregion
    }
}
