/*
 * Describes one person's sign-up to a team activity: status, confirmation, payment, who created it
 * and when, the full activity detail, and the action buttons the person can use. Each button
 * carries an optional target status id, payment and refund flags, and its label and confirm texts.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class TeamActivityPersonButtonModel
    {
        /// <summary>
        /// Nullable, so a button can exist without pointing to a sign-up status.
        /// </summary>
        public int? SignupStatusButtonId { get; set; }
        public bool IsPaymentRequired { get; set; }
        public bool IsRefundable { get; set; }
        public string ButtonText { get; set; }
        public string ConfirmText { get; set; }
    }

    public class TeamActivityPersonModel
    { 
        /// <summary>
        /// Nullable, so a person who has not signed up can be shown with no id.
        /// </summary>
        public int? Id { get; set; }
        public int? SignUpStatusId { get; set; }
        public string SignUpStatusName { get; set; }
        public bool IsConfirmed { get; set; }
        public bool HasPayment { get; set; }
        public decimal? PaymentAmount { get; set; }
        public string PaymentStatusText { get; set; }
        public PersonModel CreatedByPerson { get; set; }
        public DateTime Created { get; set; }
        public TeamActivityDetailModel TeamActivity { get; set; }
        /// <summary>
        /// Json.NET maps this list to the JSON key "lButtons", not "Buttons".
        /// </summary>
        [JsonProperty("lButtons")]
        public List<TeamActivityPersonButtonModel> Buttons { get; set; }
    }
}
