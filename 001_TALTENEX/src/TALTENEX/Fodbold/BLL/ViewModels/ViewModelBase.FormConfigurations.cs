#nullable enable
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlreTor.BLL.Drawing;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using System.Net.Http;
using TALTENEX.Fodbold.BLL.DAL;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.Extensions;
using AlreTor.BLL.ViewModels;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;


namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public partial class ViewModelBase : ReactiveViewModelBase
    {
        /// <summary>
        /// Creates an <see cref="MultiColumnTextInputConfiguration"/> with an <paramref name="identifier"/> and a
        /// set of <paramref name="textInputs"/> and <paramref name="weights"/> configurations that describes
        /// how much horizontal space each control should take relative to each other.
        /// </summary>
        protected MultiColumnTextInputConfiguration CreateMultiColumnTextInputConfiguration(string identifier, TextInputConfiguration[] textInputs, float[] weights, bool configureAsFormListItemChild)
        {
            MultiColumnTextInputConfiguration config = new MultiColumnTextInputConfiguration(identifier, textInputs, weights);

            if (configureAsFormListItemChild)
            {
                // Form list item children get a 10-unit inset on both sides so they align with the
                // other controls in the form tile.
                config.LeftOuterMargin = 10;
                config.RightOuterMargin = 10;
            }

            return config;
        }

        /// <summary>
        /// Creates an <see cref="MultiColumnTextInputConfiguration"/> with an <paramref name="identifier"/> and a
        /// set of <paramref name="textInputs"/> and <paramref name="weights"/> configurations that describes
        /// how much horizontal space each control should take relative to each other.
        /// Also accepts <paramref name="separators"/> texts that will be displayed in-between all column items and
        /// the <paramref name="innerSpacing"/>, which is the blank space between a column and a separator.
        /// </summary>
        protected MultiColumnTextInputConfiguration CreateMultiColumnTextInputConfiguration(string identifier, TextInputConfiguration[] textInputs, float[] weights, string[] separators, float innerSpacing, bool configureAsFormListItemChild)
        {
            MultiColumnTextInputConfiguration config = new MultiColumnTextInputConfiguration(identifier, textInputs, weights)
            {
                Separators = separators,
                InnerSpacing = innerSpacing
            };

            if (configureAsFormListItemChild)
            {
                // Same 10-unit inset as the overload without separators.
                config.LeftOuterMargin = 10;
                config.RightOuterMargin = 10;
            }

            return config;
        }

        /// <summary>
        /// Creates an <see cref="TagCloudConfiguration" /> tile.
        /// </summary>
        /// <param name="title">Titlen der står før Tagcloud</param>
        /// <param name="selectedTagsChanged">Callback that will trigger when a tag is tapped </param>
        /// <param name="tags">(optional) Tags as <see cref="TagModel"/> for the TagCloud</param>
        protected TagCloudConfiguration CreateTagCloudConfiguration(string identifier, string title, Action<TagModel[]> selectedTagsChanged, params TagModel[] tags)
        {
            return new TagCloudConfiguration(title, selectedTagsChanged, tags)
            {
                Identifier = identifier
            };
        }

        /// <summary>
        /// Creates an empty text <see cref="StatusLabelConfiguration" />
        /// </summary>
        /// <param name="identifier">The identifier of the control configuration</param>
        /// <returns>An empty text <see cref="StatusLabelConfiguration" /></returns>
        protected StatusLabelConfiguration CreateStatusLabelConfiguration(string identifier)
        {
            return new StatusLabelConfiguration()
            {
                Identifier = identifier,
            };
        }

        /// <summary>
        /// Creates a text <see cref="StatusLabelConfiguration" />
        /// </summary>
        /// <param name="identifier">The identifier of the control configuration</param>
        /// <returns>A text <see cref="StatusLabelConfiguration" /></returns>
        protected StatusLabelConfiguration CreateStatusLabelConfiguration(string identifier, string text, StatusLabelConfiguration.StatusKind status)
        {
            return new StatusLabelConfiguration(text, status)
            {
                Identifier = identifier,
            };
        }

        /// <summary>
        /// Creates a <see cref="WebViewConfiguration"/>
        /// </summary>
        /// <param name="identifier">The identifier of the control configuration</param>
        /// <param name="source">The source to display in the webview</param>
        protected WebViewConfiguration CreateWebViewConfiguration(string identifier, WebViewSource source)
        {
            // The default minimum height is 60 converted by UIDimension, not 60 raw pixels.
            return CreateWebViewConfiguration(identifier, source, 60.UIDimension());
        }

        /// <summary>
        /// Creates a <see cref="WebViewConfiguration"/>
        /// </summary>
        /// <param name="identifier">The identifier of the control configuration</param>
        /// <param name="source">The source to display in the webview</param>
        /// <param name="minHeight">The minimum height of the webview</param>
        protected WebViewConfiguration CreateWebViewConfiguration(string identifier, WebViewSource source, int minHeight)
        {
            return new WebViewConfiguration(source)
            {
                Identifier = identifier,
                MinHeight = minHeight
            };
        }

        /// <summary>
        /// Creates a <see cref="FormDividerConfiguration"/>
        /// </summary>
        protected FormDividerConfiguration CreateFormDividerConfiguration()
        {
            return CreateFormDividerConfiguration(null);
        }

        /// <summary>
        /// Creates a <see cref="FormDividerConfiguration"/>
        /// </summary>
        protected FormDividerConfiguration CreateFormDividerConfiguration(string identifier)
        {
            return new FormDividerConfiguration()
            {
                Identifier = identifier
            };
        }

        /// <summary>
        /// Creates a <see cref="FormDividerConfiguration"/>
        /// </summary>
        protected FormDividerConfiguration CreateFormDividerConfiguration(float? leadingSpace, float? trailingSpace)
        {
            return CreateFormDividerConfiguration(null, leadingSpace, trailingSpace);
        }

        /// <summary>
        /// Creates a <see cref="FormDividerConfiguration"/>
        /// </summary>
        protected FormDividerConfiguration CreateFormDividerConfiguration(string identifier, float? leadingSpace, float? trailingSpace)
        {
            var config = new FormDividerConfiguration();

            config.Identifier = identifier;

            // Negative or null spacing leaves the divider's own default untouched instead of
            // clearing it, so callers may pass -1 to mean "keep default".
            if (leadingSpace.HasValue && leadingSpace.Value >= 0) config.TopSpacer = leadingSpace.Value;
            if (trailingSpace.HasValue && trailingSpace.Value >= 0) config.BottomSpacer = trailingSpace.Value;

            return config;
        }
        
        /// <summary>
        /// Creates a <see cref="FormDividerConfiguration"/> spacer
        /// </summary>
        protected FormDividerConfiguration CreateFormSpacerConfiguration(float heightDp)
        {
            return CreateFormSpacerConfiguration(null, heightDp);
        }

        /// <summary>
        /// Creates a <see cref="FormDividerConfiguration"/> spacer
        /// </summary>
        protected FormDividerConfiguration CreateFormSpacerConfiguration(string? identifier, float size)
        {
            // A spacer is a divider drawn transparent with its thickness as the gap. Top and
            // bottom spacers are zeroed so the total height equals size exactly, e.g. size 16
            // gives a 16-unit gap.
            return new FormDividerConfiguration()
            {
                Identifier = identifier,
                Thickness = size,
                Color = ColorInfo.Transparent,
                TopSpacer = 0,
                BottomSpacer = 0
            };
        }

        /// <summary>
        /// Creates a <see cref="FormDividerConfiguration"/> spacer with a separator line of a custom color and an optional horizontal side padding
        /// </summary>
        /// <param name="size">Height of the empty space</param>
        /// <param name="color">Color of the line that divides the space</param>
        /// <param name="sidePadding">Left and right padding of the separator line</param>
        protected FormDividerConfiguration CreateColoredFormSpacerConfiguration(float size, ColorInfo color, float sidePadding = 0)
        {
            return CreateColoredFormSpacerConfiguration(null, size, color, sidePadding);
        }

        /// <summary>
        /// Creates a <see cref="FormDividerConfiguration"/> spacer with a separator line of a custom color and an optional horizontal side padding
        /// </summary>
        /// <param name="size">Height of the empty space</param>
        /// <param name="color">Color of the line that divides the space</param>
        /// <param name="sidePadding">Left and right padding of the separator line</param>
        protected FormDividerConfiguration CreateColoredFormSpacerConfiguration(string? identifier, float size, ColorInfo color, float sidePadding = 0)
        {
            // Same as a plain spacer, but the line is drawn in color across the gap and inset by
            // sidePadding on both sides.
            return new FormDividerConfiguration()
            {
                Identifier = identifier,
                Thickness = size,
                Color = color,
                TopSpacer = 0,
                BottomSpacer = 0,
                SidePadding = sidePadding
            };
        }

        /// <summary>
        /// Finds a <see cref="IControlConfiguration"/> by its <paramref name="controlIdentifier"/> and updates it depending on its type with a <paramref name="value"/>.
        /// </summary>
        /// <param name="controls">Array of <see cref="IControlConfiguration"/> the configuration holds in its <see cref="IControlConfiguration.Controls"/>.</param>
        /// <param name="controlIdentifier">The control identifier of one of the configurations in <paramref name="controls"/>-array.</param>
        /// <param name="value">The value to update.</param>
        protected void FindAndUpdateControlValue(IControlConfiguration[] controls, string controlIdentifier, object value)
        {
            // Only the first control with a matching identifier is updated. No match or an unknown
            // control type makes this a no-op.
            var config = controls.FirstOrDefault(x => x.Identifier == controlIdentifier);
            // Dropdown labels are written even when the control is not rendered, so the text is in
            // place when it is later shown. No OnUpdated is raised here, unlike the dropdown
            // updaters below.
            if (config is DropdownButtonConfiguration dropdownButtonConfig && dropdownButtonConfig.Info != null)
            {
                // value must be a string (or null) here; any other type throws
                // InvalidCastException.
                dropdownButtonConfig.Info.Text = (string)value;
            }
            else if (config is TextInputConfiguration textInputConfiguration && textInputConfiguration.IsUIControlRenderedInForm)
            {
                // Text and checkbox updates go through view-bound actions, so they are applied
                // only while the control is rendered in the form.
                textInputConfiguration.SetTextAction?.Invoke((string)value);
            }
            else if (config is FormCheckboxConfiguration formCheckboxConfiguration && formCheckboxConfiguration.IsUIControlRenderedInForm)
            {
                // value must be a bool here; null or another type throws on unboxing.
                formCheckboxConfiguration.SetChecked?.Invoke((bool)value);
            }
        }

        #region OBSOLETE SEARCH FORM LIST ITEM API

        /// <summary>
        /// Initializes a <see cref="SearchFormConfiguration"/> and returns it as a <see cref="SearchFormListItemTileConfiguration"/>.
        /// </summary>
        /// <param name="headerText">The text displayed at the top of the form if <paramref name="collapsible"/> is false and omitted completely if <paramref name="collapsible"/> is true.</param>
        /// <param name="collapsible">Indicator if form should be collapsible (form is not collapsible if <paramref name="headerText"/> is null or empty).</param>
        [Obsolete("This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead. This method translates to CreateFormConfiguration.", false)]
        protected SearchFormListItemTileConfiguration InitSearchFormConfiguration(string? headerText, bool collapsible)
        {
            // Stores the tile in SearchFormConfiguration, which the UpdateSearchForm* helpers
            // read. Calling this again replaces the tile they act on.
            SearchFormConfiguration = new SearchFormListItemTileConfiguration(TileIdentifier.SearchFormListItem)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                Collapsible = collapsible,
                HeaderText = headerText,
                ShowVisualClickEffect = false
            };

            return SearchFormConfiguration;
        }

        /// <summary>
        /// Initializes a <see cref="SearchFormConfiguration"/> and returns it as a <see cref="SearchFormListItemTileConfiguration"/>.
        /// </summary>
        [Obsolete("This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead. This method translates to CreateFormConfiguration.", false)]
        protected SearchFormListItemTileConfiguration InitSearchFormConfiguration()
        {
            return InitSearchFormConfiguration(null, false);
        }

        /// <summary>
        /// Initializes a <see cref="SearchFormConfiguration"/> with given <paramref name="controls"/> and returns it as a <see cref="SearchFormListItemTileConfiguration"/>.
        /// </summary>
        /// <param name="headerText">The text displayed at the top of the form if <paramref name="collapsible"/> is false and omitted completely if <paramref name="collapsible"/> is true.</param>
        /// <param name="collapsible">Indicator if form should be collapsible (form is not collapsible if <paramref name="headerText"/> is null or empty).</param>
        /// <param name="controls">The controls to add to the <see cref="IControlConfiguration.Controls"/>-array.</param>
        [Obsolete("This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead. This method translates to CreateFormConfiguration.", false)]
        protected SearchFormListItemTileConfiguration SetupSearchFormConfiguration(string? headerText, bool collapsible, params IControlConfiguration[] controls)
        {
            // Replaces SearchFormConfiguration as well. Later updates target only the most recent
            // form built here.
            SearchFormConfiguration = new SearchFormListItemTileConfiguration(TileIdentifier.SearchFormListItem)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                Collapsible = collapsible,
                HeaderText = headerText,
                Controls = controls,
                ShowVisualClickEffect = false
            };

            return SearchFormConfiguration;
        }

        /// <summary>
        /// Initializes a <see cref="SearchFormConfiguration"/> with given <paramref name="controls"/> and returns it as a <see cref="SearchFormListItemTileConfiguration"/>.
        /// </summary>
        /// <param name="controls">The controls to add to the <see cref="IControlConfiguration.Controls"/>-array.</param>
        [Obsolete("This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead. This method translates to CreateFormConfiguration.", false)]
        protected SearchFormListItemTileConfiguration SetupSearchFormConfiguration(params IControlConfiguration[] controls)
        {
            return SetupSearchFormConfiguration(null, false, controls);
        }

        /// <summary>
        /// Updates the <see cref="TextInputConfiguration"/> on a <see cref="SearchFormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new <paramref name="value"/>.
        /// </summary>
        [Obsolete($"This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead.", false)]
        protected void UpdateSearchFormTextInputValue(string controlIdentifier, string value)
        {
            // No search form, an unknown identifier or an unrendered control makes this a no-op.
            // Unlike the FormListItem variant, empty text is passed through unchanged.
            TextInputConfiguration? textInputConfiguration = SearchFormConfiguration?.GetControlConfiguration<TextInputConfiguration>(controlIdentifier);
            if (textInputConfiguration != null && textInputConfiguration.IsUIControlRenderedInForm)
            {
                textInputConfiguration.SetTextAction?.Invoke(value);
            }
        }

        /// <summary>
        /// Updates the <see cref="TextInputConfiguration"/> on a <see cref="SearchFormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new <paramref name="value"/>.
        /// </summary>
        [Obsolete($"This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead.", false)]
        protected void UpdateSearchFormTextInputValue(string controlIdentifier, int value)
        {
            UpdateSearchFormTextInputValue(controlIdentifier, value.ToString());
        }

        /// <summary>
        /// Updates the <see cref="FormCheckboxConfiguration"/> on a <see cref="SearchFormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a given <paramref name="isChecked"/> state.
        /// </summary>
        [Obsolete($"This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead.", false)]
        protected void UpdateSearchFormCheckboxChecked(string controlIdentifier, bool isChecked)
        {
            FormCheckboxConfiguration? checkboxConfiguration = SearchFormConfiguration?.GetControlConfiguration<FormCheckboxConfiguration>(controlIdentifier);
            if (checkboxConfiguration != null && checkboxConfiguration.IsUIControlRenderedInForm)
            {
                checkboxConfiguration.SetChecked?.Invoke(isChecked);
            }
        }

        /// <summary>
        /// Updates the <see cref="DropdownButtonConfiguration"/> on a <see cref="SearchFormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new label <paramref name="text"/>.
        /// </summary>
        [Obsolete($"This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead.", false)]
        protected void UpdateSearchFormDropdownButtonLabelText(string controlIdentifier, string text)
        {
            DropdownButtonConfiguration? dropdownButtonConfiguration = SearchFormConfiguration?.GetControlConfiguration<DropdownButtonConfiguration>(controlIdentifier);
            if (dropdownButtonConfiguration != null && dropdownButtonConfiguration.IsUIControlRenderedInForm && dropdownButtonConfiguration.Info != null)
            {
                dropdownButtonConfiguration.Info.Text = text;
                // OnUpdated is raised after the text is set so the rendered button redraws with
                // the new label.
                dropdownButtonConfiguration.Info.OnUpdated?.Invoke(dropdownButtonConfiguration.Info);
            }
        }

        /// <summary>
        /// Updates the <see cref="DropdownRangeButtonsConfiguration"/> on a <see cref="SearchFormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with new label texts <paramref name="rangeStartText"/> and <paramref name="rangeEndText"/>.
        /// </summary>
        /// <param name="rangeStartText">If not set, the button will not update its range start label.</param>
        /// <param name="rangeEndText">If not set, the button will not update its range end label.</param>
        [Obsolete($"This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead.", false)]
        protected void UpdateSearchFormDropdownRangeButtonLabels(string controlIdentifier, string? rangeStartText, string? rangeEndText)
        {
            DropdownRangeButtonsConfiguration? cfg = SearchFormConfiguration?.GetControlConfiguration<DropdownRangeButtonsConfiguration>(controlIdentifier);
            if (cfg != null && cfg.IsUIControlRenderedInForm)
            {
                // null means "leave this side untouched"; an empty string still overwrites the
                // label.
                if (rangeStartText != null && cfg.RangeStart != null && cfg.RangeStart.Info != null)
                {
                    cfg.RangeStart.Info.Text = rangeStartText;
                    cfg.RangeStart.Info.OnUpdated?.Invoke(cfg.RangeStart.Info);
                }

                if (rangeEndText != null && cfg.RangeEnd != null && cfg.RangeEnd.Info != null)
                {
                    cfg.RangeEnd.Info.Text = rangeEndText;
                    cfg.RangeEnd.Info.OnUpdated?.Invoke(cfg.RangeEnd.Info);
                }
            }
        }

        /// <summary>
        /// Updates the LEFT <see cref="DropdownRangeButtonsConfiguration"/> on a <see cref="SearchFormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new label text <paramref name="text"/>.
        /// </summary>
        [Obsolete($"This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead.", false)]
        protected void UpdateSearchFormDropdownRangeStartButtonLabel(string controlIdentifier, string text)
        {
            UpdateSearchFormDropdownRangeButtonLabels(controlIdentifier, text, null);
        }

        /// <summary>
        /// Updates the RIGHT <see cref="DropdownRangeButtonsConfiguration"/> on a <see cref="SearchFormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new label text <paramref name="text"/>.
        /// </summary>
        [Obsolete($"This method is part of the obsolete SearchFormListItem API which will soon be removed. Use FormListItem API instead.", false)]
        protected void UpdateSearchFormDropdownRangeEndButtonLabel(string controlIdentifier, string text)
        {
            UpdateSearchFormDropdownRangeButtonLabels(controlIdentifier, null, text);
        }

        #endregion


        #region FormListItem API

        /// <summary>
        /// Initializes a <see cref="FormConfiguration"/> and returns it as a <see cref="FormListItemTileConfiguration"/>.
        /// </summary>
        /// <param name="headerText">The text displayed at the top of the form if <paramref name="collapsible"/> is false and omitted completely if <paramref name="collapsible"/> is true.</param>
        /// <param name="collapsible">Indicator if form should be collapsible (form is not collapsible if <paramref name="headerText"/> is null or empty).</param>
        protected FormListItemTileConfiguration CreateFormConfiguration(string? headerText, bool collapsible)
        {
            // Unlike the overload that takes controls, this one does not set ExtraPadding.
            return new FormListItemTileConfiguration(TileIdentifier.FormListItem)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                Collapsible = collapsible,
                HeaderText = headerText,
                ShowVisualClickEffect = false
            };
        }

        /// <summary>
        /// Initializes a <see cref="FormConfiguration"/> and returns it as a <see cref="FormListItemTileConfiguration"/>.
        /// </summary>
        protected FormListItemTileConfiguration CreateFormConfiguration()
        {
            return CreateFormConfiguration(null, false);
        }

        /// <summary>
        /// Initializes a <see cref="FormConfiguration"/> with given <paramref name="controls"/> and returns it as a <see cref="FormListItemTileConfiguration"/>.
        /// </summary>
        /// <param name="headerText">The text displayed at the top of the form if <paramref name="collapsible"/> is false and omitted completely if <paramref name="collapsible"/> is true.</param>
        /// <param name="collapsible">Indicator if form should be collapsible (form is not collapsible if <paramref name="headerText"/> is null or empty).</param>
        /// <param name="controls">The controls to add to the <see cref="IControlConfiguration.Controls"/>-array.</param>
        protected FormListItemTileConfiguration CreateFormConfiguration(string? headerText, bool collapsible, params IControlConfiguration[] controls)
        {
            // ExtraPadding is set only on the overloads that take controls.
            return new FormListItemTileConfiguration(TileIdentifier.FormListItem)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                Collapsible = collapsible,
                HeaderText = headerText,
                Controls = controls,
                ShowVisualClickEffect = false,
                ExtraPadding = true
            };
        }

        /// <summary>
        /// Initializes a <see cref="FormConfiguration"/> with given <paramref name="controls"/> and returns it as a <see cref="FormListItemTileConfiguration"/>.
        /// </summary>
        /// <param name="controls">The controls to add to the <see cref="IControlConfiguration.Controls"/>-array.</param>
        protected FormListItemTileConfiguration CreateFormConfiguration(params IControlConfiguration[] controls)
        {
            return CreateFormConfiguration(null, false, controls);
        }

        protected FormListItemTileConfiguration? ListFilterConfiguration { get; set; }

        protected FormListItemTileConfiguration CreateListFilterControlConfiguration(params IControlConfiguration[] controls)
        {
            // By default the filter is collapsible and starts expanded.
            return CreateListFilterControlConfiguration(true, true, controls);
        }

        protected FormListItemTileConfiguration CreateListFilterControlConfiguration(bool collapsible, bool initiallyExpanded, params IControlConfiguration[] controls)
        {
            // Stored in ListFilterConfiguration so later filter updates can find it. Each call
            // replaces the previous filter tile. The header is always the localized filter title.
            ListFilterConfiguration = new FormListItemTileConfiguration()
            {
                UnderlyingViewModelProviderId = RuntimeID,
                Collapsible = collapsible,
                ExpandableState = initiallyExpanded ? ExpandableState.Expanded : ExpandableState.Collapsed,
                ExtraPadding = true,
                HeaderText = TXT.Filters,
                Controls = controls
            };

            return ListFilterConfiguration;
        }

        /// <summary>
        /// Updates the <see cref="TextInputConfiguration"/> on a <see cref="FormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new <paramref name="value"/>.
        /// </summary>
        /// <returns>The given text</returns>
        protected string UpdateFormTextInputValue(FormListItemTileConfiguration? configuration, string controlIdentifier, string value)
        {
            TextInputConfiguration? textInputConfiguration = configuration?.GetControlConfiguration<TextInputConfiguration>(controlIdentifier);
            if (textInputConfiguration != null && textInputConfiguration.IsUIControlRenderedInForm)
            {
                // Empty text is sent to the control as null via NullIfEmpty, while the original
                // value is still returned to the caller.
                textInputConfiguration.SetTextAction?.Invoke(value.NullIfEmpty());
            }

            return value;
        }

        /// <summary>
        /// Updates the <see cref="TextInputConfiguration"/> on a <see cref="FormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new <paramref name="value"/>.
        /// </summary>
        /// <returns>The given text</returns>
        protected string UpdateFormTextInputValue(FormListItemTileConfiguration? configuration, string controlIdentifier, string value, bool html)
        {
            TextInputConfiguration? textInputConfiguration = configuration?.GetControlConfiguration<TextInputConfiguration>(controlIdentifier);
            if (textInputConfiguration != null && textInputConfiguration.IsUIControlRenderedInForm)
            {
                // html selects which setter is used. The other one is not called, so rich and
                // plain text never both apply.
                if (html)
                {
                    textInputConfiguration.SetHtmlTextAction?.Invoke(value.NullIfEmpty());
                }
                else
                {
                    textInputConfiguration.SetTextAction?.Invoke(value.NullIfEmpty());
                }
            }

            return value;
        }
        /// <summary>
        /// Updates the <see cref="TextInputConfiguration"/> on a <see cref="FormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new <paramref name="value"/>.
        /// </summary>
        protected void UpdateFormTextInputValue(FormListItemTileConfiguration? configuration, string controlIdentifier, int value)
        {
            UpdateFormTextInputValue(configuration, controlIdentifier, value.ToString());
        }

        protected void UpdateFormText(FormListItemTileConfiguration? configuration, string controlIdentifier, List<TextRow> textRows)
        {
            FormTextConfiguration? formTextConfiguration = configuration?.GetControlConfiguration<FormTextConfiguration>(controlIdentifier);
            if (formTextConfiguration != null && formTextConfiguration.IsUIControlRenderedInForm)
            {
                formTextConfiguration.UpdateTextRows?.Invoke(textRows);
            }
        }


        /// <summary>
        /// Updates the <see cref="FormCheckboxConfiguration"/> on a <see cref="FormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a given <paramref name="isEnabled"/> state.
        /// </summary>
        protected void UpdateFormCheckboxEnabled(FormListItemTileConfiguration? configuration, string controlIdentifier, bool isEnabled)
        {
            FormCheckboxConfiguration? checkboxConfiguration = configuration?.GetControlConfiguration<FormCheckboxConfiguration>(controlIdentifier);
            if (checkboxConfiguration != null && checkboxConfiguration.IsUIControlRenderedInForm)
            {
                checkboxConfiguration.SetEnabled?.Invoke(isEnabled);
            }
        }

        /// <summary>
        /// Updates the <see cref="FormCheckboxConfiguration"/> on a <see cref="FormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a given <paramref name="isChecked"/> state.
        /// </summary>
        protected void UpdateFormCheckboxChecked(FormListItemTileConfiguration? configuration, string controlIdentifier, bool isChecked)
        {
            FormCheckboxConfiguration? checkboxConfiguration = configuration?.GetControlConfiguration<FormCheckboxConfiguration>(controlIdentifier);
            if (checkboxConfiguration != null && checkboxConfiguration.IsUIControlRenderedInForm)
            {
                checkboxConfiguration.SetChecked?.Invoke(isChecked);
            }
        }

        protected void UpdateFormButtonDescription(FormListItemTileConfiguration? configuration, string controlIdentifier, string? text)
        {
            FormButtonConfiguration? buttonConfiguration = configuration?.GetControlConfiguration<FormButtonConfiguration>(controlIdentifier);
            if (buttonConfiguration != null && buttonConfiguration.IsUIControlRenderedInForm)
            {
                // Invoked without a null check, unlike the other updaters, so this throws if the
                // button has no UpdateDescription action attached.
                buttonConfiguration.UpdateDescription.Invoke(text);
            }
        }

        protected void UpdateFormButtonTextAndStyle(FormListItemTileConfiguration? configuration, string controlIdentifier, string text, ButtonConfiguration.ColorStyle colorStyle)
        {
            FormButtonConfiguration? buttonConfiguration = configuration?.GetControlConfiguration<FormButtonConfiguration>(controlIdentifier);
            if (buttonConfiguration != null && buttonConfiguration.IsUIControlRenderedInForm)
            {
                // Text and style are sent together as one tuple so the button updates both in a
                // single call.
                buttonConfiguration.UpdateButtonTextAndStyle.Invoke((text, colorStyle));
            }
        }

        /// <summary>
        /// Updates the <see cref="DropdownButtonConfiguration"/> on a <see cref="FormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new label <paramref name="text"/>.
        /// </summary>
        protected void UpdateFormDropdownButtonLabelText(FormListItemTileConfiguration? configuration, string controlIdentifier, string? text)
        {
            DropdownButtonConfiguration? dropdownButtonConfiguration = configuration?.GetControlConfiguration<DropdownButtonConfiguration>(controlIdentifier);
            if (dropdownButtonConfiguration != null && dropdownButtonConfiguration.IsUIControlRenderedInForm && dropdownButtonConfiguration.Info != null)
            {
                // null text is allowed here and clears the label before OnUpdated is raised.
                dropdownButtonConfiguration.Info.Text = text;
                dropdownButtonConfiguration.Info.OnUpdated?.Invoke(dropdownButtonConfiguration.Info);
            }
        }

        protected void UpdateFormDropdownButtonLabelTextAndColor(FormListItemTileConfiguration configuration, string controlIdentifier, string text, ColorInfo color)
        {
            DropdownButtonConfiguration? dropdownButtonConfiguration = configuration?.GetControlConfiguration<DropdownButtonConfiguration>(controlIdentifier);
            if (dropdownButtonConfiguration != null && dropdownButtonConfiguration.IsUIControlRenderedInForm && dropdownButtonConfiguration.Info != null)
            {
                // The text set here goes through the color action only, not Info.Text, and no
                // OnUpdated is raised.
                dropdownButtonConfiguration.UpdateDropdownSelectedColor?.Invoke((text, color));
            }
        }

        protected void UpdateFormDoubleDropdownButtonLabelText(FormListItemTileConfiguration? configuration, string controlIdentifier, string buttonIdentifier, string text)
        {
            DoubleDropdownButtonConfiguration? doubleDropdownButtonConfiguration = configuration?.GetControlConfiguration<DoubleDropdownButtonConfiguration>(controlIdentifier);
            if (doubleDropdownButtonConfiguration != null && doubleDropdownButtonConfiguration.IsUIControlRenderedInForm)
            {
                // buttonIdentifier picks which half to update. The first match wins, and an
                // unmatched identifier updates neither.
                if (doubleDropdownButtonConfiguration.FirstDropdownButtonConfigiration != null && doubleDropdownButtonConfiguration.FirstDropdownButtonConfigiration.Identifier == buttonIdentifier)
                {
                    doubleDropdownButtonConfiguration.FirstDropdownButtonConfigiration.SetText(text);
                    // Info is dereferenced without a null check, so a button whose Info is null
                    // throws here.
                    doubleDropdownButtonConfiguration.FirstDropdownButtonConfigiration.Info.OnUpdated?.Invoke(doubleDropdownButtonConfiguration.FirstDropdownButtonConfigiration.Info);
                }
                else if (doubleDropdownButtonConfiguration.SecondDropdownButtonConfiguration != null && doubleDropdownButtonConfiguration.SecondDropdownButtonConfiguration.Identifier == buttonIdentifier)
                {
                    doubleDropdownButtonConfiguration.SecondDropdownButtonConfiguration.SetText(text);
                    doubleDropdownButtonConfiguration.SecondDropdownButtonConfiguration.Info.OnUpdated?.Invoke(doubleDropdownButtonConfiguration.SecondDropdownButtonConfiguration.Info);
                }
            }
        }
        /// <summary>
        /// Updates the <see cref="DropdownRangeButtonsConfiguration"/> on a <see cref="FormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with new label texts <paramref name="rangeStartText"/> and <paramref name="rangeEndText"/>.
        /// </summary>
        /// <param name="rangeStartText">If not set, the button will not update its range start label.</param>
        /// <param name="rangeEndText">If not set, the button will not update its range end label.</param>
        protected void UpdateFormDropdownRangeButtonLabels(FormListItemTileConfiguration? configuration, string controlIdentifier, string? rangeStartText, string? rangeEndText)
        {
            DropdownRangeButtonsConfiguration? dropdownRangeButtonsConfiguration = configuration?.GetControlConfiguration<DropdownRangeButtonsConfiguration>(controlIdentifier);
            if (dropdownRangeButtonsConfiguration != null && dropdownRangeButtonsConfiguration.IsUIControlRenderedInForm)
            {
                if (rangeStartText != null && dropdownRangeButtonsConfiguration.RangeStart != null && dropdownRangeButtonsConfiguration.RangeStart.Info != null)
                {
                    dropdownRangeButtonsConfiguration.RangeStart.Info.Text = rangeStartText;
                    dropdownRangeButtonsConfiguration.RangeStart.Info.OnUpdated?.Invoke(dropdownRangeButtonsConfiguration.RangeStart.Info);
                }

                if (rangeEndText != null && dropdownRangeButtonsConfiguration.RangeEnd != null && dropdownRangeButtonsConfiguration.RangeEnd.Info != null)
                {
                    dropdownRangeButtonsConfiguration.RangeEnd.Info.Text = rangeEndText;
                    dropdownRangeButtonsConfiguration.RangeEnd.Info.OnUpdated?.Invoke(dropdownRangeButtonsConfiguration.RangeEnd.Info);
                }
            }
        }

        /// <summary>
        /// Updates the LEFT <see cref="DropdownRangeButtonsConfiguration"/> on a <see cref="FormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new label text <paramref name="text"/>.
        /// </summary>
        protected void UpdateFormDropdownRangeStartButtonLabel(FormListItemTileConfiguration? configuration, string controlIdentifier, string text)
        {
            UpdateFormDropdownRangeButtonLabels(configuration, controlIdentifier, text, null);
        }

        /// <summary>
        /// Updates the RIGHT <see cref="DropdownRangeButtonsConfiguration"/> on a <see cref="FormListItemTileConfiguration"/> with given <paramref name="controlIdentifier"/> with a new label text <paramref name="text"/>.
        /// </summary>
        protected void UpdateFormDropdownRangeEndButtonLabel(FormListItemTileConfiguration? configuration, string controlIdentifier, string text)
        {
            UpdateFormDropdownRangeButtonLabels(configuration, controlIdentifier, null, text);
        }

        protected void UpdateFormWebViewSource(FormListItemTileConfiguration? configuration, string controlIdentifier, WebViewSource source)
        {
            WebViewConfiguration? config = configuration?.GetControlConfiguration<WebViewConfiguration>(controlIdentifier);
            // Unlike the other updaters, this does not check that the control is rendered, and
            // UpdateSource is invoked without a null check.
            if (config != null)
            {
                config.UpdateSource.Invoke(source);
            }
        }

        /// <summary>
        /// Updates the visibility of a control on a <see cref="FormListItemTileConfiguration"/>
        /// </summary>
        /// <param name="configuration">The configuration to update</param>
        /// <param name="controlIdentifier">The identifier to find the control by</param>
        /// <param name="visible">New visibility state</param>
        protected void UpdateFormControlVisibility(FormListItemTileConfiguration? configuration, string controlIdentifier, bool visible)
        {
            IControlConfiguration? config = configuration?.GetControlConfiguration<IControlConfiguration>(controlIdentifier);
            if (config != null && config.IsUIControlRenderedInForm)
            {
                // Visibility is changed only for controls currently rendered in the form. For
                // others this is a no-op, so the change is not remembered.
                config.SetControlVisible?.Invoke(visible);
            }
        }

        /// <summary>
        /// The callback is registered after the sheet is requested. This relies on no value being
        /// reported synchronously inside RequestDatePickerSheet, and any previously registered
        /// handler is replaced.
        /// </summary>
        protected virtual void PickDate(DateTime initialValue, Action<DateTime> onChanged)
        {
            RequestDatePickerSheet(TXT.PickDate, initialValue);
            OnDateTimePickerSheetValueChanged = (value) => onChanged(value);
        }

        /// <summary>
        /// Shares OnDateTimePickerSheetValueChanged with PickDate, so opening a time picker
        /// replaces a pending date picker's callback and vice versa.
        /// </summary>
        protected virtual void PickTime(DateTime initialValue, Action<DateTime> onChanged)
        {
            RequestTimePickerSheet(TXT.PickTime, initialValue);
            OnDateTimePickerSheetValueChanged = (value) => onChanged(value);
        }

        /// <summary>
        /// async void: the caller cannot await this or catch its exceptions, so a failure while
        /// loading genders surfaces outside the caller. The sheet is shown only after the gender
        /// list is available.
        /// </summary>
        protected virtual async void PickPersonGender(PersonGender? initialValue, Action<PersonGender> onPicked)
        {
            // Returns the process-wide cached list, so the network is hit only on the first call
            // or while the cache is still empty.
            PersonGender[] availableGenders = await GetCachedPersonGenders();
            // When no genders could be loaded, nothing is shown at all: no sheet and no toast.
            if (availableGenders.NotNullAndAny())
            {
                var items = new List<PickerSheetListItemModel>();

                PersonGender[] genders = availableGenders;
                PersonGender? outputGender = null;

                // This repeats the check above on the same array, so with the shown code this
                // branch and its toast are never reached.
                if (genders.NullOrEmpty())
                {
                    ShowToast("Ingen køn at vise");
                    return;
                }

                // One sheet row per gender, in the order the cache holds them. Each row carries
                // the gender itself as payload, so the selection handler needs no lookup.
                genders.ForEach(x =>
                {
                    items.Add(new PickerSheetListItemModel()
                    {
                        Title = x.Name,
                        Payload = x,
                        ItemSelected = (obj) =>
                        {
                            // The payload set above is always a PersonGender, so this cast holds
                            // for rows built here.
                            PickerSheetListItemModel sheetModel = (PickerSheetListItemModel)obj;
                            outputGender = (PersonGender)sheetModel.Payload;
                            // onPicked runs once per tap on a row. The gender is passed as
                            // PersonGender, which matches the callback's non-nullable parameter.
                            onPicked?.Invoke(outputGender);
                        }
                    });
                });

                // The last argument is the preselected row index. Array.FindIndex returns -1 when
                // initialValue is null or its Id is not in the list; e.g. with genders [A(Id 1),
                // B(Id 2)] and an initial Id of 2 the index is 1.
                RequestPickerSheet(TXT.PickGender, items.ToArray(),
                    Array.FindIndex(genders, x => x.Id == initialValue?.Id));
            }
        }

        /// <summary>
        /// Static, so every view model shares one cache through ServiceAPI.MemoryCache. Two calls
        /// racing before the first response arrives may both request the list; the last writer
        /// wins.
        /// </summary>
        protected static async Task<PersonGender[]> GetCachedPersonGenders()
        {
            // Null and empty are both treated as not cached, so an empty server result is fetched
            // again on the next call.
            if (ServiceAPI.MemoryCache.PersonGenders.NullOrEmpty())
            {
                Response<List<PersonGender>> response = await PersonAPI.GetListGender();
                // The cache is written only on a parsed response with a list. On failure the cache
                // keeps its previous (null or empty) value and the caller gets that.
                if (response != null && response.Parsed && response.Single != null)
                {
                    ServiceAPI.MemoryCache.PersonGenders = response.Single.ToArray();
                }
            }

            // The null-forgiving operator only silences the compiler. If the fetch failed and the
            // cache was never filled, this can return null, which callers must handle, as
            // PickPersonGender does with NotNullAndAny.
            return ServiceAPI.MemoryCache.PersonGenders!;
        }

        #endregion
    }
}
