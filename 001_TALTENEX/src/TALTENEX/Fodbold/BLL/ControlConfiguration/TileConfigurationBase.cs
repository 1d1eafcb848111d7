/*
 * Holds the settings that all tile configurations share: identity, visibility, accessibility, list
 * and tile refresh callbacks, an optional link to a view model, and default colors and title font.
 * GetViewModel resolves that link through ViewModelProvider.Instance. SetTileBackgroundColor
 * returns the instance cast to the caller's subtype, so subclass setups can keep chaining.
 */
using System;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public abstract class TileConfigurationBase : IControlConfiguration
    {
        #region Overrides
        public string Identifier { get; set; }
        public bool IsUIControlRenderedInForm { get; set; }
        public Action<bool> SetControlVisible { get; set; }
        public Action<bool> SetTileVisible { get; set; }
        public bool InitiallyHidden { get; set; }
        public AccessibilityElementInfo AccessibilityInfo { get; set; }
        #region iOS Attachments
        public object Attachment { get; set; }
        #endregion
        #endregion
        #region Extra Properties
        public TileIdentifier TileIdentifier { get; set; }
        /// <summary>
        /// Refresh callbacks are null until assigned; UpdateTile receives the IndexPath of the tile
        /// to refresh.
        /// </summary>
        public Func<bool> UpdateList { get; set; }
        public Func<IndexPath, bool> UpdateTile { get; set; }
        public string UnderlyingViewModelProviderId { get; set; } = null;
        public string IOSCellReuseIdentifierVariant { get; set; }

        public ExpandableState CurrentExpandableState { get; set; } = ExpandableState.Expanded;
        #endregion
        #region Ctor(s)
        public TileConfigurationBase(TileIdentifier identifier)
        {
            this.TileIdentifier = identifier;
        }

        /// <summary>
        /// Property initializers run before the constructor body, so the cellBackgroundColor passed
        /// here replaces the Transparent default.
        /// </summary>
        public TileConfigurationBase(TileIdentifier identifier, ColorInfo cellBackgroundColor)
        {
            this.TileIdentifier = identifier;
            this.CellBackgroundColor = cellBackgroundColor;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns null when no provider id is set, when the provider finds nothing for the id, or
        /// when the found view model is not a T; otherwise it returns it as T.
        /// </summary>
        public T GetViewModel<T>() where T : ViewModelBase
        {
            if (UnderlyingViewModelProviderId.NullOrEmpty())
            {
                return null;
            }
            var viewModel = ViewModelProvider.Instance.Get(UnderlyingViewModelProviderId);

            if (viewModel != null && viewModel is T)
            {
                return viewModel as T;
            }

            return null;
        }
        #endregion

        #region Properties
        public bool IsPersonActivityFrontpageItem { get; set; }
        public bool IsFeedListItem { get; set; }
        public ColorInfo TileBackgroundColor { get; set; } = StyleManager.AppColor.White.ColorInfo;
        /// <summary>
        /// Defaults to no border color and a width of 0.
        /// </summary>
        public (ColorInfo BorderColor, float BorderWidth) CellViewBorder { get; set; } = (null, 0f);
        public ColorInfo CellBackgroundColor { get; set; } = ColorInfo.Transparent;
        public ColorInfo TitleTextColor { get; set; } = StyleManager.AppColor.FootballBlack.ColorInfo;
        public MontserratFontWeight TitleFontWeight { get; set; } = MontserratFontWeight.SemiBold;
        #endregion

        #region Methods (2)
        /// <summary>
        /// The cast (T)this throws InvalidCastException if this instance is not a T, so T must be
        /// this object's own type or one of its base types.
        /// </summary>
        public T SetTileBackgroundColor<T>(ColorInfo colorInfo)
            where T : TileConfigurationBase
        {
            this.TileBackgroundColor = colorInfo;

            return (T)this;
        }
        #endregion
    }
}
