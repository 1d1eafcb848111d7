/*
 * Shows a team's message board as a flat list and opens one message on its own page.
 * HOTeamBoardFragment adds a recycler view whose row taps write the tapped index path to the view
 * model. When the view model's SelectedMessageId becomes positive, it pushes a
 * HOTeamBoardMessageFragment for the selected message. That page makes its own view model with the
 * message id preset and waits for page header items. It then builds a flexible controller with a
 * header from those items and a single recycler-view page below. Both pages answer comment
 * composer requests, and the message page also opens a floating comment input.
 */
using System;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Content.Res;
using TALTENEX.Fodbold.BLL.ViewModels;
using System.Linq;
using System.Threading;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.Drawing;
using ReactiveUI;
using System.Reactive.Linq;
using static Android.Resource;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using AndroidX.Fragment.App;
using AlreTor.BLL.UI;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.Droid.AppUI.CommentStream;
using TALTENEX.Fodbold.Droid.AppUI.HO.Dialogs;
using AlreTor.BLL.RxUI;
using AlreTor.Analytics.Core;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    /// <summary>
    /// List page for the board; HOTeamFragment's pager creates it as page 2.
    /// </summary>
    public class HOTeamBoardFragment : FragmentBase, IViewFor<HOTeamBoardViewModel>
    {
        /// <summary>
        /// Typed view of the base class's BaseViewModel; the cast throws if a view model of another
        /// type was stored there.
        /// </summary>
        new public HOTeamBoardViewModel ViewModel
        {
            get { return (HOTeamBoardViewModel)base.BaseViewModel; }
            set { base.BaseViewModel = value; }
        }

        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOTeamBoardViewModel)value; }

        /// <summary>
        /// The view model is assigned first because InitPageSettings reads its SelectedMessage to
        /// choose the page mode and background.
        /// </summary>
        public HOTeamBoardFragment(HOTeamDTO hoTeam, PersonDTO hoPerson)
        {
            ViewModel = new HOTeamBoardViewModel(hoTeam, hoPerson, false);
            InitPageSettings();
        }
        /// <summary>
        /// Parameterless constructor: sets no view model and no page settings.
        /// </summary>
        public HOTeamBoardFragment()
        {
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // WhenAnyValue also emits the current value on subscription, and the x > 0 filter
            // keeps a zero or negative id from pushing a page. ObserveOn with the context captured
            // here runs the push on the thread that set up the bindings.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SelectedMessageId)
                 .Where(x => x > 0)
                 .ObserveOn(SynchronizationContext.Current)
                 .Subscribe(x =>
                 {
                     // Each positive id change pushes a new message page, built from the view
                     // model's team, person and SelectedMessage at that moment.
                     new HOTeamBoardMessageFragment(ViewModel.HOTeam, ViewModel.HOPerson, ViewModel.SelectedMessage)
                     .Push();
                 }));
        }

        private void InitPageSettings()
        {
            // With no selected message the page is a gray pager child; with one, it becomes a red
            // flexible controller page.
            if (ViewModel.SelectedMessage == null)
            {
                Mode = PageMode.PagerChild;
                PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            }
            else
            {
                Mode = PageMode.FlexibleController;
                PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            }
            // FlatListView joins UIFeatures, which InitView passes to RecyclerViewFactory.
            AddUIFeatures(UIFeature.FlatListView);
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();
            SetupRX();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();

            // Null-conditional, so a fragment made with the parameterless constructor, which has
            // no view model, can still close.
            ViewModel?.CleanUp();
        }

        private void InitView()
        {
            // The factory adds the list to SafeView and the result is kept in RecyclerView. Each
            // tap writes the tapped index path to the view model.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (ip) =>
            {
                ViewModel.SelectedListIndexPath = ip;
            }, UIFeatures);
        }

        protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
        {
            // Only unhandled composer requests are taken. Setting IsHandled makes this method, and
            // any handler that checks the flag the same way, skip the request afterwards.
            if (configuration is CommentStreamComposerViewInteraction composerConfig && !configuration.IsHandled)
            {
                new CommentStreamComposerFragment(composerConfig).Present();
                configuration.IsHandled = true;
            }
        }
    }

    /// <summary>
    /// Detail page for one board message, pushed by HOTeamBoardFragment.
    /// </summary>
    public class HOTeamBoardMessageFragment : FragmentBase, IViewFor<HOTeamBoardViewModel>
    {
        /// <summary>
        /// Holds the floating input shown most recently; each new AddCommentViewInteraction
        /// replaces the reference.
        /// </summary>
        private CommentStreamFloatingInputView _floatingInputView;

        new public HOTeamBoardViewModel ViewModel
        {
            get { return (HOTeamBoardViewModel)base.BaseViewModel; }
            set { base.BaseViewModel = value; }
        }

        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOTeamBoardViewModel)value; }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // The flexible controller is built only once header items are non-null, because
            // FlexibleDataSource.GetHeader enumerates PageHeaderItems.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                 .Where(x => x != null)
                 .ObserveOn(SynchronizationContext.Current)
                 .Subscribe(x =>
                 {
                     InitView();
                 }));
        }

        public HOTeamBoardMessageFragment(HOTeamDTO hoTeam, PersonDTO hoPerson, TeamBoardMessageDTO teamBoardMessage)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            PageTopBackgroundImageReference = new BLL.Media.PageHeaderImageReference("HOTeamBoardMessagePage");
            AutoRevealPageTopBackgroundImage = true;
            AddUIFeatures(UIFeature.FloatingMenu, UIFeature.FlatListView, UIFeature.MediaPicker);
            // Built last so it copies the Mode and UIFeatures set above. Unlike the list page's
            // view model, it gets true and a SelectedMessageId preset to the message's Id.
            ViewModel = new HOTeamBoardViewModel(hoTeam, hoPerson, true)
            { PageMode = Mode, AssociatedUIFeatures = UIFeatures, SelectedMessageId = teamBoardMessage.Id };
        }
        /// <summary>
        /// Parameterless constructor: no view model or page settings.
        /// </summary>
        public HOTeamBoardMessageFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetDefaultNavigationBarButtons();
            SetupRX();

            // Asks the view model for page headers; a non-null PageHeaderItems is what the
            // subscription above waits for before InitView builds the page.
            ViewModel.InitPageHeadersIfNeeded();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
        }

        private void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
        {
            // An add-comment request opens a floating input over this page, and a composer request
            // presents the full composer. Neither branch checks or sets IsHandled.
            if (configuration is CommentStreamViewModel.AddCommentViewInteraction config)
            {
                _floatingInputView = new CommentStreamFloatingInputView(Context, config);
                _floatingInputView.Show();
                return;
            }
            if (configuration is CommentStreamComposerViewInteraction composerConfig)
            {
                new CommentStreamComposerFragment(composerConfig).Present();
                return;
            }
        }

        /// <summary>
        /// Supplies the flexible controller with its header, a content header view and the bottom
        /// pager.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private HOTeamBoardMessageFragment _fragment;

            public FlexibleDataSource(HOTeamBoardMessageFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // The first item whose Extras is a PageHeaderConfiguration becomes the header, and
                // the base header is used if the factory returns null.
                // NonPageHeaderConfigurationItems are handed to the fragment only in this branch.
                var headerItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is BLL.ControlConfiguration.PageHeaderConfiguration);
                if (headerItem != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(headerItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }
                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // A null color falls back to the fragment's BottomContentBackgroundColor, set to
                // gray in the constructor.
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor,
                };
            }

            public override Fragment GetBottom()
            {
                // Stored on the fragment so PagerController refers to the pager actually returned.
                _fragment.PagerController = new PagerFragment(_fragment);

                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment
        {
            private HOTeamBoardMessageFragment _fragment;

            public PagerFragment(HOTeamBoardMessageFragment fragment) : base(fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }
            public PagerFragment()
            {
            }

            protected override Fragment GetPage(int index)
            {
                // Every call builds a new recycler-view page. A row tap becomes
                // IndexPath.FromRow(i) on the view model, so only the row number is carried over.
                FootballFlexibleContentFragment fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.UIFeatures, (i) =>
                {
                    _fragment.ViewModel.SelectedListIndexPath = AlreTor.BLL.DataSet.IndexPath.FromRow(i);
                }, out AlreTor.BLL.CurrentPlatform.Views.RecyclerViewExtended recyclerView);

                // Overwrites the fragment's RecyclerView, so it points at the page created last.
                _fragment.RecyclerView = recyclerView;

                return SetIndexedPage(fragment, index);
            }
        }
    }
}
