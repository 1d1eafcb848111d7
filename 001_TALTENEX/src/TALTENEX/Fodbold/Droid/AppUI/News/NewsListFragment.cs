/*
 * Shows the news list page. The parameterless constructor styles the page, creates the
 * NewsListViewModel and pushes a new settings page whenever the view model raises GoToSettings;
 * the page-request constructor only chains to it. After load, the page subscribes to the view
 * model and runs GetNewsUnions. A non-null PageHeaderItems builds the flexible controller, and
 * every SelectedUnion value rewrites the header subtitle. The nested data source supplies a
 * floating header and a pager with one recycler view page. Row taps feed SelectedListIndexPath,
 * and selected news items open an item page or, for the "more" entry, a browser.
 */
using System;
using System.Linq;
using System.Threading;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.ErrorHandling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL.UI;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform;
using ReactiveUI;
using System.Reactive.Linq;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL.PageRequests;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.News
{
	[Page ("NewsListPage")]
	public class NewsListFragment : FragmentBase, IViewFor<NewsListViewModel>
	{		
        #region IViewFor

        /// <summary>
        /// Backed by the base class's BaseViewModel; the getter cast requires a NewsListViewModel.
        /// </summary>
        new public NewsListViewModel ViewModel
		{
			get => (NewsListViewModel)base.BaseViewModel;
            set => base.BaseViewModel = value;
		}


        /// <summary>
        /// Explicit ReactiveUI member; a value of another type throws InvalidCastException on
        /// assignment.
        /// </summary>
        object? IViewFor.ViewModel
		{
			get => ViewModel;
			set => ViewModel = (NewsListViewModel)value!;
		}


        #endregion

        public NewsListFragment()
        {
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle = VisualAppearance.Light;
            this.Mode = BLL.PageMode.FlexibleController;
            this.PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            this.UIFeatures = new UIFeature[]
            {
                UIFeature.FloatingMenu,
                UIFeature.SectionedListView
            };

            this.ViewModel = new NewsListViewModel(false);

			this.ViewModel.GoToSettings += () => {
				new NewsSettingsFragment().Push();
            };
        }

        /// <summary>
        /// The request's contents are not read; the page is built exactly as the parameterless
        /// constructor builds it.
        /// </summary>
        public NewsListFragment(NewsListPageRequest pageRequest)
            : this()
        {
            
        }

		protected override void SetupRXValueObservables ()
        {
            base.SetupRXValueObservables();

            this.valueObservables.Add ( this.ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)			               
				.Where(x => x != null)
				.ObserveOn (SynchronizationContext.Current)
				.Subscribe (x => 
            {
				this.InitView();
            }) );

			// Only non-null errors are forwarded.
			this.valueObservables.Add ( this.ViewModel.WhenAnyValue(vm => vm.UserContentError)
				.Where(x => x != null)
				.ObserveOn (SynchronizationContext.Current)
				.Subscribe (x => 
				{
					this.ShowUserContentError(x);
				}) );

			// This stream has no null filter, so it also fires for the initial value and for a
			// null union. It can fire before any header exists; that case is absorbed by the
			// try/catch in UpdateHeaderSubTitle.
			this.valueObservables.Add ( this.ViewModel.WhenAnyValue(vm => vm.SelectedUnion)
				.ObserveOn (SynchronizationContext.Current)
				.Subscribe (x => 
				{
					this.UpdateHeaderSubTitle();
				}) );
        }

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();

			this.SetDefaultNavigationBarButtons();

			this.SetupRX();
			// Starts loading unions; the list appears later through the PageHeaderItems
			// subscription.
			this.ViewModel.GetNewsUnions.Execute().Subscribe();
		}
			
		private void InitView()
		{
            this.InitFlexibleController(new FlexibleDataSource(this));	  
		}

		private void ShowUserContentError (ErrorInfo error)
		{
		}
			
		protected override void OnListItemSelected (ListItemModel listItem)
		{
			base.OnListItemSelected (listItem);

			// Only News data is handled. Normal items open the item page together with the view
			// model's union list, while an IsMoreItem entry opens an external browser instead.
			if(listItem.Data is TALTENEX.Fodbold.BLL.DAL.AppService.DTO.News)
			{
                if (!((TALTENEX.Fodbold.BLL.DAL.AppService.DTO.News)listItem.Data).IsMoreItem)
                {
                    FragmentBase.OpenNewsItemPage((TALTENEX.Fodbold.BLL.DAL.AppService.DTO.News)listItem.Data, this.ViewModel.newsUnionList);
                }
                else
				{
                    BrowserUtils.LaunchBrowser("http://www.football-association.example");
				}
			}
		}

		private void UpdateHeaderSubTitle()
        {
            try
            {
                // If HeaderFragment is not a BaseFloatingPageHeaderFragment or is still null, "as"
                // yields null and dereferencing it throws. The exception is caught and only
                // written to the console.
                var headerView = (this.HeaderFragment as BaseFloatingPageHeaderFragment).HeaderView;
                var subtitle = "Du ser nyheder for\n";

                // A null SelectedUnion is looked up with an empty code; otherwise its UrlCode is
                // used.
                subtitle += this.ViewModel.GetUnionDisplayName(this.ViewModel.SelectedUnion == null ? "" : this.ViewModel.SelectedUnion.UrlCode);

                (headerView as BaseFloatingHeaderView).UpdateTitle(TXT.Get("newslist_viewcaption"), subtitle);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

		private class FlexibleDataSource : FlexibleScrollDataSource
        {
			private readonly NewsListFragment _fragment;

			public FlexibleDataSource(NewsListFragment fragment)
                : base(false)
            {
				_fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Non-configuration items are handled and the subtitle refreshed only when a
                // configuration item exists. The subtitle is refreshed here because SelectedUnion
                // may have changed before the header existed. The cast throws InvalidCastException
                // if the created header is another kind.
                var pageHeaderItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

                if (pageHeaderItem != null)
                {
                    this.Header = (BaseFloatingPageHeaderFragment)(PageHeaderFactory.CreateHeaderFragment(pageHeaderItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                    _fragment.UpdateHeaderSubTitle();
                }
                else
                {
                    this.Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
                }

                return this.Header;
            }

            public override Android.Views.ViewGroup GetContentHeader (ColorInfo color)
			{
                return new ContentViewHeader(((Fragment)_fragment).Activity) { BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor };
            }

            public override Fragment GetBottom ()
			{
                _fragment.PagerController = new PagerFragment (_fragment);
				return _fragment.PagerController;  
			}
		}

		private class PagerFragment: FootballContentPagerFragment
		{			
			private readonly NewsListFragment _fragment;

			/// <summary>
			/// Uses the base class's parameterless constructor, unlike the item page's pager.
			/// </summary>
			public PagerFragment(NewsListFragment fragment)
			{
				_fragment = fragment;			
			}

            public PagerFragment()
            {
                
            }

            protected override AndroidX.Fragment.App.Fragment GetPage (int index)
            {
                FootballFlexibleContentFragment fragment;

                RecyclerViewExtended recyclerView;
                // Each tapped row becomes an IndexPath stored on the view model; the created
                // recycler view is exposed through the fragment's RecyclerView property.
                fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(
                    Context, _fragment.UIFeatures, row =>
                    {
                        _fragment.ViewModel.SelectedListIndexPath = AlreTor.BLL.DataSet.IndexPath.FromRow(row);
                    },
                    out recyclerView);
                _fragment.RecyclerView = recyclerView;
                return SetIndexedPage(fragment, index);
            }


		}

    }
}
