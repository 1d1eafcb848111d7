/*
 * Turns a flat list of comment models into a threaded stream that a list can show, and starts
 * adding and deleting comments. Assigning Comments while ShowTreeStructure is on runs
 * BuildCommentTree. That method groups replies under their top-level comment, orders the groups by
 * latest activity and passes the result to WrapAndPublish, which wraps each comment as a list
 * item, puts an input row first and publishes everything through FlatListItems. A tap on the input
 * row, a reply button or a long press leads to BeginAddComment or BeginDeleteComment, which open a
 * view interaction or a confirmation dialog. The actual saving and deleting are left to
 * SubmitComment and DeleteComment, which are empty here, and permissions come from the
 * CommentFeatures flags and the person ID read by UpdateUserInfo.
 */
using TALTENEX.Fodbold.BLL.CommentStream;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class CommentStreamViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing store for Comments; in tree mode it holds the rebuilt, flattened tree, not the
        /// list that was assigned.
        /// </summary>
        private List<CommentModel> _comments;
        private List<int> _commentsDiffIndexes;
        /// <summary>
        /// Filled by UpdateUserInfo through out parameters; _personId is what CanDelete compares
        /// with a comment's author.
        /// </summary>
        private int _userId;
        private long _personId;
        private bool _userLoggedIn;
        private CommentModel _viewingComment;
        private AddCommentViewInteraction _addCommentViewInteraction;

        public List<CommentModel> Comments
        {
            get
            {
                return _comments;
            }
            set
            {
                // The tree is built before the change check, so the stored value is the new list
                // from BuildCommentTree, which also republishes FlatListItems; with
                // ShowTreeStructure off the list is stored as given and FlatListItems is not
                // touched here.
                if (ShowTreeStructure)
                {
                    value = BuildCommentTree(value);
                }
                this.RaiseAndSetIfChanged(ref _comments, value);
            }
        }

        [Reactive] public CommentModel WorkingComment { get; set; }

        public CommentModel ViewingComment
        {
            get
            {
                return _viewingComment;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _viewingComment, value);
                // Narrows the stream to the one viewed comment by going through the Comments
                // setter, so tree mode applies to it as well.
                Comments = new List<CommentModel>() { value };
            }
        }

        public bool IsPopulatingNewComment { get; set; } = false;
        public CommentFeatureFlags CommentFeatures { get; set; }
        /// <summary>
        /// Read on each Comments assignment, so it must be set before Comments is assigned to take
        /// effect.
        /// </summary>
        public bool ShowTreeStructure { get; set; }

        public bool UserLoggedIn
        {
            get
            {
                return _userLoggedIn;
            }
            set
            {
                _userLoggedIn = value;
            }
        }

        public ReactiveCommand<Unit, bool> AcceptUserCommentAcknowledgement { get; private set; }
        public ReactiveCommand<Unit, bool> RejectUserCommentAcknowledgement { get; private set; }

        public string PrivateOptionName { get; set; } = "Privat";
        public string PrivateDisplayName { get; set; } = "Privat";


        public CommentStreamViewModel(CommentFeatureFlags features)
        {
            // User and person IDs are read only here and in later UpdateUserInfo calls; CanDelete
            // uses the stored person ID, so it must be refreshed after a login change.
            UpdateUserInfo();
            CommentFeatures = features;
        }

        public bool CanModifyComment(CommentModel comment)
        {
            // True when this comment can be deleted, or when liking or reporting is enabled at
            // all; the like and report part does not depend on the comment.
            return CanDelete(comment) || CanLike || CanReport;
        }

        /// <summary>
        /// Allows deletion only of a non-main comment, only with the DeleteOwn flag set, only when
        /// HOCommentType is at most 1, and only when the creator's person ID equals the stored
        /// _personId; a missing CreatedBy or Person gives false.
        /// </summary>
        public bool CanDelete(CommentModel comment)
        {

            if (comment.IsMainComment)
            {
                return false;
            }

            if (!CommentFeatures.Has(CommentFeatureFlags.DeleteOwn))
            {
                return false;
            }

            if (comment.HOCommentType > 1)
                return false;

            if (comment.CreatedBy != null && comment.CreatedBy.Person != null)
            {
                if (comment.CreatedBy.Person.ID == _personId)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Each of these is computed on every read, so they follow changes to CommentFeatures, but
        /// none raises a change notification.
        /// </summary>
        public bool DeleteOwnFeatureEnabled => CommentFeatures.Has(CommentFeatureFlags.DeleteOwn);
        public bool DeleteAllFeatureEnabled => CommentFeatures.Has(CommentFeatureFlags.DeleteAll);
        public bool CanReport => CommentFeatures.Has(CommentFeatureFlags.Report);
        public bool CanLike => CommentFeatures.Has(CommentFeatureFlags.Like);
        public bool CanPostText => CommentFeatures.Has(CommentFeatureFlags.PostText);
        public bool CanPostImage => CommentFeatures.Has(CommentFeatureFlags.PostImage);
        public bool HasPrivateOption => CommentFeatures.Has(CommentFeatureFlags.PrivateOption);
        public bool CanReply => CommentFeatures.Has(CommentFeatureFlags.Reply);

        public void UpdateUserInfo()
        {
            UserAccount.ReadUserAndPerson(out _userId, out _personId, out _userLoggedIn);
        }
        
        /// <summary>
        /// Groups comments into threads keyed by top-level Id: each comment with ParentID 0 starts
        /// a group, each other comment joins the group that holds its parent, and every placed
        /// comment gets TopLevelCommentID set to its group key. A reply whose parent is in no group
        /// is left out of the result, and two top-level comments with the same Id make
        /// Dictionary.Add throw.
        /// </summary>
        protected List<CommentModel> BuildCommentTree(List<CommentModel> rawList)
        {
            // Key is the top-level comment Id; the tuple holds the group's comments, top-level
            // first, and later the newest Created ticks used to order the groups.
            Dictionary<int, Tuple<List<CommentModel>, Int64> > dict = new Dictionary<int, Tuple<List<CommentModel>, Int64>>();
            List<CommentModel> childList = new List<CommentModel>();

            rawList.ForEach(x =>
            {
                if (x.ParentID == 0)
                {
                    dict.Add(x.Id, new Tuple<List<CommentModel>, Int64>(new List<CommentModel>() { x }, 0));
                    x.TopLevelCommentID = x.Id;
                }
                else
                {
                    childList.Add(x);
                }
            });

            // Replies are placed in ascending Id order, so a reply to a reply finds its parent
            // already placed as long as parents have lower Ids than their replies.
            childList = childList.OrderBy(x => x.Id).ToList();

            childList.ForEach(x =>
            {
                List<CommentModel> list = null;

                if (dict.ContainsKey(x.ParentID))
                {
                    list = dict[x.ParentID].Item1;
                    x.TopLevelCommentID = x.ParentID;
                }
                else
                {
                    // A nested reply is found by scanning each group for its parent's Id and joins
                    // that same group, so the result has only two levels: the top comment and all
                    // replies beneath it.
                    foreach (var key in dict.Keys)
                    {
                        var l = dict[key].Item1;

                        if (l.Exists(y => y.Id == x.ParentID))
                        {
                            list = l;
                            x.TopLevelCommentID = key;
                            break;
                        }
                    }
                }

                if (list != null)
                    list.Add(x);
            });

            // Sort lists of comments based on ID & set trailing reply flags.
            dict.Keys.ToArray().ForEach(x =>
            {
                var list = dict[x].Item1;

                // A group holding only its top comment keeps its order and flags.
                if (list.Count > 1)
                {
                    list[0].HasTrailingReply = true; // Top level (0) comment.

                    var tail = list.GetRange(1, list.Count - 1);
                    tail.ForEach(y =>
                    {
                        y.HasTrailingReply = true;
                        y.IsReply = true;
                    });
                    // Replies are shown newest first, by highest Id; the final entry of this
                    // ordering is the oldest reply, whose HasTrailingReply is cleared to end the
                    // thread. Example: replies 5, 9, 7 become 9, 7, 5, and only 5 ends with false.
                    var orderedTail = tail.OrderByDescending(y => y.Id).ToArray();
                    orderedTail[orderedTail.Length - 1].HasTrailingReply = false;

                    var combined = new List<CommentModel>();
                    combined.Add(list[0]);
                    combined.AddRange(orderedTail);

                    // The lambda clears and refills the group's list with the reordered comments,
                    // so the tuple keeps the same list object.
                    dict[x].Item1.With((y) =>
                    {
                        y.Clear();
                        y.AddRange(combined);
                    });
                }

                // Every group holds at least its top comment, so Max always has a value; the
                // group's sort key becomes its newest Created time, from the top comment or any
                // reply.
                var maxTicks = dict[x].Item1.Select(y => y.Created).Max().Ticks;
                dict[x] = new Tuple<List<CommentModel>, long>(dict[x].Item1, maxTicks);
            });

            // Groups are ordered newest activity first. Example: top comment A at 10:00 with a
            // reply at 12:00 sorts before top comment B at 11:00 with no replies.
            var ordered = dict.OrderByDescending(x => x.Value.Item2).ToDictionary(x => x.Key, x => x.Value);
            List<CommentModel> tree = new List<CommentModel>();

            ordered.Keys.ForEach(x =>
            {
                tree.AddRange(ordered[x].Item1);
            });

            // Publishing happens as a side effect of building the tree, before the Comments setter
            // stores the result.
            WrapAndPublish(tree);
            return tree;
        }

        /// <summary>
        /// Marks the last model as the last comment and wraps each model as a comment tile item, or
        /// adds a single no-data item when there are none. It then inserts an input row at position
        /// 0 and assigns the whole list to FlatListItems.
        /// </summary>
        private void WrapAndPublish(List<CommentModel> models)
        {
            var listItemTileId = TileIdentifier.CommentStreamCommentListItem;
            
            if (!models.NullOrEmpty())
            {
                models.Last().isLastComment = true;
            }

            var wrapped = ListItemModelFactory.Wrap(models, listItemTileId);
            if (wrapped.NotNullAndAny())
            {
                wrapped.ForEach(x =>
                {
                    var comment = (CommentModel)x.Payload;
                    // The last wrapped item gets the Bottom group style and the others Middle, so
                    // together with the Top-styled input row inserted later they form one visual
                    // group; the reply and delete buttons route back to BeginAddComment and
                    // BeginDeleteComment.
                    x.TileConfiguration = new ControlConfiguration.CommentStreamCommentTileConfiguration(listItemTileId)
                    {
                        CommentFeatures = CommentFeatures,
                        ShowVisualClickEffect = false,
                        CellGroupStyle = x == wrapped.Last() ? CellGroupStyle.Bottom : CellGroupStyle.Middle,
                        ReplyButtonClicked = (CommentModel a) => BeginAddComment(a),
                        DeleteButtonClicked = (CommentModel c) => BeginDeleteComment(c),
                    };

                    // Replies get the CtaRed colour and top-level comments a light grey of RGB
                    // 240, 240, 240.
                    comment.CommentBackgroundColor = comment.IsReply ? StyleManager.AppColor.CtaRed.ColorInfo :
                        StyleManager.AppColor.FromRGB(240, 240, 240);
                });
            }
            else
            {
                // With no comments the list still gets a no-data row beneath the input row.
                wrapped.Add(ListItemModelFactory.NoDataDescription.Item(NoDataIllustration.Default, "Ingen kommentarer", null));
            }

            // The input row is inserted in every case and shows the local user's profile image and
            // name.
            wrapped.Insert(0, new ListItemModel()
            {
                CellIdentifier = TileIdentifier.CommentStreamDummyInputListItem.ToString(),
                TileConfiguration = new ControlConfiguration.ListItemTileConfiguration(TileIdentifier.CommentStreamDummyInputListItem)
                {
                    LeftSideImage = new ImageReference(AuthorizationUtils.LocalUser.ProfileImage, ImageReference.ReferenceType.RemoteUrl),
                    LeftSideImageInspectionTitle = AuthorizationUtils.LocalUser.FullName(),
                    LeftSideImageInspectionEnabled = true,
                    ShowVisualClickEffect = false,
                    CellGroupStyle = CellGroupStyle.Top
                }
            });

            FlatListItems = wrapped;
        }

        public override void OnAssociatedListItemSelected (ListItemModel listItem)
        {
            // Only the input row reacts to a tap and opens a new top-level comment; taps on
            // comment items do nothing here.
            if (listItem?.TileConfiguration?.TileIdentifier == TileIdentifier.CommentStreamDummyInputListItem)
            {
                BeginAddComment();
            }
        }

        public override void OnAssociatedListItemLongPressed(ListItemModel listItem)
        {
            // A long press deletes only comment items that CanDelete allows for the current
            // person; the payload is cast to CommentModel.
            if (listItem.TileConfiguration.TileIdentifier == TileIdentifier.CommentStreamCommentListItem
                && CanDelete((CommentModel)listItem.Payload))
            {
                BeginDeleteComment((CommentModel)listItem.Payload);
            }
        }

        private void BeginAddComment()
        {
            BeginAddComment(null);
        }

        /// <summary>
        /// A null parent creates a new top-level comment marked private; otherwise CreateReply
        /// builds a reply to the given parent.
        /// </summary>
        private void BeginAddComment(CommentModel parentComment)
        {
            CommentModel comment = null;
            if (parentComment == null)
            {
                comment = CommentModel.CreateNew();
                comment.HOIsPrivateComment = true;
            }
            else
            {
                comment = CommentModel.CreateReply(parentComment);
            }

            // The interaction is kept in a field so the Save callback can read the edited Comment
            // from it; it gets its own literal private-option label, not the view model's
            // PrivateOptionName.
            _addCommentViewInteraction = new AddCommentViewInteraction()
            {
                Comment = comment,
                CommentFeatures = this.CommentFeatures,
                PrivateOptionName = "Kun synlig for trænerteam",
                Save = async () =>
                {
                    // Empty or whitespace-only text is not submitted, but the view is exited in
                    // both cases.
                    if (_addCommentViewInteraction.Comment.Comment.HasVisibleCharacters())
                    {
                        SubmitComment(_addCommentViewInteraction.Comment);
                        await Task.Delay(150); // delay to allow for synchronisation with native UI
                    }
                    _addCommentViewInteraction.Exit();
                }
            };

            StartViewInteraction(_addCommentViewInteraction);
        }

        private void BeginDeleteComment(CommentModel comment)
        {
            // Yes runs DeleteComment for this comment; No does nothing.
            ShowConfirmationDialog("Er du sikker på du vil slette denne kommentar",
                new RxInteraction.Command()
                {
                    CommandName = TXT.Get("yes"),
                    CommandAction = new SSAction("", (action) => DeleteComment(comment))
                },
                new RxInteraction.Command()
                {
                    CommandName = TXT.Get("no"),
                    CommandAction = new SSAction("", (action) => { return; })
                });
        }

        /// <summary>
        /// Both hooks do nothing here; a derived class must override them for saving or deleting to
        /// have any effect.
        /// </summary>
        protected virtual void SubmitComment(CommentModel comment) { }
        protected virtual void DeleteComment(CommentModel comment) { }

        /// <summary>
        /// Settings and callbacks handed to the add-comment view through StartViewInteraction;
        /// BeginAddComment sets Comment, CommentFeatures, PrivateOptionName and Save, and the other
        /// members keep their defaults unless set elsewhere.
        /// </summary>
        public class AddCommentViewInteraction : RxViewInteractionConfiguration
        {
            public const string CustomActionId_PickImage = "__pick_image__";
            public const string CustomActionId_TakePhoto = "__take_photo__";

            public CommentFeatureFlags CommentFeatures { get; set; }
            public string PrivateOptionName { get; set; }
            public CommentModel Comment { get; set; }
            public object NativeAttachedImage { get; set; }
            public ImageReference ProfileImage { get; set; }
            public bool AlwaysVisible { get; set; }
            public IControlConfiguration[] AdditionalInputControls { get; set; }

            public Action ShowPickImageOptions { get; set; }
            public Action BeginPickImage { get; set; }
            public Action BeginTakePhoto { get; set; }
            public Action ShowCustomActions { get; set; }
            public Action Resume { get; set; }
            public Action ShowAttachedImage {  get; set; }

            /// <summary>
            /// Starts as an empty list and has a private setter, so entries are added to this list
            /// rather than replacing it.
            /// </summary>
            public List<SSAction> CustomActions { get; private set; } = new List<SSAction>();

            // Defaults to true
            public bool InitiallyFocused { get; set; } = true;

            // Defaults to true
            public bool FeatureToolbarInitiallyVisible { get; set; } = true;

            // Defaults to "Skriv en kommenter"
            public string InputPlaceholder { get; set; } = "Skriv en kommenter";

            // Defaults to true
            public bool ShouldScrollToBottomOnKeyboardOpen { get; set; } = true;
        }
    }
}
