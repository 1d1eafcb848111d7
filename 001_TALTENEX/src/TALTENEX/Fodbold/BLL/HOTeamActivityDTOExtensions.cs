/*
 * Prepares an activity's sign-up counts for display, ordered by priority and paired into tuples of
 * an item and an optional summary. When ConfirmSelection is set, the confirmed and unconfirmed
 * Selected counts collapse into one entry whose summary holds their sum. Every other status passes
 * through with a null summary. The tuple builder depends on the sorted list and returns null if
 * anything throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class HOTeamActivityDTOExtensions
    {
        #region Methods

        public static List<HOTeamActivityPersonSignUpCountDTO> GetPersonSignUpCountSorted(this HOTeamActivityDTO activity)
        {
            // Returns null rather than an empty list when there are no counts, so callers must
            // handle null.
            return activity.PersonSignUpCount.NotNullAndAny() ? activity.PersonSignUpCount.OrderBy(x => x.Priority).ToList() : null;
        }

        public static List<Tuple<HOTeamActivityPersonSignUpCountDTO, HOTeamActivityPersonSignUpCountDTO>> GetPersonSignUpCountSortedItems(this HOTeamActivityDTO activity)
        {
            // With ConfirmSelection set and no counts, the sorted list is null and SingleOrDefault
            // throws, so the catch returns null. Two Selected entries with the same confirmation
            // flag also end there.
            try
            {
                var items = new List<Tuple<HOTeamActivityPersonSignUpCountDTO, HOTeamActivityPersonSignUpCountDTO>>();

                var dto = activity.GetPersonSignUpCountSorted();

                if (activity.ConfirmSelection)
                {
                    var statusName = "Udtaget";
                    var totalCount = 0;
                    var priority = 0;

                    var confirmedSelected = dto.SingleOrDefault(x => x.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.Selected && x.IsConfirmed == true);
                    if (confirmedSelected != null)
                    {
                        // The status name is cut to its first word before it is used as the merged
                        // label.
                        confirmedSelected.SignUpStatus.Name = confirmedSelected.SignUpStatus.Name.FirstWord();
                        statusName = confirmedSelected.SignUpStatus.Name;
                        totalCount += confirmedSelected.Count;
                        priority = confirmedSelected.Priority;
                    }
                    else
                    {
                        // A zero-count placeholder keeps the first tuple element non-null when no
                        // confirmed Selected entry exists.
                        confirmedSelected = new HOTeamActivityPersonSignUpCountDTO()
                        {
                            Count = 0,
                            IsConfirmed = true,
                            SignUpStatus = new HOTeamActivitySignUpStatusDTO()
                            {
                                Kind = HOTeamActivitySignUpStatusDTO.StatusKind.Selected
                            }
                        };
                    }

                    var notConfimedSelected = dto.SingleOrDefault(x => x.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.Selected && x.IsConfirmed == false);
                    if (notConfimedSelected != null)
                    {
                        notConfimedSelected.SignUpStatus.Name = notConfimedSelected.SignUpStatus.Name.FirstWord();
                        // When both entries exist, the unconfirmed one's name and priority
                        // overwrite the confirmed one's. The summary therefore takes its label and
                        // priority from the unconfirmed entry.
                        statusName = notConfimedSelected.SignUpStatus.Name;
                        totalCount += notConfimedSelected.Count;
                        priority = notConfimedSelected.Priority;
                    }
                    else
                    {
                        notConfimedSelected = new HOTeamActivityPersonSignUpCountDTO()
                        {
                            Count = 0,
                            IsConfirmed = false,
                            SignUpStatus = new HOTeamActivitySignUpStatusDTO()
                            {
                                Kind = HOTeamActivitySignUpStatusDTO.StatusKind.Selected
                            }
                        };
                    }

                    // For example, a confirmed Selected count of 3 and an unconfirmed Selected
                    // count of 2 give a summary Count of 5.
                    var summedUpSelected = new HOTeamActivityPersonSignUpCountDTO()
                    {
                        SignUpStatus = new HOTeamActivitySignUpStatusDTO()
                        {
                            Kind = HOTeamActivitySignUpStatusDTO.StatusKind.Selected,
                            Name = statusName
                        },
                        Count = totalCount,
                        Priority = priority
                    };

                    var selectedItem = Tuple.Create(confirmedSelected, summedUpSelected);
                    var selectedAdded = false;
                    // The merged tuple is inserted once, at the position of the first Selected
                    // entry in priority order. Later Selected entries are skipped, and other
                    // statuses keep their order with a null summary.
                    dto.ForEachIfNotNull(x =>
                    {
                        if (x.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.Selected)
                        {
                            if (!selectedAdded)
                            {
                                items.Add(selectedItem);
                            }
                            selectedAdded = true;
                        }
                        else
                        {
                            items.Add(Tuple.Create(x, (HOTeamActivityPersonSignUpCountDTO)null));
                        }
                    });
                }
                else
                {
                    dto.ForEachIfNotNull(x =>
                    {
                        items.Add(Tuple.Create(x, (HOTeamActivityPersonSignUpCountDTO)null));
                    });
                }

                return items;
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
