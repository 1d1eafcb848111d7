/*
 * Shows one referee dialogue in one of two modes, chosen by whether ThreadId has a value. InitForm
 * must be called to fill the list; the constructors only set the id, the thread and the header. An
 * existing thread runs GetMessages, which fetches, sorts and renders the messages into
 * SectionedListItems. A new dialogue loads the unions and renders a single union row into the same
 * list. The composer submit sends either a reply or the thread-creating first message. A positive
 * returned id is stored in ThreadId, so IsNewDialog turns false and later submits become replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// One referee dialogue (a thread between the referee and a union): its messages, answered
    /// through the page's floating comment composer. Without a thread the page starts a new
    /// dialogue: the user picks the union, and the first message creates the thread.
    /// </summary>
    public class RefereeDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Only the ThreadModel constructor sets this; after the int constructor it stays null, so
        /// the header falls back to the create title.
        /// </summary>
        ThreadModel _thread;
        List<ThreadMessageModel> _messages;
        /// <summary>
        /// Null until LoadUnions has returned, which is why PickUnion checks it before use.
        /// </summary>
        List<UnionBaseModel> _unions;
        UnionBaseModel _selectedUnion;

        public ThreadModel Thread
        {
            get => _thread;
            private set => this.RaiseAndSetIfChanged(ref _thread, value);
        }

        /// <summary>
        /// Null means a new dialogue; it comes from a constructor or, after the first message
        /// creates the thread, from the server's returned id.
        /// </summary>
        public int? ThreadId { get; private set; }

        public List<ThreadMessageModel> Messages
        {
            get => _messages;
            private set => this.RaiseAndSetIfChanged(ref _messages, value);
        }

        public UnionBaseModel SelectedUnion
        {
            get => _selectedUnion;
            private set => this.RaiseAndSetIfChanged(ref _selectedUnion, value);
        }

        public bool IsNewDialog => !ThreadId.HasValue;

        public ReactiveCommand<Unit, List<ThreadMessageModel>> GetMessages { get; private set; }

        public RefereeDialogViewModel(int threadId) : this()
        {
            ThreadId = threadId;
            InitPageHeaderItems();
        }

        /// <summary>
        /// A null thread gives a null ThreadId, so the page opens as a new dialogue.
        /// </summary>
        public RefereeDialogViewModel(ThreadModel thread) : this()
        {
            Thread = thread;
            ThreadId = thread?.Id;
            InitPageHeaderItems();
        }

        RefereeDialogViewModel()
        {
            // Wrapping GetMessagesImpl in a command lets callers execute it and observe its result
            // or errors.
            GetMessages = ReactiveCommand.CreateFromTask(_ => GetMessagesImpl());
            AnalyticsTrackingSegment = TrackingAppSegment.DG;
        }

        public override string AnalyticsTrackingScreenName => IsNewDialog ? "RefereeDialog/New" : "RefereeDialog";

        protected override void InitPageHeaderItems()
        {
            // Returns early once header items exist, so a repeated call keeps the first header
            // instead of rebuilding it.
            if (PageHeaderItems != null)
            {
                return;
            }

            PageHeaderItems = new List<TileModel>
            {
                new TileModel
                {
                    CellIdentifier = TileIdentifier.PersonPageHeader.ToString(),
                    Extras = new PersonPageHeaderConfiguration
                    {
                        Person = AuthorizationUtils.LocalPerson,
                        ImageUrl = AuthorizationUtils.LocalUser.ProfileImage,
                        Title = Thread?.UnionName ?? TXT.Get("referee_dialog_create"),
                    }
                },
                new TileModel
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                },
            };
        }

        protected override bool IsFloatingCommentComposerInitiallyFocused() => IsNewDialog;

        /// <summary>
        /// Fills the list: the messages of an existing dialogue, or the union choice of a new one.
        /// </summary>
        public void InitForm()
        {
            if (IsNewDialog)
            {
                LoadUnions();
            }
            else
            {
                // The command does nothing until subscribed; GetMessagesImpl fills the list
                // itself, so the emitted value is not used here.
                GetMessages.Execute().Subscribe();
            }
        }

        async Task<List<ThreadMessageModel>> GetMessagesImpl()
        {
            IsBusy = true;
            // ThreadId.Value is only reached with an id present: InitForm checks IsNewDialog, and
            // the submit path sets ThreadId before reloading.
            var messages = await ServiceAPI.Communication.GetThreadMessageList(ThreadId.Value, AuthorizationUtils.LocalPerson.ID);
            IsBusy = false;

            // A null result counts as a failure and shows the error list; an empty list is a
            // success and shows the "none found" text instead.
            if (messages == null)
            {
                SectionedListItems = ListItemModelFactory.NoDataDescription.ErrorSectionedList();
                return null;
            }

            // Oldest message first, by Created.
            Messages = messages.OrderBy(x => x.Created).ToList();
            ShowMessages();
            return Messages;
        }

        void ShowMessages()
        {
            if (Messages.NullOrEmpty())
            {
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.Get("referee_dialogs_none_found"));
                return;
            }

            // ToList runs the Select at once, so the counter gives the messages 0, 1, 2, … in
            // sorted order, all in section 0.
            var row = 0;
            SectionedListItems = new List<List<ListItemModel>>
            {
                Messages.Select(message => new ListItemModel
                {
                    IndexPath = new AlreTor.BLL.DataSet.IndexPath(row++, 0),
                    Payload = message,
                    CellIdentifier = TileIdentifier.ThreadMessage.ToString(),
                    Extras = new ThreadMessageTileConfiguration(TileIdentifier.ThreadMessage)
                    {
                        ShowVisualClickEffect = false
                    }
                }).ToList()
            };
        }

        async void LoadUnions()
        {
            IsBusy = true;
            _unions = await ServiceAPI.Communication.GetRefereeUnionList(AuthorizationUtils.LocalPerson.ID);
            IsBusy = false;

            // Null and empty lists both show the server error text and no union row. PickUnion
            // then has nothing to offer, and a submit returns without sending.
            if (_unions.NullOrEmpty())
            {
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.ServerCommunicationErrorMessage);
                return;
            }

            // A single union is preselected, so the first message can be sent without picking;
            // with several, SelectedUnion stays null until one is chosen.
            if (_unions.Count == 1)
            {
                SelectedUnion = _unions[0];
            }

            ShowUnionChoice();
        }

        void ShowUnionChoice()
        {
            // Rebuilt after every pick so the row title shows the current union; the chevron
            // appears only when there is more than one union to choose from.
            SectionedListItems = new List<List<ListItemModel>>
            {
                new List<ListItemModel>
                {
                    new ListItemModel
                    {
                        IndexPath = new AlreTor.BLL.DataSet.IndexPath(0, 0),
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        Title = SelectedUnion?.Name ?? TXT.Get("choose"),
                        Subtitle = TXT.Get("union"),
                        ShowChevron = _unions.Count > 1,
                        ClickAction = PickUnion,
                        TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    }
                }
            };
        }

        void PickUnion()
        {
            if (_unions.NullOrEmpty())
            {
                return;
            }

            var items = _unions.Select(union => new PickerSheetListItemModel
            {
                Title = union.Name,
                Payload = union,
                ItemSelected = x =>
                {
                    // Picking stores the union and redraws the row; nothing is sent until the next
                    // submit.
                    SelectedUnion = (UnionBaseModel)((PickerSheetListItemModel)x).Payload;
                    ShowUnionChoice();
                }
            }).ToArray();

            // With no union chosen yet, IndexOf gives -1.
            RequestPickerSheet(TXT.Get("union"), items, _unions.IndexOf(SelectedUnion));
        }

        /// <summary>
        /// Sends the composer's text and image: a reply in an existing dialogue, or the first
        /// message of a new one, which creates the thread with the chosen union.
        /// </summary>
        protected override async void HandleFloatingCommentComposerSubmit(CommentStreamViewModel.AddCommentViewInteraction viewInteraction)
        {
            // Both values are null when the interaction carries no comment; with neither text nor
            // image, the composer is cleared and closed without a request.
            var text = viewInteraction.Comment?.Comment;
            var imageData = viewInteraction.Comment?.ImageData;
            if (!text.HasVisibleCharacters() && !imageData.HasVisibleCharacters())
            {
                viewInteraction.Reset?.Invoke();
                viewInteraction.Exit?.Invoke();
                return;
            }

            if (IsNewDialog && SelectedUnion == null)
            {
                // The composer is not reset here, so the typed text is still there to submit after
                // a union is picked.
                PickUnion();
                return;
            }

            // An image is wrapped only when data is present, and text may be null when only an
            // image is sent.
            var image = imageData.HasVisibleCharacters() ? new ImageStream(imageData) : null;
            var personId = AuthorizationUtils.LocalPerson.ID;

            IsBusy = true;
            var response = IsNewDialog
                ? await ServiceAPI.Communication.InsertThread(personId, text, SelectedUnion.Id, image)
                : await ServiceAPI.Communication.InsertThreadMessage(ThreadId.Value, personId, text, image);
            IsBusy = false;

            // On failure the composer keeps its content for another try; the server's message is
            // shown when the response has one.
            if (response == null || !response.IsSuccess)
            {
                ShowAlertDialog(response?.MessageText ?? TXT.ServerCommunicationErrorMessage, TXT.Error, TXT.Ok);
                return;
            }

            viewInteraction.Reset?.Invoke();
            // Published after both a new thread and a reply, for any subscriber of the
            // "RefereeDialogListIsDirty" key.
            RxMessageBus.SendMessage(true, "RefereeDialogListIsDirty");

            if (IsNewDialog)
            {
                // A positive ReturnValue is taken as the new thread's id. Otherwise there is no id
                // to load messages by, because GetMessagesImpl needs ThreadId.Value, so the
                // composer closes and the page pops one level.
                if (response.ReturnValue > 0)
                {
                    ThreadId = response.ReturnValue;
                }
                else
                {
                    viewInteraction.Exit?.Invoke();
                    RequestPopLevels(1);
                    return;
                }
            }

            // The whole list is fetched again so the sent message appears in its sorted place.
            GetMessages.Execute().Subscribe();
        }
    }
}
