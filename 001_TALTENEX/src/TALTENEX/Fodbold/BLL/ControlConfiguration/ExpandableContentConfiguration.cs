using System;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using Microsoft.Maui.Graphics;
using System.Timers;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;
using Size = AlreTor.BLL.Geometry.Size;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class ExpandableContentConfiguration : IControlConfiguration
    {
        #region Types
        public enum UIControlType
        {
            Undefined,
            PlainView,
            StackView,
            FormControlStackView
        }

        /// <summary>
        /// Shared between the configuration and the view so they can exchange expand and collapse
        /// events and the current state. Every state change is logged.
        /// </summary>
        public class Broker
        {
            #region Properties
            ExpandableState _expandableState;
            public ExpandableState ExpandableState
            {
                get
                {
                    return _expandableState;
                }

                set
                {
                    _expandableState = value;
                    SSLogger.Log("ExpandableContent ## Broker ## ExpandableState set to: " + value);
                }
            }
            public Action WillExpand { get; set; }
            public Action DidExpand { get; set; }
            public Action WillCollapse { get; set; }
            public Action DidCollapse { get; set; }
            public Action BeginExpand { get; set; }
            public Action BeginCollapse { get; set; }
            public Action<object> UpdateView { get; set; }

            public object Content { get; set; }
            #endregion
        }
        #endregion

        #region Properties
        public string Identifier { get; set; }
        public bool IsUIControlRenderedInForm { get; set; } = false;
        public Action<bool> SetControlVisible { get; set; }
        public bool InitiallyHidden { get; set; }
        public AccessibilityElementInfo AccessibilityInfo { get; set; }
        public object Attachment { get; set; }

        /// <summary>
        /// Allows you to set an optional IndexPath in case the ExpandableContentConfiguration is managed in a list.
        /// Since the IndexPath has both Section and Row properties, it's more flexible than just an Int (Int is still
        /// available for quick setup)
        /// </summary>
        public IndexPath ListItemIndexPath { get; set; }

        /// <summary>
        /// Convenience accessor to return the Row value from the underlying ListItemIndexPath. (or defaults to 0 in case
        /// that property is not set)
        /// </summary>
        public int ListItemIndex
        {
            get => ListItemIndexPath?.Row ?? 0;
            // Replaces the whole IndexPath and resets Section to 0, so an earlier section value is
            // lost.
            set => ListItemIndexPath = new IndexPath(value, 0);
        }

        /// <summary>
        /// Background color of both the header and the expandable content container
        /// </summary>
        public ColorInfo BackgroundColor { get; set; }

        /// <summary>
        /// Control type that is rendered underneath the expandable controls
        /// </summary>
        public UIControlType BaseControlType { get; set; }

        /// <summary>
        /// Base control type's padding. Defaults to <see cref="StyleManager.Dimension.FormControlSideMargin"/> on both the left
        /// and right.
        /// </summary>
        public Insets BaseControlPadding { get; set; } = new Insets(0, StyleManager.Dimension.FormControlSideMargin, 0, StyleManager.Dimension.FormControlSideMargin);
        #endregion
    }
}
