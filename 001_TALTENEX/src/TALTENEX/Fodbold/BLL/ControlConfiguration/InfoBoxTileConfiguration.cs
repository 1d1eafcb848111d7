/*
 * Settings for an information box list tile with an icon on the left and detail text. Every
 * constructor applies one of two style presets. The one taking a string identifier and no HTML
 * flag uses the grey form preset; all others use the white default preset. Fluent setters return
 * the same instance, so overrides can be chained after construction, for example new
 * InfoBoxTileConfiguration(id).SetIcon(img, 24).SetBackgroundColor(c). Delegate slots let text and
 * status be replaced after the tile is shown.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Text;

using Microsoft.Maui.Graphics;

using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	// MARK: Public
	public class InfoBoxTileConfiguration : ListItemTileConfiguration
	{	
		/// <summary>
		/// White preset. The border has the same colour as the background and zero width, so no
		/// border shows. The info icon is tinted dark grey and centred vertically.
		/// </summary>
		private void SetDefaultStyle()
		{
			// Turns off the tap highlight and label alignment by left-side accessories.
			ShowVisualClickEffect 									= false;
            AlignLabelAccordingToLeftSideAccessories = false;
			TileBackgroundColor 									= StyleManager.AppColor.White.ColorInfo;
			BorderColor 											= StyleManager.AppColor.White.ColorInfo;
			BorderWidth 											= 0;
			LeftSideImage 											= new ImageReference( "Info_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.DarkGray.ColorInfo );
			LeftSideImageSize 										= StyleManager.Dimension.Images.InfoBoxIcon;
			IconImageVerticalAlignment 								= Alignment.VCenter;
			DetailTextColor 										= StyleManager.AppColor.DarkGray.ColorInfo;
			DetailFontSize 											= StyleManager.AppFont.BodySmall.Size;
			DetailFontWeight 										= MontserratFontWeight.Regular;
		}

		/// <summary>
		/// Form preset. It matches the default preset except for a grey background and border, and
		/// a black icon and text.
		/// </summary>
		private void SetFormStyle()
		{
			ShowVisualClickEffect 									= false;
            AlignLabelAccordingToLeftSideAccessories = false;
			TileBackgroundColor 									= StyleManager.AppColor.BackgroundGray.ColorInfo;
			BorderColor 											= StyleManager.AppColor.BackgroundGray.ColorInfo;
			BorderWidth 											= 0;
			LeftSideImage 											= new ImageReference( "Info_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo );
			LeftSideImageSize 										= StyleManager.Dimension.Images.InfoBoxIcon;
			IconImageVerticalAlignment 								= Alignment.VCenter;
			DetailTextColor											= StyleManager.AppColor.FootballBlack.ColorInfo;
			DetailFontSize 											= StyleManager.AppFont.BodySmall.Size;
			DetailFontWeight 										= MontserratFontWeight.Regular;
		}

		/// <summary>
		/// Property initializers run before this body, so the preset overrides them.
		/// IconImageVerticalAlignment therefore always ends up VCenter, not the Top default.
		/// </summary>
		public InfoBoxTileConfiguration( TileIdentifier tileIdentifier ) : base( tileIdentifier ) { SetDefaultStyle(); }
		
		/// <summary>
		/// The only constructor that uses the form preset.
		/// </summary>
		public InfoBoxTileConfiguration( TileIdentifier tileIdentifier, string configIdentifier ) : base( tileIdentifier ) 
		{ 
			Identifier = configIdentifier;
			SetFormStyle();
		}

		public InfoBoxTileConfiguration( TileIdentifier tileIdentifier, bool isHtml ) : base( tileIdentifier ) 
		{ 
			IsHtml = isHtml; 
			SetDefaultStyle();
		}

		/// <summary>
		/// This constructor also sets an identifier but uses the default preset, unlike the
		/// two-argument identifier constructor.
		/// </summary>
		public InfoBoxTileConfiguration( TileIdentifier tileIdentifier, string configIdentifier, bool isHtml ) : base( tileIdentifier ) 
		{
			Identifier = configIdentifier;
			IsHtml = isHtml;
			SetDefaultStyle();
		}

		public bool IsHtml { get; set; }

		public bool IsFormControlFootnote { get; set; }

		// MARK: Fluent setters

		public InfoBoxTileConfiguration SetIcon( ImageReference imageReference )
		{
			LeftSideImage = imageReference;
			return this;
		}

		/// <summary>
		/// The cast truncates toward zero, so 23.9 becomes 23.
		/// </summary>
		public InfoBoxTileConfiguration SetIconSize( float size )
		{
			LeftSideImageSize = ( int )size;
			return this;
		}

		public InfoBoxTileConfiguration SetIcon( ImageReference imageReference, float size )
		{
			LeftSideImage = imageReference;
			LeftSideImageSize = ( int )size;
			return this;
		}
		
		/// <summary>
		/// Removes the icon and sets its size to 0.
		/// </summary>
		public InfoBoxTileConfiguration SetIconCleared()
		{
			LeftSideImage = null;
			LeftSideImageSize = 0;
			return this;
		}

		public InfoBoxTileConfiguration SetBackgroundColor( ColorInfo color )
		{
			TileBackgroundColor = color;
			return this;
		}

		public InfoBoxTileConfiguration SetDetailFontSize( int size )
		{
			DetailFontSize = size;
			return this;
		}

		/// <summary>
		/// Null means the tile's own text alignment and size are used.
		/// </summary>
		public TextAlignment? LabelDefaultTextAlignment { get; set; }

		public float? LabelDefaultTextSize { get; set; }

		public bool DimmedText { get; set; }

		/// <summary>
		/// Default left margin of 10 is a raw value and is not scaled through UIDimension.
		/// </summary>
		public float LabelLeftMargin { get; set; } = 10;
		
		public float ExtraTopMargin { get; set; } = 0;
		
		public bool DetectClickableLinks { get; set; } = true;

		public Insets BoxInsets { get; set; }

		// MARK: Public
		public string InitialText { get; set; }

		// MARK: Action
		public Action<(string Text, bool IsHTML)> UpdateInfoText { get; set; }

		public Action<AttributedTextItem[]> UpdateAttributedTextItems { get; set; }

		public ColorInfo BorderColor { get; set; }

		public float BorderWidth { get; set; }

		public Action<(string text, StatusStyle style)> SetStatus { get; set; }

		public Orientation ActionButtonsOrientation { get; set; }

		/// <summary>
		/// Both style presets overwrite this Top default with VCenter.
		/// </summary>
		public Alignment IconImageVerticalAlignment { get; set; } = Alignment.Top;
	}
}
