using TALTENEX.Fodbold.BLL;
using System;

namespace TALTENEX.Fodbold.BLL.CommentStream
{
    /// <summary>
    /// Defines a number of feature flags used in relation to social posting features
    /// </summary>
    [Flags]
    public enum CommentFeatureFlags
    {
        /// <summary>
        /// None of the available feature flags are activated
        /// </summary>
        None = 0,

        /// <summary>
        /// Post text messages
        /// </summary>
        PostText = 1 << 0,

        /// <summary>
        /// Post image comments
        /// </summary>
        PostImage = 1 << 1,

        /// <summary>
        /// Delete own comments
        /// </summary>
        DeleteOwn = 1 << 2,

        /// <summary>
        /// Like comments
        /// </summary>
        Like = 1 << 3,
        
        /// <summary>
        /// Report inappropriate comments
        /// </summary>
        Report = 1 << 4,

        /// <summary>
        /// Indicates whether it should be possible to post messages in private mode
        /// </summary>
        PrivateOption = 1 << 5,

        /// <summary>
        /// Reply to a comment
        /// </summary>
        Reply = 1 << 6,

        /// <summary>
        /// Delete all comments (administrative function)
        /// </summary>
        DeleteAll = 1 << 7,

        /// <summary>
        /// A team activity's comments for a member: write, reply, delete own
        /// </summary>
        HOComment = PostText | Reply | DeleteOwn,

        /// <summary>
        /// A team activity's comments for a coach: also private comments
        /// </summary>
        HOCoachComment = HOComment | PrivateOption
    }
}
