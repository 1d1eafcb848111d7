/*
 * Builds a list section header: an optional leading icon, a title label, a click overlay that
 * toggles collapse, and a right-hand strip of accessory views, all placed by one constraint set in
 * InitView. Both constructors store the configuration and the minimum label height before InitView
 * runs, because the layout reads them. The Title, TitleTextColor, BackgroundColor and
 * IconImageResource setters update the existing child views in place.
 * UpdateSectionHeaderAccessoriesIfNeeded rebuilds the accessory strip and sets the collapsible
 * flag that the overlay click checks, and both the overlay and the chevron accessory report Index
 * through OnSectionHeaderCollapseToggled.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
	public class RecyclerViewSectionHeaderView : SSConstraintLayout, IListSectionHeader
	{
		/// <summary>
		/// Set from outside and never changed by the header itself; it is the value passed to
		/// OnSectionHeaderCollapseToggled.
		/// </summary>
		public int Index { get; set; }
		public Action<int> OnSectionHeaderCollapseToggled { get; set; }

		private ListSectionHeaderConfiguration _configuration;

		private ImageView _iconImageView;
		private FDKLabel _titleLabel;

		private readonly GravityFlags _textAlignment = GravityFlags.Left | GravityFlags.CenterVertical;
		private string _title;

		public string Title
		{
			get => _title;
			set
			{
				_title = value;
				if (_titleLabel != null)
				{
					_titleLabel.Text = value;
				}
			}
		}

		/// <summary>
		/// Also the tint used for the icon in IconImageResource, while InitView colors the label
		/// from the configuration, so the label and icon colors can differ until TitleTextColor is
		/// set.
		/// </summary>
		private Android.Graphics.Color _textColor = StyleManager.AppColor.FootballBlack.Color;

		public Android.Graphics.Color TitleTextColor
		{
			get => _textColor;
			set
			{
				_textColor = value;
				if (_titleLabel != null)
				{
					_titleLabel.SetTextColor(value);
				}
			}
		}

		private Android.Graphics.Color _backgroundColor = StyleManager.AppColor.BackgroundGray.Color;
		private bool _wrapLabelHeight;
		private int _minLabelHeight;

		public Android.Graphics.Color BackgroundColor
		{
			get => _backgroundColor;
			set
			{
				_backgroundColor = value;
				this.SetBackgroundColor(_backgroundColor);
			}
		}

		public FDKLabel TitleLabel => _titleLabel;

		/// <summary>
		/// Used as the icon's height from the start and as its width only once an icon image is
		/// set.
		/// </summary>
		private int _iconSize = 20.Px();
		private LinearLayout _rightAccessoryStackView;
		/// <summary>
		/// Stays false until UpdateSectionHeaderAccessoriesIfNeeded runs, so overlay clicks do
		/// nothing before then.
		/// </summary>
		private bool _collapsible = false;
		private FrameLayout _foldToggleOverlayClickableView;

		public string IconImageResource
		{
			set
			{
				if (_iconImageView == null)
				{
					return;
				}

				// The title's left anchor is cleared first so the new anchor below replaces it.
				DefaultConstraintSet.Deactivate(_titleLabel, ConstraintAnchor.Left);
				// With an image the icon gets _iconSize width and the title starts at its right
				// edge; with null the icon collapses to zero width and the title is pinned to the
				// parent's left.
				if (value != null)
				{
					_iconImageView.SetResourceImageWithTint(value, _textColor);
					DefaultConstraintSet.ConstrainWidth(_iconImageView, _iconSize);
					DefaultConstraintSet.Constrain(_titleLabel, ConstraintAnchor.Left, _iconImageView, ConstraintAnchor.Right);
				}
				else
				{
					DefaultConstraintSet.ConstrainWidth(_iconImageView, 0);
					DefaultConstraintSet.ConstrainLeft(_titleLabel);
				}

				DefaultConstraintSet.ApplyTo(this);
			}
		}
		
		/// <summary>
		/// When false, overlay taps are ignored, but the chevron accessory still toggles.
		/// </summary>
		public bool HeaderAreaTriggersCollapsability { get; set; } = true;

		public RecyclerViewSectionHeaderView(Context context, ListSectionHeaderConfiguration configuration) : base(context)
		{
			_configuration = configuration;
			_minLabelHeight = configuration.Height;
			InitView();
		}

		/// <summary>
		/// Passing true makes the title wrap its text with configuration.Height as the minimum
		/// height instead of a fixed height.
		/// </summary>
		public RecyclerViewSectionHeaderView(Context context, ListSectionHeaderConfiguration configuration, bool wrapLabelHeight) : base(context, wrapLabelHeight)
		{
			_configuration = configuration;
			_wrapLabelHeight = wrapLabelHeight;
			_minLabelHeight = configuration.Height;
			InitView();
		}
		
		private void InitView()
		{
			SetBackgroundColor(_configuration.BackgroundColorInfo.NativeColor());

			_iconImageView = new ImageView(Context);
			AddViewWithId(_iconImageView);

			_titleLabel = LabelFactory.Create(Context, _configuration.FontWeight, _configuration.TextSize);
			_titleLabel.SetTextColor(_configuration.TextColorInfo.NativeColor());
			_titleLabel.SetPaddingTop(10.Px());
			_titleLabel.SetPaddingBottom(10.Px());
			AddViewWithId(_titleLabel);
			
			// Added after the icon and title so it sits above them and receives taps anywhere left
			// of the accessory strip.
			_foldToggleOverlayClickableView = new FrameLayout(Context);
			_foldToggleOverlayClickableView.Click += (s, e) =>
			{
				if (_collapsible && HeaderAreaTriggersCollapsability)
				{
					OnSectionHeaderCollapseToggled?.Invoke(Index);
				}
			};
			AddViewWithId(_foldToggleOverlayClickableView);
			
			_rightAccessoryStackView = new LinearLayout(Context);
			_rightAccessoryStackView.Orientation = Orientation.Horizontal;
			_rightAccessoryStackView.SetGravity(GravityFlags.CenterVertical);
			AddViewWithId(_rightAccessoryStackView);

			DefaultConstraintSet.With(cs =>
			{
				cs.ConstrainLeft(_iconImageView, 20.Px());
				cs.ConstrainCenterY(_iconImageView);

				// The icon starts at zero width, so with no icon the title begins at the icon's 20
				// px left margin.
				cs.ConstrainWidth(_iconImageView, 0);
				cs.ConstrainHeight(_iconImageView, _iconSize);
				
				cs.ConstrainFillHeight(_rightAccessoryStackView);
				cs.ConstrainRight(_rightAccessoryStackView);

				cs.ConstrainWrapWidth(_rightAccessoryStackView);

				cs.Constrain(_titleLabel, ConstraintAnchor.Left, _iconImageView, ConstraintAnchor.Right);

				// Three height modes: wrapping with IgnoreTitle collapses the label to 0; wrapping
				// otherwise uses wrap content with the configured minimum; not wrapping uses the
				// configured height as a fixed value.
				if (_wrapLabelHeight)
				{
					if (_configuration.IgnoreTitle)
					{
						cs.ConstrainHeight(_titleLabel, 0);
					}
					else
					{
						cs.ConstrainWrapHeight(_titleLabel);
						cs.ConstrainMinHeight(_titleLabel, _minLabelHeight);
					}
				}
				else
				{
					cs.ConstrainHeight(_titleLabel, _minLabelHeight);
				}

				cs.ConstrainRight(_titleLabel, 15.Px());

				cs.ConstrainLeft(_foldToggleOverlayClickableView);
				cs.ConstrainTop(_foldToggleOverlayClickableView);
				cs.ConstrainBottom(_foldToggleOverlayClickableView);
				// A width of 0 with both horizontal anchors stretches the overlay from the
				// parent's left to the accessory strip's left.
				cs.ConstrainWidth(_foldToggleOverlayClickableView, 0);
				cs.Constrain(_foldToggleOverlayClickableView, ConstraintAnchor.Right, _rightAccessoryStackView, ConstraintAnchor.Left);
				
				cs.ApplyTo(this);
			});
		}
		
		public void UpdateSectionHeaderAccessoriesIfNeeded(SectionInfo sectionInfo, ListSectionHeaderConfiguration configuration)
		{
			// Returns before touching _collapsible, so the previous collapsible state stays in
			// effect.
			if (configuration == null)
			{
				return;
			}

			try
			{
				var listItemAccessoryConfigurations = new List<ListItemAccessoryConfiguration>();
				// A null sectionInfo counts as neither collapsible nor collapsed.
				_collapsible = sectionInfo != null && sectionInfo.Collapsible;
				var isCollapsed = sectionInfo != null && sectionInfo.CollapsibleState == ListSectionCollapsibleState.Collapsed;
				// Marks the collapse accessory: configured accessories with this identifier are
				// dropped when the section is not collapsible, and when it is, they are used
				// instead of the generated chevron.
				var collapsibleIdentifier = "__section_header_collapsible_identifier__";
				
				if (configuration.Accessories.NotNullAndAny())
				{
					foreach (var configurationAccessory in configuration.Accessories)
					{
						if (!_collapsible && configurationAccessory.Identifier == collapsibleIdentifier)
						{
							continue;
						}
						
						listItemAccessoryConfigurations.Add(configurationAccessory);
					}
				}
				
				// For example, a collapsible, collapsed section without a configured collapse
				// accessory gets a down chevron, and an expanded one gets an up chevron, tinted
				// with the configuration's text color.
				if (_collapsible && !listItemAccessoryConfigurations.Exists(x => x.Identifier == collapsibleIdentifier))
				{
					listItemAccessoryConfigurations.Add(
						ListItemAccessoryConfiguration.ImageButtonAccessory(
							new ImageReference(isCollapsed ? "MO_Chevron_Down_36" : "MO_Chevron_Up_36", ImageReference.ReferenceType.EmbeddedResource, configuration.TextColorInfo), 
							(x) => OnSectionHeaderCollapseToggled?.Invoke(Index)));
				}
				
				ListItemAccessoryViewUtils.UpdateRightAccessories(_rightAccessoryStackView, listItemAccessoryConfigurations.ToArray(), configuration.AccessoryWidth.RoundedInt().Px(), NextControlId());
			}
			catch (Exception e)
			{
				// The exception is written to the console and swallowed, leaving the strip
				// unchanged even though _collapsible may already hold the new value.
				e.WriteToConsole(false);
			}
		}
	}
}
