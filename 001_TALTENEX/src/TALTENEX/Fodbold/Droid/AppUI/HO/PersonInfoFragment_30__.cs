/*
 * Shows a person's info page, built from a person and relation type given directly or through a
 * page request. Setup runs in stages through base-class callbacks. ViewDidLoad sets up bindings
 * and asks the view model for page headers. OnPageHeaderItemsWasSet then hands a
 * FlexibleDataSource to the flexible controller, which takes the header, content header and bottom
 * pager from it. The pager builds the recycler list, stores it on the fragment and sends row taps
 * back to the view model, and OnRecyclerViewSet then loads the view model's tiles.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Person;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using System.Linq;


using AndroidX.Fragment.App;

using Android.Content;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
	/// <summary>
	/// Fragment view for person info page 
	/// </summary>
	[Page("PersonInfoPage")]
	public partial class PersonInfoFragment : FragmentBase, IViewFor<PersonInfoViewModel>
	{
		/// <summary>
		/// Typed view over BaseViewModel; if BaseViewModel holds another type, the getter's cast
		/// throws InvalidCastException.
		/// </summary>
		public new PersonInfoViewModel ViewModel
		{
			get { return (PersonInfoViewModel)BaseViewModel; }
			set { BaseViewModel = value; }
		}

		/// <summary>
		/// The untyped IViewFor property goes through the typed one, so assigning an object that is
		/// not a PersonInfoViewModel throws.
		/// </summary>
		object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (PersonInfoViewModel)value; }

		public PersonInfoFragment(UnifiedPerson person, ContactRelationType contactRelationType = ContactRelationType.None)
		{
			Mode = PageMode.FlexibleController;
			PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
			StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
			AutoRevealPageTopBackgroundImage = true;
			UIFeatures = new UIFeature[] { UIFeature.FloatingMenu, UIFeature.FlatListView };
			ViewModel = new PersonInfoViewModel(person, contactRelationType);
		}

		public PersonInfoFragment(PersonInfoPageRequest pageRequest) : this(pageRequest.Person, pageRequest.ActiveContactRelationType) {}

		public PersonInfoFragment()
		{
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad ();
			SetDefaultNavigationBarButtons ();
			SetupRX ();
			ViewModel.InitPageHeadersIfNeeded ();
		}

		protected override void OnPageHeaderItemsWasSet()
		{
			base.OnPageHeaderItemsWasSet ();
			InitView ();
		}

		private void InitView()
		{
			InitFlexibleController (new FlexibleDataSource (this));
		}

		protected override void OnRecyclerViewSet()
		{
			base.OnRecyclerViewSet ();
			ViewModel.InitTiles ();
		}

		class FlexibleDataSource : FlexibleScrollDataSource
		{
			private PersonInfoFragment _fragment;

			public FlexibleDataSource (PersonInfoFragment fragment) : base (false)
			{
				_fragment = fragment;
			}

			public override FlexibleScrollHeaderFragment GetHeader ()
			{
				// Only the first item whose Extras is a PageHeaderConfiguration builds the header;
				// the remaining non-configuration items go to both the factory and the fragment.
				var tileModel = _fragment.ViewModel.PageHeaderItems.FirstOrDefault (x => x.Extras is PageHeaderConfiguration);
				if (tileModel != null)
				{
					// If the factory returns null, the base header is used instead.
					Header = PageHeaderFactory.CreateHeaderFragment (tileModel, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader ();
					_fragment.HandleNonPageHeaderConfigurationItems (_fragment.ViewModel.NonPageHeaderConfigurationItems);
				}
				else
				{
					Header = base.GetHeader ();
				}

				return Header;
			}

			public override Android.Views.ViewGroup GetContentHeader (ColorInfo color)
			{
				// A null color falls back to the fragment's BottomContentBackgroundColor.
				return new ContentViewHeader (_fragment.Activity) 
				{
					BackgroundColor = color != null ? color.NativeColor () : _fragment.BottomContentBackgroundColor,
				};
			}

			public override AndroidX.Fragment.App.Fragment GetBottom ()
			{
				// Each call creates a new pager and replaces the one stored on the fragment.
				_fragment.PagerController = new PagerFragment (_fragment);
				return _fragment.PagerController;
			}
		}

		class PagerFragment : FootballContentPagerFragment
		{
			private PersonInfoFragment _fragment;
			public PagerFragment(PersonInfoFragment fragment)
			{
				_fragment = fragment;
			}
			public PagerFragment() { }

			protected override AndroidX.Fragment.App.Fragment GetPage(int index)
			{
				// Every page gets a new recycler fragment, and its list overwrites the fragment's
				// RecyclerView, so the fragment keeps the list of the page built last.
				var recyclerFragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.UIFeatures, 
					row => 
				{
					// A tapped row number becomes a row-only IndexPath on the view model.
					_fragment.ViewModel.SelectedListIndexPath = IndexPath.FromRow(row);
				}, 
				out RecyclerViewExtended resultRecyclerView
				);
				_fragment.RecyclerView = resultRecyclerView;
				return SetIndexedPage(recyclerFragment, index);
			}
		}
	}
}
