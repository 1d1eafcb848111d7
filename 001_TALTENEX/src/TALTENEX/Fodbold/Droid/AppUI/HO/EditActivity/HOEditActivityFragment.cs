/*
 * Hosts the edit page for one team activity as a flexible scroll layout made of a header built
 * from page header items, a coloured content header, and a three-tab pager at the bottom. The
 * constructor creates the edit view model, and each tab page receives its RuntimeID so the tab's
 * own view model can reach it. The flexible controller is set up only after the page header items
 * arrive, because GetHeader reads them. GetBottom stores the pager on the fragment so that tab bar
 * selections can switch pages. Back navigation is blocked with a confirmation dialog while
 * ActivityDidChange is true.
 */
using System.Linq;
using System.Reactive;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditActivity;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.UI;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditActivity;

[Page("HOEditActivityPage")]
public class HOEditActivityFragment : FragmentBase, IViewFor<HOEditActivityViewModel>
{
	public new HOEditActivityViewModel ViewModel
	{
		get => (HOEditActivityViewModel)this.BaseViewModel;
		set => this.BaseViewModel = value;
	}

	object IViewFor.ViewModel
	{
		get => ViewModel;
		set => ViewModel = (HOEditActivityViewModel)value;
	}

	public HOEditActivityFragment(HOTeamDTO hoTeam, int activityId)
	{
		Mode = PageMode.FlexibleController;
		PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
		StatusBarStyle = VisualAppearance.Light;

		PageTopBackgroundImageReference = new PageHeaderImageReference("HOActivityPage");
		AutoRevealPageTopBackgroundImage = true;

		AddUIFeatures(UIFeature.FloatingMenu);
		
		ViewModel = new HOEditActivityViewModel(activityId, hoTeam)
		{
			PageMode = Mode,
			AssociatedUIFeatures = UIFeatures
		};
	}

	public HOEditActivityFragment(HOEditActivityViewModel.HOEditActivityPageRequest pageRequest) : this(pageRequest.HOTeam, pageRequest.ActivityId)
	{
	}

	public HOEditActivityFragment()
	{
	}

	public override void ViewDidLoad()
	{
		base.ViewDidLoad();
		
		this.SetDefaultNavigationBarButtons();

		this.SetupRX();
	}

	/// <summary>
	/// Runs InitView here rather than in ViewDidLoad, because FlexibleDataSource.GetHeader reads
	/// ViewModel.PageHeaderItems.
	/// </summary>
	protected override void OnPageHeaderItemsWasSet()
	{
		base.OnPageHeaderItemsWasSet();

		this.InitView();
	}

	private void InitView()
	{
		this.InitFlexibleController(new FlexibleDataSource(this));
	}

	/// <summary>
	/// PagerController is null until GetBottom has created the pager, so a selection made before
	/// that is ignored.
	/// </summary>
	protected override void OnTabBarIndexSelected(int index)
	{
		this.PagerController?.ShowPage(index);
	}

	/// <summary>
	/// Returning false cancels the back navigation; the page is popped only if the user picks the
	/// close-without-saving action, while Cancel leaves the page open.
	/// </summary>
	public override bool OnBackNavigation()
	{
		if (ViewModel.ActivityDidChange)
		{
			DialogUtils.ShowConfirmation(Context, TXT.Close, $"Der er ændringer på aktiviteten som ikke er gemt. Er du sikker på at du vil lukke uden at gemme? Ellers gå til bunden af Aktivitet fanen og gem rettelserne.", 
				new SSAction(TXT.CloseNoSave, s =>
				{
					NavigationUtils.Pop();
				}), new SSAction(TXT.Cancel));
			return false;
		}

		return true;
	}
	
	private class FlexibleDataSource : FlexibleScrollDataSource
	{
		private HOEditActivityFragment? _fragment;

		public FlexibleDataSource(HOEditActivityFragment fragment) : base(false)
		{
			_fragment = fragment;
		}

		/// <summary>
		/// Uses the first header item whose Extras is a PageHeaderConfiguration and falls back to
		/// the base header when there is no such item or the factory returns null. The result is
		/// stored in Header as well as returned.
		/// </summary>
		public override FlexibleScrollHeaderFragment GetHeader()
		{
			var pageHeaderMode = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is BLL.ControlConfiguration.PageHeaderConfiguration);
			if (pageHeaderMode != null)
			{
				Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderMode, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
				
				// The remaining non-configuration header items are passed back to the fragment,
				// which handles them itself.
				_fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
				
				return Header;
			}

			Header = base.GetHeader();
			return Header;
		}

        public override ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
        {
	        // A null colour falls back to the fragment's bottom content background colour.
	        return new ContentViewHeader(_fragment.Activity)
	        {
		        BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
	        };
        }

        public override Fragment GetBottom()
        {
	        // Stores the pager on the fragment so that OnTabBarIndexSelected can call ShowPage on
	        // it.
	        _fragment.PagerController = new PagerFragment(_fragment);

	        return _fragment.PagerController;
        }
    }

    private class PagerFragment : FootballContentPagerFragment
    {
	    private HOEditActivityFragment _fragment;

	    /// <summary>
	    /// Creates three pages, and an offscreen limit of 3 keeps all three tabs alive while the
	    /// user switches between them.
	    /// </summary>
	    public PagerFragment(HOEditActivityFragment fragment) : base(3, fragment.BottomContentBackgroundColor)
	    {
		    _fragment = fragment;
		    InitialOffscreenPageLimit = 3;
	    }

	    public PagerFragment()
	    {
	    }

	    /// <summary>
	    /// Returns the cached page if one exists for the index; otherwise it builds the info,
	    /// access or tasks page for index 0, 1 or 2 and caches it with SetIndexedPage.
	    /// </summary>
	    protected override Fragment GetPage(int index)
	    {
		    var page = GetIndexedPage(index);
            if (page != null)
            {
            	return page;
            }

            switch (index)
            {
                case 0:
                    page = new HOEditActivityInfoFragment(_fragment.ViewModel.RuntimeID);
                    break;
                case 1:
                    page = new HOEditActivityAccessFragment(_fragment.ViewModel.RuntimeID);
                    break;
                case 2:
	                page = new HOEditActivityTasksFragment(_fragment.ViewModel.RuntimeID);
	                break;
            }

            return SetIndexedPage(page, index);
    	    }
    	}
}
