/*
 * Holds layout and styling settings for a list-item tile on top of TileConfigurationBase, which
 * receives the tile identifier and, optionally, a cell background colour. Most members are plain
 * properties whose initialisers take fonts, colours and image sizes from StyleManager, so a new
 * instance starts from app-wide defaults and callers override only what differs. The
 * SetLeftSideImage overloads group the left image settings, and SetShowVisualClickEffect returns
 * the instance for chaining. GetConcreteActionButtonGroupConfiguration decides which button group
 * applies by checking known subclasses before falling back to the bottom-anchored group.
 */
using System;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using AlreTor.BLL.Net;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	//---------------------------------------------------------------
	// ListItemTileConfiguration
	public class ListItemTileConfiguration : TileConfigurationBase
	{
	//	=================== V A R S ===================
		public bool ScaleFontSize;

	//	=================== P R O P S ===================

		public float TitleFontSize{get;set;}=StyleManager.AppFont.ListItemTitle.Size;
		public float SubtitleFontSize{get;set;}=StyleManager.AppFont.ListItemSubtitle.Size;
		public float SubtitleLineSpacing{get;set;}=5;
		/// <summary>
		/// Subtitle and detail both start at the ListItemSubtitle font size.
		/// </summary>
		public float DetailFontSize{get;set;}=StyleManager.AppFont.ListItemSubtitle.Size;

		/// <summary>
		/// Subtitle and detail text both default to dark gray in the Regular weight.
		/// </summary>
		public AlreTor.BLL.Drawing.ColorInfo SubtitleTextColor{get;set;}=StyleManager.AppColor.DarkGray.ColorInfo;
		public MontserratFontWeight SubtitleFontWeight{get;set;}=MontserratFontWeight.Regular;

		public AlreTor.BLL.Drawing.ColorInfo DetailTextColor{get;set;}=StyleManager.AppColor.DarkGray.ColorInfo;
		public MontserratFontWeight DetailFontWeight{get;set;}=MontserratFontWeight.Regular;

		public int BorderRadius{get;set;}

		//-------------------

		public int RightAccessoryWidth{get;set;}=50;
		public int RightAccessoryRightMargin{get;set;}
		/// <summary>
		/// Nullable, so "no width given" stays distinct from 0, unlike RightAccessoryWidth, which
		/// starts at 50.
		/// </summary>
		public int? LeftAccessoryWidth{get;set;}

		//--------------------

		public ImageReference LeftSideImage{get;set;}

		/// <summary>
		/// Left image defaults: the StyleManager default size, a rectangle, a left margin of 10 and
		/// vertical centring.
		/// </summary>
		public int LeftSideImageSize{get;set;}=StyleManager.Dimension.Images.Default;
		public AlreTor.BLL.Shape2D LeftSideImageShape{get;set;}=AlreTor.BLL.Shape2D.Rect;
		public int LeftSideImageLeftMargin{get;set;}=10;
		public AlreTor.BLL.Alignment LeftSideImageVerticalAlignment{get;set;}=AlreTor.BLL.Alignment.VCenter;

		public bool LeftSideImageInspectionEnabled{get;set;}
        public string LeftSideImageInspectionTitle {get;set;}
		//--------------------

		public ColorInfo LeftSideSquareColor{get;set;}
		//--------------------

		public bool ShowCoachIcon {get;set;}
		public bool WaistUpPortrait {get;set;}

		public int LabelLeftSideMargin{get;set;}=10;

		//-------------------


		public bool ShowVisualClickEffect{get;set;}=true;

		//-------------------

		public MarginsF LeftsideImageMargins{get;set;}

		//-------------------

		public bool IsMainFeedItem {get;set;}

		//--------------------

		public ButtonGroupConfiguration BottomAnchoredButtonGroupConfiguration{get;set;}

		/// <summary>
		/// Starts true, unlike the other boolean flags nearby, which start false.
		/// </summary>
		public bool BottomAnchoredButtonGroupWithNoAdditionalContent{get;set;}=true;

		//-------------------

		public bool AlignLabelAccordingToLeftSideAccessories{get;set;}=true;

		public bool AlignBaseStackViewUnderLabel{get;set;}

		public bool AlignLeftSideStackViewBeforeLeftSideImage{get;set;}

		//-------------------

		public bool AddExtraTopAndBottomPadding{get;set;}

		public bool RemoveButtonGroupPadding{get;set;}

		public bool AddExtraTitleTopMargin{get;set;}

		//-------------------


		public ButtonConfiguration[] ActionButtonConfigurations{get;set;}

		//-------------------

		public ExpandableContentConfiguration ExpandableContentConfiguration{get;set;}

		//-------------------

		public ColorInfo DateViewTextColor{get;set;}=StyleManager.AppColor.FootballBlack .ColorInfo;
		public bool RenderLeftSideDateView{get;set;}
		public bool ExtraPadding{get;set;}

		//-------------------

		public AlreTor.BLL.CellGroupStyle CellGroupStyle{get;set;}

		//-------------------

		public AlreTor.BLL.DataSet.TextRow[] RightTextRows{get;set;}

		public AlreTor.BLL.DataSet.TextRow[] LeftTextRows{get;set;}

		/// <summary>
		/// Holds DateTime.MinValue until set.
		/// </summary>
		public DateTime LeftSideDate{get;set;}

		/// <summary>
		/// Nullable, so these flags have three states: unset, true and false.
		/// </summary>
		public bool? LeftTextRowsInteractive{get;set;}
		public bool? RightTextRowsInteractive{get;set;}

		/// <summary>
		/// Defaults to 0.6 and 0.4, which sum to 1.
		/// </summary>
		public (float,float) ColumnWeights{get;set;}=(0.6f,0.4f);

		/// <summary>
		/// Starts true, so a caller must clear it explicitly.
		/// </summary>
		public bool AutoInitTileModules{get;set;}=true;

		/// <summary>
		/// Null means no padding value was given, which is distinct from 0.
		/// </summary>
		public int? CellGroupStyleTopPadding{get;set;}
		public int? CellGroupStyleBottomPadding{get;set;}

		//-------------------

		public string EmptyListInfoText{get;set;}="Listen er tom.";

		//-------------------
		public string HtmlText{get;set;}

		//-------------------

		public bool IsMessageCoverView{get;set;}

		//----------------------

		public AlreTor.BLL.TextAlignment TitleTextAlignment{get;set;}=AlreTor.BLL.TextAlignment.Left;

		//-------------------

		public bool SelectableLabelText{get;set;}
		public bool IgnoreSideMargins{get;set;}

		public Margins CustomCellPadding{get;set;}

	//	=================== C O N S T R U C T O R S / I N I T S ===================

		public ListItemTileConfiguration(TileIdentifier identifier) : base(identifier)
		{

		}

		/// <summary>
		/// Passes the cell background colour through to the base constructor.
		/// </summary>
		public ListItemTileConfiguration(TileIdentifier identifier, ColorInfo cellBackgroundColor) : base(identifier, cellBackgroundColor)
		{

		}

		//	=================== M E T H O D S ===================

		public void SetLeftSideImage(ImageReference reference, int size, Shape2D shape)
		{
			// This overload leaves LeftSideImageVerticalAlignment unchanged, so it stays VCenter
			// unless it was set earlier.
			this.LeftSideImage=reference;
			this.LeftSideImageSize=size;
			this.LeftSideImageShape=shape;
		}

		public void SetLeftSideImage(ImageReference reference, int size, Shape2D shape, Alignment verticalAlignment)
		{
			// Same as the overload above, but also replaces the vertical alignment.
			this.LeftSideImage=reference;
			this.LeftSideImageSize=size;
			this.LeftSideImageShape=shape;
			this.LeftSideImageVerticalAlignment=verticalAlignment;
		}

		/// <summary>
		/// Returns the first button group that has buttons, checked in a fixed order:
		/// subclass-specific groups first, then BottomAnchoredButtonGroupConfiguration.
		/// </summary>
		public ButtonGroupConfiguration GetConcreteActionButtonGroupConfiguration()
		{
			// A contact person item returns its ContactButtonGroup only when that group has
			// buttons according to NotNullAndAny; an empty group falls through to the later checks
			// and can end at the bottom-anchored group.
			if(this is ContactPersonListItemTileConfiguration contactPersonListItemTileConfiguration && contactPersonListItemTileConfiguration.ContactButtonGroup!=null && contactPersonListItemTileConfiguration.ContactButtonGroup.ButtonConfigurations.NotNullAndAny())
			{
				return contactPersonListItemTileConfiguration.ContactButtonGroup;
			}
			else if (this is LocationListItemTileConfiguration locationListItemTileConfiguration && locationListItemTileConfiguration.ActionButtonGroup!=null && locationListItemTileConfiguration.ActionButtonGroup.ButtonConfigurations.NotNullAndAny())
			{
				// Location, union and search form items follow the same rule with their
				// ActionButtonGroup.
				return locationListItemTileConfiguration.ActionButtonGroup;
			}
			else if (this is UnionListItemTileConfiguration unionListItemTileConfiguration && unionListItemTileConfiguration.ActionButtonGroup!=null && unionListItemTileConfiguration.ActionButtonGroup.ButtonConfigurations.NotNullAndAny())
			{
				return unionListItemTileConfiguration.ActionButtonGroup;
			}
			else if (this is SearchFormListItemTileConfiguration searchFormListItemTileConfiguration && searchFormListItemTileConfiguration.ActionButtonGroup!=null && searchFormListItemTileConfiguration.ActionButtonGroup.ButtonConfigurations.NotNullAndAny())
			{
				return searchFormListItemTileConfiguration.ActionButtonGroup;
			}
			else if (this!=null && this.BottomAnchoredButtonGroupConfiguration!=null && this.BottomAnchoredButtonGroupConfiguration.ButtonConfigurations.NotNullAndAny())
			{
				// Fallback for every tile. A subclass group with buttons wins even when this group
				// is also filled.
				return this.BottomAnchoredButtonGroupConfiguration;
			}

			// Reached when no candidate group has any buttons.
			return null;
		}

		public ListItemTileConfiguration SetShowVisualClickEffect(bool x)
		{
			// Returns this so the call can be chained after construction.
			this.ShowVisualClickEffect=x;
			return this;
		}
	}
}
