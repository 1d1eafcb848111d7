/*
 * Tile configuration for a team board message or comment. It has two display flags and callbacks
 * for the comment, delete, edit, phone and SMS buttons.
 */
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.Model;
using System;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class TeamBoardMessageTileConfiguration : ListItemTileConfiguration
    {
        public TeamBoardMessageTileConfiguration(TileIdentifier identifier) : base(identifier) { }
        public TeamBoardMessageTileConfiguration(TileIdentifier identifier, AlreTor.BLL.Drawing.ColorInfo cellBackgroundColor)
            : base(identifier, cellBackgroundColor) { }

		public bool IsComment { get; set; }
		public bool IsShowingMessage { get; set; }
		public Action<TeamBoardMessageModel> CommentButtonClicked { get; set; }
		public Action<TeamBoardMessageModel> DeleteButtonClicked { get; set; }
		public Action<TeamBoardMessageModel> EditButtonClicked { get; set; }
		public Action<TeamBoardMessageModel> PhoneButtonClicked { get; set; }
        public Action<TeamBoardMessageModel> SmsButtonClicked { get; set; }
        /// <summary>
        /// Unlike the other callbacks, this one receives an int rather than the message model.
        /// </summary>
        public Action<int> DeleteCommentButtonClicked { get; set; }
    }
}
