namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity
{
    public static class ActivityTypeExtensions
    {
        /// <summary>
        /// The type's name in capitals, as the activity tiles show it, e.g. "DOMMERKAMP".
        /// </summary>
        public static string ToUppercaseString(this ActivityType type) => type.ToString().ToUpperInvariant();
    }
}
