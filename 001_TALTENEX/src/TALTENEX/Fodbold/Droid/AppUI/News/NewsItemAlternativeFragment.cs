/*
 * Shows one news item as a native header with a sponsor banner above a web view that loads the
 * item's stripped content page. Each constructor sets the same page styling and builds a
 * NewsViewModel, either from news objects or from an id, and wires the view model's share request
 * to Share. ViewDidLoad sets up the Rx bindings and then starts the fetch. When the view model's
 * NewsWithContent turns non-null, two subscriptions run on the UI context: one prepares the page
 * header items and the other builds the views.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using Android.Graphics;
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.UI;
using static AlreTor.BLL.CurrentPlatform.ConstraintExtensions;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using DTO = TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.Droid.AppUI.News
{
    [Page(nameof(NewsItemAlternativeFragment))]
    public class NewsItemAlternativeFragment : FragmentBase, IViewFor<NewsViewModel>
    {
        #region IViewFor<NewsViewModel> Members

        /// <summary>
        /// Typed view over the untyped BaseViewModel held by the base class; the getter casts, so a
        /// view model of another type throws here.
        /// </summary>
        public new NewsViewModel ViewModel
        {
            get => (NewsViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Explicit ReactiveUI interface member; the setter casts through the typed property, so
        /// any object that is not a NewsViewModel throws.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (NewsViewModel)value;
        }

        #endregion

        ContentViewHeader _contentViewHeader;
        SSWebView _contentWebView;

        /// <summary>
        /// This is the only constructor that enables the context menu; the id-based and
        /// request-based constructors enable the floating menu alone.
        /// </summary>
        public NewsItemAlternativeFragment(DTO.News news, List<DTO.NewsUnionDTO> unions)
        {
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;

            this.Mode = PageMode.Normal;
            this.UIFeatures = new[] { UIFeature.ContextMenu, UIFeature.FloatingMenu };

            this.ViewModel = new NewsViewModel(news, unions);
            this.ViewModel.RequestShareItem += () => Share();
        }

        /// <summary>
        /// Passes the item on as the news with no unions.
        /// </summary>
        public NewsItemAlternativeFragment(DTO.NewsItem newsItem) : this(newsItem, null)
        {
        }

        /// <summary>
        /// The view model knows only the id here, so the content must come from FetchNewsAsync.
        /// </summary>
        public NewsItemAlternativeFragment(string taltenexId)
        {
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;

            this.Mode = PageMode.Normal;
            this.UIFeatures = new[] { UIFeature.FloatingMenu };

            this.ViewModel = new NewsViewModel(taltenexId);
            this.ViewModel.RequestShareItem += () => Share();
        }

        public NewsItemAlternativeFragment(NewsItemPageRequest pageRequest)
        {
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;

            this.Mode = PageMode.Normal;
            this.UIFeatures = new[] { UIFeature.FloatingMenu };

            // A non-null NewsGuid takes precedence, and News and Unions are then ignored;
            // otherwise the request must carry the news objects.
            if (pageRequest.NewsGuid != null)
            {
                this.ViewModel = new NewsViewModel(pageRequest.NewsGuid);
            }
            else
            {
                this.ViewModel = new NewsViewModel(pageRequest.News, pageRequest.Unions);
            }

            this.ViewModel.RequestShareItem += () => Share();
        }

        /// <summary>
        /// Assigns no view model, so ViewModel must be set before ViewDidLoad, which reads it
        /// through SetupRX and the fetch.
        /// </summary>
        public NewsItemAlternativeFragment()
        {
        }

        /// <summary>
        /// SynchronizationContext.Current is read when this method runs, so it must run on the UI
        /// thread for InitView to touch views.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            valueObservables.Add(this.ViewModel
                .WhenAnyValue(vm => vm.NewsWithContent)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    ViewModel.InitPageHeaderNewsItems();
                }
            ));

            valueObservables.Add(this.ViewModel
           .WhenAnyValue(vm => vm.NewsWithContent)
           .Where(x => x != null)
           .ObserveOn(SynchronizationContext.Current)
           .Subscribe(x =>
           {
               InitView();
           }
            ));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            this.SetDefaultNavigationBarButtons();
            this.SetupRX();

            // Subscribe with no handlers is what starts the command; the result comes back only
            // through NewsWithContent, which triggers the subscriptions above.
            this.ViewModel.FetchNewsAsync.Execute().Subscribe();
        }

        void InitView()
        {
            // The header is created here rather than in ViewDidLoad because it is built only once
            // the content has arrived.
            _contentViewHeader = ContentViewHeaderFactory.Create(this.Context, StyleManager.AppColor.White.Color);
            _contentViewHeader.SetSponsorInfo(new SponsorInfo(SponsorBannerType.NewsItem));
            SafeView.Add(_contentViewHeader);

            _contentWebView = new SSWebView(this.Context);
            // Adds bottom padding equal to the floating menu inset, so the end of the article can
            // scroll out from under the menu.
            _contentWebView.InitialHtmlPaddingBottom = AppGlobal.FloatingMenuBottomInset;
            SafeView.Add(_contentWebView);

            // The header spans the width at its natural height below the page-header top margin,
            // and the web view takes all the space beneath it.
            ANLayoutConstraints.Activate(
                _contentViewHeader.ConstrainFillWidth(),
                _contentViewHeader.ConstrainWrapHeight(),
                _contentViewHeader.ConstrainTop(StyleManager.Dimension.PageHeaderTopMargin),
                _contentWebView.ConstrainFilledBelow(_contentViewHeader));

            _contentWebView.LoadUrl(ViewModel.NewsWithContent.ContentStrippedUrl);
        }

        private void Share()
        {
            // Shares the item's ContentUrl, not the stripped URL loaded into the web view.
            FootballShareUtils.ShareText(this.Activity, ViewModel.News.ContentUrl, TXT.Get("share", "the_news_item"));
        }
    }
}
