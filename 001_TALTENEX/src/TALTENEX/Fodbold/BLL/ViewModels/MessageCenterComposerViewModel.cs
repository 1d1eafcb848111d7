/*
 * Drives a message composer that searches for recipients. The constructor either loads the HO
 * message templates or fills in a reply from the original message, then watches SearchString. The
 * first non-blank search text starts one fetch of the receiver list, which is kept in
 * MessageReceivers. The didSearch flag, shared between that subscription and
 * GetMessageReceiverListImpl, decides whether later texts fetch again. Each text change and each
 * completed fetch filters the cached receivers into SearchedRecipients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MessageCenterComposerViewModel : MessageCenterSearchRecipientsViewModelBase
    {
        /// <summary>
        /// Set by the search subscription when it starts a fetch; the fetch sets it back to false
        /// when it gets no list.
        /// </summary>
        private bool didSearch;

        #region SearchStringProperty

        [Reactive] public string SearchString { get; set; }

        #endregion

        #region SearchedRecipientsProperty

        [Reactive]
        public List<MessageReceiverDTO> SearchedRecipients { get; set; }

        #endregion

        #region IsBusySearchingProperty

        [Reactive]
        public bool IsBusySearching { get; set; }

        #endregion

        #region Inits

        public MessageCenterComposerViewModel(MessageCenterComposerConfiguration configuration) : base(configuration, new List<MessageReceiverDTO>())
        {
            Configuration = configuration;

            // An HO configuration with an ActivityID above zero loads templates and skips the
            // reply setup, even when its mode is Reply.
            if (configuration is MessageCenterComposerConfigurationHO hoCfg && hoCfg.ActivityID > 0)
            {
                GetHOMessageTemplateList.Execute().Subscribe();
            }

            // setup reply mode
            else if (configuration.ComposerMode == MessageCenterComposerMode.Reply)
            {
                // Reply mode requires the configuration to be a
                // MessageCenterComposerConfigurationReply; any other type throws
                // InvalidCastException here.
                var cfg = (MessageCenterComposerConfigurationReply)configuration;

                const string REPLY = "SV: ";

                // The comparison is ordinal and case-sensitive, so "Kamp" becomes "SV: Kamp", "SV:
                // Kamp" stays as it is, and "sv: Kamp" gets a second prefix.
                ComposeSubject = cfg.OriginalMessage.Subject.StartsWith(REPLY, StringComparison.Ordinal)
                    ? cfg.OriginalMessage.Subject
                    : REPLY + cfg.OriginalMessage.Subject;
                // The reply text starts with HTML spacing and a rule that separate the original
                // message text from the new text.
                ComposeMessageReplyText = "<br/><br/><hr/><br/>" + cfg.OriginalMessage.MessageText;
                // the receiver dto is wrapped around the original sender instead of retrieving it from the server again
                SelectedRecipients = new List<MessageReceiverDTO>
                {
                    new MessageReceiverDTO
                    {
                        Person = cfg.OriginalMessage.SentFrom
                    }
                };
            }

            // bind search text
            this.WhenAnyValue(vm => vm.SearchString)
                .SkipWhile(x => x.IsNullEmptyOrWhiteSpace())
                .Subscribe(x =>
                {
                    // The recipient list is fetched only once, on the first real search text (and
                    // again on the next one after a failed fetch); later keystrokes only filter.
                    if (didSearch == false)
                    {
                        GetMessageReceiverList.Execute().Subscribe();
                        didSearch = true;
                    }

                    // On the first text the fetch is still running, so this usually does nothing;
                    // the fetch calls UpdateSearch itself when it completes.
                    if (MessageReceivers.NotNullAndAny())
                    {
                        UpdateSearch();
                    }
                });

            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        }

        #endregion

        #region GetRecipients

        protected override async Task<List<MessageReceiverDTO>> GetMessageReceiverListImpl()
        {
            try
            {
                // so far only fetching for a HO team is supported
                List<MessageReceiverDTO> receivers = null;

                // Only HO configurations fetch anything; any other type leaves receivers null,
                // which resets didSearch.
                if (Configuration is MessageCenterComposerConfigurationHO cfg)
                {
                    receivers =
                        await ServiceAPI.MessageCenter.GetMessageReceiverListHO(Name, cfg.TeamID,
                            cfg.ClubGuid, true, true, true, cfg.ActivityID, 0, -1);
                }

                // A failed fetch (null) lets the next search text fetch again.
                didSearch = receivers != null;

                // A non-null but empty list keeps didSearch true, so no new fetch happens, and
                // MessageReceivers keeps its earlier value.
                if (receivers.NotNullAndAny())
                {
                    MessageReceivers = receivers;

                    UpdateSearch();
                }
                else if (Global.IsDevDebug)
                {
                    AlreTor.BLL.RxUI.RxInteraction.Command.ShowAlertDialog("Ingen modtagere fundet",
                        TXT.Get("info"));
                }

                // Falls back to the existing cache, or an empty list, so the command never returns
                // null.
                return MessageReceivers ?? new List<MessageReceiverDTO>();
            }
            catch
            {
                return new List<MessageReceiverDTO>();
            }
        }

        #endregion

        #region Search

        /// <summary>
        /// Alternative to UpdateSearch that keeps receivers passing IsFuzzySearchMatch and ranks
        /// them by score, highest first.
        /// </summary>
        private void UpdateSearch_Fuzzy()
        {
            if (SearchString.HasVisibleCharacters() && MessageReceivers.NotNullAndAny())
            {
                var fuzzyHolders = new List<FuzzySearchMatchHolder<MessageReceiverDTO>>();

                MessageReceivers.ForEach(x =>
                {
                    if (SearchString.IsFuzzySearchMatch(x.Person.FullName, out int score))
                    {
                        fuzzyHolders.Add(new FuzzySearchMatchHolder<MessageReceiverDTO>(x, score));
                    }
                });

                if (fuzzyHolders.Any())
                {
                    SearchedRecipients = fuzzyHolders.OrderByDescending(x => x.Score).Select(x => x.Data).ToList();
                }
                else
                {
                    SearchedRecipients = new List<MessageReceiverDTO>();
                }

                var names = "";
                // Writes the matched names to the console as one comma-terminated line.
                SearchedRecipients.ForEach(x => { names += x.Person.FullName + ","; });
                Console.WriteLine(names);

                return;
            }

            SearchedRecipients = new List<MessageReceiverDTO>();
        }

        /// <summary>
        /// Matches by case-insensitive substring after spaces are removed from both sides, so
        /// "nshan" finds "Jens Hansen" through "jenshansen". The matches are sorted by full name in
        /// ascending order.
        /// </summary>
        private void UpdateSearch()
        {
            if (SearchString.HasVisibleCharacters() && MessageReceivers.NotNullAndAny())
            {
                var holders = new List<FuzzySearchMatchHolder<MessageReceiverDTO>>();

                MessageReceivers.ForEach(x =>
                {
                    if (x.Person.FullName.Replace(" ", "").ToLower().Contains(SearchString.Replace(" ", "").ToLower()))
                    {
                        holders.Add(new FuzzySearchMatchHolder<MessageReceiverDTO>(x));
                    }
                });

                if (holders.Any())
                {
                    SearchedRecipients = holders.OrderBy(x => x.Data.Person.FullName).Select(x => x.Data).ToList();
                }
                else
                {
                    SearchedRecipients = new List<MessageReceiverDTO>();
                }

                var names = "";
                SearchedRecipients.ForEach(x => { names += x.Person.FullName + ","; });
                Console.WriteLine(names);

                return;
            }

            // A blank search text or an empty receiver cache clears the results.
            SearchedRecipients = new List<MessageReceiverDTO>();
        }

        #endregion
    }
}
