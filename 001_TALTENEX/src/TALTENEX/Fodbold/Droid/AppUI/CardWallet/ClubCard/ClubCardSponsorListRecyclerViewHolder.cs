/*
 * Shows one club card sponsor in a RecyclerView row, in one of two layouts: a fixed-size card for
 * a horizontal card list, or a full-width tile for a vertical list. BuildSponsor has to run first,
 * because it creates the child views for the chosen layout and stores them in fields. After that,
 * only the matching update call works: UpdateHorizontalCardList after the card build,
 * UpdateVerticalList after the list build, since each one touches views that only its own build
 * creates. In the list layout the tile stays transparent until the sponsor logo has loaded or
 * failed, and only then are the constraints that depend on the logo size applied.
 */
using System;
using Android.Content.Res;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AlreTor.BLL.CurrentPlatform;
using Square.Picasso;
using AlreTor.BLL.Media;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL;
using Android.Text.Style;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using Android.Runtime;
using Android.Media;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Text;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using PicassoLib = AlreTor.BLL.CurrentPlatform.PicassoLib;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard
{
    public class ClubCardSponsorListRecyclerViewHolder : BaseConstraintLayoutRecyclerViewHolder
    {
		private int _cardWidth;
		private int _cardHeight;
		private bool _isCardList;
		private bool _aligned;
		private float _cardCornerRadius;

		private ImageView _logoImageView;
		private ImageView _partnerLogoImageView;
        private TextView _label;
        private FDKButton _linkButton;
		private SSConstraintLayout _cardView;
		private ImageView _iconView;
		private RelativeLayout _discountView;
		private TextView _discountLabel;
		private ImageView _badgeIconView;
		private ClubCardSponsorDTO _boundVerticalItem;

		/// <summary>
		/// The new modifier hides inherited events of the same name, so handlers subscribed through
		/// this type receive only what OnClick, OnLongPress and OnClickWithArgs raise here.
		/// </summary>
		public new event System.EventHandler<int> ItemClick;
		public new event System.EventHandler<RecyclerViewHolder.ClickArgs> ItemClickWithArgs;
		public new event System.EventHandler<int> ItemLongPressed;

		public void OnClick(int position)
		{
			ItemClick?.Invoke(this, position);
		}
		public void OnLongPress(int position)
		{
			ItemLongPressed?.Invoke(this, position);
		}
		public void OnClickWithArgs(RecyclerViewHolder.ClickArgs args)
		{
			ItemClickWithArgs?.Invoke(this, args);
		}

		/// <summary>
		/// Both listeners are handed to the base class; no child views exist until BuildSponsor
		/// runs.
		/// </summary>
		public ClubCardSponsorListRecyclerViewHolder(View view, Action<int> listener, Action<int> longPressListener) : base(view, listener, longPressListener)
		{
		}

        /// <summary>
        /// A value of -1 means the size is not given; card mode needs both values above -1. For
        /// example, BuildSponsor(-1, -1) picks the list layout with width set to Screen.Width,
        /// while passing one real size and one -1 also falls back to the list layout.
        /// </summary>
        public void BuildSponsor(int width, int height)
        {
			_isCardList = width > -1 && height > -1;

			_cardWidth = width;
			_cardHeight = height;

			if (_cardWidth == -1)
            {
				_cardWidth = Screen.Width;
            }
			if (_cardHeight == -1)
            {
				// A missing height comes from the width divided by the credit card aspect ratio,
				// so the card keeps that shape.
				_cardHeight = (_cardWidth / SizeFormat.CreditCard.AspectRatio()).RoundedInt();
            }
			
			_cardCornerRadius = WalletLib.BLL.WalletUtils.GetCardCornerRadius(_cardWidth);

			if (_isCardList)
            {
				BuildHorizontalForCard();
			}
			else
            {
				BuildVerticalForList();
            }
        }

		/// <summary>
		/// Sizes the outer layout to the card, puts a white rounded card inside it, and adds an
		/// icon that fills the card, a discount box in the card's top-right corner, and a circular
		/// club badge at the outer bottom-left corner.
		/// </summary>
		private void BuildHorizontalForCard()
        {
			var mainView = ((SSConstraintLayout)MainView);
			mainView.SetConstraintLayoutParameters(_cardWidth, _cardHeight);

			_cardCornerRadius = WalletLib.BLL.WalletUtils.GetCardCornerRadius(_cardWidth);
			
			_cardView = new SSConstraintLayout(MainView.Context, true)
			{
				Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, _cardCornerRadius)
			};
			_cardView.ClipToBackground();
			mainView.AddViewWithId(_cardView);

			_iconView = new ImageView(mainView.Context);
			_iconView.SetScaleType(ImageView.ScaleType.CenterInside);
			_cardView.AddViewWithId(_iconView);


			_discountView = new RelativeLayout(mainView.Context);
			_discountView.SetBackgroundColor(CardWalletStyleManager.SponsorDiscountBackgroundColor);
			// The elevation draws the discount box above the icon, which was added earlier to the
			// same card.
			_discountView.Elevation = 2.Px();
			_cardView.AddViewWithId(_discountView);

			_discountLabel = new TextViewFactory<LinearLayout.LayoutParams>().Create(mainView.Context, CardWalletStyleManager.TextStyle.GetBody(), GravityFlags.Center);
			_discountLabel.SetTextColor(StyleManager.AppColor.Black.Color);
			_discountLabel.SetTextSize(ComplexUnitType.Sp, 10);			
			_discountLabel.SetTypeface(null, TypefaceStyle.Bold);
			_discountView.AddView(_discountLabel);
			_discountLabel.FillLayout();


			var size = 26;
			// The badge side scales with the card width, and the same value is used for width and
			// height, so the circular view stays square.
			var badgeIconSize = _cardWidth.Percent(size);
			_badgeIconView = new FDKCircularImageView(mainView.Context, badgeIconSize);
			// The badge is a child of the outer layout, not the card, so its position is set
			// against the outer layout's corner.
			mainView.AddViewWithId(_badgeIconView);

			mainView.DefaultConstraintSet.With(x =>
            {
				x.ConstrainFilled(_cardView, 3.Px());

				x.Connect(_badgeIconView.Id, (int)ConstraintAlignment.Left, 0, (int)ConstraintAlignment.Left);
				x.Connect(_badgeIconView.Id, (int)ConstraintAlignment.Bottom, 0, (int)ConstraintAlignment.Bottom);
				x.ConstrainWidth(_badgeIconView, badgeIconSize);
				x.ConstrainHeight(_badgeIconView, badgeIconSize);

				x.ApplyTo(mainView);
			});

			_cardView.DefaultConstraintSet.With(x =>
            {
				x.ConstrainFilled(_iconView);

				x.Connect(_discountView.Id, (int)ConstraintAlignment.Right, 0, (int)ConstraintAlignment.Right);
				x.Connect(_discountView.Id, (int)ConstraintAlignment.Top, 0, (int)ConstraintAlignment.Top);
				// The discount box size is taken from the card size (the 40 and 35 factors), so it
				// grows and shrinks with the card.
				x.ConstrainWidth(_discountView, _cardWidth.Percent(40));
				x.ConstrainHeight(_discountView, _cardHeight.Percent(35));

				x.ApplyTo(_cardView);
			});
		}
		/// <summary>
		/// Starts fully transparent; UpdateVerticalList's builder sets Alpha back to 1 once the
		/// logo outcome is known. Top to bottom, the views are the logo, the text, the partner logo
		/// and the link button, followed by a 20 px spacer that gives the wrap-content row space at
		/// the bottom.
		/// </summary>
		private void BuildVerticalForList()
        {
			var mainView = ((SSConstraintLayout)MainView);

			MainView.Alpha = 0;
			MainView.SetRelativeLayoutParameters(AlreTor.BLL.CurrentPlatform.LP.MatchParent, AlreTor.BLL.CurrentPlatform.LP.WrapContent);


			_logoImageView = new ImageView(mainView.Context);
			_logoImageView.SetScaleType(ImageView.ScaleType.CenterInside);
			mainView.AddViewWithId(_logoImageView);

			_label = new TextViewFactory<LinearLayout.LayoutParams>().Create(mainView.Context, CardWalletStyleManager.TextStyle.GetBody(), GravityFlags.Left);
			_label.SetLineSpacingMultiplier(1.2f);
			_label.SetTextSize(ComplexUnitType.Sp, StyleManager.AppFont.Body.Size);
			_label.SetSingleLine(false);
			mainView.AddViewWithId(_label);

			_partnerLogoImageView = new ImageView(mainView.Context);
			_partnerLogoImageView.SetScaleType(ImageView.ScaleType.CenterInside);
			mainView.AddViewWithId(_partnerLogoImageView);
			// The partner logo uses an embedded image and starts Gone; UpdateVerticalList shows it
			// only for partner sponsors.
			_partnerLogoImageView.SetImageReference(new ImageReference("taltenex_logo_red_80", ImageReference.ReferenceType.EmbeddedResource));
			_partnerLogoImageView.Gone();

			_linkButton = FDKButton.CreateColored(mainView.Context, FDKButton.FDKButtonHeight.Medium, "SE MEDLEMSFORDEL", new Color(122, 122, 122), StyleManager.AppColor.White.Color);
			_linkButton.Label.SetFont(MontserratFontWeight.SemiBold, 12);
			mainView.AddViewWithId(_linkButton);

			var spacer = new FrameLayout(mainView.Context);
			mainView.AddViewWithId(spacer);


			_discountView = new RelativeLayout(mainView.Context);
			_discountView.SetBackgroundColor(new Color(255, 227, 40));
			_discountView.Background = ShapeFactory.RoundedRect.CreateDrawable(new Color(255, 227, 40), StyleManager.AppColor.Black.Color, 2.Px(), 0);
			mainView.AddViewWithId(_discountView);
			_discountView.Gone();

			_discountLabel = new TextViewFactory<RelativeLayout.LayoutParams>().Create(mainView.Context, CardWalletStyleManager.TextStyle.GetCaption1(), GravityFlags.Left);
			_discountLabel.SetTextSize(ComplexUnitType.Dip, 14);
			_discountLabel.SetTypeface(AppResources.GetFont(MontserratFontWeight.Bold), TypefaceStyle.Normal);
			_discountLabel.Gravity = GravityFlags.Center;
			_discountView.AddView(_discountLabel);
			_discountLabel.FillLayout();

            // Two guides sit 40 px in from the right edge and 40 px down from the top. Their
            // crossing point is the anchor for the discount ribbon.
            var discountX = mainView.AddGuideAtPosition(AlreTor.BLL.Charts.Axis.X, Screen.Width - 40.Px(), "discountX");
			var discountY = mainView.AddGuideAtPosition(AlreTor.BLL.Charts.Axis.Y, 40.Px(), "discountY");

			mainView.DefaultConstraintSet.With(x =>
			{
				x.Connect(_logoImageView.Id, (int)ConstraintAlignment.Left, 0, (int)ConstraintAlignment.Left);
				x.Connect(_logoImageView.Id, (int)ConstraintAlignment.Right, 0, (int)ConstraintAlignment.Right);
				x.Connect(_logoImageView.Id, (int)ConstraintAlignment.Top, 0, (int)ConstraintAlignment.Top, 20.Px());

				x.Connect(_label.Id, (int)ConstraintAlignment.Left, 0, (int)ConstraintAlignment.Left, StyleManager.Dimension.TileOuterPadding);
				x.Connect(_label.Id, (int)ConstraintAlignment.Right, 0, (int)ConstraintAlignment.Right, StyleManager.Dimension.TileOuterPadding);
				x.Connect(_label.Id, (int)ConstraintAlignment.Top, _logoImageView.Id, (int)ConstraintAlignment.Bottom, 20.Px());
				x.ConstrainWidth(_label, LP.MatchParent);
				x.ConstrainHeight(_label, LP.WrapContent);

				x.Connect(_partnerLogoImageView.Id, (int)ConstraintAlignment.Left, 0, (int)ConstraintAlignment.Left);
				x.Connect(_partnerLogoImageView.Id, (int)ConstraintAlignment.Right, 0, (int)ConstraintAlignment.Right);

				x.Connect(_linkButton.Id, (int)ConstraintAlignment.Left, 0, (int)ConstraintAlignment.Left);
				x.Connect(_linkButton.Id, (int)ConstraintAlignment.Right, 0, (int)ConstraintAlignment.Right);
				x.Connect(_linkButton.Id, (int)ConstraintAlignment.Top, _partnerLogoImageView.Id, (int)ConstraintAlignment.Bottom, 20.Px());
				x.ConstrainWidth(_linkButton, Screen.Width.Percent(55));
				// The button keeps its own measured height, and its width is a share of the screen
				// width.
				x.ConstrainHeight(_linkButton, _linkButton.ActualHeight);

				x.Connect(spacer.Id, (int)ConstraintAlignment.Left, 0, (int)ConstraintAlignment.Left);
				x.Connect(spacer.Id, (int)ConstraintAlignment.Top, _linkButton.Id, (int)ConstraintAlignment.Bottom);
				x.ConstrainWidth(spacer, 20.Px());
				x.ConstrainHeight(spacer, 20.Px());

				// Pinning both sides of the ribbon to the same guide, and top and bottom to the
				// other guide, centres the ribbon on the guides' crossing point. With full screen
				// width and the 45 degree rotation set in builder, it becomes a diagonal band
				// across the top-right corner.
				x.Connect(_discountView.Id, (int)ConstraintAlignment.Left, discountX, (int)ConstraintAlignment.Left);
				x.Connect(_discountView.Id, (int)ConstraintAlignment.Right, discountX, (int)ConstraintAlignment.Right);
				x.Connect(_discountView.Id, (int)ConstraintAlignment.Top, discountY, (int)ConstraintAlignment.Top);
				x.Connect(_discountView.Id, (int)ConstraintAlignment.Bottom, discountY, (int)ConstraintAlignment.Bottom);
				x.ConstrainWidth(_discountView, Screen.Width);
				x.ConstrainHeight(_discountView, 25.Px());
			});
        }
		public void UpdateHorizontalCardList(ClubCardSponsorDTO item, string clubLogoUrl)
        {
			// The icon is loaded from the sponsor's logo URL every time a card is bound.
			_iconView.SetImage(item.LogoImageUrl.ToUri());

			// The IsTALTENEX check comes first, so those sponsors always get the built-in logo
			// whatever clubLogoUrl holds. A club URL that is not HTTP falls back to the dummy club
			// image.
			_badgeIconView.Visibility = ViewStates.Visible;
			if (item.IsTALTENEX)
            {
				_badgeIconView.SetImageResource(Resource.Drawable.default_logo_small);
			}
			else if (!clubLogoUrl.HasVisibleCharacters())
            {
				_badgeIconView.Visibility = ViewStates.Gone;
			}
			else if (clubLogoUrl.HasVisibleCharacters() && clubLogoUrl.IsHttp(true))
            {
				_badgeIconView.SetImage(clubLogoUrl.ToUri());
			}
			else
            {
				_badgeIconView.SetImageResource(AppResources.GetClubLogoDummyImageRes());
			}


			// Any positive Percent is shown as text, e.g. 15 gives "15%". Zero or a negative value
			// clears the label and hides the box, so a reused holder never keeps an old discount.
			if (item.Percent > 0)
            {
				_discountLabel.Text = $"{item.Percent}%";
				_discountView.Visible();
			}
			else
            {
				_discountLabel.Text = "";
				_discountView.Gone();
			}
		}

		/// <summary>
		/// Binds a sponsor in the list layout. The label, partner logo and discount are set at
		/// once, but the logo size and the final layout wait for the image load callback.
		/// </summary>
		public void UpdateVerticalList(ClubCardSponsorDTO item)
		{
			var imageWidth = 0;
			var imageHeight = 0;
			var partnerLogoTopMargin = 0;
			var partnerLogoSize = 0;
			var mainView = ((SSConstraintLayout)MainView);
			// The bound item is stored before the load starts. Each callback checks it against its
			// own item, so a late result for a row that has since been rebound to another sponsor
			// is ignored.
			_boundVerticalItem = item;

			PicassoLib.PicassoTarget.Load(MainView.Context, item.LogoImageUrl.ToUri(), (bmp, from) =>
			{
				if (bmp != null && _boundVerticalItem == item)
				{
					// The logo is always 80.Px() tall, and its width follows the bitmap's shape.
					// If 80.Px() is 240, a 300×150 bitmap gives a ratio of 2 and a 480×240 view.
					var aspectRatio = ((float)bmp.Width) / bmp.Height;
					imageWidth = (80.Px() * aspectRatio).RoundedInt();
					imageHeight = 80.Px();

					_logoImageView.SetImageBitmap(bmp);

					builder();
				}
            }, (drawable, e) =>
            {
				System.SSLogger.Log("");
				// On failure builder still runs, with the logo size left at 0, so the logo takes
				// no space and the tile still becomes visible.
				if (_boundVerticalItem == item)
					builder();
			});

			_label.TextFormatted = (new SpannableTextBuilder())
			   .Append(item.Name, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.SemiBold)), new ForegroundColorSpan(StyleManager.AppColor.Black.Color))
			   .AppendNewLine()
			   .Append(item.ShortDescription, TypefaceHelper.GetFontStyleSpan(AppResources.GetFont(MontserratFontWeight.Light)), new ForegroundColorSpan(StyleManager.AppColor.Black.Color))
			   .Build();


			// A partner gets a 60 px logo 20 px below the text. Any other sponsor gets size and
			// margin 0, so the link button sits straight under the text.
			if (item.IsTALTENEXPartner)
			{
				partnerLogoSize = 60.Px();
				partnerLogoTopMargin = 20.Px();
				_partnerLogoImageView.Visible();
			}
			else
			{
				partnerLogoSize = 0;
				partnerLogoTopMargin = 0;
			}

			if (item.Percent > 0)
			{
				_discountView.Visible();
				_discountLabel.Text = $"{item.Percent}%";
			}
			else
			{
				_discountView.Gone();
				_discountLabel.Text = "";
			}

			// This local function reads the size and margin locals at the moment it runs, not when
			// it is declared. It applies the logo and partner logo constraints, turns the discount
			// ribbon into its diagonal, and makes the tile visible.
			void builder()
			{
				mainView.DefaultConstraintSet.With(x =>
				{
					x.ConstrainWidth(_logoImageView, imageWidth);
					x.ConstrainHeight(_logoImageView, imageHeight);

					x.Connect(_partnerLogoImageView.Id, (int)ConstraintAlignment.Top, _label.Id, (int)ConstraintAlignment.Bottom, partnerLogoTopMargin);
					x.ConstrainWidth(_partnerLogoImageView, partnerLogoSize);
					x.ConstrainHeight(_partnerLogoImageView, partnerLogoSize);

					x.ApplyTo(mainView);
				});

				_discountView.Rotation = 45;

                MainView.Alpha = 1f;
            }
        }
	}
}
