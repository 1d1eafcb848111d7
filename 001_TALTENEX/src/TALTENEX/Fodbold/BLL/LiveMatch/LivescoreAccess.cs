using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

namespace TALTENEX.Fodbold.BLL.LiveMatch
{
    /// <summary>
    /// Holder adgangdkontrol for Livescore
    /// </summary>
    public class LivescoreAccess
    {
        /// <summary>
        /// The order is Undefined, Limited, Full, so Undefined is the default value.
        /// </summary>
        public enum AccessLevel
        {
            /// <summary>
            /// Userdata er ikke hentet fra server
            /// </summary>
            Undefined,
            /// <summary>
            /// Reporter har rettigheder til yderligere 1 dag før og efter eget hold har spillet
            /// </summary>
            Limited,
            /// <summary>
            /// Reporter har fuld adgang
            /// </summary>
            Full
        }

        /// <summary>
        /// Person who reports the livescore; ReporterIsMe marks the current user as that person.
        /// </summary>
        public PersonDTO Reporter { get; set; }
        public bool ReporterIsMe { get; set; }
        public AccessLevel Level { get; set; }

        public LivescoreAccess()
        {

        }
    }
}
