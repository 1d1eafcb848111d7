/*
 * Shows a translucent white, rounded toast with one centred line of text. The constructor only
 * stores the text and width. Building waits until the view is added to a parent, because its
 * constraints are set against that parent.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
	public class CardFullScreenInfoToastView : SSConstraintLayout
	{
		#region private members

		private readonly string _text;
		private readonly int _toastWidth;
		#endregion

		#region construction

		public CardFullScreenInfoToastView(global::Android.Content.Context context, string text, int toastWidth) : base(context, useAutoLayout: true)
		{
			_text = text;
			_toastWidth = toastWidth;
		}

		protected override void AddedToSuperview()
		{
			base.AddedToSuperview();
			InitView();
		}

		private void InitView()
		{
			Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, 8.Px());
			// An alpha of 175 out of 255 makes the background about 69% opaque.
			Background.SetAlpha(175);
			var toastLabel = new FDKLabel(Context, weight: MontserratFontWeight.Regular, StyleManager.AppFont.BodySmall.Size, true);
			toastLabel.Text = _text;
			toastLabel.SetTextColor(StyleManager.AppColor.Black.Color);
			toastLabel.Gravity = global::Android.Views.GravityFlags.Center;
			AddViewWithId(toastLabel);
			// A top of −38 with a height of 76 leaves half the toast above the parent's top edge.
			// The label is centred horizontally, sits TileFeedMargin above the bottom and wraps
			// its text.
			new ANLayoutConstraint[]
			{
				this.ConstrainTop(-38.Px()),
				this.ConstrainCenterX(),
				this.ConstrainHeight(76.Px()),
				this.ConstrainWidth(_toastWidth),
				toastLabel.ConstrainCenterX(),
				toastLabel.ConstrainBottom(StyleManager.Dimension.TileFeedMargin),
				toastLabel.ConstrainWrap()
			}.Activate();
		}
		#endregion
	}
}
