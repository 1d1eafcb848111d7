/*
 * Shows everyone a sent message went to, together with their delivery status. The constructor sets
 * the localized title, the receiver list and the analytics segment. Later assignments to Receivers
 * notify bound views.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.Analytics;
using System.Collections.Generic;
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MessageCenterSentRecieverViewModel : ViewModelBase
    {
        public const string InfoText = "Her vises alle personer beskeden er sendt til samt status for levering.";

        private List<MessageSentRecieverDTO> receivers;
        public List<MessageSentRecieverDTO> Receivers
        {
            get => receivers;
            set => this.RaiseAndSetIfChanged(ref receivers, value);
        }

        public MessageCenterSentRecieverViewModel(List<MessageSentRecieverDTO> receivers)
        {
            ViewTitle = TXT.Get("receivers");
            Receivers = receivers;
            AnalyticsTrackingSegment = TrackingAppSegment.BC;
        }
    }
}
