/*
 * Builds an Android list row tile whose child views are created once from a
 * ListItemTileConfiguration and then refilled by each UpdateTile call. The constructor applies the
 * configuration's colors and padding, and when AutoInitTileModules is set it creates the section
 * header container, the chevron and, through InitTile, the remaining views; each Init step runs
 * once behind its own _didInit flag. Layout is expressed as constraints: InitLayoutConstraints
 * records a default constraint set on ContentView, and the Update methods deactivate and re-add
 * single constraints as content changes. The UpdateTile overloads follow one sequence: set fonts,
 * rebuild the attributed label text, refresh image, chevron, accessories and group-style boxes,
 * then reapply constraints. Reactive subscriptions drive the activity indicator and the list
 * selector, and each is disposed before it is replaced.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Transitions;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.UI.ActivityIndicator;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using ActualLabel = Android.Widget.TextView;
using ATextAlignment = global::Android.Views.TextAlignment;
using TextAlignment = AlreTor.BLL.TextAlignment;
using Color = Android.Graphics.Color;
using ColorInfo = AlreTor.BLL.Drawing.ColorInfo;
using ImageReference = AlreTor.BLL.Media.ImageReference;
using TextRow = AlreTor.BLL.DataSet.TextRow;
using IndexPath = AlreTor.BLL.DataSet.IndexPath;
using IControlConfiguration = AlreTor.BLL.ControlConfiguration.IControlConfiguration;
using Orientation = Android.Widget.Orientation;
using static AlreTor.BLL.CurrentPlatform.LP;
using static AlreTor.BLL.CurrentPlatform.Views.SSConstraintLayout;
using static AlreTor.BLL.CurrentPlatform.ConstraintAnchor;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
	/// <summary>
	/// Row tile whose look comes from Configuration; subclasses extend it through the virtual Init
	/// and UpdateTile members and the CellWillDisplay, CellDidPause and CellWillEnd hooks.
	/// </summary>
	public class ListItemTileView : TileViewBase
	{
		/// <summary>
		/// Assigned in the constructor, which substitutes a default ListItemTileConfiguration for
		/// null, so the Init and Update methods read it without null checks.
		/// </summary>
		virtual public ListItemTileConfiguration Configuration { get; set; }

		/// <summary>
		/// Line spacing placed between title and subtitle for pool position, top scorer and club
		/// team data in UpdateTile(object, accessories); string data uses 0 instead.
		/// </summary>
		private readonly int _labelLineSpacing = 5;
		/// <summary>
		/// Spacing before every detail row except the first in the three-argument UpdateLabelText;
		/// the first row gets 0.
		/// </summary>
		private readonly int _labelDetailTextLineSpacing = 1;
		/// <summary>
		/// Height given to the chevron in the default constraint set; 22 is passed through Px
		/// before use.
		/// </summary>
		private readonly int _chevronIconSize = 22.Px();
		/// <summary>
		/// Right margin used only when UpdateRightSideChevron shows the chevron; the hidden case
		/// pins it to the parent's right edge without this margin.
		/// </summary>
		private readonly int _chevronRightMargin = 10.Px();
		/// <summary>
		/// Read only inside InitLayoutConstraints: true gives Label a minimum height of
		/// BaseEstimatedCellViewHeight, false lets it wrap. Changing it after the constraints are
		/// recorded has no effect.
		/// </summary>
		public bool ShouldSetLabelMiniumHeight { get; set; } = true;
		/// <summary>
		/// Fixed in the constructor (ShowVisualClickEffect, or true without a configuration) before
		/// InitTouchDownVisualEffect reads it.
		/// </summary>
		private readonly bool _initWithVisualClickEffect;
		/// <summary>
		/// Exists only when RenderLeftSideDateView is set; it sits directly in the tile, and
		/// AddedToSuperview places ContentView to its right.
		/// </summary>
		protected FDKLabel _dateLabel;
		/// <summary>
		/// Circular selection toggle, created only when SelectorUtils.HasSelectors(); it starts
		/// fully transparent and UpdateListSelectable decides its visibility.
		/// </summary>
		private FDKCircularImageView _selectorImageView;
		/// <summary>
		/// Overlay label created lazily by the first ShowMessageCoverView call and reused
		/// afterwards, so the colors from that first call stay in place.
		/// </summary>
		private FDKLabel _messageCoverView;
		/// <summary>
		/// The two group-style boxes are rebuilt on every UpdateCellGroupStyleViews; the section
		/// header container hosts the header view; the coach icon frame holds _coachIcon.
		/// </summary>
		private FrameLayout _cellGroupStyleTopBoxView, _cellGroupStyleBottomBoxView, _sectionHeaderContainer, _coachIconView;
		/// <summary>
		/// Small badge shown on the left image; it exists only when the configuration has a
		/// LeftSideImage.
		/// </summary>
		private FDKCircularImageView _coachIcon;

		/// <summary>
		/// One-shot guards: each Init method returns at once when its flag is set, so repeated
		/// calls do not add duplicate views or constraints.
		/// </summary>
		private bool _didInitTile,
			_didInitDateView,
			_didInitSelectorView,
			_didInitChevron,
			_didInitLeftSideImage,
			_didInitLeftSquare,
			_didInitAccessoryStackViews,
			_didInitLabel,
			_didInitLayoutConstraints,
			_didInitBottomAnchoredButtonGroup,
			_didInitActionButtonsIfNeeded,
			_didInitExpandableContent;

		/// <summary>
		/// Holds the expandable content below its anchor view; its height is pinned to 0 when
		/// collapsed and allowed to grow (at least 0) when expanded.
		/// </summary>
		private RelativeLayout _expandableContentContainer;
		/// <summary>
		/// Assigned in InitExpandableContent only for the FormControlStackView base control type.
		/// </summary>
		private ViewGroup _expandableContent;
		/// <summary>
		/// Subscription to the model's IsOn flag; disposed and replaced on each
		/// UpdateActivityIndicatorIfNeeded.
		/// </summary>
		private IDisposable _activityIndicatorObservable;
		/// <summary>
		/// Spinner overlay that StartActivityIndicator adds into the host view and
		/// StopActivityIndicator removes and disposes.
		/// </summary>
		private RelativeLayout _activityIndicator;

		/// <summary>
		/// Both are disposed at the start of each UpdateListSelectable, so a reused tile stops
		/// following the previous model's selector.
		/// </summary>
		private IDisposable _listSelectorObservable, _selectorSelectedObservable;
		/// <summary>
		/// Model acted on by SelectorImageView_Click; replaced each time UpdateListSelectable runs
		/// with a selector.
		/// </summary>
		private ListItemModel _selectorListItemModel;
		/// <summary>
		/// Kept so the next UpdateTile(title, html) can remove the previous body label and padding
		/// view before adding new ones.
		/// </summary>
		private FDKLabel _htmlBodyLabel;
		private SSConstraintLayout _htmlPaddingView;

		/// <summary>
		/// Created either by InitBottomAnchoredButtonGroup (constrained inside ContentView) or by
		/// InitStackedButtonGroup (added to StackView); both use the same guard flag, so whichever
		/// runs first decides where it lives.
		/// </summary>
		public ButtonGroupView BottomAnchoredButtonGroup { get; protected set; }
		/// <summary>
		/// Full-height strip at the left edge, 5 px wide, created only when LeftSideSquareColor is
		/// set.
		/// </summary>
		protected FrameLayout LeftSideSquare { get; set; }
		protected FDKCircularImageView LeftSideImageView { get; set; }
		/// <summary>
		/// One label carries the title, subtitle and detail rows as attributed text, rebuilt from
		/// scratch by each UpdateLabelText.
		/// </summary>
		protected FDKLabel Label { get; set; }
		protected LinearLayout LeftAccessoryStackView { get; set; }
		protected LinearLayout RightAccessoryStackView { get; set; }
		/// <summary>
		/// Refreshed from Configuration on every SetFontsIfNeeded call, unlike the fonts.
		/// </summary>
		protected Color TitleTextColor { get; set; }
		protected Color SubtitleTextColor { get; set; }
		protected Color DetailTextColor { get; set; }
		/// <summary>
		/// Once true, fonts and font sizes are not read from Configuration again; colors still are.
		/// </summary>
		protected bool DidSetFonts { get; set; }
		protected ImageView ChevronImageView { get; set; }
		/// <summary>
		/// Created lazily by UpdateSectionHeaderIfNeeded and then attached to or detached from the
		/// section header container per item.
		/// </summary>
		protected IListSectionHeader SectionHeaderView { get; set; }
		/// <summary>
		/// Forwarded the int value that the section header view's fold callback reports.
		/// </summary>
		public Action<int> OnSectionHeaderFoldToggled { get; set; }

		public ListItemTileView(Context context, ListItemTileConfiguration configuration) : base(context, false)
		{
			Configuration = configuration;
			if (Configuration != null)
			{
				_initWithVisualClickEffect = Configuration.ShowVisualClickEffect;
				// The underlying cell uses CellBackgroundColor while the tile itself gets
				// TileBackgroundColor.
				UnderlyingCellBackgroundColor = Configuration.CellBackgroundColor.NativeColor();
				this.SetBackgroundColor(Configuration.TileBackgroundColor.NativeColor());
			}
			else
			{
				_initWithVisualClickEffect = true;
				// Without a configuration the tile is built from a default one, which the steps
				// below read.
				Configuration = new ListItemTileConfiguration(TileIdentifier.ListItem);
			}
			// Front-page person activity and feed items get horizontal feed margins; other tiles
			// keep the base padding. For the last branch, BorderRadius 8 gives 8.Px(), while 0 or
			// less falls back to the ListCell corner radius.
			if (Configuration.IsPersonActivityFrontpageItem)
			{
				CellPadding = new Margins(StyleManager.Dimension.TileFeedMargin, 0, StyleManager.Dimension.TileFeedMargin, 0);
				CellViewCornerRadius = StyleManager.Dimension.TileCompactMargin;
			}
			else if (Configuration.IsFeedListItem)
			{
				CellPadding = new Margins(StyleManager.Dimension.TileFeedMargin, 0, StyleManager.Dimension.TileFeedMargin, 0);
				CellViewCornerRadius = StyleManager.CornerRadius.ListCell;
			}
			else
			{
				CellViewCornerRadius = Configuration.BorderRadius > 0 ? Configuration.BorderRadius.Px() : StyleManager.CornerRadius.ListCell;
			}
			// Must run after _initWithVisualClickEffect is assigned above, because it reads that
			// field.
			InitTouchDownVisualEffect();
			// The tile starts transparent and fades in once the modules below are built.
			Alpha = 0;
			// When false nothing below is created here, yet the UpdateTile overloads dereference
			// Label and ChevronImageView, so a subclass has to create them before updating.
			if (Configuration.AutoInitTileModules)
			{
				// Created first because the date label, the selector and ContentView are laid out
				// below this container.
				InitSectionHeaderContainer();
				// Runs before InitTile because InitLayoutConstraints constrains ChevronImageView
				// and anchors the right accessory stack to it.
				InitChevron();
				InitTile();
			}
			this.FadeAlphaTo(1);
		}

		/// <summary>
		/// Positions ContentView inside the tile: to the right of the date label with a 10 px gap
		/// when one exists, and below the section header container when there is one.
		/// </summary>
		protected override void AddedToSuperview()
		{
			OnSetContentViewBackground();
			if (_dateLabel != null)
			{
				ContentView.SetRelativeLayoutParameters(MatchParent, WrapContent, new Margins(10.Px(), 0, 0, 0), new LayoutRuleInfo(LayoutRules.RightOf, _dateLabel), new LayoutRuleInfo(LayoutRules.Below, _sectionHeaderContainer));
			}
			else if (_sectionHeaderContainer != null)
			{
				ContentView.SetRelativeLayoutParameters(MatchParent, WrapContent, new LayoutRuleInfo(LayoutRules.Below, _sectionHeaderContainer));
			}
			else
			{
				ContentView.SetRelativeLayoutParameters(MatchParent, WrapContent);
			}
		}

		/// <summary>
		/// Forwards to the base class, then raises the CellWillDisplay hook for subclasses.
		/// </summary>
		protected override void AddedToSuperview(int count)
		{
			base.AddedToSuperview(count);
			CellWillDisplay();
		}

		/// <summary>
		/// Gives ContentView a rounded background only when ContentViewCornerRadius has a positive
		/// value. A border is drawn when the configured border color is set and its width is above
		/// 0; the width goes through ToInt, and this branch uses CellViewCornerRadius rather than
		/// ContentViewCornerRadius.
		/// </summary>
		protected virtual void OnSetContentViewBackground()
		{
			if (ContentViewCornerRadius.HasPositiveValue() && Configuration != null)
			{
				var backgroundColor = Configuration.TileBackgroundColor.NativeColor();
				if (Configuration.CellViewBorder.Item1 != null && Configuration.CellViewBorder.Item2 > 0)
				{
					var borderColor = Configuration.CellViewBorder.Item1.NativeColor();
					var stroke = Configuration.CellViewBorder.Item2.ToInt();
					ContentView.SetRoundedBackground(backgroundColor, borderColor, stroke, CellViewCornerRadius);
				}
				else
				{
					ContentView.SetRoundedBackground(backgroundColor, ContentViewCornerRadius.Value);
				}
			}
		}

		/// <summary>
		/// Builds all content modules once. Image, coach icon, accessory stacks, label and left
		/// square must exist before InitLayoutConstraints, which references them; the date and
		/// selector views are added to the tile itself and depend only on the section header
		/// container.
		/// </summary>
		protected override void InitTile()
		{
			if (_didInitTile)
			{
				return;
			}
			InitLeftSideImage();
			InitCoachIcon();
			InitAccessoryStackViews();
			InitLabel();
			InitLeftSquare();
			InitLayoutConstraints();
			InitDateView();
			InitSelectorView();
			// The button group is built here only when the configuration sets
			// BottomAnchoredButtonGroupWithNoAdditionalContent; otherwise
			// UpdateBottomAnchoredButtonGroup creates it on the first update that has buttons.
			if (Configuration.BottomAnchoredButtonGroupConfiguration != null && Configuration.BottomAnchoredButtonGroupWithNoAdditionalContent)
			{
				InitBottomAnchoredButtonGroup(Configuration.BottomAnchoredButtonGroupConfiguration);
			}
			if (Configuration.ExpandableContentConfiguration != null)
			{
				// Runs after the button group so InitExpandableContent can re-anchor an existing
				// group below the expandable container.
				InitExpandableContent(Configuration.ExpandableContentConfiguration, Label);
			}
			// Raises the left strip above views added to ContentView after it, such as the left
			// image.
			LeftSideSquare?.BringToFront();
			// Applies the constraint set recorded by InitLayoutConstraints.
			ContentView.ApplyDefaultConstraintSet();
			_didInitTile = true;
		}

		/// <summary>
		/// Needs an id because other views reference it through Below layout rules; it spans the
		/// full width and wraps whatever header gets added.
		/// </summary>
		private void InitSectionHeaderContainer()
		{
			_sectionHeaderContainer = new FrameLayout(Context);
			_sectionHeaderContainer.Id = NextControlId();
			AddView(_sectionHeaderContainer);
			_sectionHeaderContainer.SetRelativeLayoutParameters(MatchParent, WrapContent);
		}

		/// <summary>
		/// Runs once per tile; the date label is created only when RenderLeftSideDateView is set.
		/// </summary>
		protected void InitDateView()
		{
			if (_didInitDateView)
			{
				return;
			}
			if (Configuration.RenderLeftSideDateView)
			{
				_dateLabel = LabelFactory.Create(Context, Android.Views.GravityFlags.Right, true);
				_dateLabel.Id = NextControlId();
				_dateLabel.Text = "3";
				AddView(_dateLabel);
				// GetDateLabelWidth runs after _dateLabel is assigned, so it measures with this
				// label and leaves its text as the last measuring sample until UpdateDateView
				// replaces it.
				_dateLabel.SetRelativeLayoutParameters((int)GetDateLabelWidth(), WrapContent, new Margins(0, 10.Px(), 0, 0), new LayoutRuleInfo(LayoutRules.Below, _sectionHeaderContainer));
				_dateLabel.BringToFront();
				// With a date column the tile background becomes transparent, replacing the color
				// set in the constructor.
				this.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
			}
			_didInitDateView = true;
		}

		/// <summary>
		/// Adds the chevron to ContentView tinted with the title color; its position and visibility
		/// are later set by the default constraint set and UpdateRightSideChevron.
		/// </summary>
		protected void InitChevron()
		{
			if (_didInitChevron)
			{
				return;
			}
			ChevronImageView = new ImageView(Context);
			ChevronImageView.SetScaleType(ImageView.ScaleType.CenterInside);
			ContentView.AddViewWithId(ChevronImageView);
			AppResources.SetImageFromResource(ChevronImageView, "MO_Chevron_Right_36", Configuration.TitleTextColor.NativeColor());
			_didInitChevron = true;
		}

		/// <summary>
		/// Created only when the configuration has a LeftSideImage. Rounded waist-up portraits use
		/// CenterInside, other rounded images CenterCrop, square ones CenterInside;
		/// UpdateLeftSideImage later switches the square case to FitXy.
		/// </summary>
		protected virtual void InitLeftSideImage()
		{
			if (_didInitLeftSideImage)
			{
				return;
			}
			if (Configuration.LeftSideImage != null)
			{
				LeftSideImageView = new FDKCircularImageView(Context, Configuration.LeftSideImageSize, Configuration.LeftSideImageShape == Shape2D.Circle, Configuration.LeftSideImageInspectionEnabled, Configuration.LeftSideImageInspectionTitle, Configuration.WaistUpPortrait);
				LeftSideImageView.UpdateStyle(Configuration);
				LeftSideImageView.SetBackgroundColor(Configuration.TileBackgroundColor.ToColor());
				if (LeftSideImageView.Rounded && LeftSideImageView.WaistUpPortrait)
				{
					LeftSideImageView.SetScaleType(ImageView.ScaleType.CenterInside);
				}
				else if (LeftSideImageView.Rounded)
				{
					LeftSideImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
				}
				else
				{
					LeftSideImageView.SetScaleType(ImageView.ScaleType.CenterInside);
				}
				ContentView.AddViewWithId(LeftSideImageView);
			}
			_didInitLeftSideImage = true;
		}

		/// <summary>
		/// The badge is built only alongside a left image; the default constraint set starts it as
		/// Gone and the showCoachIcon flag of some UpdateTile overloads reveals it.
		/// </summary>
		private void InitCoachIcon()
		{
			if(Configuration.LeftSideImage != null)
			{
				_coachIconView = new FrameLayout(Context);
				_coachIconView.SetRoundedBackground(StyleManager.AppColor.BackgroundGray.Color, StyleManager.AppColor.LightGray.Color, 1.Px(), 10.Px());
				ContentView.AddViewWithId(_coachIconView);

				_coachIcon = new FDKCircularImageView(Context, 14.Px(), false, false);
				_coachIcon.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
				_coachIcon.SetImageReference(new ImageReference("Coach_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.DarkGray.ColorInfo));
				
				_coachIconView.Add(_coachIcon);
				// The 3 px inset keeps the icon inside the frame's 1 px border and 10 px rounded
				// corners.
				_coachIcon.SetFrameLayoutParameters(MatchParent, MatchParent, 3.Px());
			}
		}
		
		/// <summary>
		/// The strip color is built from R, G and B only, so the alpha of the configured color is
		/// not used.
		/// </summary>
		protected virtual void InitLeftSquare()
		{
			if (_didInitLeftSquare)
			{
				return;
			}
			if (Configuration.LeftSideSquareColor != null)
			{
				LeftSideSquare = new FrameLayout(Context);
				LeftSideSquare.SetBackgroundColor(new Color(Configuration.LeftSideSquareColor.R, Configuration.LeftSideSquareColor.G, Configuration.LeftSideSquareColor.B));
				ContentView.AddViewWithId(LeftSideSquare);

			}
			_didInitLeftSquare = true;
		}

		/// <summary>
		/// Both stacks lay out horizontally; each is filled once with no accessories here, and the
		/// UpdateTile overloads refill them later.
		/// </summary>
		protected virtual void InitAccessoryStackViews()
		{
			if (_didInitAccessoryStackViews)
			{
				return;
			}
			LeftAccessoryStackView = new LinearLayout(Context);
			LeftAccessoryStackView.Orientation = Orientation.Horizontal;
			ContentView.AddViewWithId(LeftAccessoryStackView);
			UpdateLeftAccessories(null);
			RightAccessoryStackView = new LinearLayout(Context);
			RightAccessoryStackView.Orientation = Orientation.Horizontal;
			RightAccessoryStackView.SetGravity(GravityFlags.CenterVertical);
			ContentView.AddViewWithId(RightAccessoryStackView);
			UpdateRightAccessories(null);
			_didInitAccessoryStackViews = true;
		}

		/// <summary>
		/// Right alignment maps to right plus vertical center, Center to full center, and every
		/// other value, including Left, to left plus vertical center.
		/// </summary>
		protected virtual void InitLabel()
		{
			if (_didInitLabel)
			{
				return;
			}
			Label = LabelFactory.Create(Context, true);
			switch (Configuration.TitleTextAlignment)
			{
				case AlreTor.BLL.TextAlignment.Right: Label.Gravity = GravityFlags.Right | GravityFlags.CenterVertical; break;
				case AlreTor.BLL.TextAlignment.Center: Label.Gravity = GravityFlags.Center; break;
				default: Label.Gravity = GravityFlags.Left | GravityFlags.CenterVertical; break;
			}
			Label.SetLineSpacingMultiplier(1);
			Label.SetTextIsSelectable(Configuration.SelectableLabelText);
			ContentView.AddViewWithId(Label);
			_didInitLabel = true;
		}

		/// <summary>
		/// Records constraints into ContentView's default set rather than activating them; InitTile
		/// applies the set afterwards. Label, both accessory stacks and ChevronImageView must
		/// already exist.
		/// </summary>
		protected virtual void InitLayoutConstraints()
		{
			if (_didInitLayoutConstraints)
			{
				return;
			}
			ContentView.DefaultConstraintSet.With(cs =>
			{
				// Vertical padding of the label: 20 px with AddExtraTopAndBottomPadding, otherwise
				// 10 px; applied to both top and bottom further down.
				var topMargin = Configuration.AddExtraTopAndBottomPadding ? 20.Px() : 10.Px();
				var hasLeftImage = LeftSideImageView != null;
				// Barrier following the bottom of Label; the chevron and both accessory stacks end
				// at it.
				var bottomBarrierId = ContentView.AddBottomBarrier("bottomBarrier", 0, Label.Id.ToNewArray());
				// A one-pixel-high, full-width view whose top follows the barrier, so it moves
				// with the label's bottom edge.
				var constraintUnderlyingContentToBottomBarrier = new FrameLayout(Context);
				ContentView.AddViewWithId(constraintUnderlyingContentToBottomBarrier);
				cs.ConstrainFillWidth(constraintUnderlyingContentToBottomBarrier);
				cs.ConstrainHeight(constraintUnderlyingContentToBottomBarrier, 1);
				cs.Constrain(constraintUnderlyingContentToBottomBarrier, ConstraintAnchor.Top, bottomBarrierId, ConstraintAnchor.Bottom);
				if (LeftSideSquare != null)
				{
					cs.ConstrainToParent(LeftSideSquare, ConstraintAnchor.Left);
					cs.ConstrainWidth(LeftSideSquare, 5.Px());
					cs.ConstrainFillHeight(LeftSideSquare);
				}
				if (LeftSideImageView != null)
				{
					// With AlignLeftSideStackViewBeforeLeftSideImage the image follows the left
					// accessory stack; otherwise it is pinned to the parent's left edge, using
					// LeftSideImageLeftMargin in both cases.
					if (Configuration.AlignLeftSideStackViewBeforeLeftSideImage)
					{
						cs.Constrain(LeftSideImageView, ConstraintAnchor.Left, LeftAccessoryStackView, ConstraintAnchor.Right, Configuration.LeftSideImageLeftMargin.Px());
					}
					else
					{
						cs.ConstrainToParent(LeftSideImageView, ConstraintAnchor.Left, Configuration.LeftSideImageLeftMargin.Px());
					}
					cs.ConstrainSize(LeftSideImageView, Configuration.LeftSideImageSize);
					// Top alignment pins the image to the top using LeftsideImageMargins.Top, or
					// 10 when no margins are set, converted with Px; VCenter centers it in the
					// parent; any other value centers it on Label.
					switch (Configuration.LeftSideImageVerticalAlignment)
					{
						case Alignment.Top:
							var topMargin1 = Configuration.LeftsideImageMargins != null ? Configuration.LeftsideImageMargins.Top : 10;
							cs.ConstrainToParent(LeftSideImageView, ConstraintAnchor.Top, topMargin1.Px()); break;
						case Alignment.VCenter: cs.ConstrainCenterY(LeftSideImageView); break;
						default:
							if (Label != null)
							{
								cs.ConstrainCenterY(LeftSideImageView, Label);
							}
							else
							{
								cs.ConstrainCenterY(LeftSideImageView);
							}
							break;
					}
				}
				// The badge is 20 by 20 px, overlapping the image's bottom-right corner by 5 px,
				// and starts Gone.
				if(LeftSideImageView != null && _coachIcon != null)
                {
					cs.Constrain(_coachIconView, ConstraintAnchor.Right, LeftSideImageView, ConstraintAnchor.Right, -5.Px());
					cs.Constrain(_coachIconView, ConstraintAnchor.Bottom, LeftSideImageView, ConstraintAnchor.Bottom, -5.Px());
					cs.ConstrainWidth(_coachIconView, 20.Px());
					cs.ConstrainHeight(_coachIconView, 20.Px());
					cs.SetVisibility(_coachIconView, Android.Views.ViewStates.Gone);
				}

				// The label's left edge follows the left image when the stack comes before the
				// image, follows the left accessory stack when it does not, and otherwise is
				// pinned to the parent; each uses LabelLeftSideMargin.
				if (Configuration.AlignLabelAccordingToLeftSideAccessories)
				{
					if (Configuration.AlignLeftSideStackViewBeforeLeftSideImage)
					{
						cs.Constrain(Label, ConstraintAnchor.Left, LeftSideImageView, ConstraintAnchor.Right, Configuration.LabelLeftSideMargin.Px());
					}
					else
					{
						cs.Constrain(Label, ConstraintAnchor.Left, LeftAccessoryStackView, ConstraintAnchor.Right, Configuration.LabelLeftSideMargin.Px());
					}
				}
				else
				{
					cs.ConstrainToParent(Label, ConstraintAnchor.Left, Configuration.LabelLeftSideMargin.Px());
				}
				// The label ends 10 px before the right accessory stack and starts at the parent's
				// top.
				cs.Constrain(Label, ConstraintAnchor.Right, RightAccessoryStackView, ConstraintAnchor.Left, 10.Px());
				cs.ConstrainWidth(Label, 0);
				cs.ConstrainWrapHeight(Label);
				cs.ConstrainToParent(Label, ConstraintAnchor.Top);
				if (ShouldSetLabelMiniumHeight)
				{
					cs.ConstrainMinHeight(Label, TileViewBase.BaseEstimatedCellViewHeight);
				}
				else
				{
					cs.ConstrainWrapHeight(Label);
				}
				// topMargin becomes the label's own top and bottom padding, which sets the row's
				// vertical spacing.
				Label.SetPaddingVertical(topMargin);
				// The chevron spans from the parent top to the barrier with zero width and right
				// margin here; UpdateRightSideChevron replaces its right anchor and width.
				cs.ConstrainToParent(ChevronImageView, ConstraintAnchor.Top);
				cs.Constrain(ChevronImageView, ConstraintAnchor.Bottom, bottomBarrierId, ConstraintAnchor.Top);
				cs.ConstrainToParent(ChevronImageView, ConstraintAnchor.Right, 0);
				cs.ConstrainWidth(ChevronImageView, 0);
				cs.ConstrainHeight(ChevronImageView, _chevronIconSize);
				cs.ConstrainToParent(LeftAccessoryStackView, ConstraintAnchor.Top);
				cs.Constrain(LeftAccessoryStackView, ConstraintAnchor.Bottom, bottomBarrierId, ConstraintAnchor.Top);
				// With the stack before the image it is pinned 10 px from the parent's left; after
				// an image it starts 10 px right of it; with no image it is pinned 10 px from the
				// left.
				if (Configuration.AlignLeftSideStackViewBeforeLeftSideImage)
				{
					cs.ConstrainToParent(LeftAccessoryStackView, ConstraintAnchor.Left, 10.Px());
				}
				else if (hasLeftImage)
				{
					cs.Constrain(LeftAccessoryStackView, ConstraintAnchor.Left, LeftSideImageView, ConstraintAnchor.Right, 10.Px());
				}
				else
				{
					cs.ConstrainToParent(LeftAccessoryStackView, ConstraintAnchor.Left, 10.Px());
				}
				cs.ConstrainWrapWidth(LeftAccessoryStackView);
				// The right stack spans from the parent top to the barrier and ends
				// RightAccessoryRightMargin before the chevron.
				cs.ConstrainToParent(RightAccessoryStackView, ConstraintAnchor.Top);
				cs.Constrain(RightAccessoryStackView, ConstraintAnchor.Bottom, bottomBarrierId, ConstraintAnchor.Top);
				cs.Constrain(RightAccessoryStackView, ConstraintAnchor.Right, ChevronImageView, ConstraintAnchor.Left, Configuration.RightAccessoryRightMargin.Px());
				cs.ConstrainWrapWidth(RightAccessoryStackView);
				// Constrains the label's top a second time, now with a 4 px margin.
				if (Configuration.AddExtraTitleTopMargin)
				{
					cs.ConstrainToParent(Label, ConstraintAnchor.Top, 4.Px());
				}
				// Moves the base StackView so its top follows the label's bottom instead of its
				// default top anchor.
				if (Configuration.AlignBaseStackViewUnderLabel)
				{
					cs.Deactivate(StackView, ConstraintAnchor.Top);
					cs.Constrain(StackView, ConstraintAnchor.Top, Label, ConstraintAnchor.Bottom);
				}
			});
			_didInitLayoutConstraints = true;
		}

		/// <summary>
		/// Spacing follows the label's padding: 0 with RemoveButtonGroupPadding, else 20 px with
		/// extra padding and 10 px without, all below Label.
		/// </summary>
		protected void InitBottomAnchoredButtonGroup(ButtonGroupConfiguration config)
		{
			if (Configuration.RemoveButtonGroupPadding)
			{
				InitBottomAnchoredButtonGroup(config, Label, 0.Px());
				return;
			}
			InitBottomAnchoredButtonGroup(config, Label, Configuration.AddExtraTopAndBottomPadding ? 20.Px() : 10.Px());
		}

		/// <summary>
		/// Same spacing rules as above, with the caller choosing the view the group is anchored
		/// below.
		/// </summary>
		protected void InitBottomAnchoredButtonGroup(ButtonGroupConfiguration config, View topToBottomAnchorView)
		{
			if (Configuration.RemoveButtonGroupPadding)
			{
				InitBottomAnchoredButtonGroup(config, topToBottomAnchorView, 0.Px());
				return;
			}
			InitBottomAnchoredButtonGroup(config, topToBottomAnchorView, Configuration.AddExtraTopAndBottomPadding ? 20.Px() : 10.Px());
		}

		/// <summary>
		/// Creates the group once and activates its constraints directly. A touch starting on the
		/// group sets DidPressListItemAccessoryView on the payload when it is a ListItemModel. The
		/// group sits spacing below the anchor, fills the width inset by the rounded border width,
		/// wraps its height, and is built after its constraints are active.
		/// </summary>
		protected virtual void InitBottomAnchoredButtonGroup(ButtonGroupConfiguration config, View topToBottomAnchorView, int spacing)
		{
			if (_didInitBottomAnchoredButtonGroup)
			{
				return;
			}
			BottomAnchoredButtonGroup = new ButtonGroupView(Context, config);
			BottomAnchoredButtonGroup.SetBackgroundColor(config.BackgroundColor.NativeColor());
			BottomAnchoredButtonGroup.SetTouchDownAction((x, y) =>
			{
				if (config.Payload is ListItemModel model) model.DidPressListItemAccessoryView = true;
			});
			ContentView.AddViewWithId(BottomAnchoredButtonGroup);
			new ANLayoutConstraint[]
			{
				BottomAnchoredButtonGroup.Constrain(TOP, topToBottomAnchorView, BOTTOM, spacing),
				BottomAnchoredButtonGroup.ConstrainFillWidth(Configuration.CellViewBorder.Item2.RoundedInt()),
				BottomAnchoredButtonGroup.ConstrainWrapHeight()
			}.Activate();
			BottomAnchoredButtonGroup.Build();
			_didInitBottomAnchoredButtonGroup = true;
		}

		/// <summary>
		/// Logs before the guard, so repeated calls still log. The container goes below the anchor,
		/// fills the width and may grow from 0; an existing button group is re-anchored below it.
		/// </summary>
		protected virtual void InitExpandableContent(ExpandableContentConfiguration config, View topToBottomAnchorView)
		{
			SSLogger.Log("ExpandableContent ## InitExpandableContent");
			if (_didInitExpandableContent)
			{
				return;
			}
			
			_expandableContentContainer = new RelativeLayout(Context);
			ContentView.Add(_expandableContentContainer);

			new ANLayoutConstraint[]
			{
				_expandableContentContainer.ConstrainTopToBottom(topToBottomAnchorView),
				_expandableContentContainer.ConstrainFillWidth(),
				_expandableContentContainer.ConstrainHeightGreaterThanOrEqualTo(0)
			}.Activate();

			if (BottomAnchoredButtonGroup != null)
			{
				new ANLayoutConstraint[]
				{
					BottomAnchoredButtonGroup.ConstrainTopToBottom(_expandableContentContainer),
				}.Activate();
			}

			if (config.BaseControlType == ExpandableContentConfiguration.UIControlType.FormControlStackView)
			{
				var formStackView = new FormControlStackView(Context);
				_expandableContentContainer.Add(formStackView);
				_expandableContent = formStackView;
				// Side margins come from BaseControlPadding when present, else 0; for padding Left
				// 12 and Right 8 the stack gets margins 12 and 8.
				formStackView.SetRelativeLayoutParameters(MatchParent, WrapContent, new Margins(config.BaseControlPadding != null ? (int)config.BaseControlPadding.Left : 0, 0, config.BaseControlPadding != null ? (int)config.BaseControlPadding.Right : 0, 0));
			}
			
			// InitiallyHidden starts the content Gone; UpdateExpandableContentVisibility later
			// applies the model's state.
			_expandableContent.VisibleOrGone(!config.InitiallyHidden);

			_didInitExpandableContent = true;
		}

		/// <summary>
		/// Matches the views to the broker's ExpandableState, Expanded meaning visible with a
		/// growing container and anything else gone with a zero-height container. It then points
		/// the broker's UpdateView, BeginExpand and BeginCollapse callbacks at this tile, replacing
		/// callbacks set by an earlier binding.
		/// </summary>
		virtual public void UpdateExpandableContentVisibility(ListItemModel itemModel)
		{
			_expandableContent.Visibility = itemModel.ExpandableContentBroker.ExpandableState == ExpandableState.Expanded ? ViewStates.Visible : ViewStates.Gone;
			if (_expandableContent.Visibility == ViewStates.Visible)
			{
				new ANLayoutConstraint[]
				{
					_expandableContentContainer.ConstrainHeightGreaterThanOrEqualTo(0),
				}.Activate();
			}
			else
			{
				new ANLayoutConstraint[]
				{
					_expandableContentContainer.ConstrainHeight(0),
				}.Activate();
			}
			SSLogger.Log($"ExpandableContent ## UpdateExpandableContentVisibility ## Index: {itemModel.Index} ## Visible: {_expandableContent.Visibility == ViewStates.Visible}");
			itemModel.ExpandableContentBroker.UpdateView = (x) =>
			{
				UpdateExpandableContent(x);
			};
			itemModel.ExpandableContentBroker.BeginExpand = () =>
			{
				BeginExpandExpandableContent(itemModel);
			};
			itemModel.ExpandableContentBroker.BeginCollapse = () =>
			{
				BeginCollapseExpandableContent(itemModel);
			};
		}

		/// <summary>
		/// Only an IControlConfiguration array with a FormControlStackView content is handled,
		/// replacing all inputs; any other data is ignored.
		/// </summary>
		virtual public void UpdateExpandableContent(object data)
		{
			SSLogger.Log("ExpandableContent ## UpdateExpandableContent");
			if (data is IControlConfiguration[] controlConfigs)
			{
				if (_expandableContent is FormControlStackView formControlStackView)
				{
					SSLogger.Log($"ExpandableContent ## Controls.Length -> {controlConfigs.Length}");
					formControlStackView.AddInputs(controlConfigs, UpdateStrategy.Replace);
				}
			}
		}

		/// <summary>
		/// Returns when the model has no broker. WillExpand fires first; the delayed transition
		/// (duration argument 250) is started before the visibility and height changes so they
		/// animate, and DidExpand fires from the transition callback.
		/// </summary>
		public void BeginExpandExpandableContent(ListItemModel itemModel)
		{
			if(itemModel.ExpandableContentBroker == null)
			{
				return;
			}
			itemModel.ExpandableContentBroker.WillExpand?.Invoke();
			ContentView.BeginDelayedDeceleratedTransition(250, (Transition t) =>
			{
				itemModel.ExpandableContentBroker.DidExpand?.Invoke();
			});

			_expandableContent.Visible();
			new ANLayoutConstraint[]
			{
				_expandableContentContainer.ConstrainHeightGreaterThanOrEqualTo(0)
			}.Activate();
		}

		/// <summary>
		/// The height drops to 0 inside the transition, while the content stays visible until the
		/// transition callback hides it and raises DidCollapse.
		/// </summary>
		public void BeginCollapseExpandableContent(ListItemModel itemModel)
		{
			if (itemModel.ExpandableContentBroker == null)
			{
				return;
			}
			itemModel.ExpandableContentBroker.WillCollapse?.Invoke();
			ContentView.BeginDelayedDeceleratedTransition(250, (Transition t) =>
			{
				_expandableContent.Gone();
				itemModel.ExpandableContentBroker.DidCollapse?.Invoke();
			});
			new ANLayoutConstraint[]
			{
				_expandableContentContainer.ConstrainHeight(0),
			}.Activate();
		}
		/// <summary>
		/// Alternative to the bottom-anchored group that shares its guard flag: the group is
		/// appended to StackView with side margins equal to the rounded border width, so a border
		/// of 2 gives margins of 2 on each side.
		/// </summary>
		protected void InitStackedButtonGroup(ButtonGroupConfiguration config)
		{
			if (_didInitBottomAnchoredButtonGroup)
			{
				return;
			}
			BottomAnchoredButtonGroup = new ButtonGroupView(Context, config);
			BottomAnchoredButtonGroup.SetBackgroundColor(config.BackgroundColor.NativeColor());
			BottomAnchoredButtonGroup.SetTouchDownAction((x, y) =>
			{
				if (config.Payload is ListItemModel model) model.DidPressListItemAccessoryView = true;
			});
			StackView.Add(BottomAnchoredButtonGroup);
			int margin = Configuration.CellViewBorder.Item2.RoundedInt();
			BottomAnchoredButtonGroup.SetLinearLayoutParameters(MatchParent, WrapContent, margins: new Margins(margin, 0, margin, 0));
			BottomAnchoredButtonGroup.Build();
			_didInitBottomAnchoredButtonGroup = true;
		}

		private void InitTouchDownVisualEffect()
		{
			ContentView.TouchDownVisualEffectColor = ColorInfo.FromRGBA(128, 0.1f);
			ContentView.TouchDownVisualEffectBackgroundColor = ColorInfo.FromRGBA(128, 0.05f);
			// The effect mode follows _initWithVisualClickEffect; UpdateTouchDownVisualEffect can
			// change it later.
			ContentView.TouchDownVisualEffect = _initWithVisualClickEffect ? TouchVisualEffect.BothWithSelf : TouchVisualEffect.None;
		}

		/// <summary>
		/// Lets the base class handle the data, then rebuilds the group-style boxes.
		/// </summary>
		public override void UpdateTile(object data)
		{
			base.UpdateTile(data);
			UpdateCellGroupStyleViews();
		}

		/// <summary>
		/// Type checks run in sequence and set title and subtitle; data matching none of them
		/// leaves both empty. For a PoolPositionDTO with Position 3 and TeamName "A", the title
		/// becomes "3. A". String data gets no subtitle and default spacing. The base call comes
		/// last, after the tile's own views are updated.
		/// </summary>
		public override void UpdateTile(object data, ListItemAccessoryConfiguration[] accessories)
		{
			SetFontsIfNeeded();
			string title = "", subTitle = "";
			int lineSpacing = 0;
			if (data is PoolPositionDTO poolPos)
			{
				title = $"{poolPos.Position}. {poolPos.TeamName}";
				subTitle = $"Kampe: {poolPos.Matches}  |  Mål: {poolPos.GoalDiffText}  |  Pts: {poolPos.Point}";
				lineSpacing = _labelLineSpacing;
			}
			if (data is PoolTopScorer topScorer)
			{
				title = $"{topScorer.PlayerName} >> {topScorer.CountGoals} >> {topScorer.GoalsInLastMatch}";
				subTitle = topScorer.TeamName ?? "";
				lineSpacing = _labelLineSpacing;
			}
			if (data is ClubTeamDTO ct)
			{
				title = ct.RowName;
				subTitle = ct.PoolName;
				lineSpacing = _labelLineSpacing;
			}
			if (data is string strValue)
			{
				title = strValue;
				subTitle = "";
				lineSpacing = 0;
			}
			UpdateLabelText(title, subTitle, lineSpacing);
			UpdateRightAccessories(accessories);
			UpdateCellGroupStyleViews();
			base.UpdateTile(data);
		}

		/// <summary>
		/// Refreshes only text, right accessories and group boxes; image and chevron are left as
		/// they were.
		/// </summary>
		public override void UpdateTile(string title, string subtitle, object data, ListItemAccessoryConfiguration[] accessories)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, subtitle);
			UpdateRightAccessories(accessories);
			UpdateCellGroupStyleViews();
			base.UpdateTile(title, subtitle, data);
		}

		/// <summary>
		/// Full refresh: text, left image, chevron, right accessories and group boxes; left
		/// accessories are emptied, and the default constraint set is applied only if needed.
		/// </summary>
		public override void UpdateTile(string title, string subtitle, ImageReference leftSideImage, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] accessories)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, subtitle);
			UpdateLeftSideImage(leftSideImage);
			UpdateRightSideChevron(rightSideChevron);
			UpdateLeftAccessories(null);
			UpdateRightAccessories(accessories);
			UpdateCellGroupStyleViews();
			ContentView.ApplyDefaultConstraintSetIfNeeded();
			base.UpdateTile(title, subtitle, leftSideImage, rightSideChevron, data);
		}

		public override void UpdateTile(string title, string subtitle, ImageReference leftSideImage, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] accessories, IndexPath indexPath)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, subtitle);
			UpdateLeftSideImage(leftSideImage);
			UpdateRightSideChevron(rightSideChevron);
			UpdateLeftAccessories(null);
			UpdateRightAccessories(accessories);
			UpdateCellGroupStyleViews();
			ContentView.ApplyDefaultConstraintSetIfNeeded();
			base.UpdateTile(title, subtitle, leftSideImage, rightSideChevron, data);
		}

		/// <summary>
		/// Renders title plus detail rows, then re-anchors the right stack and rebuilds the button
		/// group on every call; the base class is not called.
		/// </summary>
		virtual public void UpdateTile(string title, TextRow[] detailTextRows, ImageReference leftSideImage, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] rightAccessories)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, detailTextRows);
			UpdateLeftSideImage(leftSideImage);
			UpdateRightSideChevron(rightSideChevron);
			UpdateRightAccessories(rightAccessories);
			UpdateCellGroupStyleViews();
			ContentView.ApplyDefaultConstraintSetIfNeeded();
			UpdateRightAccessoriesConstraints();
			UpdateBottomAnchoredButtonGroup();
		}

		/// <summary>
		/// The square color is applied only when the strip exists; the left image constraints are
		/// re-set directly instead of applying the default set.
		/// </summary>
		virtual public void UpdateTile(string title, TextRow[] detailTextRows, ImageReference leftSideImage, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] rightAccessories, ColorInfo squareColor)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, detailTextRows);
			UpdateLeftSideImage(leftSideImage);
			UpdateRightSideChevron(rightSideChevron);
			UpdateRightAccessories(rightAccessories);
			UpdateCellGroupStyleViews();
			if (LeftSideSquare != null)
			{
				UpdateSquareColor(squareColor);
			}
			UpdateLeftSideImageConstraints();
			UpdateRightAccessoriesConstraints();
			UpdateBottomAnchoredButtonGroup();
		}

		/// <summary>
		/// Fills the left accessory stack and leaves the right stack untouched.
		/// </summary>
		virtual public void UpdateTile(string title, string subtitle, ImageReference leftSideImage, bool rightSideChevron, ListItemAccessoryConfiguration[] leftAccessories)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, subtitle);
			UpdateLeftSideImage(leftSideImage);
			UpdateRightSideChevron(rightSideChevron);
			UpdateLeftAccessories(leftAccessories);
			UpdateCellGroupStyleViews();
			ContentView.ApplyDefaultConstraintSetIfNeeded();
		}

		virtual public void UpdateTile(string title, TextRow[] leftSideTextRows, TextRow[] rightSideTextRows)
		{
			SetFontsIfNeeded();
			Label.ResetAll();
			Label.AddAttributedText(title, TitleFont, TitleFontSize, TitleTextColor);
			UpdateCellGroupStyleViews();
			ContentView.ApplyDefaultConstraintSetIfNeeded();
		}

		/// <summary>
		/// Each call adds a new body label and a new padding view to ContentView. The views added by
		/// an earlier call are removed first.
		/// </summary>
		public override void UpdateTile(string title, string html)
		{
			// The title is rendered on its own first; the HTML body then goes into a separate
			// label below it.
			SetFontsIfNeeded();
			Label.ResetAll();
			Label.AddAttributedText(title, TitleFont, TitleFontSize, TitleTextColor);
			Label.RenderAttributedText();
			_htmlBodyLabel?.RemoveFromSuperview();
			_htmlPaddingView?.RemoveFromSuperview();
			var bodyLabel = LabelFactory.Create(Context, true);
			_htmlBodyLabel = bodyLabel;
			bodyLabel.SetLineSpacingMultiplier(1);
			bodyLabel.Clickable = true;
			// LinkMovementMethod lets links inside the parsed HTML receive taps.
			bodyLabel.MovementMethod = new Android.Text.Method.LinkMovementMethod();
			bodyLabel.LinksClickable = true;
			ContentView.Add(bodyLabel);
			// API 24 and later use the FromHtml overload with the legacy mode flag; older versions
			// fall back to the deprecated one-argument overload. Leading break tags are stripped
			// before parsing in both cases.
			if ((int)Android.OS.Build.VERSION.SdkInt >= 24)
			{
				bodyLabel.SetText(Android.Text.Html.FromHtml(html.RemoveStartingHtmlBreakTags(), Android.Text.FromHtmlOptions.ModeLegacy), ActualLabel.BufferType.Spannable);
			}
			else
			{
#pragma warning disable CS0618
				bodyLabel.SetText(Android.Text.Html.FromHtml(html.RemoveStartingHtmlBreakTags()), ActualLabel.BufferType.Spannable);
#pragma warning restore CS0618
			}
			// The body sits under Label with 20 px side and bottom margins and wraps its height.
			new ANLayoutConstraint[]
			{
				bodyLabel.Constrain(TOP, Label, BOTTOM),
				bodyLabel.ConstrainLeft(20.Px()),
				bodyLabel.ConstrainRight(20.Px()),
				bodyLabel.ConstrainBottom(20.Px()),
				bodyLabel.ConstrainWrapHeight(),
			}.Activate();
			// A 15 px full-width spacer under the body label.
			var paddingView = new SSConstraintLayout(Context);
			_htmlPaddingView = paddingView;
			ContentView.Add(paddingView);
			new ANLayoutConstraint[]
			{
				paddingView.Constrain(TOP, bodyLabel, BOTTOM),
				paddingView.ConstrainFillWidth(),
				paddingView.ConstrainHeight(15.Px()),
			}.Activate();
			UpdateCellGroupStyleViews();
			// The base class is given null data.
			base.UpdateTile(null);
		}

		/// <summary>
		/// Passes every argument to the base class, then sets the coach badge visibility, which
		/// exists only when the tile was built with a left image.
		/// </summary>
		public override void UpdateTile(string title, string subtitle, ImageReference leftSideImage, ColorInfo squareColor, bool showCoachIcon, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] accessories)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, subtitle);
			UpdateLeftSideImage(leftSideImage);
			UpdateRightSideChevron(rightSideChevron);
			UpdateLeftAccessories(null);
			UpdateRightAccessories(accessories);
			UpdateCellGroupStyleViews();
			UpdateSquareColor(squareColor);
			base.UpdateTile(title, subtitle, leftSideImage, squareColor, showCoachIcon, rightSideChevron, data, accessories);
			if (_coachIconView != null)
			{
				_coachIconView.VisibleOrGone(showCoachIcon);
			}
		}
		virtual public void UpdateTile(string title, TextRow[] detailTextRows, ImageReference leftSideImage)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, detailTextRows);
			UpdateLeftSideImage(leftSideImage);
			UpdateCellGroupStyleViews();
			ContentView.ApplyDefaultConstraintSetIfNeeded();
		}

		/// <summary>
		/// The label's bottom padding drops to 0 when a button group follows it and is 20 px
		/// otherwise, overriding the padding set in InitLayoutConstraints.
		/// </summary>
		virtual public void UpdateTile(string title, TextRow[] detailTextRows, ImageReference leftSideImage, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] rightAccessories, IndexPath indexPath)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, detailTextRows);
			UpdateLeftSideImage(leftSideImage);
			if (BottomAnchoredButtonGroup != null)
			{
				Label.SetPaddingBottom(0);
			}
			else
			{
				Label.SetPaddingBottom(20.Px());
			}
			UpdateRightSideChevron(rightSideChevron);
			UpdateRightAccessories(rightAccessories);
			UpdateCellGroupStyleViews();
			ContentView.ApplyDefaultConstraintSetIfNeeded();
		}

		/// <summary>
		/// The chevron is always hidden here, both accessory stacks are refilled, and the button
		/// group is rebuilt before the coach badge visibility is set.
		/// </summary>
		virtual public void UpdateTile(string title, string subtitle, ImageReference leftSideImage, ListItemAccessoryConfiguration[] leftAccessories, ListItemAccessoryConfiguration[] rightAccessories, bool showCoachIcon, IndexPath indexPath)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, subtitle);
			UpdateLeftSideImage(leftSideImage);
			UpdateRightSideChevron(false);
			UpdateLeftAccessories(leftAccessories);
			UpdateRightAccessories(rightAccessories);
			UpdateCellGroupStyleViews();
			ContentView.ApplyDefaultConstraintSetIfNeeded();
			UpdateRightAccessoriesConstraints();
			UpdateBottomAnchoredButtonGroup();
			if (_coachIconView != null)
			{
				_coachIconView.VisibleOrGone(showCoachIcon);
			}
		}

		/// <summary>
		/// Like the overload above but with a subtitle and detail rows in the label, and without
		/// left accessories or the coach badge.
		/// </summary>
		virtual public void UpdateTile(string title, string subtitle, TextRow[] detailTextRows, ImageReference leftSideImage, ListItemAccessoryConfiguration[] rightAccessories, IndexPath indexPath)
		{
			SetFontsIfNeeded();
			UpdateLabelText(title, subtitle, detailTextRows);
			UpdateLeftSideImage(leftSideImage);
			UpdateRightSideChevron(false);
			UpdateRightAccessories(rightAccessories);
			UpdateCellGroupStyleViews();
			ContentView.ApplyDefaultConstraintSetIfNeeded();
			UpdateRightAccessoriesConstraints();
			UpdateBottomAnchoredButtonGroup();
		}

		/// <summary>
		/// Draws the day in small semi-bold and the date in large bold on two lines, both in
		/// FootballBlack; does nothing without a date column.
		/// </summary>
		protected void UpdateDateView(string day, string date)
		{
			if (Configuration.RenderLeftSideDateView && _dateLabel != null)
			{
				(var smallFont, var smallFontSize) = GetDateLabelSmallFontSpecs();
				(var largeFont, var largeFontSize) = GetDateLabelLargeFontSpecs();
				_dateLabel.ResetAll();
				_dateLabel.AddAttributedText(day, smallFont, smallFontSize, StyleManager.AppColor.FootballBlack.Color);
				_dateLabel.AddAttributedNewLine();
				_dateLabel.AddAttributedText(date, largeFont, largeFontSize, StyleManager.AppColor.FootballBlack.Color);
				_dateLabel.RenderAttributedText();
			}
		}

		/// <summary>
		/// Calls with two strings bind to the overload above, because C# prefers a candidate that
		/// needs no optional parameters; this one runs only when a color argument is given, and
		/// null means FootballBlack.
		/// </summary>
		protected void UpdateDateView(string day, string date, Color? textColor = null)
		{
			if (Configuration.RenderLeftSideDateView && _dateLabel != null)
			{
				if (textColor == null)
				{
					textColor = StyleManager.AppColor.FootballBlack.Color;
				}
				(var smallFont, var smallFontSize) = GetDateLabelSmallFontSpecs();
				(var largeFont, var largeFontSize) = GetDateLabelLargeFontSpecs();
				_dateLabel.ResetAll();
				_dateLabel.AddAttributedText(day, smallFont, smallFontSize, textColor.Value);
				_dateLabel.AddAttributedNewLine();
				_dateLabel.AddAttributedText(date, largeFont, largeFontSize, textColor.Value);
				_dateLabel.RenderAttributedText();
			}	
		}

		/// <summary>
		/// The number is shown as its decimal string, so 7 becomes "7".
		/// </summary>
		protected void UpdateDateView(string day, int date)
		{
			UpdateDateView(day, date.ToString());
		}

		/// <summary>
		/// Each call asks for a new control id and uses RightAccessoryWidth for the accessory
		/// width.
		/// </summary>
		virtual protected void UpdateRightAccessories(ListItemAccessoryConfiguration[] accessories)
		{
			ListItemAccessoryViewUtils.UpdateRightAccessories(RightAccessoryStackView, accessories, Configuration.RightAccessoryWidth.Px(), NextControlId());
		}

		protected void UpdateLeftAccessories(ListItemAccessoryConfiguration[] accessories)
		{
			ListItemAccessoryViewUtils.UpdateLeftAccessories(LeftAccessoryStackView, accessories, Configuration.RightAccessoryWidth.Px());
		}

		/// <summary>
		/// Removes the default right anchor first so the new constraints do not conflict. Shown: 10
		/// px from the right, centered on the label, 30 px wide, opaque, with the chevron image
		/// loaded if missing. Hidden: at the right edge, 1 px wide, alpha 0 and Invisible, so the
		/// right stack still ends its margin before that 1 px.
		/// </summary>
		protected void UpdateRightSideChevron(bool show)
		{
			ContentView.DefaultConstraintSet.Deactivate(ChevronImageView, ConstraintAnchor.Right);
			if (show)
			{
				new ANLayoutConstraint[]
				{
					ChevronImageView.ConstrainToParent(ConstraintAnchor.Right, _chevronRightMargin),
					ChevronImageView.ConstrainCenterY(Label),
					ChevronImageView.ConstrainWidth(30.Px()),
				}.Activate();
				ChevronImageView.SetAlpha(1f);
				ChevronImageView.Visible();
				if (!ChevronImageView.HasImage())
				{
					ChevronImageView.SetResourceImageWithTint("MO_Chevron_Right_36", Configuration.TitleTextColor.NativeColor());
				}
			}
			else
			{
				new ANLayoutConstraint[]
				{
					ChevronImageView.ConstrainRight(),
					ChevronImageView.ConstrainCenterY(Label),
					ChevronImageView.ConstrainWidth(1.Px()),
					ChevronImageView.ConstrainAlpha(0)
				}.Activate();
				ChevronImageView.Invisible();
			}
		}

		/// <summary>
		/// Does nothing when the tile has no left strip.
		/// </summary>
		protected void UpdateSquareColor(ColorInfo color)
		{
			LeftSideSquare?.SetBackgroundColor(color.NativeColor());
		}

		/// <summary>
		/// The subtitle is added only when it has visible characters, so a subtitle of "  " leaves
		/// the title alone. A positive lineSpacing sets the gap before the subtitle; 0 uses the
		/// default new line. The left constraint is refreshed afterwards.
		/// </summary>
		protected void UpdateLabelText(string title, string subtitle, int lineSpacing = 0)
		{
			Label.ResetAll();
			Label.AddAttributedText(title, TitleFont, TitleFontSize, TitleTextColor);
			if (subtitle.HasVisibleCharacters())
			{
				if (lineSpacing > 0)
				{
					Label.AddAttributedNewLine(lineSpacing);
				}
				else
				{
					Label.AddAttributedNewLine();
				}
				Label.AddAttributedText(subtitle, SubtitleFont, SubtitleFontSize, SubtitleTextColor);
			}
			Label.RenderAttributedText();
			UpdateLabelConstraints();
		}

		/// <summary>
		/// Each detail row goes on its own line with its own font weight, size, color and line
		/// spacing converted through ToInt.
		/// </summary>
		protected void UpdateLabelText(string title, TextRow[] detailTextRows)
		{
			Label.ResetAll();
			Label.AddAttributedText(title, TitleFont, TitleFontSize, TitleTextColor);
			if (detailTextRows != null)
			{
				detailTextRows.ForEach(row =>
				{
					Label.AddAttributedNewLine();
					Label.AddAttributedText(row.Text, StyleManager.AppFont.FromSystemFontWeight(row.TextFontWeight),
						row.TextSize, row.TextColor.NativeColor(), row.LineSpacing.ToInt());
				});
			}
			Label.RenderAttributedText();
			UpdateLabelConstraints();
		}

		/// <summary>
		/// Title, optional subtitle, then detail rows: the first row's new line has spacing 0 and
		/// later ones _labelDetailTextLineSpacing, and every row passes 18.Px() as its last text
		/// argument.
		/// </summary>
		protected void UpdateLabelText(string title, string subtitle, TextRow[] detailTextRows)
		{
			Label.ResetAll();
			Label.AddAttributedText(title, TitleFont, TitleFontSize, TitleTextColor);
			if (subtitle.HasVisibleCharacters())
			{
				Label.AddAttributedNewLine();
				Label.AddAttributedText(subtitle, SubtitleFont, SubtitleFontSize, SubtitleTextColor);
			}
			bool firstDetailRow = true;
			if (detailTextRows != null)
			{
				detailTextRows.ForEach(row =>
				{
					Label.AddAttributedNewLine(firstDetailRow ? 0 : _labelDetailTextLineSpacing);
					Label.AddAttributedText(row.Text, StyleManager.AppFont.FromSystemFontWeight(row.TextFontWeight), row.TextSize, row.TextColor.NativeColor(), 18.Px());
					firstDetailRow = false;
				});
			}
			Label.RenderAttributedText();
			UpdateLabelConstraints();
		}

		/// <summary>
		/// Removes the label's left anchor and re-adds it under the same three cases as
		/// InitLayoutConstraints, keeping the label aligned with the current configuration.
		/// </summary>
		protected void UpdateLabelConstraints()
		{
			Label.DeactivateConstraint(LEFT);
			if (Configuration.AlignLabelAccordingToLeftSideAccessories)
			{
				if (Configuration.AlignLeftSideStackViewBeforeLeftSideImage)
				{
					new ANLayoutConstraint[]
					{
						Label.ConstrainLeftToRight(LeftSideImageView, Configuration.LabelLeftSideMargin.Px())
					}.Activate();
				}
				else
				{
					new ANLayoutConstraint[]
					{
						Label.ConstrainLeftToRight(LeftAccessoryStackView, Configuration.LabelLeftSideMargin.Px())
					}.Activate();
				}
			}
			else
			{
				new ANLayoutConstraint[]
				{
					Label.ConstrainLeft(Configuration.LabelLeftSideMargin.Px())
				}.Activate();
			}
		}

		/// <summary>
		/// A null image falls back to Configuration.LeftSideImage; style and inspection settings
		/// are re-read from Configuration on every call. Non-rounded images use FitXy here.
		/// </summary>
		protected void UpdateLeftSideImage(ImageReference image)
		{
			if (LeftSideImageView == null)
			{
				return;
			}
			LeftSideImageView.UpdateStyle(Configuration);
			LeftSideImageView.SetImageReference(image ?? Configuration.LeftSideImage);
			LeftSideImageView.InspectionTitle = Configuration.LeftSideImageInspectionTitle;
			LeftSideImageView.Inspectable = Configuration.LeftSideImageInspectionEnabled;
			if (LeftSideImageView.Rounded && LeftSideImageView.WaistUpPortrait)
			{
				LeftSideImageView.SetScaleType(ImageView.ScaleType.CenterInside);
			}
			else if (LeftSideImageView.Rounded)
			{
				LeftSideImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
			}
			else
			{
				LeftSideImageView.SetScaleType(ImageView.ScaleType.FitXy);
			}
			UpdateLeftSideImageConstraints();
		}

		/// <summary>
		/// Removes the image's top, bottom and left anchors and re-adds left margin and size. Top
		/// alignment pins it to the top margin (LeftsideImageMargins.Top or 10); every other
		/// alignment, VCenter included, centers it on Label when one exists.
		/// </summary>
		private void UpdateLeftSideImageConstraints()
		{
			if (LeftSideImageView == null)
			{
				return;
			}
			LeftSideImageView.DeactivateConstraint(BOTTOM, TOP, LEFT);
			new ANLayoutConstraint[] {
				LeftSideImageView.ConstrainLeft(Configuration.LeftSideImageLeftMargin.Px()), LeftSideImageView.ConstrainSize(Configuration.LeftSideImageSize)
			}.Activate();
			if (Configuration.LeftSideImageVerticalAlignment == Alignment.Top)
			{
				var topMargin = Configuration.LeftsideImageMargins != null ? Configuration.LeftsideImageMargins.Top : 10;
				new ANLayoutConstraint[] { LeftSideImageView.ConstrainTop(topMargin.Px()) }.Activate();
				return;
			}
			if (Label != null)
			{
				new ANLayoutConstraint[] { LeftSideImageView.ConstrainCenterY(Label) }.Activate();
			}
			else
			{
				new ANLayoutConstraint[] { LeftSideImageView.ConstrainCenterY() }.Activate();
			}
		}

		/// <summary>
		/// Re-anchors the right stack to the chevron, then sets its vertical position: when the
		/// left image is top-aligned the stack uses the same top margin, otherwise it is centered
		/// vertically.
		/// </summary>
		protected void UpdateRightAccessoriesConstraints()
		{
			if (RightAccessoryStackView == null)
			{
				return;
			}
			RightAccessoryStackView.DeactivateConstraint(RIGHT);
			new ANLayoutConstraint[]
			{
				RightAccessoryStackView.ConstrainRightToLeft(ChevronImageView, Configuration.RightAccessoryRightMargin.Px())
			}.Activate();
			RightAccessoryStackView.DeactivateConstraint(BOTTOM, TOP);
			if (Configuration.LeftSideImageVerticalAlignment == Alignment.Top)
			{
				var topMargin1 = Configuration.LeftsideImageMargins != null ? Configuration.LeftsideImageMargins.Top : 10;
				new ANLayoutConstraint[]
				{
					RightAccessoryStackView.ConstrainTop(topMargin1.Px())
				}.Activate();
				return;
			}
			new ANLayoutConstraint[]
			{
				RightAccessoryStackView.ConstrainCenterY()
			}.Activate();
		}

		/// <summary>
		/// The existing group is always reset first; it is created on first use or updated only
		/// when the configuration has at least one button, and otherwise stays reset.
		/// </summary>
		protected void UpdateBottomAnchoredButtonGroup()
		{
			BottomAnchoredButtonGroup?.Reset();
			if (Configuration.BottomAnchoredButtonGroupConfiguration != null && Configuration.BottomAnchoredButtonGroupConfiguration.ButtonConfigurations.NotNullAndAny())
			{
				if (BottomAnchoredButtonGroup == null)
				{
					InitBottomAnchoredButtonGroup(Configuration.BottomAnchoredButtonGroupConfiguration);
				}
				else
				{
					BottomAnchoredButtonGroup?.Update(Configuration.BottomAnchoredButtonGroupConfiguration);
				}
			}
		}

		/// <summary>
		/// Removes and disposes the previous boxes on every call, then adds 15 px boxes in the tile
		/// background color beneath this tile in Superview, inset by CellPadding. Top adds a bottom
		/// box, Middle both, Bottom a top box, None none; any style other than None needs a
		/// Superview.
		/// </summary>
		private void UpdateCellGroupStyleViews()
		{
			if (_cellGroupStyleTopBoxView != null)
			{
				_cellGroupStyleTopBoxView.RemoveFromSuperview();
				_cellGroupStyleTopBoxView.Dispose();
				_cellGroupStyleTopBoxView = null;
			}
			if (_cellGroupStyleBottomBoxView != null)
			{
				_cellGroupStyleBottomBoxView.RemoveFromSuperview();
				_cellGroupStyleBottomBoxView.Dispose();
				_cellGroupStyleBottomBoxView = null;
			}
			void AddTopBox()
			{
				_cellGroupStyleTopBoxView = new FrameLayout(Context);
				_cellGroupStyleTopBoxView.SetBackgroundColor(Configuration.TileBackgroundColor.NativeColor());
				_cellGroupStyleTopBoxView.Id = NextControlId();
				Superview.InsertSubviewBelow(_cellGroupStyleTopBoxView, this);
				new ANLayoutConstraint[]
				{
					_cellGroupStyleTopBoxView.ConstrainTop(CellPadding.Top),
					_cellGroupStyleTopBoxView.ConstrainFillWidth(CellPadding.Left, CellPadding.Right),
					_cellGroupStyleTopBoxView.ConstrainHeight(15.Px()),
				}.Activate();
			}
			void AddBottomBox()
			{
				_cellGroupStyleBottomBoxView = new FrameLayout(Context);
				_cellGroupStyleBottomBoxView.SetBackgroundColor(Configuration.TileBackgroundColor.NativeColor());
				_cellGroupStyleBottomBoxView.Id = NextControlId();
				Superview.InsertSubviewBelow(_cellGroupStyleBottomBoxView, this);
				new ANLayoutConstraint[]
				{
					_cellGroupStyleBottomBoxView.ConstrainBottom(CellPadding.Bottom),
					_cellGroupStyleBottomBoxView.ConstrainFillWidth(CellPadding.Left, CellPadding.Right),
					_cellGroupStyleBottomBoxView.ConstrainHeight(15.Px())
				}.Activate();
			}
			if (Configuration.CellGroupStyle != CellGroupStyle.None)
			{
				switch (Configuration.CellGroupStyle)
				{
					case CellGroupStyle.Top: AddBottomBox(); break;
					case CellGroupStyle.Middle: AddTopBox(); AddBottomBox(); break;
					case CellGroupStyle.Bottom: AddTopBox(); break;
				}
			}
			DidUpdateCellGroupStyleViews();
		}

		/// <summary>
		/// Hook run after the group-style boxes are rebuilt.
		/// </summary>
		virtual protected void DidUpdateCellGroupStyleViews()
		{

		}

		/// <summary>
		/// Null restores the configuration's ShowVisualClickEffect setting.
		/// </summary>
		public void UpdateTouchDownVisualEffect(bool? enabled)
		{
			if (enabled != null)
			{
				ContentView.TouchDownVisualEffect = enabled.Value ? TouchVisualEffect.BothWithSelf : TouchVisualEffect.None;
			}
			else
			{
				ContentView.TouchDownVisualEffect = Configuration.ShowVisualClickEffect ? TouchVisualEffect.BothWithSelf : TouchVisualEffect.None;
			}
		}

		virtual public void UpdateContentBackgroundColor(ColorInfo ci)
		{
			ContentView?.SetBackgroundColor(ci.NativeColor());
		}

		/// <summary>
		/// The header view is created only for the first item of a section or when the model has a
		/// header configuration. A first item whose title is not ignored gets its title and index
		/// and is attached; a model with only a header configuration gets that title and is
		/// attached; every other case detaches the header from the container.
		/// </summary>
		public void UpdateSectionHeaderIfNeeded(ListItemModel listItemModel)
		{
			if (listItemModel.Section != null || listItemModel.SectionHeaderConfiguration != null)
			{
				if (SectionHeaderView == null)
				{
					if ((listItemModel.Section != null && listItemModel.Section.IsFirstItem) || listItemModel.SectionHeaderConfiguration != null)
					{
						SectionHeaderView = (IListSectionHeader)RecyclerViewFactory.CreateSectionHeaderView(Context, listItemModel, (x) => 
						{
							OnSectionHeaderFoldToggled?.Invoke(x);
						});						
					}
				}
				if (SectionHeaderView != null && listItemModel.Section != null)
				{
					if (listItemModel.Section.IsFirstItem)
					{
						if (listItemModel.SectionHeaderConfiguration == null || !listItemModel.SectionHeaderConfiguration.IgnoreTitle)
						{
							SectionHeaderView.Title = listItemModel.Section.Title;
							SectionHeaderView.Index = listItemModel.Section.Index;
							(SectionHeaderView as ViewGroup).With(vg =>
							{
								// Attaches the header only when it has no parent, so repeated
								// updates do not add it twice.
								if (vg != null && vg.Parent == null)
								{
									_sectionHeaderContainer.Add(vg);
									vg.SetFrameLayoutParameters(MatchParent, WrapContent);
								}
							});
							// Section header views of this type are also refreshed with index,
							// title, icon and fold callback through the factory.
							if (SectionHeaderView is RecyclerViewSectionHeaderView rvsHeader)
							{
								RecyclerViewFactory.UpdateSectionHeaderView(rvsHeader, listItemModel.Section.Index, listItemModel.Section.Title,
									listItemModel.Section.IconResource, listItemModel, (x) =>
									{
										OnSectionHeaderFoldToggled?.Invoke(x);
									});
							}
						}
						else
						{
							(SectionHeaderView as ViewGroup).With(vg =>
							{
								if (this.SectionHeaderView != null && ((View)this.SectionHeaderView).Parent != null)
								{
									this._sectionHeaderContainer.RemoveView(((View)this.SectionHeaderView));
								}
							});
						}
					}
					else
					{
						(SectionHeaderView as ViewGroup).With(vg =>
						{
							if (this.SectionHeaderView != null && ((View)this.SectionHeaderView).Parent != null)
							{
								this._sectionHeaderContainer.RemoveView(((View)this.SectionHeaderView));
							}
						});
					}
				} else if (SectionHeaderView != null && listItemModel.SectionHeaderConfiguration != null && !listItemModel.SectionHeaderConfiguration.IgnoreTitle)
				{
					SectionHeaderView.Title = listItemModel.SectionHeaderConfiguration.Title;
					(SectionHeaderView as ViewGroup).With(vg =>
					{
						if (vg != null && vg.Parent == null)
						{
							_sectionHeaderContainer.Add(vg);
							vg.SetFrameLayoutParameters(MatchParent, WrapContent);
						}
					});
				}
				else
				{
					(SectionHeaderView as ViewGroup).With(vg =>
					{
						if (this.SectionHeaderView != null && ((View)this.SectionHeaderView).Parent != null)
						{
							this._sectionHeaderContainer.RemoveView(((View)this.SectionHeaderView));
						}
					});
				}
			}
			else
			{
				(SectionHeaderView as ViewGroup).With(vg =>
				{
					if (this.SectionHeaderView != null && ((View)this.SectionHeaderView).Parent != null)
					{
						this._sectionHeaderContainer.RemoveView(((View)this.SectionHeaderView));
					}
				});
			}
		}

		/// <summary>
		/// Lets the base class react first, then raises the CellDidPause hook.
		/// </summary>
		protected override void RemovedFromSuperview()
		{
			base.RemovedFromSuperview();
			CellDidPause();
		}

		/// <summary>
		/// Default cover colors: FootballBlack text on a white background.
		/// </summary>
		protected void ShowMessageCoverView(string text)
		{
			ShowMessageCoverView(text, StyleManager.AppColor.FootballBlack.Color, StyleManager.AppColor.White.Color);
		}

		/// <summary>
		/// Colors apply only when the cover is first created; later calls change the text, bring
		/// the cover to the front and show it.
		/// </summary>
		protected void ShowMessageCoverView(string text, Color textColor, Color tileBackgroundColor)
		{
			if (_messageCoverView == null)
			{
				_messageCoverView = LabelFactory.Create(Context, AppResources.GetFont(MontserratFontWeight.Light));
				_messageCoverView.SetTextSize(StyleManager.AppFont.Body.Size);
				_messageCoverView.Gravity = GravityFlags.Center;
				_messageCoverView.SetMultiline(true);
				_messageCoverView.SetBackgroundColor(tileBackgroundColor);
				_messageCoverView.SetTextColor(textColor);
				ContentView.Add(_messageCoverView);
				_messageCoverView.FillLayout();
			}
			_messageCoverView.Text = text;
			_messageCoverView.BringToFront();
			_messageCoverView.Show();
		}

		/// <summary>
		/// Rows are joined by new lines using each row's LineSpacing, with none after the last row;
		/// a null row array shows an empty cover.
		/// </summary>
		protected void ShowMessageCoverView(Color tileBackgroundColor, params TextRow[] textRows)
		{
			if (_messageCoverView == null)
			{
				_messageCoverView = LabelFactory.Create(Context, AppResources.GetFont(MontserratFontWeight.Light));
				_messageCoverView.SetTextSize(StyleManager.AppFont.Body.Size);
				_messageCoverView.Gravity = GravityFlags.Center;
				_messageCoverView.SetMultiline(true);
				_messageCoverView.SetBackgroundColor(tileBackgroundColor);
				ContentView.Add(_messageCoverView);
				_messageCoverView.FillLayout();
			}
			_messageCoverView.ResetAll();
			textRows?.ForEach(tr =>
			{
				Typeface font = StyleManager.AppFont.FromSystemFontWeight(tr.TextFontWeight);
				Color textColor = tr.TextColor.NativeColor();
				_messageCoverView.AddAttributedText(tr.Text, font, tr.TextSize, textColor);
				if (tr != textRows.Last())
				{
					_messageCoverView.AddAttributedNewLine(tr.LineSpacing);
				}
			});
			_messageCoverView.RenderAttributedText();
			_messageCoverView.BringToFront();
			_messageCoverView.Show();
		}

		/// <summary>
		/// The cover is only hidden, so the next ShowMessageCoverView reuses it.
		/// </summary>
		protected void HideMessageCoverView()
		{
			_messageCoverView?.Gone();
		}

		/// <summary>
		/// Fonts and sizes are read once per tile, colors on every call, so color changes in
		/// Configuration show on the next update.
		/// </summary>
		protected virtual void SetFontsIfNeeded()
		{
			if (!DidSetFonts)
			{
				TitleFont = AppResources.GetFont(Configuration.TitleFontWeight);
				TitleFontSize = Configuration.TitleFontSize;
				SubtitleFont = AppResources.GetFont(Configuration.SubtitleFontWeight);
				SubtitleFontSize = Configuration.SubtitleFontSize;
				DetailFont = AppResources.GetFont(Configuration.DetailFontWeight);
				DetailFontSize = Configuration.DetailFontSize;
				DidSetFonts = true;
			}
			TitleTextColor = Configuration.TitleTextColor.NativeColor();
			SubtitleTextColor = Configuration.SubtitleTextColor.NativeColor();
			DetailTextColor = Configuration.DetailTextColor.NativeColor();
		}

		public float DateLabelWidth => GetDateLabelWidth();

		/// <summary>
		/// The width is the larger of "XXX" at the small size and "88" at the large size, plus
		/// 7.Px(); if these measure 30 and 26 px the result is 30 px plus 7.Px(). Only the text
		/// size changes while measuring, and with an existing date label its size and text are left
		/// at the last sample.
		/// </summary>
		private float GetDateLabelWidth()
		{
			(var smallFont, var smallFontSize) = GetDateLabelSmallFontSpecs();
			(var largeFont, var largeFontSize) = GetDateLabelLargeFontSpecs();
			if (_dateLabel == null)
			{
				var tmp = LabelFactory.Create(Context, true);
				tmp.SetTextSize(smallFontSize);
				tmp.Text = "XXX";
				var widthSmallFont = tmp.Text.StringWidth(tmp);
				tmp.SetTextSize(largeFontSize);
				tmp.Text = "88";
				var widthLargeFont = tmp.Text.StringWidth(tmp);
				return new float[] { widthSmallFont, widthLargeFont }.Max() + 7.Px();
			}
			_dateLabel.SetTextSize(smallFontSize);
			_dateLabel.Text = "XXX";
			var widthSmallFont123 = _dateLabel.Text.StringWidth(_dateLabel);
			_dateLabel.SetTextSize(largeFontSize);
			_dateLabel.Text = "88";
			var widthLargeFont321 = _dateLabel.Text.StringWidth(_dateLabel);
			return new float[] { widthSmallFont123, widthLargeFont321 }.Max() + 7.Px();
		}

		/// <summary>
		/// Weekday line of the date column: semi-bold at the ListItemDateSmall size.
		/// </summary>
		private (Typeface Font, float FontSize) GetDateLabelSmallFontSpecs()
		{
			return (AppResources.GetFont(MontserratFontWeight.SemiBold), StyleManager.AppFont.ListItemDateSmall.Size);
		}

		/// <summary>
		/// Date line of the date column: bold at the ListItemDateLarge size.
		/// </summary>
		private (Typeface Font, float FontSize) GetDateLabelLargeFontSpecs()
		{
			return (AppResources.GetFont(MontserratFontWeight.Bold), StyleManager.AppFont.ListItemDateLarge.Size);
		}

		/// <summary>
		/// Disposes the previous subscription and stops any indicator on the model's target before
		/// subscribing again, so a reused tile does not keep a spinner. IsOn changes arrive on the
		/// synchronization context current at subscription time; the subscription is also added to
		/// ValueObservables.
		/// </summary>
		public void UpdateActivityIndicatorIfNeeded(TileModel model)
		{
			_activityIndicatorObservable?.Dispose();
			if (model != null)
			{
				StopActivityIndicator(model.ActivityIndicator.TargetViewIdentifier);
			}
			if (model != null && model.ActivityIndicator.IsEnabled)
			{
				_activityIndicatorObservable = model.ActivityIndicator.WhenAnyValue(x => x.IsOn).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
				{
					if (x.IsTrue())
					{
						StartActivityIndicator(model.ActivityIndicator.TargetViewIdentifier);
					}
					else if (x.IsFalse())
					{
						StopActivityIndicator(model.ActivityIndicator.TargetViewIdentifier);
					}
				});
				ValueObservables.Add(_activityIndicatorObservable);
			}
		}

		/// <summary>
		/// Does nothing without a target id. A button host shows its own progress; any other host
		/// disables the tile, hides its first ImageView and centers a rotating spinner sized to 80
		/// percent of the host's height.
		/// </summary>
		protected virtual void StartActivityIndicator(string targetViewIdentifier)
		{
			if (targetViewIdentifier.NullOrEmpty())
			{
				return;
			}
			ViewGroup targetHostView = FindActivityIndicatorHostView(targetViewIdentifier);
			if (targetHostView is FDKButton button)
			{
				button.SetActivityInProgress(true, true);
			}
			else if(targetHostView != null)
			{
				this.Disable(1f, false);
				int height = targetHostView.ActualSize().Height.Percent(80);
				_activityIndicator = new RelativeLayout(Context);
				targetHostView.Add(_activityIndicator);
				ImageView spinnerImgView = SSHud.CreateSpinnerImage(Context, StyleManager.AppColor.FootballBlack.Color);
				_activityIndicator.Add(spinnerImgView);
				spinnerImgView.RotateInfinite(durationMs: 1600);
				if (targetHostView.FindFirstSubview<ImageView>() is ImageView imageViewToHide)
				{
					imageViewToHide.Alpha = 0.0f;
				}
				_activityIndicator.SetRelativeLayoutParameters(height, new LayoutRuleInfo(LayoutRules.CenterInParent));
				spinnerImgView.FillLayout();
			}
		}

		/// <summary>
		/// A button host just stops its progress and returns, leaving the tile's enabled state
		/// unchanged. For other hosts the first ImageView becomes opaque again; the overlay is then
		/// removed and the tile enabled even when no host was found.
		/// </summary>
		protected virtual void StopActivityIndicator(string targetViewIdentifier)
		{
			if (targetViewIdentifier.NullOrEmpty())
			{
				return;
			}
			ViewGroup targetHostView = FindActivityIndicatorHostView(targetViewIdentifier);
			if (targetHostView is FDKButton button)
			{
				button.SetActivityInProgress(false, true);
				return;
			}
			else if (targetHostView != null)
			{
				targetHostView.FindFirstSubview<ImageView>()?.With(subView =>
				{
					subView.Alpha = 1.0f;
				});
			}
			_activityIndicator?.RemoveFromSuperview();
			_activityIndicator?.Dispose();
			_activityIndicator = null;
			this.Enable(false);
		}

		/// <summary>
		/// Searches the tile's direct children, then the right and left accessory stacks, returning
		/// the first ViewGroup implementing IActivityIndicatorHost whose ActivityIndicatorHostId
		/// equals the target; null when none matches.
		/// </summary>
		virtual protected ViewGroup FindActivityIndicatorHostView(string targetViewIdentifier)
		{
			var hostView = InnerFindHost(this.Children());
			if (hostView == null)
			{
				hostView = InnerFindHost(RightAccessoryStackView.Children());
			}
			if (hostView == null)
			{
				hostView = InnerFindHost(LeftAccessoryStackView.Children());
			}
			return hostView;
			ViewGroup InnerFindHost(System.Collections.Generic.List<View> subviews)
			{
				return subviews.FirstOrDefault(v =>
				{
					if (v is ViewGroup viewGroup && viewGroup is IActivityIndicatorHost host)
					{
						return host.ActivityIndicatorHostId == targetViewIdentifier;
					}
					return false;
				}) as ViewGroup;
			}
		}
 
		/// <summary>
		/// Raised after AddedToSuperview(count); empty here for subclasses to override.
		/// </summary>
		virtual public void CellWillDisplay()
		{
			
		}
 
		/// <summary>
		/// Raised after RemovedFromSuperview; empty here for subclasses to override.
		/// </summary>
		virtual public void CellDidPause()
		{
			
		}
		
		/// <summary>
		/// Empty hook for subclasses.
		/// </summary>
		virtual public void CellWillEnd()
		{

		}

		/// <summary>
		/// The selector is a 30 px circle placed at the tile level, 30 px below the section header
		/// container, and starts transparent.
		/// </summary>
		protected void InitSelectorView()
		{
			if (_didInitSelectorView)
			{
				return;
			}
			if (SelectorUtils.HasSelectors())
			{
				_selectorImageView = new FDKCircularImageView(Context, (30).Px());
				_selectorImageView.Id = NextControlId();
				AddView(_selectorImageView);
				_selectorImageView.SetRelativeLayoutParameters((30).Px(), (30).Px(), new Margins(0, 30.Px(), 0, 0), new LayoutRuleInfo(LayoutRules.Below, _sectionHeaderContainer));
				_selectorImageView.BringToFront();
				_selectorImageView.Alpha = 0;
			}
			_didInitSelectorView = true;
		}

		/// <summary>
		/// Disposes both earlier subscriptions, then acts only when the selector view exists and
		/// the model has a ListSelector. Visible selectors hide the date label and enable the
		/// circle; a selected item shows a white checkmark on red, otherwise plain light gray. The
		/// click handler is removed before being added so it is attached once.
		/// </summary>
		public void UpdateListSelectable(ListItemModel model)
		{
			_listSelectorObservable?.Dispose();
			_selectorSelectedObservable?.Dispose();
			if(_selectorImageView != null && model.ListSelector != null)
            {
				if (SelectorUtils.IsSelectorsVisible())
				{
					if (_dateLabel != null)
					{
						_dateLabel.Alpha = 0;
					}
					_selectorImageView.Alpha = 1;
					_selectorImageView.Enabled = true;
				}
				else
				{
					if (_dateLabel != null)
					{
						_dateLabel.Alpha = 1;
					}
					_selectorImageView.Alpha = 0;
					_selectorImageView.Enabled = false;
				}
				if (model.ListSelector.IsSelected)
				{
					_selectorImageView.SetImageReference(new ImageReference("Checkmark_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.White.ColorInfo));
					_selectorImageView.SetRoundedBackground(StyleManager.AppColor.CtaRed.Color, 15.Px());
				}
				else
				{
					_selectorImageView.SetImageReference(null);
					_selectorImageView.SetRoundedBackground(StyleManager.AppColor.LightGray.Color, 15.Px());
				}
				_selectorListItemModel = model;
				_selectorImageView.Click -= SelectorImageView_Click;
				_selectorImageView.Click += SelectorImageView_Click;

				// ChangeToVisible fades the date label and selector against each other and enables
				// the selector only while it is visible; null values are filtered out.
				_listSelectorObservable = model.ListSelector.WhenAnyValue(ls => ls.ChangeToVisible).ObserveOn(SynchronizationContext.Current).WhereNotNull().Subscribe(x =>
				{
					if (x.IsTrue())
					{
						_dateLabel?.FadeAlphaTo(0);
						_selectorImageView.SetImageReference(null);
						_selectorImageView.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
						_selectorImageView.FadeAlphaTo(1);
						_selectorImageView.Enabled = true;
					}
					else if (x.IsFalse())
					{
						_dateLabel?.FadeAlphaTo(1);
						_selectorImageView.FadeAlphaTo(0);
						_selectorImageView.Enabled = false;
					}
				});
				// Keeps the checkmark and background in step with later IsSelected changes.
				_selectorSelectedObservable = model.ListSelector.WhenAnyValue(ls => ls.IsSelected).ObserveOn(SynchronizationContext.Current).WhereNotNull().Subscribe(x =>
				{
					if (x)
					{
						_selectorImageView.SetImageReference(new ImageReference("Checkmark_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.White.ColorInfo));
						_selectorImageView.SetRoundedBackground(StyleManager.AppColor.CtaRed.Color, 15.Px());
					}
					else
					{
						_selectorImageView.SetImageReference(null);
						_selectorImageView.SetRoundedBackground(StyleManager.AppColor.LightGray.Color, 15.Px());
					}
				});
			}
		}

		/// <summary>
		/// Marks the press as an accessory press, then asks SelectorUtils to set the opposite of
		/// the current selection state.
		/// </summary>
		private void SelectorImageView_Click(object sender, EventArgs e)
		{
			_selectorListItemModel.DidPressListItemAccessoryView = true;
			SelectorUtils.ListItemSelected(_selectorListItemModel, !_selectorListItemModel.ListSelector.IsSelected);
		}
	}
}
