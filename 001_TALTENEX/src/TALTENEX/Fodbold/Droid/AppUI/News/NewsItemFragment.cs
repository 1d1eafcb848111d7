/*
 * Shows one news item as an Android page. Each constructor gives the page the same red background,
 * light status bar, "NewsPage" header image and UI features. It then builds a NewsViewModel from a
 * news object and its unions, from an id string, or from a page request, and routes the view
 * model's share request to Share. After load, two chained subscriptions run in turn: content
 * arriving makes the view model build its header items, and header items arriving initialise the
 * flexible controller with the nested data source. That data source's pager shows one web view,
 * loaded either from a URL or from the view model's HTML.
 */
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.UI;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using System.Reactive.Linq;
using System.Linq;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL.CurrentPlatform;
using AndroidX.Fragment.App;
using System;
using System.Threading;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.News
{
	[Page ("NewsItemPage")]
	public class NewsItemFragment : FragmentBase, IViewFor<NewsViewModel>
	{
        #region IViewFor

        /// <summary>
        /// The view model lives in the base class's BaseViewModel; the getter casts it, so it only
        /// works when a NewsViewModel (or null) was stored there.
        /// </summary>
        new public NewsViewModel ViewModel
		{
			get { return (NewsViewModel)base.BaseViewModel; }
			set { base.BaseViewModel = value; }
		}

		/// <summary>
		/// ReactiveUI binds through this explicit member; assigning an object that is not a
		/// NewsViewModel throws InvalidCastException.
		/// </summary>
		object? IViewFor.ViewModel
		{
			get => ViewModel;
			set => ViewModel = (NewsViewModel)value!;
		}

        #endregion

		public NewsItemFragment (TALTENEX.Fodbold.BLL.DAL.AppService.DTO.News news, List<NewsUnionDTO> unions)
			: base(BLL.PageMode.FlexibleController)
		{
			this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
			this.StatusBarStyle = VisualAppearance.Light;
            this.PageTopBackgroundImageReference = new PageHeaderImageReference("NewsPage");
            this.UIFeatures = new UIFeature[]
            {
                UIFeature.FloatingMenu,
                UIFeature.SectionedListView
            };

			// The unions list is handed to the view model unchanged and may be null when called
			// from the NewsItem constructor.
			this.ViewModel = new NewsViewModel (news, unions);
            this.ViewModel.RequestShareItem += () => 
			{
				this.Share();               
            };
		}

        /// <summary>
        /// Delegates to the news-and-unions constructor with no union list.
        /// </summary>
        public NewsItemFragment(TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NewsItem newsItem) : this(newsItem, null)
        {
        }

        public NewsItemFragment(string taltenexId)
        : base(BLL.PageMode.FlexibleController)
        {
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle = VisualAppearance.Light;
            this.PageTopBackgroundImageReference = new PageHeaderImageReference("NewsPage");
            this.UIFeatures = new UIFeature[]
            {
                UIFeature.FloatingMenu,
                UIFeature.SectionedListView
            };

            // Only the id is known here; the news content is loaded later by FetchNewsAsync.
            this.ViewModel = new NewsViewModel(taltenexId);
            this.ViewModel.RequestShareItem += () =>
            {
                this.Share();
            };
        }

        public NewsItemFragment (NewsItemPageRequest pageRequest)
            : base(BLL.PageMode.FlexibleController)
        {
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle = VisualAppearance.Light;
            this.PageTopBackgroundImageReference = new PageHeaderImageReference("NewsPage");
            this.UIFeatures = new UIFeature[]
            {
                UIFeature.FloatingMenu,
                UIFeature.SectionedListView
            };

            // NewsGuid takes precedence; News and Unions from the request are used only when
            // NewsGuid is null.
            if (pageRequest.NewsGuid != null)
            {
                this.ViewModel = new NewsViewModel(pageRequest.NewsGuid);
            }
            else
            {
                this.ViewModel = new NewsViewModel(pageRequest.News, pageRequest.Unions);
            }

            this.ViewModel.RequestShareItem += () =>
            {
                this.Share();
            };
        }

        /// <summary>
        /// Sets no view model and none of the page styling the other constructors apply.
        /// </summary>
        public NewsItemFragment()
        {

        }

        protected override void SetupRXValueObservables ()
		{
			base.SetupRXValueObservables();

			// The null filters skip the initial null that WhenAnyValue emits. ObserveOn uses the
			// context current when this runs, so the callbacks run on that thread.
			this.valueObservables.Add (this.ViewModel.WhenAnyValue(vm => vm.NewsWithContent)
				.Where(x => x != null )
				.ObserveOn (SynchronizationContext.Current)
				.Subscribe (x => 
					{
						this.ViewModel.InitPageHeaderNewsItems();
					}));

			this.valueObservables.Add (this.ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
				.Where(x => x != null )
				.ObserveOn (SynchronizationContext.Current)
				.Subscribe (x => 
				{
					this.InitView();
				}));
		}

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();

            this.SetDefaultNavigationBarButtons();

			this.SetupRX();
			// Subscribe only starts the command; its result reaches the page through the
			// NewsWithContent subscription, not here.
			this.ViewModel.FetchNewsAsync.Execute().Subscribe();
		}

		private void InitView()
		{
			// Runs on every non-null PageHeaderItems change, so a new data source replaces the
			// previous one each time.
			this.InitFlexibleController (new FlexibleDataSource(this));           
		}

		private void Share()
		{
			// Shares News.ContentUrl, not NewsWithContent, with a localised caption.
			TALTENEX.Fodbold.BLL.Utils.FootballShareUtils.ShareText (this.Activity, this.ViewModel.News.ContentUrl, TXT.Get ("share", "the_news_item"));
		}
			

		private class FlexibleDataSource: FlexibleScrollDataSource
		{
			private readonly NewsItemFragment _fragment;

			public FlexibleDataSource(NewsItemFragment fragment)
				: base(false)
			{
				_fragment = fragment;
			}

			public override FlexibleScrollHeaderFragment GetHeader ()
			{
                // The first item whose Extras is a PageHeaderConfiguration decides the header; the
                // non-configuration items are passed on whether or not one is found.
                var pageHeaderItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

                if(pageHeaderItem != null)
                {
                    // If the factory returns null, the default header from the base class is used.
                    this.Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                    return this.Header;
                }

                this.Header = base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                return this.Header;
			}

			public override Android.Views.ViewGroup GetContentHeader (ColorInfo color)
			{
				// A null color falls back to the fragment's bottom content background color.
				return new ContentViewHeader(((Fragment)_fragment).Activity) { BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor };
			}

			public override Fragment GetBottom ()
			{
                // A new pager replaces the fragment's PagerController every time the bottom is
                // requested.
                _fragment.PagerController = new PagerFragment (_fragment);
                return _fragment.PagerController;
            }
		}

		private class PagerFragment : FootballContentPagerFragment 
		{
			private readonly NewsItemFragment _controller;

		    public PagerFragment(NewsItemFragment controller)
                : base(1, controller.BottomContentBackgroundColor) 
			{
				_controller = controller;
			}

            public PagerFragment()
            {
                
            }

            protected override AndroidX.Fragment.App.Fragment GetPage (int index)
			{
				FootballFlexibleContentFragment fragment;

                // The test uses ContentUrl, but the URL actually loaded is ContentStrippedUrl with
                // "&appversion=" and the app version appended. Example: a stripped URL "…?id=7"
                // becomes "…?id=7&appversion=" followed by the version text.
                if(_controller.ViewModel.NewsWithContent.ContentUrl.HasVisibleCharacters())
                {
                    fragment = FootballFlexibleContentFragment.CreateWebViewFragment(
                        this.Context, StyleManager.AppColor.BackgroundGray.Color, _controller.UIFeatures, (wv) => {
                            wv.LoadUrl(_controller.ViewModel.NewsWithContent.ContentStrippedUrl + "&appversion=" + Global.AppVersion.ToString());                    	
                        });
                }
                else
                {
                    fragment = FootballFlexibleContentFragment.CreateWebViewFragment(
                        this.Context, StyleManager.AppColor.BackgroundGray.Color, _controller.UIFeatures, (wv) => {
                            // With no content URL, the view model's HTML is rendered directly as
                            // UTF-8 text/html.
                            wv.LoadData(_controller.ViewModel.Html, "text/html", "UTF-8");
                        });
                }

                return SetIndexedPage(fragment, index);
			}


		}
	}
}
