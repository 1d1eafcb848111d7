using System.Collections.Generic;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.Payment;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    public class BllFolderRulesTests
    {
        [Fact]
        public void Payment_registers_one_session_per_url_and_finds_only_pending_ones()
        {
            var manager = PaymentManager.Instance;
            var url = "https://pay.example/" + System.Guid.NewGuid();

            Assert.True(manager.RegisterPayment(new PaymentRequestInfo { PaymentUrl = url }, out var session));
            Assert.False(manager.RegisterPayment(new PaymentRequestInfo { PaymentUrl = url }, out var again));
            Assert.Same(session, again);
            Assert.Same(session, manager.GetSession(session.Identifier));

            session.Cancel();
            Assert.Null(manager.GetSession(session.Identifier));
            Assert.Same(session, manager.GetSession(session.Identifier, requirePending: false));
            Assert.True(manager.RemoveSession(session.Identifier));
            Assert.False(manager.RemoveSession(session.Identifier));
        }

        [Fact]
        public void Match_page_request_addresses_the_match_page_with_its_ids_and_own_identifier()
        {
            var first = new MatchPageRequest(matchId: 812, poolId: 33, teamId: 7);
            var second = new MatchPageRequest(812, 33);

            Assert.Equal(("MatchPage", global::AlreTor.BLL.PagePresentationMode.Push), (first.PageName, first.PresentationMode));
            Assert.Equal((812, 33, (int?)7), (first.MatchId, first.PoolId, first.TeamId));
            Assert.Null(second.TeamId);
            Assert.NotEqual(first.Identifier, second.Identifier);
        }

        [Fact]
        public void Match_contact_is_texted_or_mailed_only_with_consent_but_can_be_called()
        {
            var contact = new MatchContactDTO { Person = new PersonDTO { Mobile = "20304050", Email = "a@b.dk", RecieveEmailAndSMS = false } };
            Assert.Equal((false, false, true, true),
                (ContactUtils.HasSMS(contact), ContactUtils.HasEmail(contact), ContactUtils.HasPhoneNumber(contact), ContactUtils.IsReachable(contact)));

            contact.Person.RecieveEmailAndSMS = true;
            Assert.True(ContactUtils.HasSMS(contact) && ContactUtils.HasEmail(contact));
            Assert.False(ContactUtils.IsReachable("no contact"));
        }

        [Fact]
        public void Notification_setting_names_the_channels_that_are_on()
        {
            var setting = new NotificationSetting
            {
                TypeList = new List<NotificationSettingCommunicationType>
                {
                    new() { CommunicationName = "Push", IsSignOff = true, UserSettingId = 0 },
                    new() { CommunicationName = "Mail", IsSignOff = true, UserSettingId = 4 },
                    new() { CommunicationName = "SMS", IsSignOff = false, UserSettingId = 7 },
                }
            };
            Assert.Equal("Push, SMS", setting.TypeCommunicationNames());

            setting.TypeList.RemoveAt(2);
            setting.TypeList.RemoveAt(0);
            Assert.Equal(TXT.Get("messagesettings_off"), setting.TypeCommunicationNames());
        }
    }
}
