using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity;

using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class HOTeamActivityExtensions
    {
        #region Methods

        public static PersonActivityType TypeIdAsEnum(this TeamActivity teamActivity)
        {
            // A TypeId with no matching PersonActivityType depends on ToEnum's own handling.
            return teamActivity.TypeId.ToEnum<PersonActivityType>();
        }

        #endregion
    }
}
