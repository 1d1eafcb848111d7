/*
 * Extends TeamActivityModel with what a detail view shows. It adds the type name and team alias,
 * conflict state and its text, and display texts for visibility, hidden selection and open
 * sign-up. It also adds the linked match and competition, sign-up counts per group, attached
 * files, and an optional opponent team id. It inherits the computed Type and SignUpType properties
 * unchanged.
 */
using System.Collections.Generic;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class TeamActivityDetailModel : TeamActivityModel
    {
        public string TypeName { get; set; }
        public string TeamAlias { get; set; }
        public bool HasConflict { get; set; }
        public bool IsVisibleOnly { get; set; }
        public string IsVisibleOnlyText { get; set; }
        public string HideSelectionText { get; set; }
        public string IsOpenSignUpText { get; set; }
        public string IsOpenSignUpTaskText { get; set; }
        public MatchExtended Match { get; set; }
        public CompetitionModel Competition { get; set; }
        public ConflictTextModel ConflictText { get; set; }
        public List<SignUpCountModel> SignUpCountList { get; set; }
        public List<FilesModel> FileList { get; set; }
        /// <summary>
        /// Nullable, so activities without an opponent, or where the id is not known, can leave it
        /// null.
        /// </summary>
        public int? OpponentFodaTeamId { get; set; }
    }
}
