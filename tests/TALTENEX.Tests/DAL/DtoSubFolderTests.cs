/*
 * Checks DTOs kept in subfolders. A page notification is read from JSON, with its level as a
 * number and its buttons under lButtons. DBReturnStatus factories create failures that each carry
 * a fixed negative code and never report success.
 */
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PageNotification;
using Xunit;

namespace TALTENEX.Tests.DAL
{
    public class DtoSubFolderTests
    {
        [Fact]
        public void PageNotification_ReadsButtonsFromLButtonsAndLevelFromItsNumber()
        {
            // The level is sent as the number 2 rather than by name.
            var json = "{\"NotificationLevel\":2,\"Header\":\"Betaling\",\"lButtons\":[{\"Text\":\"Betal\",\"Link\":\"app://pay/7\"}]}";

            var model = new ServiceProxy<string>().ParseResponse<PageNotificationModel>(json);

            // The number 2 maps to NotificationLevel.Warning.
            Assert.Equal(NotificationLevel.Warning, model.NotificationLevel);
            Assert.Equal("app://pay/7", Assert.Single(model.Buttons).Link);
        }

        [Fact]
        public void DBReturnStatus_FailuresCarryTheirCodesAndAreNeverSuccess()
        {
            var fromException = DBReturnStatus.FromException(new InvalidOperationException("boom"));
            var nullResponse = DBReturnStatus.FromNullResponse();
            var cancelled = DBReturnStatus.FromUserCancelledOperation();

            // An exception gives code -100 and keeps the exception's message as MessageText.
            Assert.Equal((-100, "boom", false), (fromException.ReturnValue, fromException.MessageText, fromException.IsSuccess));
            // A null response gives -101 and sets the NullResponse flag.
            Assert.Equal((-101, true, false), (nullResponse.ReturnValue, nullResponse.NullResponse, nullResponse.IsSuccess));
            // A user-cancelled operation gives -200.
            Assert.Equal((-200, false), (cancelled.ReturnValue, cancelled.IsSuccess));
        }
    }
}
