/*
 * Partial tile configuration for a comment in a comment stream. Both constructors only forward the
 * tile identifier, and optionally a cell background colour, to ListItemTileConfiguration.
 */
using System;
using TALTENEX.Fodbold.BLL.CommentStream;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public partial class CommentStreamCommentTileConfiguration : ListItemTileConfiguration
    {
        #region ctor
        public CommentStreamCommentTileConfiguration(TileIdentifier identifier) : base(identifier)
        {
        }

        public CommentStreamCommentTileConfiguration(TileIdentifier identifier, ColorInfo cellBackgroundColor) : base(identifier, cellBackgroundColor)
        {
        }
        #endregion
    }
}
