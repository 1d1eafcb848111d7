/*
 * A gray sandbox page bound to MHTileDevViewModel. It shows a sectioned list with context and
 * floating menus, and it plays the Android haptic feedback pattern named by the string payload of
 * the tapped item. LaunchSelect offers a dialog to push or present this page, or to push
 * MHTileDevFlexibleFragment. On first start the page sets its navigation bar buttons and calls
 * SetupRX. The value-observable hook then rebuilds the header and the list each time the view
 * model publishes non-null PageHeaderItems. Back navigation opens a confirmation dialog instead of
 * leaving at once.
 */
using Android.Content;
using AlreTor.BLL.CurrentPlatform.Utilities;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.TileDev;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using ReactiveUI;
using System;
using System.Reactive.Linq;
using System.Threading;
using static Android.Views.View;

namespace TALTENEX.Fodbold.Droid.Sandbox.TileDev
{
	public class MHTileDevFragment : FragmentBase, global::ReactiveUI.IViewFor<MHTileDevViewModel>
	{
		#region Properties
		public new MHTileDevViewModel ViewModel
		{
			get => (MHTileDevViewModel)BaseViewModel;
			set => BaseViewModel = value;
		}

		object global::ReactiveUI.IViewFor.ViewModel
		{
			get => ViewModel;
			set => ViewModel = (MHTileDevViewModel)value;
		}
		#endregion

		#region Constructors
		public MHTileDevFragment()
		{
			PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
			StatusBarStyle = AlreTor.BLL.VisualAppearance.Dark;
			Mode = PageMode.Normal;
			AutoRevealPageTopBackgroundImage = false;
			UIFeatures = new[]
			{
				TALTENEX.Fodbold.BLL.UIFeature.SectionedListView,
				TALTENEX.Fodbold.BLL.UIFeature.ContextMenu,
				TALTENEX.Fodbold.BLL.UIFeature.FloatingMenu,
			};
			ViewModel = new MHTileDevViewModel();

		} // End of constructor
		#endregion

		#region Methods

		protected override void SetupRXValueObservables()
		{
			base.SetupRXValueObservables();

			// The subscription is kept in valueObservables. It observes on the
			// SynchronizationContext that is current when this hook runs, so InitView runs on that
			// context. Null PageHeaderItems values are dropped and never trigger a rebuild.
			valueObservables.Add(ViewModel
				.WhenAnyValue(vm => vm.PageHeaderItems)
				.WhereNotNull()
				.ObserveOn(SynchronizationContext.Current)
				.Subscribe(x =>
				{
					// PageHeaderItems had no content or subscription created when ViewCreated, so res-subscribe
					InitView();
				}));

		} // End of method

		/// <summary>
		/// Each choice builds a new fragment instance. Nothing is shown until the user picks one.
		/// </summary>
		public static void LaunchSelect(Context context)
		{
			DialogUtils.ShowConfirmation(context,
				"Vælg side",
				"Normal el. Flexible?",
				new SSAction("Normal (push)", x => new MHTileDevFragment().Push()),
				new SSAction("Normal (present)", x => new MHTileDevFragment().Present()),
				new SSAction("Flexible", x => new MHTileDevFlexibleFragment().Push()));
		}


		protected override void OnFirstStart()
		{
			base.OnFirstStart();
			SetDefaultNavigationBarButtons();
			SetupRX();
		} // End of method

		public override bool OnBackNavigation()
		{
			// The page is popped only by the Close action. Cancel passes a null action, so it just
			// dismisses the dialog.
			DialogUtils.ShowConfirmation(Context,
				"Back pressed",
				"Luk siden?",
				TXT.Close,
				TXT.Cancel,
				_ => NavigationUtils.Pop(),
				null);

			return false;
		} // End of method

		private void InitView()
		{
			// The header is filled only when the page was pushed. A presented page skips it.
			if (IsPresented == false) FillHeaderItems(ViewModel.PageHeaderItems, true);

			// The list callbacks write the selected index path and the toggled section index back
			// into the view model.
			RecyclerView = RecyclerViewFactory.Add(
				SafeView,
				ip => ViewModel.SelectedListIndexPath = ip,
				index => ViewModel.SectionHeaderCollapseToggled = index,
				UIFeatures);

			RecyclerView.SetBackgroundColor(PageBackgroundColor);

		} // End of method

		protected override void OnListItemSelected(ListItemModel listItem)
		{
			base.OnListItemSelected(listItem);

			// Items without a string payload are ignored. A string that matches no case still
			// enables haptics but plays nothing.
			if (listItem.Payload is not string payload) return;
			// Haptic feedback is enabled on the view before any feedback call below.
			SafeView.HapticFeedbackEnabled = true;

			switch (payload)
			{
				case "GESTURE_START": HapticUtils.GestureStartFeedback(SafeView); break;
				case "GESTURE_END": HapticUtils.GestureEndFeedback(SafeView); break;
				case "KEYBOARD_PRESS": HapticUtils.KeyboardPressFeedback(SafeView); break;
				case "KEYBOARD_RELEASE": HapticUtils.KeyboardReleaseFeedback(SafeView); break;
				case "KEYBOARD_TAP": HapticUtils.KeyboardTapFeedback(SafeView); break;
				case "LONG_PRESS": HapticUtils.LongPressFeedback(SafeView); break;
				case "REJECT": HapticUtils.RejectFeedback(SafeView); break;
				case "CONFIRM": HapticUtils.ConfirmFeedback(SafeView); break;
				case "CONTEXT_CLICK": HapticUtils.ContextClickFeedback(SafeView); break;
				case "VIRTUAL_KEY_PRESS": HapticUtils.VirtualKeyPressFeedback(SafeView); break;
				case "VIRTUAL_KEY_RELEASE": HapticUtils.VirtualKeyReleaseFeedback(SafeView); break;
			}
		} // End of method

		#endregion
	}
}
