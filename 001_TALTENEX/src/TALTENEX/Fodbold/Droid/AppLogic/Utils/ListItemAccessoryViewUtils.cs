/*
 * Rebuilds the accessory strips at the right and left ends of a list row from an array of
 * accessory configurations. Each call first clears the container. It then walks the configurations
 * in order and appends views picked by accessory type, with spacer views around them for margins,
 * so children appear in configuration order. A configuration with no identifier gets one made from
 * its position. Buttons keep their configuration as Attachment so their touch and click callbacks
 * can read it when the event fires. The left side handles only text and button accessories; other
 * types add nothing.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public static class ListItemAccessoryViewUtils
    {
        /// <summary>
        /// controlIdOffset seeds the view ids given to circular-image accessories, one per such
        /// view in order; with offset 1000 and two circular images they get ids 1000 and 1001.
        /// </summary>
        public static void UpdateRightAccessories(LinearLayout container, ListItemAccessoryConfiguration[] accessories, int accessoryWidth, int controlIdOffset)
        {
            // Clearing first means a second call replaces the strip instead of appending to it.
            container.RemoveAllStackedSubviews();

            var nextControlId = controlIdOffset;
            var i = 0;
            // A null array leaves the container empty after the clear above.
            accessories?.ForEach(x =>
 {
     // The fallback identifier is written back onto the caller's configuration. i counts every
     // entry, including ones that add no view, so the third entry becomes "accessory_2".
     if (x.Identifier.IsNullEmptyOrWhiteSpace())
         x.Identifier = $"accessory_{i}";
     // Types with no case here add no view but still advance i.
     switch (x.AccessoryType)
     {
         case ListItemAccessoryType.SSIconButtonView:
             SSIconButtonView button = new SSIconButtonView(container.Context)
                 .SetTitle(x.ButtonConfiguration.Info.Text)
                 .SetIconImage(x.ButtonConfiguration.Info.IconResource)
                 .SetTintColor(
                     x.ButtonConfiguration.Info.TintColor?.NativeColor())
                 .SetIconSize(
                     x.ButtonIconSize.CeilingedInt())
                 .SetTextSize(12)
                 .SetTintColor(
                     x.ButtonConfiguration.Info.TintColor?.NativeColor())
                 .SetTouchDownAction((button) =>
                 {
                     // On touch-down, a ListItemModel payload is flagged with
                     // DidPressListItemAccessoryView. Payloads of any other type, or a missing
                     // Attachment, are ignored.
                     if (button.Attachment is ListItemAccessoryConfiguration config)
                     {
                         if (config.Payload is TALTENEX.Fodbold.BLL.Model.ListItemModel listItem)
                         {
                             listItem.DidPressListItemAccessoryView = true;
                         }
                     }
                 })
                 .SetClickAction((button) =>
                 {
                     if (button.Attachment is ListItemAccessoryConfiguration config)
                     {
                         // The action is read from the attached configuration when the click
                         // happens; a null action does nothing.
                         config.ButtonConfiguration.Info.Action?.Invoke();
                     }
                 })
                 .Build();
             // The callbacks above find the configuration only through Attachment, so it must be
             // set before the button can be touched.
             button.Attachment = x;
             container.AddView(button);
             // Buttons get a fixed width of accessoryWidth and take the full row height.
             button.SetLinearLayoutParameters(accessoryWidth, LP.MatchParent);
             break;
         case ListItemAccessoryType.Text:
             FDKLabel label = LabelFactory.Create(container.Context, BLL.Styling.StyleManager.AppFont.FromSystemFontWeight(x.LabelFontWeight));
             label.Text = x.LabelText;
             container.AddView(label);
             // Right-aligned text is followed by a fixed spacer of 15 converted through Px. Other
             // alignments get no spacer and the default gravity.
             if (x.LabelTextAlignment == AlreTor.BLL.TextAlignment.Right)
             {
                 label.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
                 container.AddSpacerView(15.Px());
             }
             // The minimum width is only rounded here, not passed through Px.
             label.SetMinimumWidth(x.AccessoryMinimumWidth.RoundedInt());
             label.SetLinearLayoutParameters(LP.WrapContent, LP.MatchParent);
             break;
         case ListItemAccessoryType.Image:
             // A left margin spacer is added only for a positive margin; zero or negative adds
             // nothing.
             if (x.ImageAccessoryMargins.Left > 0)
             {
                 container.AddSpacerView(x.ImageAccessoryMargins.Left.RoundedInt());
             }
             // The image sits inside a ReactiveRelativeLayoutBase tagged with the accessory
             // identifier as ActivityIndicatorHostId. This is one reason every configuration gets
             // an identifier above.
             FDKCircularImageView imageView = new FDKCircularImageView(container.Context, x.ImageAccessorySize.RoundedInt(), false, x.ImageInspectionEnabled, x.ImageInspectionTitle, false);
             imageView.SetScaleType(ImageView.ScaleType.FitCenter);
             imageView.SetImageReference(x.Image);
             var accessoryContainer = new ReactiveRelativeLayoutBase(container.Context);
             accessoryContainer.AddView(imageView);
             accessoryContainer.ActivityIndicatorHostId = x.Identifier;
             container.AddView(accessoryContainer);
             accessoryContainer.SetLinearLayoutParameters(x.ImageAccessorySize.RoundedInt(), LP.MatchParent);
             // FillLayout runs after the wrapper has been sized to ImageAccessorySize.
             imageView.FillLayout();
             if (x.ImageAccessoryMargins.Right > 0)
             {
                 container.AddSpacerView(x.ImageAccessoryMargins.Right.RoundedInt());
             }
             break;
         case ListItemAccessoryType.CircularImage:
             if (x.ImageAccessoryMargins.Left > 0)
             {
                 container.AddSpacerView(x.ImageAccessoryMargins.Left.RoundedInt());
             }
             // An image with a visible name is shown as a picture with a caption under it. A null
             // image, or one without a name, falls to the plain image branch.
             if (x.Image != null && x.Image.Name.HasVisibleCharacters())
             {
                 FDKCircularImageView userImage = new FDKCircularImageView(container.Context, x.ImageAccessorySize.RoundedInt(), x.ImageInspectionEnabled, x.ImageInspectionTitle);
                 userImage.SetScaleType(ImageView.ScaleType.CenterCrop);
                 userImage.SetImageReference(x.Image);
                 // Ids come from controlIdOffset and increase with each circular image built.
                 userImage.Id = nextControlId++;
                 var accessoryContainer2 = new ReactiveRelativeLayoutBase(container.Context);
                 accessoryContainer2.AddView(userImage);
                 accessoryContainer2.ActivityIndicatorHostId = x.Identifier;
                 FDKLabel label2 = LabelFactory.Create(container.Context, BLL.Styling.StyleManager.AppFont.BodySmall.Font, BLL.Styling.StyleManager.AppFont.BodySmall.Size, GravityFlags.Center, false);
                 label2.Text = x.Image.Name;
                 accessoryContainer2.AddView(label2);
                 container.AddView(accessoryContainer2);
                 accessoryContainer2.SetLinearLayoutParameters(accessoryWidth, LP.WrapContent);
                 // The image is a square of ImageAccessorySize converted through Px, pinned to the
                 // top centre. The caption is placed below it, centred, and the wrapper's height
                 // wraps both.
                 userImage.SetRelativeLayoutParameters(x.ImageAccessorySize.RoundedInt().Px(), x.ImageAccessorySize.RoundedInt().Px(),
                     new LayoutRuleInfo(LayoutRules.AlignParentTop), new LayoutRuleInfo(LayoutRules.CenterHorizontal));
                 label2.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent,
                     new LayoutRuleInfo(LayoutRules.Below, userImage),
                     new LayoutRuleInfo(LayoutRules.CenterHorizontal));
             }
             else
             {
                 // Without a caption the image is sized by accessoryWidth rather than
                 // ImageAccessorySize and fills the row height.
                 FDKCircularImageView userImage = new FDKCircularImageView(container.Context, accessoryWidth, x.ImageInspectionEnabled, x.ImageInspectionTitle);
                 userImage.SetScaleType(ImageView.ScaleType.FitCenter);
                 userImage.SetImageReference(x.Image);
                 userImage.Id = nextControlId++;
                 container.AddView(userImage);
                 userImage.SetLinearLayoutParameters(accessoryWidth, LP.MatchParent);
             }
             if (x.ImageAccessoryMargins.Right > 0)
             {
                 container.AddSpacerView(x.ImageAccessoryMargins.Right.RoundedInt());
             }
             break;
         case ListItemAccessoryType.StatusTag:
             // A tag is added only when its text has visible characters. Only the right margin is
             // used, as a spacer after the tag; the left margin is ignored.
             if (x.StatusTagText.HasVisibleCharacters())
             {
                 var colorLabel = new ColorLabel(container.Context);
                 container.Add(colorLabel);
                 if (x.ImageAccessoryMargins.Right > 0)
                 {
                     container.AddSpacerView(x.ImageAccessoryMargins.Right.RoundedInt());
                 }
                 // The tag colour comes from the status colour mapped from StatusTagStyle.
                 colorLabel.UpdateText(x.StatusTagText, BLL.Styling.StyleManager.AppColor.Status.FromStatus(x.StatusTagStyle).NativeColor());
             }
             break;
     }
     // Incremented at the end of each entry, so the next fallback identifier uses the next
     // position.
     i++;
 });
        }

        /// <summary>
        /// The left strip assigns no view ids and uses the "accessory_left_" prefix for fallback
        /// identifiers. It supports text and icon-button accessories only.
        /// </summary>
        public static void UpdateLeftAccessories(LinearLayout container, ListItemAccessoryConfiguration[] accessories, int accessoryWidth)
        {
            container.RemoveAllStackedSubviews();

            var i = 0;
            accessories?.ForEach(x =>
            {
                if (x.Identifier.IsNullEmptyOrWhiteSpace())
                    x.Identifier = $"accessory_left_{i}";
                switch (x.AccessoryType)
                {
                    case ListItemAccessoryType.Text:
                        FDKLabel label = LabelFactory.Create(container.Context, BLL.Styling.StyleManager.AppFont.FromSystemFontWeight(x.LabelFontWeight));
                        label.Text = x.LabelText;
                        // The left-side label takes its size in sp from LabelFontSize, and it is
                        // recoloured only when TextColor is set.
                        label.SetTextSize(Android.Util.ComplexUnitType.Sp, x.LabelFontSize);
                        if (x.TextColor != null)
                        {
                            label.SetTextColor(x.TextColor.NativeColor());
                        }
                        container.AddView(label);
                        if (x.LabelTextAlignment == AlreTor.BLL.TextAlignment.Right)
                        {
                            label.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
                            // The trailing spacer for right-aligned text comes from the
                            // configuration, rounded.
                            container.AddSpacerView(x.RightTextAlignedLabelAccessoryTrailingSpace.RoundedInt());
                        }
                        // Unlike the right side, the minimum width is converted through Px.
                        label.SetMinimumWidth(x.AccessoryMinimumWidth.Px());
                        label.SetLinearLayoutParameters(LP.WrapContent, LP.MatchParent);
                        break;
                    case ListItemAccessoryType.SSIconButtonView:
                        SSIconButtonView button = new SSIconButtonView(container.Context)
                            .SetTitle(x.ButtonConfiguration.Info.Text)
                            .SetIconImage(x.ButtonConfiguration.Info.IconResource)
                            .SetTintColor(
                                x.ButtonConfiguration.Info.TintColor?.NativeColor())
                            .SetIconSize(
                                x.ButtonIconSize.CeilingedInt())
                            .SetTextSize(12)
                            .SetTouchDownAction((button) =>
                            {
                                if (button.Attachment is ListItemAccessoryConfiguration config)
                                {
                                    if (config.Payload is TALTENEX.Fodbold.BLL.Model.ListItemModel listItem)
                                    {
                                        listItem.DidPressListItemAccessoryView = true;
                                    }
                                }
                            })
                            .SetClickAction((button) =>
                            {
                                if (button.Attachment is ListItemAccessoryConfiguration config)
                                {
                                    config.ButtonConfiguration.Info.Action?.Invoke();
                                }
                            })
                            .Build();
                        button.Attachment = x;
                        container.AddView(button);
                        // Each left-side button gets the same fixed width and takes the full row
                        // height.
                        button.SetLinearLayoutParameters(accessoryWidth, LP.MatchParent);
                        break;
                }
                i++;
            });
        }
    }
}
