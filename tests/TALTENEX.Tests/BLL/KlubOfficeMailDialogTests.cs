/*
 * Compares the mail dialog setup built for a practice match with the one built by the view
 * interaction, checking which features each offers.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.KlubOffice;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    public class KlubOfficeMailDialogTests
    {
        [Fact]
        public void A_practice_match_mail_offers_no_cc_while_a_resignation_mail_does()
        {
            var receivers = new MailRecieversModel();

            var practiceMatch = KlubOfficeMailDialogConfiguration.CreatePracticeMatch(receivers, []);
            var resignation = new KlubOfficeMailDialogViewInteraction(receivers, []).MailDialogConfiguration;

            Assert.False(practiceMatch.HasFeature_SendCc);
            Assert.True(practiceMatch.HasFeature_Templates);
            Assert.True(resignation.HasFeature_SendCc);
            // The configuration keeps the same receivers object it was given, not a copy.
            Assert.Same(receivers, resignation.MailRecievers);
        }
    }
}
