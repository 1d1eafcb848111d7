/*
 * Holds a team record with its owning club Guid, a local-referee practice match rule, and payment
 * settings.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class KOTeam
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// This is a Guid, the same type as KOClub.ClubId, while the team's own Id is an int.
        /// </summary>
        public Guid KOClubId { get; set; }
        public bool OnlyCreatePracticeMatchWithLocalRef { get; set; }
        public bool AllowPayment { get; set; }
        /// <summary>
        /// Nullable, so "no fee set" (null) is kept apart from a fee of zero.
        /// </summary>
        public decimal? AdministrationFee { get; set; }
        public string PaymentText { get; set; }
    }
}
