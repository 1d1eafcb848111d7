/*
 * Holds the feature flags and the delete and reply callbacks that the comment tile reads when it
 * builds and updates itself.
 */
using System;
using TALTENEX.Fodbold.BLL.CommentStream;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration;

public partial class CommentStreamCommentTileConfiguration
{
    public CommentFeatureFlags CommentFeatures { get; set; }
    public Action<CommentModel> DeleteButtonClicked { get; set; }
    public Action<CommentModel> ReplyButtonClicked { get; set; }
}
