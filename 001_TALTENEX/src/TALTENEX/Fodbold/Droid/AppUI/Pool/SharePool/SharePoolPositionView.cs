/*
 * Shows a checkable team list for a pool under an explanatory info box and reacts to the view
 * model's sharing state. The CS0618 warning is disabled for the whole file because it uses its own
 * Obsolete nested classes, and it is restored at the end. The views and the reactive subscriptions
 * are created when the view is added to its superview, and the view model is cleaned up when the
 * view is removed. While IsBusySharing is true, a spinner is shown. A successful ShareResult pops
 * navigation and then passes the result data to OnShareUrlReceived; a failed one shows an alert
 * with its message.
 */
#pragma warning disable CS0618

using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.Club;
using TALTENEX.Fodbold.BLL.ViewModels.Match;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Utilities;
using ViewGroup = Android.Views.ViewGroup;
using TALTENEX.Fodbold.Droid.AppUI.TeamList;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool.SharePool
{
	public class SharePoolPositionView : SSConstraintLayout, IViewFor<SharePoolPositionViewModel>
	{
		private TeamListView teamListView;
		private SSImageButtonInternal navigationBarLeftButton;
		private SSImageButtonInternal navigationBarRightButton;
		private InfoBoxViewInternal infoBox;

		public SharePoolPositionViewModel ViewModel { get; set; }
		object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (SharePoolPositionViewModel)value; }

		/// <summary>
		/// Null until InitView has run, which happens in AddedToSuperview.
		/// </summary>
		public TeamListView TeamList => teamListView;

		/// <summary>
		/// Receives ShareResult.Data after a successful share.
		/// </summary>
		public Action<string> OnShareUrlReceived { get; set; }

		public SharePoolPositionView(Context context, int poolId, string union) : base(context)
		{
			ViewModel = new SharePoolPositionViewModel(poolId, union);
		}

		protected override void SetupRXValueObservables()
		{
			// SkipWhile drops the initial null values until the first result arrives.
			ValueObservables.Add(
				ViewModel.WhenAnyValue(vm => vm.ShareResult)
					.SkipWhile(x => x == null)
					.ObserveOn(SynchronizationContext.Current)
					.Subscribe(async x =>
					{
						if (x.IsSuccess)
						{
							// Pops the current page, then invokes the callback 600 ms later.
							NavigationUtils.Pop(true);
							await Task.Delay(600);
							OnShareUrlReceived?.Invoke(x.Data);
						}
						else
						{
							DialogUtils.ShowAlert(Context, x.Message, TXT.Get("error"));
						}
					}));

			// SkipWhile ignores the leading false values, so Dismiss is not called before a
			// spinner was ever shown. After that, true shows the spinner and false dismisses it.
			ValueObservables.Add(
				ViewModel.WhenAnyValue(vm => vm.IsBusySharing)
					.SkipWhile(x => !x)
					.ObserveOn(SynchronizationContext.Current)
					.Subscribe(x =>
					{
						if (x)
						{
							// The spinner is shown on SSApplication.CurrentActivity, but it is
							// dismissed through this view's Context.
							DialogUtils.Hud.ShowSpinner(SSApplication.CurrentActivity, "Billede genereres, vent venligst...");
						}
						else
						{
							DialogUtils.Hud.Dismiss(Context);
						}
					}));
		}

		protected override void AddedToSuperview()
		{
			base.AddedToSuperview();
			InitView();
		}

		protected override void RemovedFromSuperview()
		{
			base.RemovedFromSuperview();
			// Lets the view model release its resources when the view leaves the hierarchy.
			ViewModel.CleanUp();
		}

		void InitView()
		{
			infoBox = new InfoBoxViewInternal(Context)
			{
				FontSize = 14,
				Bold = false,
				TextGravity = GravityFlags.Center,
				TextColor = new Color(85, 85, 85),
				Id = NextControlId(),
				Text = "Del stillingen ved at trykke direkte på fluebenet øverst til højre, eller vælg først et hold der skal fremhæves og tryk derefter på fluebenet."
			};

			this.Add(infoBox);

			teamListView = new TeamListView(Context, ViewModel.PoolID);
			// Checkable rows let the user pick the team to highlight, as the info text describes.
			teamListView.ItemsCheckable = true;

			this.Add(teamListView);

			// The info box sits at the top with 5 px insets and grows with its text. The list
			// fills the width from 5 px below the box down to the bottom.
			ANLayoutConstraints.Activate(
				infoBox.ConstrainTop(5.Px()),
				infoBox.ConstrainFillWidth(5.Px()),
				infoBox.ConstrainHeightGreaterThanOrEqualTo(0),

				teamListView.ConstrainTopToBottom(infoBox, 5.Px()),
				teamListView.ConstrainFillWidth(),
				teamListView.ConstrainBottom());

			// Subscriptions start only after the child views exist.
			SetupRX();
		}

		/// <summary>
		/// An image centered at the given size, tinted gray and scaled to fit inside, on a layout
		/// that acts as a button.
		/// </summary>
		[Obsolete("Should use general SSImageButton")]
		class SSImageButtonInternal : RelativeLayout
		{
			readonly ImageView image;

			public SSImageButtonInternal(Context context, int imageRes, Size imageSize) : this(context, imageRes, imageSize, null)
			{
			}

			public SSImageButtonInternal(Context context, int imageRes, Size imageSize, Action clicked) : base(context)
			{
				image = new ImageView(context)
				{
					LayoutParameters = new RelativeLayout.LayoutParams(imageSize.Width, imageSize.Height)
						.With(x => x.AddRule(LayoutRules.CenterInParent))
				};

				image.SetImageResource(imageRes);
				image.Tint(StyleManager.AppColor.Gray.Color);
				image.SetScaleType(ImageView.ScaleType.CenterInside);

				AddView(image);

				// The click handler is attached only when an action is given, so the two-argument
				// overload gives a button that does nothing when clicked.
				if (clicked != null)
				{
					this.Click += (sender, e) => clicked();
				}
			}
		}

		[Obsolete("Should use general InfoBoxView")]
		public class InfoBoxViewInternal : RelativeLayout
		{
			private TextView textView;
			private TextView infoBoxButtonTextView;
			private RelativeLayout actionButtonContainer;
			private Action bottomRightButtonAction;
			public TextView TextLabel => textView;

			/// <summary>
			/// The setters are null-guarded. Every constructor calls InflateLayout, so textView is
			/// set once construction finishes.
			/// </summary>
			public string Text
			{
				get => textView?.Text;
				set { if (textView != null) textView.Text = value; }
			}

			public int FontSize { set { if (textView != null) textView.SetTextSize(Android.Util.ComplexUnitType.Sp, value); } }

			public bool Bold
			{
				set
				{
					if (textView != null)
					{
						if (value) textView.MakeBold();
						else textView.MakeNormal();
					}
				}
			}

			public GravityFlags TextGravity { set { if (textView != null) textView.Gravity = value; } }

			public Color TextColor { set { if (textView != null) textView.SetTextColor(value); } }

			public string ButtonText
			{
				get => infoBoxButtonTextView?.Text;
				set { if (infoBoxButtonTextView != null) infoBoxButtonTextView.Text = value; }
			}

			public Android.Views.ViewStates ButtonVisibility
			{ 
				// Reports Visible when the button is missing.
				get => BottomRightButton?.Visibility ?? ViewStates.Visible;
				set{ if (BottomRightButton != null) BottomRightButton.Visibility = value; }
			}

			public FrameLayout BottomRightButton { get; private set; }

			public InfoBoxViewInternal(Context context) : base(context) {
				InflateLayout();
			}

			/// <summary>
			/// The constructor used for Java-created instances also inflates, so every construction
			/// path sets up the same child views.
			/// </summary>
			public InfoBoxViewInternal(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
				InflateLayout();
			}

			public InfoBoxViewInternal(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) {
				InflateLayout();
			}

			public InfoBoxViewInternal(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {
				InflateLayout();
			}

			public InfoBoxViewInternal(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) {
				InflateLayout();
			}

			void InflateLayout()
			{
				var layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
				// attachToRoot true makes the layout's views children of this view, which is what
				// lets the FindViewById calls below find them.
				layoutInflater.Inflate(Resource.Layout.InfoBoxView, this, true);

				textView = FindViewById<TextView>(Resource.Id.StartRegistrationInfoBoxView_textView);
				textView.SetLineSpacingMultiplier(1.2f);
				BottomRightButton = FindViewById<FrameLayout>(Resource.Id.StartRegistrationInfoBoxView_buttonFrameLayoutLayout);
				infoBoxButtonTextView = FindViewById<TextView>(Resource.Id.StartRegistrationInfoBoxView_buttonTextView);
				actionButtonContainer = FindViewById<RelativeLayout>(Resource.Id.StartRegistrationInfoBoxView_actionButtonContainer);
				// The button and the action container start hidden. The button can be shown again
				// through ButtonVisibility.
				BottomRightButton.Gone();
				actionButtonContainer.Gone();
			}
		}
	}
}
#pragma warning restore CS0618
