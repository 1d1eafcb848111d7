/*
 * Holds club settings keyed by a Guid ClubId, with a separate integer FodaClubId and two
 * permission flags.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    /// <summary>
    /// The Guid and the integer id are two separate identifiers, and nothing here keeps them in
    /// step.
    /// </summary>
    public class KOClub
    {
        public Guid ClubId { get; set; }
        public int FodaClubId { get; set; }
        public bool DisallowPracticeMatch { get; set; }
        public bool ApproveTeamPersonInvites { get; set; }
    }
}
