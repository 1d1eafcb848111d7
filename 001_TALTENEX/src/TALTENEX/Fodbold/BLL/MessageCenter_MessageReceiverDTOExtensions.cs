/*
 * Builds a composite receiver key for a message receiver from the person id, the role and any
 * related person ids, joined by underscores.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using System;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL
{
    public static class MessageCenter_MessageReceiverDTOExtensions
    {
        public static void UpdateReceiverID(this MessageReceiverDTO messageReceiver)
        {
            try
            {
                // Example: person 42 with a role that formats as "Coach" and relation ids 7 and 9
                // gives "42_Coach_7_9"; with no relation ids the key stays "42_Coach". Any
                // exception, such as one from a null Person, is written to the console and
                // swallowed. ReceiverID then keeps whatever value it held when the exception was
                // thrown.
                messageReceiver.ReceiverID = $"{messageReceiver.Person.ID}_{messageReceiver.Role}";
                messageReceiver.RelationPersonId?.ForEach(x =>
                {
                    messageReceiver.ReceiverID += $"_{x}";
                });
            }
            catch (Exception ex)
            {
                ex.WriteToConsole();
            }
        }
    }
}
