/*
 * Extension methods that turn team-activity models into display values and status checks: a
 * deadline test, row/pool labels, stadium text, sign-up status kinds and button colour styles. The
 * main one, GetPersonSignUpCountSortedItems, takes the priority-ordered counts from
 * GetPersonSignUpCountSorted. When the activity confirms selection, it merges the confirmed and
 * unconfirmed Selected entries into one row paired with a summary model. RowPoolAlias prefers the
 * competition's RowPoolText and falls back to the match. The status helpers convert nullable ids
 * to enums with ToEnum, and a null id is read as 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
using static TALTENEX.Fodbold.BLL.ViewModels.StatusButtonConfigurations;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.HO;

public static class HoExtensions
{
    /// <summary>
    /// A null deadline, or one whose Ticks is 0 (default DateTime), means "no deadline" and gives
    /// false. Otherwise the current local time is compared by raw ticks, so the deadline's
    /// DateTimeKind plays no part.
    /// </summary>
    public static bool IsDeadlineExceeded(this TeamActivityDetailModel model) =>
        model.SubscriptionDeadline != null && model.SubscriptionDeadline.Value.Ticks > 0
            ? DateTime.Now.Ticks > model.SubscriptionDeadline.Value.Ticks
            : false;

    /// <summary>
    /// The competition text is used only when the competition exists and both RowId and PoolId are
    /// positive. Otherwise the match is used, and the result is "" when there is neither.
    /// </summary>
    public static string RowPoolAlias(this TeamActivityDetailModel model)
    {
        if (model.Competition != null && model.Competition.RowId > 0 &&
            model.Competition.PoolId > 0)
        {
            return model.Competition.RowPoolText();
        }
        else if (model.Match != null)
        {
            // The alias is appended in parentheses only when it has content. Trim matters when
            // RowPool() is empty: " (A)" becomes "(A)".
            return (model.TeamAlias.IsNullEmptyOrWhiteSpace()
                ? model.Match.RowPool()
                : $"{model.Match.RowPool()} ({model.TeamAlias})").Trim();
        }
        else return "";
    }
    
    /// <summary>
    /// Returns null rather than an empty list when the list is null or empty. OrderBy is stable, so
    /// entries with equal Priority keep their original order.
    /// </summary>
    public static List<SignUpCountModel> GetPersonSignUpCountSorted(
        this TeamActivityDetailModel activity) =>
        activity.SignUpCountList.NotNullAndAny()
            ? activity.SignUpCountList.OrderBy(x => x.Priority).ToList()
            : null;
    
    
    /// <summary>
    /// Ved bekræftelse af hold tilføjes et element til listen for Udtaget. Selecterede med bekræftelse af signup tilhører dette. Øvrige spillere bliver liggende som Selecteret
    /// </summary>
    public static List<Tuple<SignUpCountModel, SignUpCountModel>> GetPersonSignUpCountSortedItems(
        this TeamActivityDetailModel activity)
    {
        // Any exception yields null. With ConfirmSelection set and an empty or null count list,
        // data is null and the LINQ call throws. A second matching entry also makes
        // SingleOrDefault throw.
        try
        {
            // Item1 holds the original count model. Item2 is the merged summary on the single
            // Selected row and null on every other row.
            List<Tuple<SignUpCountModel, SignUpCountModel>> items = new List<Tuple<SignUpCountModel, SignUpCountModel>>();
            var data = activity.GetPersonSignUpCountSorted();

            if (activity.ConfirmSelection)
            {
                // Default caption, kept only if neither Selected entry exists.
                string name = "Udtaget";
                var count = 0;
                var priority = 0;
                
                // At most one confirmed Selected entry may exist, because SingleOrDefault throws
                // on two.
                var personSelected = 
                    data.SingleOrDefault(x => 
                        x.SignUpStatus.Kind == BLL.SignUpStatusKind.Selected &&
                        x.SignUpStatus.IsConfirmed == true);
                if (personSelected != null)
                {
                    // This object is the same instance held in activity.SignUpCountList, so the
                    // name shortened to its first word stays changed there after the call.
                    personSelected.SignUpStatus.Name = personSelected.SignUpStatus.Name.FirstWord();
                    name = personSelected.SignUpStatus.Name;
                    count += personSelected.Count;
                    priority = personSelected.Priority;
                }
                else
                {
                    // Placeholder with Count 0, so Item1 of the merged row is not null when only
                    // the unconfirmed entry exists.
                    personSelected = new SignUpCountModel()
                    {
                        Count = 0,
                        SignUpStatus = new SignUpStatusModel()
                        {
                            Id = (int)BLL.SignUpStatusKind.Selected,
                            IsConfirmed = true
                        }
                    };
                }
                
                // Any name and priority taken from this entry overwrite those from the confirmed
                // one, while the counts add. For example, confirmed Count 3 plus unconfirmed Count
                // 2 gives a summary Count of 5 carrying the unconfirmed entry's Priority.
                var personSelectedNotConfirmed =
                    data.SingleOrDefault(x =>
                        x.SignUpStatus.Kind == BLL.SignUpStatusKind.Selected &&
                        x.SignUpStatus.IsConfirmed == false);

                if (personSelectedNotConfirmed != null)
                {
                    personSelectedNotConfirmed.SignUpStatus.Name = personSelectedNotConfirmed.SignUpStatus.Name.FirstWord();
                    name = personSelectedNotConfirmed.SignUpStatus.Name;
                    count += personSelectedNotConfirmed.Count;
                    priority = personSelectedNotConfirmed.Priority;
                } 
                else
                {
                    personSelectedNotConfirmed = new SignUpCountModel()
                    {
                        Count = 0,
                        SignUpStatus = new SignUpStatusModel()
                        {
                            Id = (int)BLL.SignUpStatusKind.Selected,
                            IsConfirmed = false
                        }
                    };
                }
                
                // Summary row shown alongside the confirmed entry. IsConfirmed is left at its
                // default here.
                var statusToSet = new SignUpCountModel()
                {
                    SignUpStatus = new SignUpStatusModel()
                    {
                        Id = (int)BLL.SignUpStatusKind.Selected,
                        Name = name
                    },
                    Count = count,
                    Priority = priority
                };

                // Item1 is the confirmed entry or its placeholder, and Item2 is the combined
                // summary.
                var selectedItem = Tuple.Create(personSelected, statusToSet);
                
                // Ensures the merged row is inserted once, at the position of the first Selected
                // entry in priority order. Later Selected entries are absorbed into it rather than
                // listed.
                var selectedAdded = false;
                data.ForEachIfNotNull(x =>
                {
                    if (x.SignUpStatus.Kind == BLL.SignUpStatusKind.Selected)
                    {
                        if (!selectedAdded)
                        {
                            items.Add(selectedItem);
                        }

                        selectedAdded = true;
                    }
                    else
                    {
                        // Entries of other kinds pass through unchanged, without a summary.
                        items.Add(Tuple.Create(x, (SignUpCountModel)null));
                    }
                });
            }
            else
            {
                // Without confirmation every entry is listed as is.
                data.ForEachIfNotNull(x => { items.Add(Tuple.Create(x, (SignUpCountModel)null)); });
            }

            return items;
        }
        catch
        {
        }

        return null;
    }
    
    public static string RowPoolText(this CompetitionModel competition) => $"{competition.RowName} - {competition.PoolName}";
    
    /// <summary>
    /// Builds one line each for name, address and local city, then "zip city" when both exist, or
    /// whichever one is present. The final Trim drops the trailing newline. Returns null without a
    /// stadium and an empty string when every field is blank.
    /// </summary>
    public static string StadiumInfoText(this CompetitionModel competition)
    {
        if (competition.Stadium != null)
        {
            var stadium = competition.Stadium;
            var sb = new StringBuilder();

            if (stadium.Name.HasVisibleCharacters()) sb.AppendLine(stadium.Name);
            if (stadium.Address.HasVisibleCharacters()) sb.AppendLine(stadium.Address);
            if (stadium.LocalCity.HasVisibleCharacters()) sb.AppendLine(stadium.LocalCity);

            if (stadium.Zip.HasVisibleCharacters() && stadium.City.HasVisibleCharacters())
                sb.AppendLineWithFormat("{0} {1}", stadium.Zip, stadium.City);
            else if (stadium.Zip.HasVisibleCharacters()) sb.AppendLine(stadium.Zip);
            else if (stadium.City.HasVisibleCharacters()) sb.AppendLine(stadium.City);

            return sb.ToString().Trim();
        }

        return null;
    }
    
    
    /// <summary>
    /// Coach status rests only on a positive TeamPersonId.
    /// </summary>
    public static bool IsCoach(this TeamActivityTeamMemberPersonModel model) => model.TeamPersonId > 0;
    /// <summary>
    /// With no TeamActivityPerson an empty status model is returned. Otherwise a null status id
    /// becomes 0.
    /// </summary>
    public static SignUpStatusModel SignUpStatus(this TeamActivityTeamMemberPersonModel model)
    {
        if (model.TeamActivityPerson == null)
            return new SignUpStatusModel();
        else
            return new SignUpStatusModel()
            {
                Id = model.TeamActivityPerson.SignUpStatusId ?? 0,
                Name = model.TeamActivityPerson.SignUpStatusName,
                IsConfirmed = model.TeamActivityPerson.IsConfirmed
            };
    }
    
    /// <summary>
    /// Undefined when no TeamActivityPerson exists. Otherwise the id is converted to the enum, with
    /// null read as 0.
    /// </summary>
    public static SignUpStatusKind SignUpStatusKind(this TeamActivityTeamMemberPersonModel model)
    {
        if (model.TeamActivityPerson == null)
            return BLL.SignUpStatusKind.Undefined;
        else
            return NumberExtensions.ToEnum<SignUpStatusKind>(model.TeamActivityPerson.SignUpStatusId ?? 0);
    }
    
    public static SignUpStatusKind SignUpStatusKind(this TeamActivityPersonModel model)
    {
        return NumberExtensions.ToEnum<SignUpStatusKind>(model.SignUpStatusId ?? 0);
    }

    public static bool IsUndefined(this SignUpStatusKind status) => status == BLL.SignUpStatusKind.Undefined;
    public static bool IsUnsubscribed(this SignUpStatusKind status) => status == BLL.SignUpStatusKind.Unsubscribed;
    public static bool IsSubscribed(this SignUpStatusKind status) => status == BLL.SignUpStatusKind.Subscribed;
    public static bool IsAvailable(this SignUpStatusKind status) => status == BLL.SignUpStatusKind.Available;
    public static bool IsSelected(this SignUpStatusKind status) => status == BLL.SignUpStatusKind.Selected;
    public static bool IsSelectedConfirmed(this SignUpStatusKind status) => status == BLL.SignUpStatusKind.SelectedConfirmed;
    public static bool IsSelectedNotConfirmed(this SignUpStatusKind status) => status == BLL.SignUpStatusKind.SelectedNotConfirmed;
    public static bool IsTeamPersonSignOn(this SignUpStatusKind status) => status == BLL.SignUpStatusKind.TeamPersonSignOn;
    
    /// <summary>
    /// Converts the button id to the enum, reading null as 0.
    /// </summary>
    public static SignupStatusButton SignUpStatus(this TeamActivityPersonButtonModel model)
    {
        return NumberExtensions.ToEnum<SignupStatusButton>(model.SignupStatusButtonId ?? 0);
    }

    public static bool IsUndefined(this SignupStatusButton status) => status == SignupStatusButton.Undefined;
    public static bool IsUnsubscribe(this SignupStatusButton status) => status == SignupStatusButton.Unsubscribe;
    public static bool IsSubscribe(this SignupStatusButton status) => status == SignupStatusButton.Subscribe;
    public static bool IsAvailable(this SignupStatusButton status) => status == SignupStatusButton.Available;
    public static bool IsConfirmSelect(this SignupStatusButton status) => status == SignupStatusButton.ConfirmSelect;

    /// <summary>
    /// Red maps to Primary and Green to Success. Gray and any unlisted value both fall back to
    /// DarkGray.
    /// </summary>
    public static TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonConfiguration.ColorStyle ToButtonConfigurationColorStyle(this ColorStyle style)
    {
        return style switch
        {
            ColorStyle.Green => ControlConfiguration.ButtonConfiguration.ColorStyle.Success,
            ColorStyle.Yellow => ControlConfiguration.ButtonConfiguration.ColorStyle.Yellow,
            ColorStyle.Red => ControlConfiguration.ButtonConfiguration.ColorStyle.Primary,
            ColorStyle.Gray => ControlConfiguration.ButtonConfiguration.ColorStyle.DarkGray,
            _ => ControlConfiguration.ButtonConfiguration.ColorStyle.DarkGray
        };
    }
}
