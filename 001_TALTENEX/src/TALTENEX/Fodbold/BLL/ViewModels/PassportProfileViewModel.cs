/*
 * Builds the sectioned list for a passport profile screen: an info section holding the passport
 * with an edit button, then one tile per player-certificate club and one per club relation. The
 * constructor stores its three inputs, builds every section once, then registers the view model
 * with ViewModelProvider under RuntimeID, the same id each tile carries as
 * UnderlyingViewModelProviderId. Taps leave the view model through EditButtonClicked and the two
 * events, raised with this view model as sender. SectionedListItems is never rebuilt after
 * construction, so later changes to the stored lists do not reach the screen.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class PassportProfileViewModel : ViewModelBase
    {
        /// <summary>
        /// Read only while the constructor builds the list items.
        /// </summary>
        private Passport _passport;
        private List<ClubModel> _playerCertificates;
        private List<ClubModel> _personClubRelations;

        /// <summary>
        /// Read by the edit button's lambda at click time, so it may be assigned after
        /// construction; when it is null a tap does nothing.
        /// </summary>
        public Action EditButtonClicked { get; set; }
        /// <summary>
        /// Raised by every certificate tile through Raise(this); the tapped club is not passed in
        /// that call.
        /// </summary>
        public event EventHandler OnPlayerCertificatesSelected;
        /// <summary>
        /// Raised by every club-relation tile; like the certificate event, the call passes only
        /// this view model.
        /// </summary>
        public event EventHandler OnPersonClubRelationsSelected;

        public PassportProfileViewModel(Passport passport, List<ClubModel> playerCertificates, List<ClubModel> personClubRelations)
        {
            AnalyticsTrackingSegment = TrackingAppSegment.FP;
            _passport = passport;
            _playerCertificates = playerCertificates;
            _personClubRelations = personClubRelations;
            // Tiles only store RuntimeID, so building them before the registration on the next
            // line is fine as long as nothing resolves the id in between.
            BuildListItems();
            ViewModelProvider.Instance.Set(RuntimeID, this);
        }

        /// <summary>
        /// Produces one inner list per section and leaves empty sections out; e.g. a passport, two
        /// certificates and no relations give two sections holding 1 and 2 items.
        /// </summary>
        private void BuildListItems()
        {
            var sectionedListItems = new List<List<ListItemModel>>();

            // A null passport drops the info section and its edit button entirely.
            if (_passport != null)
            {
                sectionedListItems.Add(new List<ListItemModel>()
                {
                    new ListItemModel()
                    {
                        Title = "Personlige oplysninger",
                        CellIdentifier = TileIdentifier.PassportProfileInfo.ToString(),
                        CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                        Payload = _passport,
                        TileConfiguration = new ListItemTileConfiguration(TileIdentifier.PassportProfileInfo)
                        {
                            AlignBaseStackViewUnderLabel = true,
                            ShowVisualClickEffect = false,
                            UnderlyingViewModelProviderId = RuntimeID,
                            BottomAnchoredButtonGroupWithNoAdditionalContent = false,
                            BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(
                                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                                Orientation.Horizontal,
                                ButtonGroupConfiguration.Separator.TopEdge,
                                new ButtonConfiguration[]
                                {
                                    new ButtonConfiguration()
                                        .SetText("Redigér")
                                        .SetIconBundleResource("Pencil_80")
                                        .SetIconSize(StyleManager.Dimension.Images.ButtonIconSizeLarge)
                                        .SetSize(SizeCategory.Normal)
                                        .SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                                        .SetAction(() => EditButtonClicked?.Invoke())
                                }
                            )
                        }
                    }
                });
            }


            // The section builders iterate the fields directly, so they are only called behind
            // this guard.
            if (_playerCertificates.NotNullAndAny())
            {
                sectionedListItems.Add(CertificatesSection());
            }

            if (_personClubRelations.NotNullAndAny())
            {
                sectionedListItems.Add(ClubRelationsSection());
            }
            // Assigned once, after all sections are collected.
            SectionedListItems = sectionedListItems;
        }

        /// <summary>
        /// One tile per club, in the order of the input list.
        /// </summary>
        private List<ListItemModel> CertificatesSection()
        {
            var certificateList = new List<ListItemModel>();
            _playerCertificates.ForEach(club =>
            {
                certificateList.Add(CertificateListItem(club));
            });
            return certificateList;
        }

        private List<ListItemModel> ClubRelationsSection()
        {
            var relationsList = new List<ListItemModel>();
            _personClubRelations.ForEach(club =>
            {
                relationsList.Add(RelationListItem(club));
            });
            return relationsList;
        }

        /// <summary>
        /// Expects club and club.SportsType to be non-null, since both are read for the title and
        /// subtitle. Every tile repeats the same section title, which is how the items are grouped
        /// under one heading.
        /// </summary>
        private ListItemModel CertificateListItem(ClubModel club)
        {
            return new ListItemModel
            {
                Title = club.Name,
                Subtitle = club.SportsType.Name,
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                Payload = club,
                Section = new SectionInfo { Title = "Spillercertifikater" },
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    UnderlyingViewModelProviderId = RuntimeID,
                    ShowVisualClickEffect = false,
                    LeftSideImage = new ImageReference(club.LogoUrl, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                    LeftSideImageInspectionEnabled = true,
                    LeftSideImageInspectionTitle = club.Name,
                    LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
                    LeftSideImageVerticalAlignment = Alignment.Center,
                    LeftSideImageLeftMargin = 20
                },
                ClickAction = () => OnPlayerCertificatesSelected?.Raise(this)
            };
        }

        /// <summary>
        /// Same layout as a certificate tile but without a subtitle, with its own section title,
        /// and raising OnPersonClubRelationsSelected.
        /// </summary>
        private ListItemModel RelationListItem(ClubModel club)
        {
            return new ListItemModel
            {
                Title = club.Name,
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                Payload = club,
                Section = new SectionInfo { Title = "Klubtilhørsforhold" },
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    UnderlyingViewModelProviderId = RuntimeID,
                    ShowVisualClickEffect = false,
                    LeftSideImage = new ImageReference(club.LogoUrl, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                    LeftSideImageInspectionEnabled = true,
                    LeftSideImageInspectionTitle = club.Name,
                    LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
                    LeftSideImageVerticalAlignment = Alignment.Center,
                    LeftSideImageLeftMargin = 20
                },
                ClickAction = () => OnPersonClubRelationsSelected?.Raise(this)
            };
        }
    }
}
