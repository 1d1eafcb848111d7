/*
 * Builds list tiles for contact persons, each with a circular, top-aligned image on the left and a
 * horizontal group of icon buttons. The generic Create reads the image and the label from a
 * MatchContactDTO or a TeamContactDTO and picks a remote or an embedded image. It then adds an
 * SMS, phone or email button for each callback supplied, enabled according to what ContactUtils
 * finds on the dto. The other Create wraps buttons the caller has already built. Both attach the
 * list item model to the button group as its Payload.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.Geometry;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class ContactPersonListItemTileConfiguration : ListItemTileConfiguration
    {
        #region Properties
        /// <summary>
        /// Both Create methods make this a horizontal SSIconButton group with TopEdge and Middle
        /// separators.
        /// </summary>
        public ButtonGroupConfiguration ContactButtonGroup { get; set; }
        #endregion

        #region Computed properties
        #endregion

        #region ctor
        /// <summary>
        /// Both constructors give the left image a circle shape and top alignment and turn on
        /// AddExtraTitleTopMargin; the Create methods use this one-argument form.
        /// </summary>
        public ContactPersonListItemTileConfiguration(TileIdentifier identifier) : base(identifier)
        {
            this.LeftSideImageShape = Shape2D.Circle;
            this.LeftSideImageVerticalAlignment = Alignment.Top;
            this.AddExtraTitleTopMargin = true;
        }

        public ContactPersonListItemTileConfiguration(TileIdentifier identifier, ColorInfo cellBackgroundColor) : base(identifier, cellBackgroundColor)
        {
            this.LeftSideImageShape = Shape2D.Circle;
            this.LeftSideImageVerticalAlignment = Alignment.Top;
            this.AddExtraTitleTopMargin = true;
        }

        public static ContactPersonListItemTileConfiguration Create<T>(ListItemModel listItemModel, T dto, string viewModelProviderId, Action<IndexPath> phoneButtonClicked = null, Action<IndexPath> emailButtonClicked = null, Action<IndexPath> smsButtonClicked = null)
        {
            var imageUrl = "";
            var tileLabel = "";

            var buttonConfigurations = new List<ButtonConfiguration>();

            // The dto is tried as MatchContactDTO first, then as TeamContactDTO; for any other
            // type imageUrl and tileLabel keep their initial values. In the match branch, a
            // missing Person or User makes the value null through the null-conditionals.
            var matchContactDto = dto as MatchContactDTO;
            ContactPersonListItemTileConfiguration ret;
            if (matchContactDto != null)
            {
                imageUrl = matchContactDto.Person?.User?.ProfileImagePath;
                tileLabel = matchContactDto.Person?.FullName;
            }
            else
            {
                var teamContactDTO = dto as TeamContactDTO;
                if (teamContactDTO != null)
                {
                    imageUrl = teamContactDTO?.UserProfileImage;
                    tileLabel = teamContactDTO?.FullName;
                }
            }

            // tileLabel also becomes the title shown when the left image is inspected; the shape
            // and alignment set by the constructor are set again here.
            ret = new ContactPersonListItemTileConfiguration(TileIdentifier.ContactPersonListItem)
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                UnderlyingViewModelProviderId = viewModelProviderId,
                ShowVisualClickEffect = false,
                LeftSideImageShape = Shape2D.Circle,
                LeftSideImageSize = StyleManager.Dimension.Images.PersonList,

                LeftSideImageInspectionTitle = tileLabel,
                LeftSideImageInspectionEnabled = true,

                LeftSideImageVerticalAlignment = Alignment.Top,
                LeftSideImageLeftMargin = 15,
                LeftsideImageMargins = new MarginsF(0, 23, 0, 0),
            };

            // A URL with visible characters is loaded remotely, with the ProfileImageDummy name
            // passed along as well; otherwise the embedded ProfileImageDummy resource is used.
            if (imageUrl.HasVisibleCharacters())
            {
                ret.LeftSideImage = new ImageReference(imageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy");
            }
            else
            {
                ret.LeftSideImage = new ImageReference("ProfileImageDummy", ImageReference.ReferenceType.EmbeddedResource);
            }

            // Buttons are added in the fixed order SMS, phone, email, each only when its callback
            // is non-null, and each keeps its own group index path (0, 0), (0, 1) or (0, 2). For
            // example, with only phone and email callbacks the group has two buttons with paths
            // (0, 1) and (0, 2). listItemModel.IndexPath is read as soon as any callback is
            // supplied, so listItemModel must then be non-null.
            if (smsButtonClicked != null)
            {
                buttonConfigurations.Add(new ButtonConfiguration()
                    .SetIdentifier("sms")
                    .SetText("SMS")
                    .SetIconBundleResource("Feedback_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(ContactUtils.HasSMS(dto))
                    .SetGroupIndexPath(IndexPath.FromRowSection(0, 0))
                    .SetButtonAction(ip => smsButtonClicked?.Invoke(ip), listItemModel.IndexPath));
            }

            if (phoneButtonClicked != null)
            {
                buttonConfigurations.Add(new ButtonConfiguration()
                    .SetIdentifier("phone")
                    .SetText("Ring")
                    .SetIconBundleResource("Phone_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(ContactUtils.HasPhoneNumber(dto))
                    .SetGroupIndexPath(IndexPath.FromRowSection(0, 1))
                    .SetButtonAction(ip => phoneButtonClicked?.Invoke(ip), listItemModel.IndexPath));
            }

            if (emailButtonClicked != null)
            {
                buttonConfigurations.Add(new ButtonConfiguration()
                    .SetIdentifier("email")
                    .SetText("Email")
                    .SetIconBundleResource("Email_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(ContactUtils.HasEmail(dto))
                    .SetGroupIndexPath(IndexPath.FromRowSection(0, 2))
                    .SetButtonAction(ip => emailButtonClicked?.Invoke(ip), listItemModel.IndexPath));
            }

            // With no callbacks the array is empty, but the group is still created.
            ret.ContactButtonGroup = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                buttonConfigurations.ToArray());

            ret.ContactButtonGroup.Payload = listItemModel;

            return ret;
        }

        /// <summary>
        /// Takes ready-made buttons unchanged. Apart from the constructor's defaults it sets none
        /// of the left-image properties, only the background, the provider id and the click effect.
        /// buttonConfigurations must not be null because ToArray is called on it. maxButtonCloumns
        /// defaults to 2, below the group's own default of 3, and goes through the Clamp in
        /// MaxColumns.
        /// </summary>
        public static ContactPersonListItemTileConfiguration Create(ListItemModel listItemModel, string viewModelProviderId, List<ButtonConfiguration> buttonConfigurations, uint maxButtonCloumns = 2)
        {
            var ret = new ContactPersonListItemTileConfiguration(TileIdentifier.ContactPersonListItem)
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                UnderlyingViewModelProviderId = viewModelProviderId,
                ShowVisualClickEffect = false,
                ContactButtonGroup = new ButtonGroupConfiguration(
                    ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                    Orientation.Horizontal,
                    ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                    buttonConfigurations.ToArray())
            };

            ret.ContactButtonGroup.MaxColumns = maxButtonCloumns;

            ret.ContactButtonGroup.Payload = listItemModel;

            return ret;
        }
        #endregion
    }
}
