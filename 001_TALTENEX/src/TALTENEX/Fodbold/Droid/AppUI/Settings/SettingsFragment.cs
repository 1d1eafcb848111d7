/*
 * Hosts the top-level settings page as a flexible scroll page made of a header, a content header
 * and a bottom pager with two settings pages. The constructor sets appearance and creates the view
 * model. ViewDidLoad adds the navigation buttons and starts the reactive subscriptions. Once the
 * base class reports that page header items are set, InitView creates a FlexibleDataSource and
 * hands it to InitFlexibleController. The data source's GetBottom creates the PagerFragment and
 * stores it in PagerController, where tab selection and teardown reach it. A message bus contract
 * opens a secondary-email prompt, and OnDestroyView clears the nested objects' references back to
 * this fragment.
 */
using Android.Content;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.ViewPager2.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Settings;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Drawing;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using System.Linq;
using Square.Picasso;
using Bitmap = Android.Graphics.Bitmap;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using Android.Text;
using TALTENEX.Fodbold.BLL.Sponsor;
using Android.Gms.Tasks;
using System;
using System.Threading;
using Task = System.Threading.Tasks.Task;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using System.Reactive.Linq;
using ReactiveUI;
using AlreTor.BLL;
using PageMode = TALTENEX.Fodbold.BLL.PageMode;
using AlreTor.BLL.CurrentPlatform.Utilities;

namespace TALTENEX.Fodbold.Droid.AppUI.Settings
{
    [Page("Settings")]
    public class SettingsFragment : FragmentBase, IViewFor<SettingsViewModel>
    {
        /// <summary>
        /// Kept so OnDestroyView can call CleanUp. It is null before InitView runs and after
        /// teardown.
        /// </summary>
        FlexibleDataSource? _flexibleDataSource;

        #region Constructors
        
        public SettingsFragment()
        {
            this.Mode               = PageMode.FlexibleController;
            this.PageBackgroundColor= StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle     = VisualAppearance.Light;

            this.PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            this.AutoRevealPageTopBackgroundImage = true;

            AddUIFeatures(UIFeature.FloatingMenu);

            ViewModel               = new SettingsViewModel()
            {
                PageMode            = Mode,
                AssociatedUIFeatures= UIFeatures
            };
        }

        /// <summary>
        /// The page request is ignored; construction is left entirely to the parameterless
        /// constructor.
        /// </summary>
        public SettingsFragment(AppPageManager.PageRequest pageRequest) : this()
        {
        }

        #endregion
        #region Properties

        public SettingsViewModel ViewModel
        {
            get => (SettingsViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object? IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (SettingsViewModel)value;
        }

        #endregion
        #region Overridens

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Every non-null Teams value asks the view model to set up its page headers if needed.
            // Here the null filter runs before the switch to the captured context.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.Teams)
                    .WhereNotNull()
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        ViewModel.InitPageHeadersIfNeeded();
                    })
            );
            // Any message published under the "SecondaryEmailOptions" contract opens the prompt,
            // whatever its payload, and the payload itself is ignored.
            valueObservables.Add(
                MessageBus.Current.Listen<object>("SecondaryEmailOptions")
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(i =>
                    {
                        ShowSecondaryEmailInputDialog();
                    })
            );
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        /// <summary>
        /// Back-references held by the data source and pager are cut before the base teardown so
        /// they do not keep this fragment alive after its view is gone. If InitView has not run,
        /// the data source and pager are null and there is nothing to cut.
        /// </summary>
        public override void OnDestroyView()
        {
            _flexibleDataSource?.CleanUp();
            _flexibleDataSource = null;
            (PagerController as PagerFragment)?.CleanUp();
            base.OnDestroyView();
        }

        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();
            // Runs each time header items are set. Each run builds a new data source and replaces
            // _flexibleDataSource.
            InitView();
        }

        #endregion
        #region Methods

        void InitView()
        {
            InitFlexibleController(_flexibleDataSource = new FlexibleDataSource(this));
        }
        
        protected override void OnTabBarIndexSelected(int index)
        {
            // The null-forgiving operator relies on GetBottom having already created the pager
            // before a tab can be selected.
            PagerController!.ShowPage(index);
            SetSponsorInContentViewHeader(ViewModel.GetContentPageSponsorInfo(index));
        }

        void ShowSecondaryEmailInputDialog()
        {
            var messages = new[] { "specify", "secondary", "email" };
            // This prompt has no preset message and no cancel handler, and the command's result is
            // not examined, unlike the notification settings variant.
            DialogUtils.ShowPrompt(Context!,
                Resource.Layout.GoOverlayPrompt,
                Resource.Id.message,
                TXT.Get(messages),
                null,
                TXT.Get("add"),
                TXT.Get("cancel"),
                true,
                async (alert, input) =>
                { 
                    await ViewModel.UpdatePersonSecondaryEmail.Execute(input);
                },
                null,
                InputTypes.TextVariationEmailAddress);
        }

        #endregion
        #region FlexibleDataSource

        class FlexibleDataSource(SettingsFragment fragment) : FlexibleScrollDataSource(false)
        {
            /// <summary>
            /// Nullable so CleanUp can drop the back-reference. The methods below dereference it
            /// without a check.
            /// </summary>
            SettingsFragment? _fragment = fragment;

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Only the first header item whose Extras is a PageHeaderConfiguration is used. If
                // the factory returns null, the base header is used instead, but the
                // non-page-header items are still forwarded to the fragment.
                var item = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (item != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(item, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }
                return Header;
            }

            /// <summary>
            /// Uses the given color when one is passed; otherwise it falls back to the fragment's
            /// bottom content background color.
            /// </summary>
            public override ViewGroup GetContentHeader(ColorInfo? color) => new ContentViewHeader(_fragment.Activity!)
            {
                BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
            };

            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                // Each call creates a new pager and stores it on the fragment, replacing any
                // earlier one.
                _fragment.PagerController = new PagerFragment(_fragment); 
                return _fragment.PagerController;
            }

            public void CleanUp()
            {
                _fragment = null;
            }
        }
        #endregion
        #region PagerFragment

        class PagerFragment : FootballContentPagerFragment
        {
            SettingsFragment? _fragment;

            public PagerFragment(SettingsFragment fragment) : base(2, fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Leaves _fragment null, so in that case GetPage can build page 0 but page 1 would
            /// dereference null.
            /// </summary>
            public PagerFragment()
            { }

            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                // A page already cached under this index is reused. Otherwise index 0 builds
                // message settings, index 1 builds notification settings with the settings view
                // model's RuntimeID as the provider id, and any other index gives null. The result
                // goes through SetIndexedPage.
                var page = GetIndexedPage(index) ?? 
                    index switch
                    {
                        0 => new MessageSettingsFragment(),
                        1 => new NotificationSettingsFragment(_fragment!.ViewModel.RuntimeID),
                        _ => null,
                    };
                return SetIndexedPage(page, index);
            }

            public void CleanUp()
            {
                // Drops the back-reference so this pager no longer keeps the settings fragment
                // alive after its view is destroyed.
                _fragment = null;
            }
        }
        #endregion
    }
}
