/*
 * Describes a page header image by page name and optional team, pool, club, match and KO
 * identifiers, built as a remote-URL image reference with no address passed to the base.
 */
using AlreTor.BLL.Media;
using System;

namespace TALTENEX.Fodbold.BLL.Media
{
    public class PageHeaderImageReference : ImageReference
    {
        public string PageName { get; set; }

        public int TeamId { get; set; }

        public int PoolId { get; set; }

        public int ClubId { get; set; }

        public int MatchId { get; set; }

        public int KOTeamId { get; set; }

        public Guid KOClubId { get; set; }

        public bool IsKOClubTeam
        {
            // True when either KO identifier is set. For example, KOTeamId 0 with an empty Guid
            // gives false, and KOTeamId 5 gives true.
            get { return KOTeamId > 0 || KOClubId != Guid.Empty; }
        }

        public PageHeaderImageReference(string pageName) : base(null, ReferenceType.RemoteUrl)
        {
            this.PageName = pageName;
        }
    }
}
