/*
 * Records one deposit on a team activity: the person, a status text, the amount, whether it may be
 * deleted, and when it was created.
 */
using Newtonsoft.Json;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class TeamActivityDepositModel
    {
        public int Id { get; set; }
        public Person.PersonModel Person { get; set; }
        public string StatusText { get; set; }
        public decimal Amount { get; set; }
        public bool AllowDelete { get; set; }
        public DateTime Created { get; set; }
    }
}
