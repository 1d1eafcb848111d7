/*
 * Models for sign-up counts per status. Each count has a status, a count, an optional total and a
 * priority. The status model maps its Id to a SignUpStatusKind.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    using global::AlreTor.BLL;

    public class SignUpCountModel
    {
        public SignUpStatusModel SignUpStatus { get; set; }

        public int Count { get; set; }

        public int? TotalCount { get; set; }

        public int Priority { get; set; }
    }

    public class SignUpStatusModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool? IsConfirmed { get; set; }
        public string ConfirmedText { get; set; }
        /// <summary>
        /// Computed on every read from Id, so it is never stored and always follows the current Id.
        /// </summary>
        public SignUpStatusKind Kind => this.Id.ToEnum<SignUpStatusKind>();
    }

    public class SignUpTypeModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
