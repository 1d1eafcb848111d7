/*
 * Shows a SelectableListViewModel built from a ViewInteraction. A slim header with title and
 * summary sits at the top, a content header goes below it, and a RecyclerView made by
 * RecyclerViewFactory fills the space under that. Selecting a row writes its index path to
 * ViewModel.SelectedListIndexPath. The view model is stored in the base's BaseViewModel, and both
 * the typed property and the IViewFor property read and write it through casts. The list starts
 * fully transparent.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.Selectable;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Sheets;
using System.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.SelectableList
{
	public class SelectableListFragment : FragmentBase, IViewFor<SelectableListViewModel>
    {
		#region Properties
		private SlimPageHeaderView _headerView { get; set; }

		private ContentViewHeader _contentViewHeader { get; set; }

		private SelectableListViewModel.ViewInteraction _viewInteraction { get; set; }

		public new SelectableListViewModel ViewModel
		{
			// Throws if BaseViewModel holds a view model of another type.
			get => (SelectableListViewModel)BaseViewModel;
			set => BaseViewModel = value;
		}

		object IViewFor.ViewModel
		{
			get => ViewModel;
			// Assigning anything other than a SelectableListViewModel through IViewFor throws
			// InvalidCastException.
			set => ViewModel = (SelectableListViewModel)value;
		}
		#endregion

		public SelectableListFragment(SelectableListViewModel.ViewInteraction viewInteraction)
		{
			PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
			BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

			StatusBarStyle = VisualAppearance.Light;

			// Kept for the header's subtitle font size; the view model below is built from the
			// same interaction.
			_viewInteraction = viewInteraction;

			UIFeatures = new[] { UIFeature.FlatListView };

			ViewModel = new SelectableListViewModel(viewInteraction);
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			SetDefaultNavigationBarButtons();

			InitView();

			SetupRX();
		}

        private void InitView()
        {
			// The order matters: the content header is constrained to _headerView, and the list is
			// placed below the content header.
			InitHeader();

            InitContentViewHeader();

			
			// The list sits directly below the content header with no gap, and each selection is
			// stored in the view model.
			RecyclerView = RecyclerViewFactory.Add(SafeView, _contentViewHeader, 0.Px(),
				 vl =>
				 {
					 ViewModel.SelectedListIndexPath = vl;
				 }, UIFeatures.ToArray());

			RecyclerView.SetBackgroundColor(BottomContentBackgroundColor);
			// Bottom padding equal to the system navigation bar height keeps the last rows from
			// sitting behind that bar.
			RecyclerView.SetPadding(0, 0, 0, DisplayHelper.SharedInstance.SystemNavigationBarHeight);
			RecyclerView.Alpha = 0f;
		}

		private void InitHeader()
		{
			_headerView = PageHeaderFactory.CreateSlim(Context, new SlimPageHeaderConfiguration
			{
				Title = ViewModel.ViewTitle,
				TitleTextColor = StyleManager.AppColor.White.ColorInfo,
				Summary = ViewModel.ViewSummary,
				SummaryTextColor = StyleManager.AppColor.White.ColorInfo,
				SummaryFontSize = _viewInteraction.ViewSubtitleFontSize ?? StyleManager.AppFont.BodyLarge.Size,
				SummaryFontWeight = SystemFontWeight.Medium
			});
			SafeView.Add(_headerView);
			ANLayoutConstraint.Activate
			(
				_headerView.ConstrainTop(),
				_headerView.ConstrainFillWidth(15.Px()),
				_headerView.ConstrainWrapHeight()
			);
		}

		private void InitContentViewHeader()
		{
			_contentViewHeader = ContentViewHeaderFactory.Create(Context, BottomContentBackgroundColor);
			SafeView.Add(_contentViewHeader);
			ANLayoutConstraint.Activate
			(
				_contentViewHeader.ConstrainTopToBottom(_headerView, 10.Px()),
				_contentViewHeader.ConstrainFillWidth(),
				_contentViewHeader.ConstrainHeightGreaterThanOrEqualTo(25.Px())
			);
		}
    }
}
