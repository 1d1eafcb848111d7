/*
 * Builds a card footer with these parts: a coloured "VEND" button at the bottom of a horizontally
 * inset content area, a tinted info panel behind the button that slides up on demand, and a number
 * badge at the top-right. The constructor stores the colours and sizes, then InitView builds the
 * whole tree once. The info panel sits in its own container with two named constraint sets:
 * "infoHidden" parks it below the container, and "infoVisible" pins it near the top. ShowInfo sets
 * the text, animates to the visible set after a delay, and then sets BadgeValue. The button's
 * measured height drives the panel's height, corner radius, offset and label margin.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using Color = Android.Graphics.Color;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
	public class CardFlipView : SSConstraintLayout
	{
		#region private members

		private SSConstraintLayout _contentView;
		private SSConstraintLayout _infoViewContainer;
		private RelativeLayout _infoView;
		private TextView _infoLabel;
		private SSNotificationBadge _badgeView;
		private FDKButton _button;
		/// <summary>
		/// Supplies the button background, and through PreferredTextColor both the button's text
		/// and icon colour and the panel tint.
		/// </summary>
		private ColorInfo _buttonColorInfo;
		private Color _infoTextColor;
		private int _width;
		private int _cardHeight;
		private Android.OS.Handler showInfoDelayedCallHandler;
		#endregion

		#region public members

		public int BadgeValue
		{
			set
			{
				// A positive value creates the badge if needed, makes it visible, sets the number
				// and fades it in. Zero or a negative value only fades it to transparent.
				if (value > 0)
				{
					if (_badgeView == null)
						InitBadgeView();

					// InitBadgeView leaves the badge Gone at alpha 0, so it must be made visible
					// before the fade can show anything.
					_badgeView.Visible();
					_badgeView.Number = value;
					_badgeView.FadeAlphaTo(1f);
				}
				else
					_badgeView?.FadeAlphaTo(0f);
			}
		}

		/// <summary>
		/// The footer height is 2.5 times the button height, rounded up. For example, a 48 px
		/// button gives 120, and the info panel then gets 120 − 24 = 96.
		/// </summary>
		public int ActualHeight => (_button.ActualHeight * 2.5f).CeilingedInt();
		/// <summary>
		/// The value 10 converted by Px(). It serves as the content area's left and right inset and
		/// as the visible panel's top offset.
		/// </summary>
		public int LTRGutter => 10.Px();
		#endregion

		#region construction

		public CardFlipView(Android.Content.Context context, ColorInfo buttonColorInfo, Color infoTextColor, int width, int cardHeight) : base(context, useAutoLayout: true)
		{
			// The fields must be set before InitView, because InitView reads the colours right
			// away.
			_buttonColorInfo = buttonColorInfo;
			_infoTextColor = infoTextColor;
			_width = width;

			_cardHeight = cardHeight;
			InitView();
		}

		private void InitView()
		{
			_contentView = new SSConstraintLayout(Context, useAutoLayout: true);
			AddViewWithId(_contentView);
			// The content area fills this view vertically and is inset by LTRGutter on both the
			// left and right sides.
			DefaultConstraintSet.With(x =>
			{
				x.ConstrainWidth(_contentView, 0/*ConstraintSet.MatchConstraint*/);
				x.ConstrainHeight(_contentView, 0/*ConstraintSet.MatchConstraint*/);
				x.Connect(_contentView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Left, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Left, LTRGutter);
				x.Connect(_contentView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right, LTRGutter);
				x.Connect(_contentView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Top, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Top);
				x.Connect(_contentView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Bottom, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Bottom);
			});
			var buttonTextColor = _buttonColorInfo.PreferredTextColor.NativeColor();
			// This takes the preferred contrast colour of the button's text colour. It becomes the
			// panel tint at alpha 38, about 15% of 255.
			ColorInfo color = _buttonColorInfo.PreferredTextColor.PreferredTextColor;
			_button = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium, "VEND", _buttonColorInfo.ToColor(), buttonTextColor, Resource.Drawable.b_vend_small, buttonTextColor, Alignment.Right);
			_button.Label.SetFont(MontserratFontWeight.Bold, 14);
			_contentView.AddViewWithId(_button);
			_contentView.DefaultConstraintSet.With(x =>
			{
				x.ConstrainWidth(_button, 0/*ConstraintSet.MatchConstraint*/);
				// The button keeps its own measured height, spans the full width and is pinned to
				// the bottom.
				x.ConstrainHeight(_button, _button.ActualHeight);
				x.Connect(_button.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Left, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Left);
				x.Connect(_button.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right);
				x.Connect(_button.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Bottom, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Bottom);

			});
			// The corner radius is half the button height, so a 48 px button gives a radius of 24.
			var infoViewCornerRadius = (_button.ActualHeight / 2f).RoundedInt();
			_infoViewContainer = new SSConstraintLayout(Context);
			_infoViewContainer.AddConstraintSet(new(), "infoHidden");
			_infoViewContainer.AddConstraintSet(new(), "infoVisible");
			// Inserting at index 0 puts the container first in drawing order, beneath the button.
			_contentView.AddViewWithId(_infoViewContainer, 0);
			_contentView.DefaultConstraintSet.With(x =>
			{
				x.ConstrainWidth(_infoViewContainer, 0/*ConstraintSet.MatchConstraint*/);
				x.ConstrainHeight(_infoViewContainer, 0/*ConstraintSet.MatchConstraint*/);
				x.Connect(_infoViewContainer.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Left, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Left);
				x.Connect(_infoViewContainer.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right);
				x.Connect(_infoViewContainer.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Top, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Top);
				// The bottom margin of half the button height ends the container at the button's
				// vertical centre, so the panel's lower part tucks behind the button.
				x.Connect(_infoViewContainer.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Bottom, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Bottom, (_button.ActualHeight / 2f).RoundedInt());
			});
			_infoView = new RelativeLayout(Context);
			// Two corners get the radius and two get 0, giving the panel a rounded edge on one
			// side only.
			_infoView.Background = ShapeFactory.RoundedRect.CreateDrawable(new Color(color.R, color.G, color.B, 38), infoViewCornerRadius, infoViewCornerRadius, 0, 0);
			var infoViewHeight = ActualHeight - (_button.ActualHeight / 2f).CeilingedInt();

			_infoViewContainer.AddViewWithId(_infoView);
			// The hidden layout hangs the panel's top on the container's bottom, so it starts
			// fully out of view.
			_infoViewContainer.GetConstraintSet("infoHidden").With(x =>
			{
				x.ConstrainWidth(_infoView, 0/*ConstraintSet.MatchConstraint*/);
				x.ConstrainHeight(_infoView, 0/*ConstraintSet.MatchConstraint*/);
				x.Connect(_infoView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Left, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Left);
				x.Connect(_infoView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right);
				x.Connect(_infoView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Top, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Bottom);
			});
			// The visible layout gives the panel its fixed height and places it LTRGutter below
			// the container's top.
			_infoViewContainer.GetConstraintSet("infoVisible").With(x =>
			{
				x.ConstrainWidth(_infoView, 0/*ConstraintSet.MatchConstraint*/);
				x.ConstrainHeight(_infoView, infoViewHeight);
				x.Connect(_infoView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Left, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Left);
				x.Connect(_infoView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right);
				x.Connect(_infoView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Top, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Top, LTRGutter);
			});

			// The hidden set is applied now so the panel starts hidden; only ShowInfo switches it
			// to "infoVisible".
			_infoViewContainer.ApplyConstraintSet("infoHidden");

			_infoLabel = new TextView(Context);
			_infoLabel.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 10f);
			_infoLabel.SetTextColor(_infoTextColor);
			_infoLabel.SetTypeface(AppResources.GetFont(MontserratFontWeight.Medium), global::Android.Graphics.TypefaceStyle.Normal);
			_infoLabel.SetSingleLine(false);
			_infoLabel.SetMaxLines(2);
			_infoLabel.SetLineSpacingMultiplier(1.2f);
			_infoLabel.Gravity = GravityFlags.Center;
			_infoView.AddView(_infoLabel);
			// The bottom margin of half the button height, rounded up, keeps the text clear of the
			// area the button covers.
			_infoLabel.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent, new Margins(0, 0, 0, (_button.ActualHeight / 2f).CeilingedInt()));

			// The badge is created now, invisible, so its constraints are in place before the sets
			// below are applied.
			InitBadgeView();

			// The sets are applied only after every child and its constraints exist, so the whole
			// layout takes effect at once.
			DefaultConstraintSet.ApplyTo(this);
			_contentView.DefaultConstraintSet.ApplyTo(_contentView);
			
			_badgeView.Alpha = 0f;
		}

		private void InitBadgeView()
		{
			// Creates a square badge of BaseSize at the top-right corner of this view. It starts
			// transparent and Gone, so it takes no space until BadgeValue shows it.
			_badgeView = new SSNotificationBadge(Context);
			_badgeView.BadgeColor = CardWalletStyleManager.SponsorDiscountBackgroundColor;
			_badgeView.TextColor = StyleManager.AppColor.Black.Color;
			_badgeView.BaseSize = 22.Px();
			_badgeView.Build();
			AddViewWithId(_badgeView);
			DefaultConstraintSet.With(x =>
			{
				x.ConstrainWidth(_badgeView, _badgeView.BaseSize);
				x.ConstrainHeight(_badgeView, _badgeView.BaseSize);
				x.Connect(_badgeView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Top, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Top);
				x.Connect(_badgeView.Id, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right, ConstraintSet.ParentId, global::AndroidX.ConstraintLayout.Widget.ConstraintSet.Right);
			});
			_badgeView.Alpha = 0f;
			_badgeView.Gone();
	
		}

		#endregion

		#region public

		/// <summary>
		/// The text is set immediately while the panel stays hidden. After 2500 ms on the main
		/// looper the panel animates in, and the badge is set 400 ms later, 2900 ms after the call.
		/// The default badgeValue of 0 fades the badge out. Each call posts its own callbacks.
		/// </summary>
		public void ShowInfo(string text, int badgeValue = 0)
		{
			_infoLabel.Text = text;
			var showInfoDelayedCallHandler = new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper);
			showInfoDelayedCallHandler.PostDelayed(() =>
			{
				// The transition must begin before the constraint set changes, so the layout
				// change is captured and animated over 450 ms.
				_infoViewContainer.BeginDelayedOvershootTransition(duration: 450);
				_infoViewContainer.ApplyConstraintSet("infoVisible");
				var badgeDelayedCallHandler = new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper);
				badgeDelayedCallHandler.PostDelayed(() =>
				{
					BadgeValue = badgeValue;
				}, 400);
			}, 2500);
		}
		#endregion
	}
}
