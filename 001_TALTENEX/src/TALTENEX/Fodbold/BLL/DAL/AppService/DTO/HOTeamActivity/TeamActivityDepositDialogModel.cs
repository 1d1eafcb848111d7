/*
 * Holds the text for a deposit dialog, the bank registration and account numbers, and whether a
 * request can be made.
 */
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class TeamActivityDepositDialogModel
    {
        public string Text { get; set; }
        public string BankRegNo { get; set; }
        public string BankAccountNo { get; set; }
        public bool IsRequestAvailable { get; set; }
    }
}
