/*
 * Builds the settings for the accessory that a list row can show: a button with an icon and/or
 * text, a text label, a circular or plain image, or a status tag, each marked by AccessoryType.
 * The public static overloads only supply defaults and then either route into one of two private
 * ImageButtonAccessory builders or set properties directly. Button kinds wrap the caller's
 * callback in a ButtonConfiguration. The row position lives in ListItemIndexPath, which
 * ListItemIndex exposes as a plain row number. SetPayload returns the same instance, so it can be
 * chained after any factory.
 */
using System;
using TALTENEX.Fodbold.BLL.Styling;
using Android.Graphics;
using Android.Content.Res;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	//---------------------------------------------------------------
	// ListItemAccessoryConfiguration
	public class ListItemAccessoryConfiguration
	{
	//	=================== V A R S ===================

		public const string SectionHeaderCollapsibleIdentifier="__section_header_collapsible_identifier__";

	//	=================== P R O P S ===================

		public string Identifier{get;set;}



		public enum ButtonColor
		{
			Gray,
			Green,
			Red,
			Orange
		}
		
		/// <summary>
		/// Caller data carried with the accessory; it is filled by the payload overloads or by
		/// SetPayload.
		/// </summary>
		public object Payload{get;set;}
		public IndexPath ListItemIndexPath{get;set;}

		/// <summary>
		/// Row-only view of ListItemIndexPath.
		/// </summary>
		public int ListItemIndex
		{
			// Returns 0 when no index path is set, so a missing path and row 0 read the same.
			get{return ListItemIndexPath?.Row ?? 0;}
			// Replaces the whole path rather than changing one part: assigning 3 stores new
			// IndexPath(3,0) and discards any earlier path.
			set{this.ListItemIndexPath=new IndexPath(value,0);}
		}

		/// <summary>
		/// Set by every ImageButtonAccessory path and by the CircularImageAccessory overloads that
		/// take a callback; the label, image and status tag factories leave it null.
		/// </summary>
		public ButtonConfiguration ButtonConfiguration{get;set;}
		public string LabelText{get;set;}
		public int LabelFontSize{get;set;}
		public SystemFontWeight LabelFontWeight{get;set;}
		public TextAlignment LabelTextAlignment{get;set;}
		public ImageReference Image{get;set;}
		public ColorInfo TextColor{get;set;}
		/// <summary>
		/// Starts as the app's white; the bordered CircularImageAccessory overloads overwrite it
		/// with their colour argument.
		/// </summary>
		public ColorInfo CircularImageBordeColor{get;set;}=StyleManager.AppColor.White.ColorInfo;
		public string StatusTagText{get;set;}
		public StatusStyle StatusTagStyle{get;set;}
		public AlreTor.BLL.Accessibility.AccessibilityElementInfo AccessibilityInfo {get;set;}

		public bool HasHighLayoutPriority{get;set;}
		/// <summary>
		/// Default icon size that the first private builder hands to the button; the builder that
		/// takes iconSize replaces it first.
		/// </summary>
		public float ButtonIconSize{get;set;}=24.Px();
		/// <summary>
		/// Used when ImageAccessory gets no size; a size argument is stored as given, without Px().
		/// </summary>
		public float ImageSize{get;set;}=38.Px();
		public float ImageAccessorySize{get;set;}=24.Px();
		/// <summary>
		/// Stays 0 unless a LabelAccessory overload that takes accessoryMinimumWidth sets it.
		/// </summary>
		public float AccessoryMinimumWidth{get;set;}
		/// <summary>
		/// Keeps 15.Px() unless the LabelAccessory overload with rightTextTrailingSpace stores that
		/// value instead.
		/// </summary>
		public float RightTextAlignedLabelAccessoryTrailingSpace{get;set;}=15.Px();
		/// <summary>
		/// Stays 0 unless a bordered CircularImageAccessory overload sets it; the overload whose
		/// argument is named radius stores that value here too.
		/// </summary>
		public int CircularImageBorderWidth{get;set;}
		/// <summary>
		/// Holds the enum default on a bare constructor; every static factory in this class sets
		/// it.
		/// </summary>
		public ListItemAccessoryType AccessoryType{get;set;}

		/// <summary>
		/// Default margins have 15.Px() in the third position and 0 in the others.
		/// </summary>
		public MarginsF ImageAccessoryMargins{get;set;}=new MarginsF(0,0,15.Px(),0);

		public bool ImageInspectionEnabled{get;set;}
        public string ImageInspectionTitle {get;set;}

		//	=================== C O N S T R U C T O R S / I N I T S ===================
		public ListItemAccessoryConfiguration()
		{
			
		}

		//	=================== S T A T I C   A C C E S   C O N S T R U C T O R S ===================

		public static ListItemAccessoryConfiguration ImageButtonAccessory(ImageReference image, Action<IndexPath> clicked)
		{
			// The short overloads differ only in which of identifier, button text, payload and
			// index path they pass on; every argument they omit becomes null.
			return ImageButtonAccessory(null, null, image, null, null, clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(ImageReference image, object payload, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(null, null, image, payload, null, clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(string buttonText, ImageReference image, int index, Action<IndexPath> clicked)
		{
			// An int index is wrapped as new IndexPath(index,0), so 4 becomes IndexPath(4,0).
			return ImageButtonAccessory(null, buttonText, image, null, new IndexPath(index,0), clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(ImageReference image, IndexPath indexPath, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(null, null, image, null, indexPath, clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(string buttonText, ImageReference image, IndexPath indexPath, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(null, buttonText, image, null, indexPath, clicked);
		}


		/// <summary>
		/// A single string before the image counts as an identifier only when no index follows;
		/// with an int or IndexPath after the image, the lone string is the button text instead.
		/// </summary>
		public static ListItemAccessoryConfiguration ImageButtonAccessory(string identifier, ImageReference image, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(identifier, null, image, null, null, clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(string identifier, string buttonText, ImageReference image, int index, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(identifier, buttonText, image, null, new IndexPath(index,0), clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(string identifier, string buttonText, ImageReference image, IndexPath indexPath, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(identifier, buttonText, image, null, indexPath, clicked);
		}

		/// <summary>
		/// Shared builder for the overloads without an icon size. Both branches produce
		/// SSIconButtonView; the branch only decides whether the icon, tint and identifier are
		/// taken from image.
		/// </summary>
		private static ListItemAccessoryConfiguration ImageButtonAccessory(string identifier, string buttonText, ImageReference image, object payload, IndexPath indexPath, Action<IndexPath> clicked)
		{
			ListItemAccessoryConfiguration config = null;

			if(image!=null)
			{
				// The two as casts yield null for whichever type Reference is not, so a Bitmap
				// fills only the icon image and a string fills only the bundle resource.
				config=new ListItemAccessoryConfiguration()
				{
					Identifier = identifier,
					ListItemIndexPath = indexPath,
					Payload = payload,
					ButtonConfiguration=new ButtonConfiguration()
						.SetText(buttonText)
						.SetIconImage(image.Reference as Bitmap)
						.SetIconBundleResource(image.Reference as string)
						.SetTintColor(image.TintColor)
						.SetButtonAction((ip)=>{clicked?.Invoke(ip);}, indexPath)
				};

				config.AccessoryType=ListItemAccessoryType.SSIconButtonView;
			}
			else
			{
				// Without an image, only the text and the action are set. Here clicked is called
				// without ?., so it must not be null when the button fires.
				config=new ListItemAccessoryConfiguration()
				{
					ListItemIndexPath = indexPath,
					Payload = payload,
					ButtonConfiguration=new ButtonConfiguration()
						.SetText(buttonText)
						.SetButtonAction((ip)=>{clicked.Invoke(ip);},indexPath)
				};
				
				config.AccessoryType=ListItemAccessoryType.SSIconButtonView;
			}

			// Runs after either branch, so the button always receives the instance's 24.Px()
			// default icon size.
			config.ButtonConfiguration.SetIconSize(config.ButtonIconSize);
			
			return config;
		}




		/// <summary>
		/// Same overload set as above, with an iconSize that the second builder passes through Px()
		/// before it reaches the button.
		/// </summary>
		public static ListItemAccessoryConfiguration ImageButtonAccessory(ImageReference image, float iconSize, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(null, null, image, iconSize, null, null, clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(ImageReference image, float iconSize, object payload, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(null, null, image, iconSize, payload, null, clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(string buttonText, ImageReference image, float iconSize, int index, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(null, buttonText, image, iconSize, null, new IndexPath(index,0), clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(ImageReference image, float iconSize, IndexPath indexPath, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(null, null, image, iconSize, null, indexPath, clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(string buttonText, ImageReference image, float iconSize, IndexPath indexPath, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(null, buttonText, image, iconSize, null, indexPath, clicked);
		}


		public static ListItemAccessoryConfiguration ImageButtonAccessory(string identifier, ImageReference image, float iconSize, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(identifier, null, image, iconSize, null, null, clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(string identifier, string buttonText, ImageReference image, float iconSize, int index, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(identifier, buttonText, image, iconSize, null, new IndexPath(index,0), clicked);
		}

		public static ListItemAccessoryConfiguration ImageButtonAccessory(string identifier, string buttonText, ImageReference image, float iconSize, IndexPath indexPath, Action<IndexPath> clicked)
		{
			return ImageButtonAccessory(identifier, buttonText, image, iconSize, null, indexPath, clicked);
		}

		/// <summary>
		/// Twin of the builder above that takes iconSize. It differs only in how the icon size is
		/// set after the branch.
		/// </summary>
		private static ListItemAccessoryConfiguration ImageButtonAccessory(string identifier, string buttonText, ImageReference image, float iconSize, object payload, IndexPath indexPath, Action<IndexPath> clicked)
		{
			ListItemAccessoryConfiguration config = null;

			if(image!=null)
			{
				config=new ListItemAccessoryConfiguration()
				{
					Identifier = identifier,
					ListItemIndexPath = indexPath,
					Payload = payload,
					ButtonConfiguration=new ButtonConfiguration()
						.SetText(buttonText)
						.SetIconImage(image.Reference as Bitmap)
						.SetIconBundleResource(image.Reference as string)
						.SetTintColor(image.TintColor)
						.SetButtonAction((ip)=>{clicked?.Invoke(ip);}, indexPath)
				};

				config.AccessoryType=ListItemAccessoryType.SSIconButtonView;
			}
			else
			{
				config=new ListItemAccessoryConfiguration()
				{
					ListItemIndexPath = indexPath,
					Payload = payload,
					ButtonConfiguration=new ButtonConfiguration()
						.SetText(buttonText)
						.SetButtonAction((ip)=>{clicked.Invoke(ip);}, indexPath),
					AccessoryType=ListItemAccessoryType.SSIconButtonView
				};
			}

			if(config!=null)
			{
				// iconSize is stored and then passed through Px(), so the button gets
				// iconSize.Px() rather than the raw value; passing 24 gives the same size as the
				// default 24.Px().
				config.ButtonIconSize = iconSize;
				config.ButtonIconSize= config.ButtonIconSize.Px();
			}

			// Must come after the Px() step; calling it earlier would hand the button the
			// unconverted size.
			config.ButtonConfiguration.SetIconSize(config.ButtonIconSize);
	
			return config;
		}



		//----- Label

		public static ListItemAccessoryConfiguration LabelAccessory(string text)
		{
			// Defaults are size 18, SemiBold and left alignment.
			return LabelAccessory(text,18,SystemFontWeight.SemiBold, TextAlignment.Left);
		}

		public static ListItemAccessoryConfiguration LabelAccessory(string text, int fontSize)
		{
			return LabelAccessory(text,fontSize,SystemFontWeight.SemiBold, TextAlignment.Left);
		}

		public static ListItemAccessoryConfiguration LabelAccessory(string text, int fontSize, SystemFontWeight fontWeight)
		{
			return LabelAccessory(text,fontSize,fontWeight, TextAlignment.Left);
		}

		public static ListItemAccessoryConfiguration LabelAccessory(string text, int fontSize, SystemFontWeight fontWeight, TextAlignment textAlignment)
		{
			return new ListItemAccessoryConfiguration()
			{
				LabelText=text,
				LabelFontSize=fontSize,
				LabelFontWeight=fontWeight,
				LabelTextAlignment=textAlignment,
				AccessoryType=ListItemAccessoryType.Text
			};
		}

		/// <summary>
		/// Each longer LabelAccessory overload adds one field to the four-argument version: minimum
		/// width here, then text colour or trailing space.
		/// </summary>
		public static ListItemAccessoryConfiguration LabelAccessory(string text, int fontSize, SystemFontWeight fontWeight, TextAlignment textAlignment, float accessoryMinimumWidth)
		{
			return new ListItemAccessoryConfiguration()
			{
				LabelText=text,
				LabelFontSize=fontSize,
				LabelFontWeight=fontWeight,
				LabelTextAlignment=textAlignment,
				AccessoryType=ListItemAccessoryType.Text,
				AccessoryMinimumWidth = accessoryMinimumWidth
			};
		}

		public static ListItemAccessoryConfiguration LabelAccessory(string text, int fontSize, SystemFontWeight fontWeight, TextAlignment textAlignment, float accessoryMinimumWidth, ColorInfo textColor)
		{
			return new ListItemAccessoryConfiguration()
			{
				LabelText=text,
				LabelFontSize=fontSize,
				LabelFontWeight=fontWeight,
				LabelTextAlignment=textAlignment,
				AccessoryType=ListItemAccessoryType.Text,
				AccessoryMinimumWidth = accessoryMinimumWidth,
				TextColor=textColor
			};
		}

		/// <summary>
		/// The only factory that changes RightTextAlignedLabelAccessoryTrailingSpace from its
		/// 15.Px() default.
		/// </summary>
		public static ListItemAccessoryConfiguration LabelAccessory(string text, int fontSize, SystemFontWeight fontWeight, TextAlignment textAlignment, float accessoryMinimumWidth, float rightTextTrailingSpace)
		{
			return new ListItemAccessoryConfiguration()
			{
				LabelText=text,
				LabelFontSize=fontSize,
				LabelFontWeight=fontWeight,
				LabelTextAlignment=textAlignment,
				AccessoryType=ListItemAccessoryType.Text,
				AccessoryMinimumWidth = accessoryMinimumWidth,
				RightTextAlignedLabelAccessoryTrailingSpace = rightTextTrailingSpace
			};
		}


		/// <summary>
		/// Sets only the identifier and text, so LabelFontSize stays 0 and weight and alignment
		/// keep their enum defaults, unlike LabelAccessory(text), which gives 18.
		/// </summary>
		public static ListItemAccessoryConfiguration LabelAccessory(string identifier, string text)
		{
			return new ListItemAccessoryConfiguration()
			{
				Identifier = identifier,
				LabelText=text,
				AccessoryType=ListItemAccessoryType.Text
			};
		}

		//----- CircularImage

		public static ListItemAccessoryConfiguration CircularImageAccessory(ImageReference image,  IndexPath indexPath)
		{
			// No border and no ButtonConfiguration, so this image has no tap action.
			return new ListItemAccessoryConfiguration()
			{
				ListItemIndexPath = indexPath,
				AccessoryType=ListItemAccessoryType.CircularImage,
				Image=image
			};
		}

		public static ListItemAccessoryConfiguration CircularImageAccessory(ImageReference image, int borderWidth, ColorInfo bordeColor, IndexPath indexPath, Action<IndexPath> clicked)
		{
			// The tap lambda captures indexPath at creation, so later changes to ListItemIndexPath
			// do not change what clicked receives. clicked is called without ?. and must be
			// non-null when tapped.
			return new ListItemAccessoryConfiguration()
			{
				ListItemIndexPath = indexPath,
				AccessoryType=ListItemAccessoryType.CircularImage,
				Image=image,
				CircularImageBordeColor=bordeColor,
				CircularImageBorderWidth=borderWidth,
				ButtonConfiguration = new ButtonConfiguration ("", ()=>{clicked.Invoke(indexPath);}),
			};
		}

		/// <summary>
		/// A bordered circular image (radius is the border's width) whose tap passes on the row's index path.
		/// </summary>
		public static ListItemAccessoryConfiguration CircularImageAccessory(ImageReference imageReference, int radius, ColorInfo borderColor, Action<IndexPath> onClickAction)
		{
			var accessory = new ListItemAccessoryConfiguration()
			{
				AccessoryType=ListItemAccessoryType.CircularImage,
				Image=imageReference,
				CircularImageBordeColor=borderColor,
				CircularImageBorderWidth=radius
			};
			// Assigned after construction because the lambda captures accessory itself and reads
			// ListItemIndexPath only at tap time. The path is null until a caller sets it, which
			// may happen after this returns.
			accessory.ButtonConfiguration = new ButtonConfiguration("", () => onClickAction?.Invoke(accessory.ListItemIndexPath));
			return accessory;
		}

		public static ListItemAccessoryConfiguration CircularImageAccessory(ImageReference image, int borderWidth, ColorInfo bordeColor, IndexPath indexPath)
		{
			// Bordered image with no ButtonConfiguration, so it has no tap action.
			return new ListItemAccessoryConfiguration()
			{
				ListItemIndexPath = indexPath,
				AccessoryType=ListItemAccessoryType.CircularImage,
				Image=image,
				CircularImageBordeColor=bordeColor,
				CircularImageBorderWidth=borderWidth
			};
		}

		public static ListItemAccessoryConfiguration CircularImageAccessory(string identifier, ImageReference image, IndexPath indexPath)
		{
			return new ListItemAccessoryConfiguration()
			{
				Identifier = identifier,
				ListItemIndexPath = indexPath,
				AccessoryType=ListItemAccessoryType.CircularImage,
				Image=image
			};
		}

		public static ListItemAccessoryConfiguration CircularImageAccessory(string identifier, ImageReference image, int borderWidth, ColorInfo bordeColor, IndexPath indexPath)
		{
			return new ListItemAccessoryConfiguration()
			{
				Identifier = identifier,
				ListItemIndexPath = indexPath,
				AccessoryType=ListItemAccessoryType.CircularImage,
				Image=image,
				CircularImageBordeColor=bordeColor,
				CircularImageBorderWidth=borderWidth
			};
		}

		//----- Image

		public static ListItemAccessoryConfiguration ImageAccessory(ImageReference image)
		{
			// ImageSize keeps its 38.Px() default.
			return new ListItemAccessoryConfiguration()
			{
				AccessoryType=ListItemAccessoryType.Image,
				Image=image
			};
		}

		public static ListItemAccessoryConfiguration ImageAccessory(ImageReference image, float size)
		{
			return new ListItemAccessoryConfiguration()
			{
				AccessoryType=ListItemAccessoryType.Image,
				Image=image,
				ImageSize=size
			};
		}

		public static ListItemAccessoryConfiguration ImageAccessory(string identifier, ImageReference image)
		{
			return new ListItemAccessoryConfiguration()
			{
				Identifier = identifier,
				AccessoryType=ListItemAccessoryType.Image,
				Image=image
			};
		}

		public static ListItemAccessoryConfiguration ImageAccessory(string identifier, ImageReference image, float size)
		{
			return new ListItemAccessoryConfiguration()
			{
				Identifier = identifier,
				AccessoryType=ListItemAccessoryType.Image,
				Image=image,
				ImageSize=size
			};
		}


		//----- StatusTag
		public static ListItemAccessoryConfiguration StatusTagAccessory(string text, StatusStyle status)
		{
			// Carries only the text and style; ButtonConfiguration stays null.
			return new ListItemAccessoryConfiguration()
			{
				AccessoryType=ListItemAccessoryType.StatusTag,
				StatusTagText=text,
				StatusTagStyle=status
			};
		}

		//	=================== M E T H O D S ===================


		public ListItemAccessoryConfiguration SetPayload(object payload)
		{
			// Overwrites any payload that a factory set.
			this.Payload=payload;
			// Returning this allows chaining, e.g. ImageAccessory(img).SetPayload(x).
			return this;
		}
	}
}
