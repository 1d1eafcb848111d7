using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL
{
    public static class HOTeamDTOExtensions
    {
        #region Methods

        /// <summary>
        /// Unknown roles give an empty string rather than throwing.
        /// </summary>
        public static string DisplayText(this HOTeamDTO.TeamRole role)
        {
            switch (role)
            {
                case HOTeamDTO.TeamRole.Coach: return "Træner";
                case HOTeamDTO.TeamRole.Player: return "Spiller";
                case HOTeamDTO.TeamRole.ContactPerson: return "Kontaktperson";
                default: return "";
            }
        }

        /// <summary>
        /// Same labels as the HOTeamDTO.TeamRole overload; keep both in step.
        /// </summary>
        public static string DisplayText(this TeamRole role)
        {
            switch (role)
            {
                case TeamRole.Coach: return "Træner";
                case TeamRole.Player: return "Spiller";
                case TeamRole.ContactPerson: return "Kontaktperson";
                default: return "";
            }
        }

        #endregion
    }
}
