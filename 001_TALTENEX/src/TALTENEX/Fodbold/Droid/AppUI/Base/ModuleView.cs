/*
 * ModuleView is an abstract base for card-like modules that stack their content vertically.
 * InitView builds a transparent root that holds a clipping constraint layout, and inside it a
 * vertical LinearLayout pinned to the top, at full width and wrap-content height. Everything else
 * is appended to that stack in call order: header and footer containers from InitHeaderView and
 * InitFooterView, and controls that AddPageHeaderControls builds from configuration objects
 * through the factories. UpdatePageHeaderControls later refreshes button groups already in the
 * stack, finding each one by its configuration Identifier.
 */
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Android.Graphics;
using AlreTor.BLL.CurrentPlatform.Views;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    public abstract class ModuleView : FDKView
    {
        // MARK: Instance Properties

        public LinearLayout StackView { get; private set; }
        public SSConstraintLayout HeaderView { get; private set; }
        public SSConstraintLayout FooterView { get; private set; }
        public bool DidActivateContent { get; protected set; }

        private FrameLayout _headerDelimiterLine;
        /// <summary>
        /// Reads true only for Visible, so Invisible also reads false; setting false uses Gone, so
        /// the delimiter line also gives up its layout space.
        /// </summary>
        public bool HeaderSeparatorVisible
        {
            get => _headerDelimiterLine.Visibility == ViewStates.Visible;
            set => _headerDelimiterLine.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
        }

        private FrameLayout _footerDelimiterLine;
        public bool FooterSeparatorVisible
        {
            get => _footerDelimiterLine.Visibility == ViewStates.Visible;
            set => _footerDelimiterLine.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Initializers run before the base constructor, so these font defaults already hold in any
        /// code that constructor runs; subclasses can replace them in their own constructors.
        /// </summary>
        protected Typeface TitleFont { get; set; } = AppResources.GetFont(MontserratFontWeight.Bold);
        protected float TitleFontSize { get; set; } = StyleManager.AppFont.H2.Size;

        protected Typeface SubtitleFont { get; set; } = AppResources.GetFont(MontserratFontWeight.Regular);
        protected float SubtitleFontSize { get; set; } = StyleManager.AppFont.Body.Size;

        protected Typeface DetailFont { get; set; } = AppResources.GetFont(MontserratFontWeight.Light);
        protected float DetailFontSize { get; set; } = StyleManager.AppFont.Body.Size;

        #region Construction

        /// <summary>
        /// Uses margins and no drop shadow around the edges.
        /// </summary>
        protected ModuleView(Context context)
            : this(context, true, false)
        {

        }

        protected ModuleView(Context context, bool useMargins, bool showDropShadowAroundEdges) : base(context, useMargins, showDropShadowAroundEdges)
        {

        }


        /// <summary>
        /// Builds the view tree, sets ContentView, and leaves StackView ready for the header,
        /// controls and footer.
        /// </summary>
        protected override void InitView(bool useMargins, bool elevate)
        {
            SetBackgroundColor(StyleManager.AppColor.Transparent.Color);

            // base view
            ContentView = new SSConstraintLayout(this.Context);
            ContentView.SetClipChildren(true);
            AddView(ContentView);
            ContentView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);

            // stack view for content

            this.StackView = new LinearLayout(this.Context);
            StackView.Orientation = Orientation.Vertical;
            // StackView has to be added here, before the constraint set below refers to it.
            ContentView.AddViewWithId(StackView);

            // constraints

            ContentView.DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainToParent(StackView, ConstraintAnchor.Top);
                cs.ConstrainFillWidth(StackView);
                cs.ConstrainWrapHeight(StackView);

                // Applied last inside the block, so the top, width and height constraints take
                // effect together.
                cs.ApplyTo(ContentView);
            });

        }

        #endregion
        #region Header

        /// <summary>
        /// Appends to the current end of StackView, so to appear on top it must be called before
        /// any controls are added. Each call adds a new layout and points HeaderView at it.
        /// </summary>
        protected virtual SSConstraintLayout InitHeaderView()
        {
            this.HeaderView = new SSConstraintLayout(this.Context, true);
            this.StackView.AddView(this.HeaderView);

            HeaderView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            HeaderView.Attachment = "__moduleview_header__";

            return HeaderView;
        }

        /// <summary>
        /// Like the header, this is appended at the current end of StackView, so it sits below the
        /// content only if called after that content is added.
        /// </summary>
        protected virtual SSConstraintLayout InitFooterView()
        {
            this.FooterView = new SSConstraintLayout(this.Context, true);
            this.StackView.AddView(this.FooterView);

            FooterView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            FooterView.Attachment = "__moduleview_footer__";

            return FooterView;
        }

        #endregion
        #region ControlConfigurations for Page Header

        /// <summary>
        /// Returns at once on a null or empty list and skips null entries. Each known configuration
        /// type is built by its factory straight into StackView, in list order.
        /// </summary>
        protected void AddPageHeaderControls(List<IControlConfiguration> configurations)
        {
            if (configurations.NullOrEmpty())
            {
                return;
            }

            configurations.ForEach(x =>
            {
                if (x != null)
                {
                    switch (x)
                    {
                        case ButtonGroupConfiguration configuration:
                            // The factory's returned view gets a white background, so the button
                            // group does not show the transparent module behind it.
                            ButtonGroupViewFactory.Add(StackView, configuration).SetBackgroundColor(StyleManager.AppColor.White.Color);
                            break;

                        case SegmentedControlConfiguration configuration:
                            SegmentedControlFactory.Add(StackView, configuration);
                            break;

                        case DropdownButtonConfiguration configuration:
                            ButtonFactory.AddDropdownButton(StackView, configuration);
                            break;

                        case DropdownRangeButtonsConfiguration configuration:
                            ButtonFactory.AddDropdownRangeButtons(StackView, configuration);
                            break;

                        case FormCheckboxConfiguration configuration:
                            FormCheckboxViewFactory.AddToPageHeader(StackView, configuration);
                            break;

                        case TextInputConfiguration configuration:
                            if (configuration.IsMultiline)
                            {
                                var field = TextFieldFactory.AddMultiline(StackView, configuration);
                                // Lets the configuration push text into this field later. The
                                // closure captures the field, and the silent set passes true only
                                // when EditMode is Inline.
                                configuration.SetTextAction = (text) => 
                                {
                                    field.SetTextSilent(text, configuration.EditMode == TextInputConfiguration.EditModes.Inline);
                                };
                            }
                            else
                            {
                                var field = TextFieldFactory.AddSingleLine(StackView, configuration);
                                configuration.SetTextAction = (text) =>
                                {
                                    field.SetTextSilent(text, configuration.EditMode == TextInputConfiguration.EditModes.Inline);
                                };
                            }
                            break;
                    }

                    // The reference check against the list's last entry puts a spacer between
                    // items but not after the final one, so [A, B, C] gives A, spacer, B, spacer,
                    // C. If the list ends with null, a spacer still follows the last real control.
                    if (x != configurations.Last())
                    {
                        StackView.AddSpacerView(StyleManager.Dimension.FormControlStackViewSpacing);
                    }

                    // Set for every non-null entry, including types the switch does not handle and
                    // adds no view for.
                    x.IsUIControlRenderedInForm = true;
                }

            });
        }

        /// <summary>
        /// Only ButtonGroupConfiguration entries are handled, and other types and nulls are
        /// ignored. A matching ButtonGroupView is looked for among StackView's direct children
        /// only, by Identifier; if none is found, nothing changes.
        /// </summary>
        protected virtual void UpdatePageHeaderControls(List<IControlConfiguration> configurations)
        {
            if (configurations.NullOrEmpty())
            {
                return;
            }

            configurations.ForEach(x =>
            {
                switch (x)
                {
                    case ButtonGroupConfiguration buttonGroupConfig:
                        ButtonGroupView buttonGroup = StackView.Children().FirstOrDefault(a =>
                        {
                            if (a is ButtonGroupView && (a as ButtonGroupView).Configuration.Identifier == buttonGroupConfig.Identifier)
                            {
                                return true;
                            }

                            return false;
                        }) as ButtonGroupView;

                        if (buttonGroup != null)
                        {
                            buttonGroupConfig.ButtonConfigurations.ForEach(y =>
                            {
                                // Only buttons that are SSIconButtonView are refreshed; other
                                // button views from GetButton are left as they are.
                                ViewGroup view = buttonGroup.GetButton(y);
                                if (view is SSIconButtonView)
                                {
                                    SSIconButtonView button = view as SSIconButtonView;
                                    button.SetTitle(y.Info.Text);
                                    button.SetTintColor(y.Info.TintColor.NativeColor());
                                    button.SetIconImage(y.Info.IconResource);
                                    // The setters above only store new values; these two calls
                                    // redraw the label and the icon from them.
                                    button.UpdateLabel();
                                    button.UpdateBundleImage();

                                    // Replaces the earlier click action. y.Info is read when the
                                    // button is clicked, so the action in effect at that moment is
                                    // the one that runs.
                                    button.SetClickAction(ss =>
                                    {
                                        y.Info.Action();
                                    });
                                }
                            });
                        }

                        break;
                }

            });
        }

        #endregion
    }
}
