using System;
using System.Net;
using System.Text;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService
{
    /// <summary>
    /// The app service's sign-in (the hosts in Lib send it), and per service area whether its DTOs
    /// talk to the test service (ServiceInfo.DefaultTestService) instead of the default one.
    /// </summary>
    public static class Config
    {
        private const string UserName = "AppService";
        private const string Password = "<service-password>";

        public static NetworkCredential GetCredentials()
        {
            return new NetworkCredential(UserName, Password);
        }

        /// <summary>
        /// Basic authentication with the credentials of GetCredentials.
        /// </summary>
        public static RequestHttpHeader GetAuthorizationHeader()
        {
            var credentials = GetCredentials();
            var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials.UserName + ":" + credentials.Password));
            return new RequestHttpHeader("Authorization", "Basic " + token);
        }

        /// <summary>
        /// A DTO built for an area takes its IsTest from the area's flag when it is made.
        /// </summary>
        public static class Test
        {
            public static bool Club { get; set; }
            public static bool Exercise { get; set; }
            public static bool HO { get; set; }
            public static bool LiveMatch { get; set; }
            public static bool Match { get; set; }
            public static bool MatchProgram { get; set; }
            public static bool MatchReport { get; set; }
            public static bool MessageCenter { get; set; }
            public static bool NTeam { get; set; }
            public static bool News { get; set; }
            public static bool Referee { get; set; }
            public static bool Row { get; set; }
            public static bool SharedInformation { get; set; }
            public static bool SponsorBanner { get; set; }
            public static bool Stadium { get; set; }
            public static bool Team { get; set; }
            public static bool TeamCard { get; set; }
            public static bool TeamFormation { get; set; }
            public static bool UpdateDevice { get; set; }
            public static bool User { get; set; }
            public static bool UserContent { get; set; }
            public static bool UserMenu { get; set; }
            public static bool UserTeam { get; set; }
            public static bool UserType { get; set; }

            /// <summary>
            /// Setting it sets every area; it reads true only when every area is set.
            /// </summary>
            public static bool All
            {
                get
                {
                    return Club && Exercise && HO && LiveMatch && Match && MatchProgram && MatchReport && MessageCenter
                        && NTeam && News && Referee && Row && SharedInformation && SponsorBanner && Stadium && Team
                        && TeamCard && TeamFormation && UpdateDevice && User && UserContent && UserMenu && UserTeam && UserType;
                }
                set
                {
                    Club = Exercise = HO = LiveMatch = Match = MatchProgram = MatchReport = MessageCenter = value;
                    NTeam = News = Referee = Row = SharedInformation = SponsorBanner = Stadium = Team = value;
                    TeamCard = TeamFormation = UpdateDevice = User = UserContent = UserMenu = UserTeam = UserType = value;
                }
            }
        }
    }
}
