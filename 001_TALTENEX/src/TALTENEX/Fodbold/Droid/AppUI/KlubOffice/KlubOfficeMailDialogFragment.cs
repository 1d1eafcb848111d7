/*
 * Shows a Normal-mode page in which a mail dialog form sits in a scroll view under the page
 * header. One KlubOfficeMailDialogViewInteraction payload both builds the view model and is kept
 * by the page, whose back navigation invokes its CloseRequest. After ViewDidLoad wires navigation
 * buttons and Rx, the header items arriving trigger InitView and then the form's InitForm.
 * Dragging on the screen hides the keyboard first.
 */
using static System.AppPageManager;
using Android.Content;
using AndroidX.AppCompat.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.KlubOffice;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.UI;
using static AlreTor.BLL.CurrentPlatform.SSGestureDetector;
namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice;

[Page("KlubOfficeMailDialogPage")]
public class KlubOfficeMailDialogFragment : FragmentBase, IViewFor<KlubOfficeMailDialogViewModel>, IViewFor, IActivatableView {
	public new KlubOfficeMailDialogViewModel ViewModel {
		get {
			return (KlubOfficeMailDialogViewModel)BaseViewModel;
		}
		set {
			BaseViewModel = value;
		}
	}

	object IViewFor.ViewModel {
		get {
			return ViewModel;
		}
		set {
			ViewModel = (KlubOfficeMailDialogViewModel)value;
		}
	}

	/// <summary>
	/// The same payload object that the view model receives, kept here so back navigation can reach
	/// its CloseRequest.
	/// </summary>
	private KlubOfficeMailDialogViewInteraction _viewInteraction;

	public KlubOfficeMailDialogFragment(PageRequest<KlubOfficeMailDialogViewInteraction> pageRequest) : base() {
		Mode = PageMode.Normal;
		PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
		StatusBarStyle = VisualAppearance.Light;
		BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
		PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
		_viewInteraction = pageRequest.Payload;
		UIFeatures = new[] {
			TALTENEX.Fodbold.BLL.UIFeature.ScrollView,
			TALTENEX.Fodbold.BLL.UIFeature.DetectScreenDragGesture
		};
		ViewModel = new KlubOfficeMailDialogViewModel(pageRequest.Payload) {
			PageMode = Mode,
			AssociatedUIFeatures = UIFeatures
		};
	}

	#region ViewLifecycle...
	public override void ViewDidLoad() {
		base.ViewDidLoad();
		SetDefaultNavigationBarButtons();
		SetupRX();
	}

	protected override void OnPageHeaderItemsWasSet() {
		base.OnPageHeaderItemsWasSet();
		InitView();
		// InitView runs first, so the header and scroll view are in place before the view model's
		// InitForm.
		ViewModel.InitForm();
	}
	#endregion

	public override void OnScreenDragStarted(GestureDirection direction) {
		// The keyboard is dismissed before base drag handling, so a drag never leaves the
		// on-screen keyboard covering the form.
		DismissKeyboard();
		base.OnScreenDragStarted(direction);
	}

	public override bool OnBackNavigation() {
		// CloseRequest is optional; when it is null, back navigation only returns false to the
		// caller.
		_viewInteraction.CloseRequest?.Invoke();
		return false;
	}

	private void InitView() {
		// Header items are filled first because the scroll view is anchored below
		// PageHeaderElementsContainer.
		FillHeaderItems(ViewModel.PageHeaderItems, true);
		ScrollView = ScrollView = ScrollViewFactory.AddBelow(SafeView, PageHeaderElementsContainer);
		ScrollView.StackViewSpacing = StyleManager.Dimension.TileInnerSpacing;
		(ScrollView as ScrollViewExtended).SetPaddingBottom(80.Px());
		ScrollView.SetBackgroundColor(BottomContentBackgroundColor);
		// The scroll view is faded up to full opacity once it is set up.
		ScrollView.FadeAlphaTo(1f);
	}
}
