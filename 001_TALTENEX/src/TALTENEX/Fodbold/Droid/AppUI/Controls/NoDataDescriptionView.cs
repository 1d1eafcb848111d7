/*
 * Shows an empty-state tile: a rounded light-gray box holding an optional illustration, a centered
 * bold message and an optional action button, all laid out in an inner constraint layout. The view
 * starts transparent. Each Show overload builds its children only while Label is still null and
 * then fades the view to full opacity. Hide and the static RemoveFrom fade it out, and RemoveFrom
 * also detaches and disposes such views from a parent. NoDataDescriptionViewConfiguration bundles
 * a message, button text and action for callers.
 */
using System;
using System.Linq;

using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Drawing;

using AlreTor.BLL.CurrentPlatform.Views;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Square.Picasso;

using AnButton = Android.Widget.Button;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
	/// <summary>
	/// Label doubles as the marker that the child views have been built, so the first Show call
	/// decides the layout and later calls reuse it.
	/// </summary>
	public class NoDataDescriptionView : Base.TileViewBase
	{
		/// <summary>
		/// Parent of every child view; constraints collected in its DefaultConstraintSet take
		/// effect only when ApplyDefaultConstraintSet runs.
		/// </summary>
		private SSConstraintLayout _innerContentLayout;

		private FDKButton _actionButton;

		/// <summary>
		/// Invoked synchronously at the start of Hide, before the fade begins.
		/// </summary>
		public Action WillHide { get; set; }
		
		/// <summary>
		/// Passed to Hide's fade as its completion, so it runs once the 350 ms fade ends.
		/// </summary>
		public Action DidHide { get; set; }

		/// <summary>
		/// Null until the first Show call builds the children; the Show overloads test it to decide
		/// whether to build the layout.
		/// </summary>
		public FDKLabel Label { get; private set; }

		public TALTENEX.Fodbold.BLL.NoDataIllustration Illustration { get; set; }

		/// <summary>
		/// Read only while children are built, so it must be set before the first Show to tint the
		/// illustration and label text; null keeps the plain image and FootballBlack text.
		/// </summary>
		public ColorInfo Tint { get; set; }

		public NoDataDescriptionView (Context context) : base(context)
		{
			// Add innerContentLayoout onto self
			_innerContentLayout = new SSConstraintLayout(context);
			Add(_innerContentLayout);
			_innerContentLayout.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);

			this.SetRoundedBackground(StyleManager.AppColor.LightGray.Color, StyleManager.AppColor.LightGray.Color, 2.Px(), 18.Px());

			// Fully transparent until a Show call fades it in.
			Alpha = 0;
		}

		public void Show()
		{
			// Passes a null description, which CreateLabel counts as length 0 and so gives the
			// largest text size, 18.
			Show(null);
		}

		public void Show (string description)
		{
			Show(description, null, null);
		}

		/// <summary>
		/// Text-only layout. Once Label exists, the description and button arguments are ignored
		/// and the view is only faded in again.
		/// </summary>
		public void Show(string? description, string buttonText, Action buttonAction)
		{
			if (Label == null) {
				CreateLabel(description);

				// A button that will actually be added moves the label 18 from the top instead of
				// 12.
				var labelTopMargin = buttonText.HasVisibleCharacters () == true && buttonAction != null ? 18.Px () : 12.Px ();
				_innerContentLayout.DefaultConstraintSet.With(cs => {
					cs.ConstrainToParent(Label, ConstraintAnchor.Top, labelTopMargin);
					cs.ConstrainToParent(Label, ConstraintAnchor.Left, 12.Px());
					cs.ConstrainToParent(Label, ConstraintAnchor.Right, 12.Px());
					cs.ConstrainWrapHeight(Label);
				});

				// Runs after the label exists because the button is constrained below Label.
				CreateActionButtonIfNeeded(buttonText, buttonAction);

				// Only here do the label constraints and any button constraints added above take
				// effect.
				_innerContentLayout.ApplyDefaultConstraintSet();
			}

			this.FadeTo(1);
		}

		public void Show(TALTENEX.Fodbold.BLL.NoDataIllustration illustration, string description)
		{
			Show(illustration, description, null, null);
		}

		/// <summary>
		/// Illustration layout: image on top, label 30 below it. On later calls only the label text
		/// is replaced before the constraints are applied again.
		/// </summary>
		public void Show(TALTENEX.Fodbold.BLL.NoDataIllustration illustration, string? description, string? buttonText, Action? buttonAction)
		{
			if (Label == null)
			{
				// Create Illustration

				var illustrationImageView = new ImageView(Context);
				this._innerContentLayout.AddViewWithId(illustrationImageView);
				
				// The drawable is looked up by the enum value's name with a NoData_ prefix.
				var imageName = $"NoData_{illustration}";
				
				if (Tint == null)
				{
					illustrationImageView.SetResourceImage(imageName);
				}
				else
				{
					illustrationImageView.SetResourceImageWithTint(imageName, Tint.NativeColor());
				}

				// Create Label
				CreateLabel(description);

				// Add Button?
				_innerContentLayout.DefaultConstraintSet.With(cs => {
					cs.ConstrainPercentWidth(illustrationImageView, .4f);
					// Height follows width at 96:100; for example, a 40% share of a 1000 px wide
					// layout gives a 400 px wide, 384 px high image.
					cs.SetDimensionRatio(illustrationImageView, "H,100:96");
					cs.ConstrainToParent(illustrationImageView, ConstraintAnchor.Top, 40.Px());
					cs.ConstrainCenterX(illustrationImageView);

					cs.ConstrainToParent(Label, ConstraintAnchor.Left, 15.Px());
					cs.ConstrainToParent(Label, ConstraintAnchor.Right, 15.Px());
					cs.Constrain(Label, ConstraintAnchor.Top, illustrationImageView, ConstraintAnchor.Bottom, 30.Px());
					cs.ConstrainWrapHeight(Label);
				});
				
				CreateActionButtonIfNeeded(buttonText, buttonAction);
			}
			else
			{
				Label.Text = description;
			}
			_innerContentLayout.ApplyDefaultConstraintSet();
			
			this.FadeTo(1);
		}

		/// <summary>
		/// ButtonConfiguration layout. With NoDataIllustration.None there is no image and the label
		/// is pinned to the top of the inner layout.
		/// </summary>
		public void Show(TALTENEX.Fodbold.BLL.NoDataIllustration illustration, string? description, ButtonConfiguration callToActionButtonConfig)
		{
			if (Label == null)
			{
				ImageView illustrationImageView = null;
				
				// Create Illustration or hide it
				if (illustration != NoDataIllustration.None)
				{
					illustrationImageView = new ImageView(Context);
					this._innerContentLayout.AddViewWithId(illustrationImageView);
					
					var imageName = $"NoData_{illustration}";
					
					if (Tint == null)
					{
						illustrationImageView.SetResourceImage(imageName);
					}
					else
					{
						illustrationImageView.SetResourceImageWithTint(imageName, Tint.NativeColor());
					}
				}
				else
				{
					// With None, any ImageView already in the inner layout is removed and
					// disposed, and the reference is nulled so the label-at-top branch below is
					// taken.
					illustrationImageView = _innerContentLayout.FindFirstSubview<ImageView>();
					if (illustrationImageView != null)
					{
						_innerContentLayout.RemoveView(illustrationImageView);
					
						illustrationImageView.Dispose();
						illustrationImageView = null;
					}
				}
				
				// Create Label
				CreateLabel(description);

				// Add Button?

				if (illustrationImageView != null)
				{
					_innerContentLayout.DefaultConstraintSet.With(cs => {
						cs.ConstrainPercentWidth(illustrationImageView, .4f);
						cs.SetDimensionRatio(illustrationImageView, "H,100:96");
						cs.ConstrainToParent(illustrationImageView, ConstraintAnchor.Top, 40.Px());
						cs.ConstrainCenterX(illustrationImageView);

						cs.Constrain(Label, ConstraintAnchor.Top, illustrationImageView, ConstraintAnchor.Bottom, 30.Px());
					});
				}
				else
				{
					_innerContentLayout.DefaultConstraintSet.With(cs => {
						cs.ConstrainToParent(Label, ConstraintAnchor.Top);
					});
				}

				_innerContentLayout.DefaultConstraintSet.With(cs => {
					cs.ConstrainToParent(Label, ConstraintAnchor.Left, 15.Px());
					cs.ConstrainToParent(Label, ConstraintAnchor.Right, 15.Px());
					cs.ConstrainWrapHeight(Label);
				});

				if (callToActionButtonConfig != null)
				{
					// A zero width falls back to 55 percent. The caller's configuration object is
					// changed in place.
					if (callToActionButtonConfig.WidthValue == 0)
					{
						callToActionButtonConfig.WidthValue = 55;
						callToActionButtonConfig.WidthMeasuring = SizeMeasuring.Percent;
					}
					
					callToActionButtonConfig.SetAlignment(Alignment.HCenter);
					
					_actionButton = ButtonFactory.AddButton (_innerContentLayout, callToActionButtonConfig);
				
					// These constraints are activated directly instead of going through
					// DefaultConstraintSet: half screen width, the button's ActualHeight as
					// height, 20 below the label.
					new []
					{
						_actionButton.Constrain(ConstraintAnchor.Top, Label, ConstraintAnchor.Bottom, 20.Px()),
						_actionButton.ConstrainCenterX(),
						_actionButton.ConstrainWidth(Screen.HalfWidth),
						_actionButton.ConstrainHeight(_actionButton.ActualHeight)
					}.Activate();
				}
			}
			else
			{
				Label.Text = description;
			}
			
			_innerContentLayout.ApplyDefaultConstraintSet();
			
			this.FadeTo(1);
		}

		/// <summary>
		/// shouldOnlyShowReload is true when the action is null or the text is blank; then only 24
		/// bottom padding is set and no button is created, otherwise padding is 85.
		/// </summary>
		private void CreateActionButtonIfNeeded (string buttonText, Action buttonAction)
		{
			bool shouldOnlyShowReload = buttonAction == null || 
				buttonText.IsNullEmptyOrWhiteSpace () == true;
			
			if (shouldOnlyShowReload == true) {
				_innerContentLayout.SetPadding (0, 0, 0, 24.Px ());
			}
			else {
				_innerContentLayout.SetPadding (0, 0, 0, 85.Px ());
				
				_actionButton = FDKButton.Create (Context, FDKButton.FDKButtonHeight.Medium, buttonText, StyleManager.AppColor.FootballBlack.Color, StyleManager.AppColor.LightGray.Color);
				_innerContentLayout.AddViewWithId (_actionButton);

				_innerContentLayout.DefaultConstraintSet.With (cs => {
					cs.ConstrainCenterX (_actionButton);
					cs.Constrain (_actionButton, ConstraintAnchor.Top, Label, ConstraintAnchor.Bottom, 20.Px ());

					cs.ConstrainWidth (Label, Screen.Width.Percent (55));
					cs.ConstrainHeight (_actionButton, _actionButton.ActualHeight);
				});
				
				// The handler captures this call's buttonAction; because the button is only built
				// once, the action cannot be replaced later through Show.
				_actionButton.Click += (sender, e) => {
					buttonAction?.Invoke ();
				};
			}
		}

		/// <summary>
		/// WillHide fires before the fade; DidHide fires after it.
		/// </summary>
		public void Hide()
		{
			WillHide?.Invoke();
			this.FadeTo(0, 350, completion:DidHide);
		}

		/// <summary>
		/// Tint is read here, so only a tint set before the label is built affects the text colour.
		/// </summary>
		private void CreateLabel(float textSize)
		{
			Label = LabelFactory.Create(Context, MontserratFontWeight.Bold, textSize);
			Label.SetTextColor (Tint == null ? StyleManager.AppColor.FootballBlack.Color : Tint.NativeColor());
			Label.Gravity = GravityFlags.Center;
			_innerContentLayout.AddViewWithId(Label);
		}

		/// <summary>
		/// Text size steps down as the description grows: more than 75 characters gives 14, 51 to
		/// 75 gives 15, 31 to 50 gives 16, 21 to 30 gives 17, and 20 or fewer (or null) gives 18.
		/// For example, a 40-character message gets 16.
		/// </summary>
		private void CreateLabel(string? description)
		{
			// Autoset textsize
			float textSize;
			if ((description?.Length ?? 0) > 75)
			{
				textSize = 14f;
			}
			else if ((description?.Length ?? 0) > 50)
			{
				textSize = 15f;
			}
			else if ((description?.Length ?? 0) > 30)
			{
				textSize = 16f;
			}
			else if ((description?.Length ?? 0) > 20)
			{
				textSize = 17f;
			}
			else
			{
				textSize = 18f;
			}

			CreateLabel(textSize);

			// Set label
			Label.Text = description;
		}

		/// <summary>
		/// Resource id 0 clears the rounded background that the constructor set.
		/// </summary>
		public static NoDataDescriptionView Create(Context context)
		{
			var l = new NoDataDescriptionView(context);
			l.SetBackgroundResource(0);
			
			return l;
		}

		public static bool RemoveFrom(ViewGroup view)
		{
			return RemoveFrom(view, true);
		}

		/// <summary>
		/// Returns true if any NoDataDescriptionView child was found. When animated, removal and
		/// disposal happen only after the 250 ms fade, so true means views were found, not that
		/// they are already gone.
		/// </summary>
		public static bool RemoveFrom (ViewGroup view, bool animated)
		{
			var removed = false;
			
			view.Children ()?.Where(x => x is NoDataDescriptionView)?.ForEach (x => {
				Action removeAction = () => {
					view.RemoveView(x);
					x.Dispose();
				};

				if (animated == true) {
					x.FadeTo (0, 250, completion: removeAction);
				}
				else {
					removeAction ();
				}
				removed = true;
			});

			return removed;
		}
	}
	
	/// <summary>
	/// FromText and the one-argument FromRxInteractionCommand leave ButtonAction and ButtonText
	/// null.
	/// </summary>
	public class NoDataDescriptionViewConfiguration
	{
		public string Message { get; set; }
		public Action ButtonAction { get; set; }
		public string ButtonText { get; set; }

		public static NoDataDescriptionViewConfiguration FromText (string text)
		{
			return new NoDataDescriptionViewConfiguration {
				Message = text
			};
		}
		
		public static NoDataDescriptionViewConfiguration FromRxInteractionCommand(AlreTor.BLL.RxUI.RxInteraction.Command cmd)
		{
			return new NoDataDescriptionViewConfiguration {
				Message = cmd.Message
			};
		}

		public static NoDataDescriptionViewConfiguration FromRxInteractionCommand(AlreTor.BLL.RxUI.RxInteraction.Command cmd, Action buttonAction, string buttonText)
		{
			return new NoDataDescriptionViewConfiguration {
				Message = cmd.Message, 
				ButtonAction = buttonAction,
				ButtonText = buttonText
			};
		}
	}
}
