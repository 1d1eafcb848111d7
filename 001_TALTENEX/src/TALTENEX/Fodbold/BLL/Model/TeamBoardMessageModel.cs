using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;

namespace TALTENEX.Fodbold.BLL.Model
{
    /// <summary>
    /// What a team board tile shows: a message, or one comment on it. The author, time, role and
    /// text come from the comment when there is one, else from the message.
    /// </summary>
    public class TeamBoardMessageModel
    {
        public TeamBoardMessageModel(TeamBoardMessageDTO message, TeamBoardMessageCommentDTO comment = null)
        {
            Message = message;
            Comment = comment;
            ShowPhoneButton = message != null && message.ShouldShowPhoneButton();
            ShowSmsButton = message != null && message.ShouldShowSmsButton();
        }

        public TeamBoardMessageDTO Message { get; }

        public TeamBoardMessageCommentDTO Comment { get; }

        /// <summary>
        /// A comment has no title of its own.
        /// </summary>
        public string Title => Comment == null ? Message?.Title : null;

        public string Text => Comment != null ? Comment.Comment : Message?.Description;

        public DateTime Created => Comment?.Created ?? Message?.Created ?? default;

        public UserDTO CreatedBy => Comment != null ? Comment.CreatedBy : Message?.CreatedBy;

        public string RoleName => Comment != null ? Comment.RoleName : Message?.RoleName;

        /// <summary>
        /// Set from the message's author (a mobile or phone number; SMS also needs the author to
        /// accept messages).
        /// </summary>
        public bool ShowPhoneButton { get; set; }

        public bool ShowSmsButton { get; set; }
    }
}
