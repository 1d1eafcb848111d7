/*
 * Holds a person's deposit total excluding the administration fee, with a creation time.
 */
using Newtonsoft.Json;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class TeamActivityDepositPersonModel
    {
        public Person.PersonModel Person { get; set; }
        /// <summary>
        /// Per its name the total leaves out the fee. This type does no arithmetic of its own.
        /// </summary>
        public decimal TotalWithoutAdminFee { get; set; }
        public DateTime Created { get; set; }
    }
}
