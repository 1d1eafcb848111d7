/*
 * Loads the members of one course, shows them in a searchable sectioned list split into arrived
 * and not-arrived groups, and lets each row toggle that member's arrival. InitForm must run first:
 * it puts the search bar in section 0, which ShowSearchResult copies on every redraw, and then
 * starts the first load. Each load stores the members in CourseMembers and passes them to
 * SortListAndShow, which filters, groups and builds the tiles. Tapping a row's button stores that
 * row's DTO in Member, sends the toggle, and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System.Linq;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class CourseMembersViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by the constructor; its SettlementId identifies the course for both service
        /// calls.
        /// </summary>
        public CourseDTO Course { get; private set; }
        /// <summary>
        /// The full, unfiltered result of the last successful load. It is the source that
        /// TextChanged filters, and it stays null until the first load returns.
        /// </summary>
        public List<CourseMemberDTO> CourseMembers { get; private set; }
        /// <summary>
        /// Set by a row's button just before SetCourseMemberArrived runs, and read by that command
        /// both for the toggle and for the dialog check.
        /// </summary>
        public CourseMemberDTO Member { get; set; }

        private bool? _showPersonDialog;
        public bool? ShowPersonDialog
        {
            get => _showPersonDialog;
            set
            {
                this.RaiseAndSetIfChanged(ref _showPersonDialog, value);
            }
        }

        /// <summary>
        /// Each read of this property builds a new command that wraps GetCourseMemberListImpl.
        /// Every Execute call therefore runs through a fresh instance.
        /// </summary>
        public ReactiveCommand<Unit, List<List<CourseMemberDTO>>> GetCourseMemberList { get => ReactiveCommand.CreateFromTask<List<List<CourseMemberDTO>>>((_) => GetCourseMemberListImpl()); }
        private async Task<List<List<CourseMemberDTO>>> GetCourseMemberListImpl()
        {
            IsBusy = true;
            // The list is fetched for the current person, whose ID is passed as a string. A null
            // result leaves CourseMembers and the displayed list unchanged.
            var result = await ServiceAPI.QRCourse.GetCourseMemberList(Course.SettlementId, AppResources.GetCurrentPersonID().ToString());
            IsBusy = false;
            if (result != null)
            {
                CourseMembers = result;
                // Called without search text, so every reload shows all members again and resets
                // searchString to empty.
                SortListAndShow(result);
            }
            return null;
        }

        public ReactiveCommand<Unit, DBReturnDTO> SetCourseMemberArrived { get => ReactiveCommand.CreateFromTask<DBReturnDTO>((_) => SetCourseMemberArrivedImpl()); }
        private async Task<DBReturnDTO> SetCourseMemberArrivedImpl()
        {

            IsBusy = true;
            // Sends the inverse of the member's current flag. An arrived member is therefore set
            // back to not arrived, and a not-arrived member is marked arrived.
            var result = await ServiceAPI.QRCourse.SetCourseMemberArrival(Course.SettlementId, Member.PersonId, !Member.HasArrived, AppResources.GetCurrentUserID());
            IsBusy = false;
            if (result != null)
            {
                // Reloads so that the member moves to the other section. The reload does not
                // reassign Member, so the next check still sees the state from before the toggle.
                await GetCourseMemberList.Execute();          
                // Broadcasts true under this key so that subscribers elsewhere can react to the
                // changed arrival state.
                RxMessageBus.SendMessage(true, "CourseScannerListIsDirty");

                // HasArrived being false on the pre-toggle DTO means this call marked the person
                // as arrived. The dialog opens only when, in addition, the service reports success
                // with a positive Value.
                if(result.IsSuccess && result.Value > 0 && Member.HasArrived == false)
                {
                    ShowPersonDialog = true;
                }
            }
            // Runs whether or not the service returned a result.
            RequestHapticFeedback(HapticFeedbackTypes.Success);
            return null;
        }

        //Constructor
        public CourseMembersViewModel(CourseDTO course)
        {
            // Registers this instance with the provider under its RuntimeID.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            this.Course = course;

            AnalyticsTrackingSegment = TrackingAppSegment.KU;
        }


        /// <summary>
        /// Holds the text of the last filter applied by SortListAndShow.
        /// </summary>
        private string searchString = "";
        //Tilknytter listens items
        public void InitForm()
        {
            // Builds the search bar tile that becomes section 0 of the list. Its text callback is
            // TextChanged, so each text change filters the stored members again.
            ListItemModel noData = new ListItemModel
            {
                CellIdentifier = BLL.TileIdentifier.SearchBarListItem.ToString(),
                TileConfiguration = SearchBarTileConfiguration.Create_WhiteOnGray(null, s => TextChanged(s)).With(configuration =>
                {
                    configuration.MinSearchStringLength = 0;
                    configuration.HintText = "Søg i kursister";
                    configuration.StickyFocus = true;
                    configuration.ThrottleDuration = 0;
                    configuration.ScrollPageContentToTopOnFocus = true;
                    configuration.ShowDeleteAll = true;
                    configuration.ShowVisualClickEffect = false;
                    configuration.Identifier = "searchbar";
                }),
                Identifier = "searchbar",
            };

            // Replaces whatever list was shown with a list holding only the search bar section,
            // until the load completes.
            SectionedListItems = new List<List<ListItemModel>>()
            {
                new List<ListItemModel>()
                {
                    noData
                }
            };


            // Henter kursisterne
            GetCourseMemberList.Execute().Subscribe();
        }

        /// <summary>
        /// Rebuilds the bound list as the search bar section followed by the given sections. An
        /// empty or null input adds a "no members found" section instead.
        /// </summary>
        private void ShowSearchResult(List<List<ListItemModel>> resultItems)
        {
            var bindAbleList = new List<List<ListItemModel>>();

            //Tilføjer søgebaren
            bindAbleList.Add(SectionedListItems[0]);

            if (resultItems.NotNullAndAny())
            {
                bindAbleList.AddRange(resultItems);
            }
            else
            {
                bindAbleList.AddRange(ListItemModelFactory.NoDataDescription.SectionedList("Ingen kursister fundet"));
            }

            // Assigns a new outer list rather than changing the old one, so the bound property
            // receives a fresh reference.
            SectionedListItems = bindAbleList;
        }

        //Filtrerer kursisterne og opdeler dem efter ankomst
        private void SortListAndShow(List<CourseMemberDTO> list, string textInput="")
        {
            // Matches are case-insensitive substrings of PersonName. For example, "an" keeps
            // "Anna" and "Johan", and empty text keeps everyone.
            searchString = textInput;
            
            list = list
            .Where(member => member.PersonName.ToLower().Contains(searchString.ToLower()))
            .ToList();

            // Opdel listen i "Ankommet" og "Ikke ankommet"
            var arrivedList = new List<CourseMemberDTO>();
            var notArrivedList = new List<CourseMemberDTO>();

            // Splits the filtered members by HasArrived, keeping their order. For example, members
            // A (arrived), B (not arrived) and C (arrived) give arrived = [A, C] and notArrived =
            // [B].
            list.ForEach(member =>
            {
                if (member.HasArrived)
                {
                    arrivedList.Add(member);
                }
                else
                {
                    notArrivedList.Add(member);
                }
            });

            var notArrivedSectionedItems = new List<ListItemModel>();
            var arrivedSectionedItems = new List<ListItemModel>();
            List<List<ListItemModel>> flattenList = new List<List<ListItemModel>>();

            //Laver liste over ankommet kusister
            if (!arrivedList.NullOrEmpty())
            {
                for (int i = 0; i < arrivedList.Count; i++)
                {
                    // Each row gets its own SectionInfo with a title that carries the group count,
                    // e.g. "Ankommet (2)". Index 0 marks the arrived group, which the tile step
                    // below relies on.
                    var section = new SectionInfo
                    {
                        Title = $"Ankommet ({arrivedList.Count})",
                        Index = 0,
                    };

                    if (i > 0 && arrivedSectionedItems.Count == 0)
                    {
                        section.IsLastItem = true;
                    }

                    var newItem = new ListItemModel
                    {
                        Index = i,
                        Section = section,
                        Payload = arrivedList[i],
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                    };

                    arrivedSectionedItems.Add(newItem);
                    // True only for the first row added, so only that row's SectionInfo is flagged
                    // as first.
                    section.IsFirstItem = arrivedSectionedItems.Count == 1;
                    // Row indexes count from 0 within the group, and the section number is 1,
                    // after the search bar at 0. With arrived = [A, C], the IndexPaths are (0,1)
                    // and (1,1).
                    newItem.IndexPath = new IndexPath(arrivedSectionedItems.Count - 1, 1); //first item
                }
            }

            //Laver liste over ikke ankommet kursister
            if (!notArrivedList.NullOrEmpty())
            {
                for (int i = 0; i < notArrivedList.Count; i++)
                {
                    // Index 1 marks the not-arrived group. The tile step uses this index to choose
                    // the plus icon and green colour.
                    var section = new SectionInfo
                    {
                        Title = $"Ikke ankommet ({notArrivedList.Count})",
                        Index = 1,
                    };

                    if (i > 0 && notArrivedList.Count == 0)
                    {
                        section.IsLastItem = true;
                    }

                    var newItem = new ListItemModel
                    {
                        Index = i,
                        Section = section,
                        Payload = notArrivedList[i],
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                    };

                    notArrivedSectionedItems.Add(newItem);
                    section.IsFirstItem = notArrivedSectionedItems.Count == 1;
                    // Rows of this group use section number 2. With notArrived = [B], B gets
                    // IndexPath (0,2).
                    newItem.IndexPath = new IndexPath(notArrivedSectionedItems.Count - 1, 2); //second item
                }
            }

            flattenList = new List<List<ListItemModel>>();

            // An empty group adds no section, so a filter that matches only arrived members shows
            // no "Ikke ankommet" header.
            if (!arrivedSectionedItems.NullOrEmpty())
            {
                flattenList.Add(arrivedSectionedItems);
            }

            if (!notArrivedSectionedItems.NullOrEmpty())
            {
                flattenList.Add(notArrivedSectionedItems);
            }

            // Configures every row in both groups in a single pass over the flattened items.
            flattenList.Flatten().ForEach(member =>
            {
                var memberItem = (CourseMemberDTO)member.Payload;

                var tileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    TitleFontSize = StyleManager.AppFont.Body.Size,
                    TitleFontWeight = MontserratFontWeight.Regular,
                    ShowVisualClickEffect = false,
                };

                // Shows the member's remote profile image as a circle, with a placeholder resource
                // and the person's name as the inspection title.
                tileConfiguration.SetLeftSideImage(new ImageReference(memberItem.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl), StyleManager.Dimension.Images.PersonList, Shape2D.Circle, Alignment.VCenter);
                tileConfiguration.LeftSideImage.PlaceholderImageResource = "ProfileImageDummy";
                tileConfiguration.LeftSideImageInspectionTitle = memberItem.PersonName;
                tileConfiguration.LeftSideImageInspectionEnabled = true;
                member.Extras = tileConfiguration;

                // Arrived rows get a red minus button and not-arrived rows a green plus button,
                // matching the direction in which the toggle moves them.
                var iconString = member.Section.Index == 0 ? "HO_Minus" : "HO_Plus";
                var referenceType = ImageReference.ReferenceType.EmbeddedResource;
                // The action captures this row's item. On tap it stores the payload as Member and
                // then runs the toggle command, so Member is always set before the command reads
                // it.
                var buttonAction = new Action<IndexPath>((ip) =>
                {
                    Member = (CourseMemberDTO)member.Payload;
                    SetCourseMemberArrived.Execute().Subscribe();
                });
                var color = member.Section.Index == 0 ? StyleManager.AppColor.TaltenexRed.ColorInfo : StyleManager.AppColor.AppleGreen.ColorInfo;

                var imageAccessory = ListItemAccessoryConfiguration.ImageButtonAccessory(new ImageReference(iconString, referenceType, color), member, buttonAction);

                member.RightAccessories = new ListItemAccessoryConfiguration[] {
                                imageAccessory
                            };

                member.Title = memberItem.PersonName;

                member.SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                {
                    TextColorInfo = StyleManager.AppColor.FootballBlack.ColorInfo
                };
            }
            );

            // If both groups are empty, ShowSearchResult shows the no-data section under the
            // search bar.
            ShowSearchResult(flattenList);
        }

        //Sortering ved søgning
        private void TextChanged(string textInput)
        {
            // Text typed before the first load finishes is ignored, and the unfiltered list is not
            // redrawn.
            if (CourseMembers == null)
            {
                return;
            }
            SortListAndShow(CourseMembers, textInput);
        }
    }
}
