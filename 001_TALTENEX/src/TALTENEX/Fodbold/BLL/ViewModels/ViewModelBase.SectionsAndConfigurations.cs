/*
 * Collapses and expands list sections, and supplies factory helpers that build preset control
 * configurations for the view model's tiles. The section part shares state across calls:
 * _sectionedListItemsOrigin holds the full sectioned list, _sectionedListItems is indexed by
 * sectionIndex, and _cachedSectionCollapsibleStates carries states saved by
 * CacheListSectionCollapsibleStates into the next rebuild. A toggle flips the shared Section
 * object, rebuilds the visible list from the origin, publishes the result through
 * ListSectionCollapsibleStateChanged, and then clears that property. The configuration helpers are
 * overload families that fill in shared margins, edit modes, styles and identifiers, so callers
 * pass only what varies.
 */
#nullable enable
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.Text;
using AlreTor.BLL.UI;
using AlreTor.BLL.ViewModels;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.CurrentPlatform;
using static TALTENEX.Fodbold.BLL.ControlConfiguration.DropdownRangeButtonsConfiguration;
using static TALTENEX.Fodbold.BLL.ControlConfiguration.TextInputConfiguration;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public partial class ViewModelBase : ReactiveViewModelBase
    {
        #region Section partial
        /// <summary>
        /// Sets the next collapsible state of the tile. It is up to the concrete sub-class to provide the corresponding platform implementation.
        /// </summary>
        /// <param name="sectionIndex">The index of a section in a list section.</param>
        protected virtual void UpdateListSectionCollapsibleState(int sectionIndex)
        {
            // The collapsed pseudo-header built in GetSectionCollapsibleFilteredList carries the
            // same Section object as the original items. Index 0 therefore yields the shared
            // Section whether the entry at sectionIndex is the original list or its one-item
            // replacement. sectionIndex must be in range and the inner list non-empty, otherwise
            // indexing throws.
            var section = _sectionedListItems![sectionIndex][0].Section!;
            // The rebuild reads this mutated state, but it applies any cached state for the same
            // title first. A non-empty cache at this point would therefore take precedence over
            // the toggle on this pass.
            section.ToggleVisibleState();
            // The rebuild always starts from _sectionedListItemsOrigin, so collapsing never drops
            // items. Expanding a section later adds its original inner list back.
            var sectionedListItems = GetSectionCollapsibleFilteredList();
            // The toggled index, the new state and the rebuilt list are published in one tuple, so
            // all three arrive in a single assignment.
            ListSectionCollapsibleStateChanged = (sectionIndex, section.CollapsibleState, sectionedListItems, true);
            // Setting the property back to null right after publishing means it is null between
            // toggles and holds the tuple only during that assignment.
            ListSectionCollapsibleStateChanged = null;
        }

        /// <summary>
        /// Removes hidden sections to get the correct list item collection (sections) assigned to the list view.
        /// Returns new list each time the collection or any state of the sections changes.
        /// </summary>
        private List<List<ListItemModel>>? GetSectionCollapsibleFilteredList()
        {
            // The result always has one inner list per origin section, in the same order. Each
            // entry is either the original inner list itself (the same reference) or a one-item
            // list holding a collapsed pseudo-header. For example, origin sections A, B and C with
            // B collapsed give [A, [header for B with IndexPath(0, 1)], C]. An empty origin yields
            // an empty list, and null is never returned here.
            var listItems = new List<List<ListItemModel>>();
            var si = 0; // section index

            // Each inner list needs at least one item, because x[0] supplies the Section and the
            // header configuration. A null origin throws through the null-forgiving operator.
            _sectionedListItemsOrigin!.ForEach(x =>
            {
                var section = x[0].Section!;

                // Cached states are applied before the expanded check. On the pass right after
                // caching, the saved Collapsible and CollapsibleState therefore overwrite the
                // Section's current values.
                if (_cachedSectionCollapsibleStates.NotNullAndAny())
                {
                    // When no title matches, FirstOrDefault on a list of tuples returns the
                    // default tuple, whose title is null, and the check below tests for that. With
                    // duplicate titles, the first cached entry wins. A section whose Title is null
                    // never gets its state restored: it matches a cached entry whose title is also
                    // null, and that match is then skipped.
                    var (sectionTitle, collapsible, collapsibleState) = _cachedSectionCollapsibleStates!.FirstOrDefault(y => y.title == section.Title);
                    if (sectionTitle is not null)
                    {
                        section.Collapsible = collapsible;
                        section.CollapsibleState = collapsibleState;
                    }
                }

                // Only Expanded keeps the section's items. Every other CollapsibleState value
                // takes the collapsed branch.
                if (section.CollapsibleState == ListSectionCollapsibleState.Expanded)
                {
                    // Add original
                    listItems.Add(x);
                }
                else
                {
                    // Replace with collapsed section pseudo-header
                    var collapsedSectionItem = new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.CollapsedSection.ToString(),
                        Section = section,
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration(),
                        TileConfiguration = new ListDividerConfiguration(TileIdentifier.CollapsedSection)
                        {
                            IsDashed = false,
                            ShowVisualClickEffect = false,
                            LineColor = StyleManager.AppColor.LightGray.ColorInfo,
                            CellBackgroundColor = ColorInfo.Transparent,
                            LineThickness = 1F
                        },
                        IndexPath = new(0, si)
                    };
                    // The original first item's header configuration is carried over so the
                    // collapsed entry keeps its header. If there is none, the empty
                    // ListSectionHeaderConfiguration set in the initializer stays.
                    var sectionHeaderConfiguration = x[0].SectionHeaderConfiguration;
                    if (sectionHeaderConfiguration is not null)
                    {
                        collapsedSectionItem.SectionHeaderConfiguration = sectionHeaderConfiguration;
                    }

                    listItems.Add([collapsedSectionItem]);
                }
                // si counts origin sections. Because the mapping is one-to-one, this count is also
                // the entry's position in the result.
                si++;
            });

            // Clearing the cache makes it apply to this one rebuild only. Later calls, including
            // every toggle, read the Section objects' own state. The list object itself survives,
            // and CacheListSectionCollapsibleStates replaces it with a new one when it runs again.
            _cachedSectionCollapsibleStates?.Clear();

            return listItems;
        }

        /// <summary>
        /// Caches the current (or initial) section collapsible states.
        /// This method is intended to be called once before items are set for the first time.
        /// </summary>
        private void CacheListSectionCollapsibleStates()
        {
            // A new list replaces any earlier cache, so entries from a previous item set never mix
            // in. If _sectionedListItemsOrigin is null, the cache stays empty and the next rebuild
            // skips the lookup entirely.
            _cachedSectionCollapsibleStates = new();
            _sectionedListItemsOrigin?.Flatten()?.ForEach(x =>
            {
                // Only items flagged IsFirstItem contribute, so each section is recorded once
                // rather than once per item. Title! stores a null title as null, and the lookup
                // never restores such an entry.
                if (x.Section is not null && x.Section.IsFirstItem)
                {
                    _cachedSectionCollapsibleStates.Add((x.Section.Title!, x.Section.Collapsible, x.Section.CollapsibleState));
                }
            });
        }
        #endregion

        #region Configuration partial
        protected TextInputConfiguration CreateTextInputConfiguration(string identifier, string dialogTitle, string initialText, string placeholder, bool placeholderIsFloating, bool isNumeric, Action<string>? textChanged)
        {
            // This is the dialog-editing variant. textChanged goes both to the constructor and to
            // TextChanged, and ViewDidInitialize calls it with initialText, so the callback
            // receives the starting value without any edit. A null textChanged turns that call
            // into a no-op.
            return new TextInputConfiguration(identifier, placeholder, EditModes.TextEditDialog, textChanged)
            {
                PageTitle = dialogTitle,
                InitialText = initialText,
                FloatingPlaceholder = placeholderIsFloating,
                IsNumeric = isNumeric,
                TextChanged = textChanged,
                ViewDidInitialize = () => textChanged?.Invoke(initialText)
            };
        }
        protected TextInputConfiguration CreateTextInputConfiguration(string identifier, string dialogTitle, string dialogDescription, string initialText, string placeholder, bool placeholderIsFloating, bool isNumeric, Action<string>? textChanged)
        {
            // This uses the same dialog setup and adds PageDescription. Unlike the overload above,
            // it sets no ViewDidInitialize, so this helper does not push initialText into
            // textChanged.
            return new TextInputConfiguration(identifier, placeholder, EditModes.TextEditDialog, textChanged)
            {
                PageTitle = dialogTitle,
                PageDescription = dialogDescription,
                InitialText = initialText,
                FloatingPlaceholder = placeholderIsFloating,
                IsNumeric = isNumeric,
                TextChanged = textChanged
            };
        }
        protected TextInputConfiguration CreateTextInputConfiguration(string identifier, string initialText, string placeholder, bool placeholderIsFloating, bool isNumeric, Action<string>? textChanged)
        {
            // This is the inline variant: it uses EditModes.Inline and sets no PageTitle or
            // PageDescription.
            return new TextInputConfiguration(identifier, placeholder, EditModes.Inline, textChanged)
            {
                InitialText = initialText,
                FloatingPlaceholder = placeholderIsFloating,
                IsNumeric = isNumeric,
                TextChanged = textChanged
            };
        }

        /// <summary>
        /// This inline field differs from the inline overload above only in setting IsMultiline.
        /// </summary>
        public TextInputConfiguration CreateMultilineTextInputConfiguration(string identifier, string initialText, string placeholder, bool placeholderIsFloating, bool isNumeric, Action<string>? textChanged)
        {
            return new TextInputConfiguration(identifier, placeholder, EditModes.Inline, textChanged)
            {
                InitialText = initialText,
                FloatingPlaceholder = placeholderIsFloating,
                IsNumeric = isNumeric,
                TextChanged = textChanged,
                IsMultiline = true
            };
        }

        /// <summary>
        /// This multiline field is edited in a dialog, turns on Autocorrection and sets FixedHeight
        /// to the caller's value. Like the description overload, it does not replay initialText
        /// into textChanged.
        /// </summary>
        public TextInputConfiguration CreateMultilineTextInputConfiguration(string identifier, string dialogTitle, string initialText, string placeholder, bool placeholderIsFloating, bool isNumeric, Action<string>? textChanged, int fixedHeight)
        {
            return new TextInputConfiguration(identifier, placeholder, EditModes.TextEditDialog, textChanged)
            {
                PageTitle = dialogTitle,
                InitialText = initialText,
                FloatingPlaceholder = placeholderIsFloating,
                IsNumeric = isNumeric,
                TextChanged = textChanged,
                IsMultiline = true,
                Autocorrection = true,
                FixedHeight = fixedHeight
            };
        }

        /// <summary>
        /// Every dropdown helper sets RightMargin to StyleManager.Dimension.TileInnerSpacing.
        /// SideMargin is 0 unless the overload takes a sideMargin argument. This basic form leaves
        /// ButtonInfo.Text unset and gives only the name.
        /// </summary>
        protected DropdownButtonConfiguration CreateDropdownButtonConfiguration(string identifier, string name, Action? action)
        {
            return new DropdownButtonConfiguration
            {
                Identifier = identifier,
                Info = new ButtonInfo
                {
                    Name = name,
                    Action = action
                },
                SideMargin = 0,
                RightMargin = StyleManager.Dimension.TileInnerSpacing
            };
        }

        /// <summary>
        /// This adds valueText as ButtonInfo.Text alongside the name, keeping the default margins.
        /// </summary>
        protected DropdownButtonConfiguration CreateDropdownButtonConfiguration(string identifier, string name, string valueText, Action? action)
        {
            return new DropdownButtonConfiguration
            {
                Identifier = identifier,
                Info = new ButtonInfo
                {
                    Name = name,
                    Text = valueText,
                    Action = action
                },
                SideMargin = 0,
                RightMargin = StyleManager.Dimension.TileInnerSpacing
            };
        }

        /// <summary>
        /// This lets the caller replace the default SideMargin of 0; RightMargin still comes from
        /// TileInnerSpacing.
        /// </summary>
        protected DropdownButtonConfiguration CreateDropdownButtonConfiguration(string identifier, string name, string valueText, Action? action, int sideMargin)
        {
            return new DropdownButtonConfiguration
            {
                Identifier = identifier,
                Info = new ButtonInfo
                {
                    Name = name,
                    Text = valueText,
                    Action = action
                },
                SideMargin = sideMargin,
                RightMargin = StyleManager.Dimension.TileInnerSpacing
            };
        }

        /// <summary>
        /// The enabled flag is set on the DropdownButtonConfiguration itself, with default margins.
        /// </summary>
        protected DropdownButtonConfiguration CreateDropdownButtonConfiguration(string identifier, string name, string valueText, Action? action, bool enabled)
        {
            return new DropdownButtonConfiguration
            {
                Identifier = identifier,
                Info = new ButtonInfo
                {
                    Name = name,
                    Text = valueText,
                    Action = action
                },
                Enabled = enabled,
                SideMargin = 0,
                RightMargin = StyleManager.Dimension.TileInnerSpacing
            };
        }

        /// <summary>
        /// This combines a custom side margin with the enabled flag, which this overload places on
        /// ButtonInfo.Enabled.
        /// </summary>
        protected DropdownButtonConfiguration CreateDropdownButtonConfiguration(string identifier, string name, string valueText, Action? action, int sideMargin, bool enabled)
        {
            return new DropdownButtonConfiguration
            {
                Identifier = identifier,
                Info = new ButtonInfo
                {
                    Name = name,
                    Text = valueText,
                    Action = action,
                    Enabled = enabled
                },
                SideMargin = sideMargin,
                RightMargin = StyleManager.Dimension.TileInnerSpacing
            };
        }

        /// <summary>
        /// This adds DropdownSelectedColor while keeping SideMargin 0 and the shared right margin.
        /// </summary>
        protected DropdownButtonConfiguration CreateDropdownButtonConfiguration(string identifier, string name, string valueText, Action? action, ColorInfo selectedColor)
        {
            return new DropdownButtonConfiguration
            {
                Identifier = identifier,
                Info = new ButtonInfo
                {
                    Name = name,
                    Text = valueText,
                    Action = action
                },
                SideMargin = 0,
                RightMargin = StyleManager.Dimension.TileInnerSpacing,
                DropdownSelectedColor = selectedColor
            };
        }

        protected DoubleDropdownButtonConfiguration CreateDoubleDropdownButtonConfiguration(string identifier, DropdownButtonConfiguration firstDropdownButtonConfig, DropdownButtonConfiguration secondDropdownButtonConfig)
        {
            // Both dropdown configurations are taken as the caller built them. Only the identifier
            // is added on the wrapper.
            return new DoubleDropdownButtonConfiguration(firstDropdownButtonConfig, secondDropdownButtonConfig)
            {
                Identifier = identifier
            };
        }

        protected DropdownRangeButtonsConfiguration CreateDropdownRangeButtonsConfiguration(string rangeIdentifier, string rangeStartIdentifier, string rangeEndIdentifier, string rangeStartName, string rangeEndName, Action? rangeStartAction, Action? rangeEndAction)
        {
            // This form has no value texts and forwards null for rangeStartValueText and
            // rangeEndValueText.
            return CreateDropdownRangeButtonsConfiguration(rangeIdentifier, rangeStartIdentifier, rangeEndIdentifier, rangeStartName, rangeEndName, null, null, rangeStartAction, rangeEndAction);
        }

        protected DropdownRangeButtonsConfiguration CreateDropdownRangeButtonsConfiguration(string rangeIdentifier, string rangeStartIdentifier, string rangeEndIdentifier, string rangeStartName, string rangeEndName, string? rangeStartValueText, string? rangeEndValueText, Action? rangeStartAction, Action? rangeEndAction)
        {
            // Both ends are built the same way as CreateDropdownButtonConfiguration with a value
            // text: SideMargin 0 and RightMargin TileInnerSpacing. A null value text leaves
            // ButtonInfo.Text null.
            var rangeStart = new DropdownButtonConfiguration
            {
                Identifier = rangeStartIdentifier,
                Info = new ButtonInfo
                {
                    Name = rangeStartName,
                    Text = rangeStartValueText,
                    Action = rangeStartAction
                },
                SideMargin = 0,
                RightMargin = StyleManager.Dimension.TileInnerSpacing
            };
            var rangeEnd = new DropdownButtonConfiguration
            {
                Identifier = rangeEndIdentifier,
                Info = new ButtonInfo
                {
                    Name = rangeEndName,
                    Text = rangeEndValueText,
                    Action = rangeEndAction
                },
                SideMargin = 0,
                RightMargin = StyleManager.Dimension.TileInnerSpacing
            };

            // The range has its own identifier besides the two end identifiers, so a range built
            // here involves three identifiers.
            return new DropdownRangeButtonsConfiguration
            {
                Identifier = rangeIdentifier,
                RangeStart = rangeStart,
                RangeEnd = rangeEnd
            };
        }

        protected ButtonConfiguration CreateButton(string text, ButtonConfiguration.ColorStyle style, IndexPath? listItemIndexPath, Action<IndexPath?>? action)
        {
            // This fluent chain passes listItemIndexPath to SetButtonAction together with the
            // action, so the path and the callback are set in one step.
            return new ButtonConfiguration()
                .SetText(text)
                .SetStyle(style)
                .SetButtonAction(action, listItemIndexPath);
        }

        protected ButtonConfiguration CreateButton(string text, ButtonConfiguration.ColorStyle style, SizeCategory size, IndexPath? listItemIndexPath, Action<IndexPath?>? action)
        {
            return new ButtonConfiguration()
                .SetText(text)
                .SetStyle(style)
                .SetSize(size)
                .SetButtonAction(action, listItemIndexPath);
        }

        /// <summary>
        /// A button of the given width whose callback gets no list position.
        /// </summary>
        protected ButtonConfiguration CreateButton(string text, ButtonConfiguration.ColorStyle style, SizeCategory sizeCategory, (SizeMeasuring measuring, float value)? width, Action<IndexPath?>? callback)
        {
            // This delegates to the six-argument overload with null as listItemIndexPath. width
            // may itself be null, which that overload maps to measuring 0 and value 0.
            return CreateButton(text, style, sizeCategory, width, null, callback);
        }

        protected ButtonConfiguration CreateButton(string text, ButtonConfiguration.ColorStyle style, SizeCategory sizeCategory, (SizeMeasuring measuring, float value)? width,  IndexPath? listItemIndexPath, Action<IndexPath?>? action)
        {
            // A null width gives a SizeMeasuring cast from 0 and a width value of 0. A width of
            // (m, 120f) gives measuring m and value 120. The round trip through int lets both
            // ternary branches share one type before the cast back to SizeMeasuring.
            return new ButtonConfiguration()
                .SetText(text)
                .SetStyle(style)
                .SetSize(sizeCategory)
                .SetWidthMeasuring((SizeMeasuring)(width is not null ? (int)width.Value.measuring : 0))
                .SetWidthValue(width is not null ? width.Value.value : 0)
                .SetButtonAction(action, listItemIndexPath);
        }

        protected ButtonConfiguration CreateButton(string text, ButtonConfiguration.ColorStyle style, SizeCategory sizeCategory, (SizeMeasuring measuring, float value)? width, IndexPath? listItemIndexPath, Action<IndexPath?>? action, Action<IndexPath?>? touchDownAction)
        {
            // This matches the overload above and adds a touch-down callback tied to the same
            // listItemIndexPath as the main action.
            return new ButtonConfiguration()
                .SetText(text)
                .SetStyle(style)
                .SetSize(sizeCategory)
                .SetWidthMeasuring((SizeMeasuring)(width is not null ? (int)width.Value.measuring : 0))
                .SetWidthValue(width is not null ? width.Value.value : 0)
                .SetButtonAction(action, listItemIndexPath)
                .SetButtonTouchDownAction(touchDownAction, listItemIndexPath);
        }

        protected ButtonGroupConfiguration CreateButtonGroup(string groupIdentifier, ButtonConfiguration[] buttonConfigurations)
        {
            // The group is always horizontal with button type FDK. The array is used as given, so
            // order and content come from the caller.
            return new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, AlreTor.BLL.Orientation.Horizontal, buttonConfigurations)
            {
                Identifier = groupIdentifier,
            };
        }

        protected ButtonGroupConfiguration CreateButtonGroup(Action? resetAction, Action? submitAction,
            string resetButtonText = "Nulstil", string submitButtonText = "Anvend")
        {
            // The reset and submit buttons get the fixed identifiers "reset" and "submit", Large
            // size and Enabled true. Reset uses BlackGhost; submit gets no SetStyle call here and
            // keeps ButtonConfiguration's default. Each parameterless action is wrapped to ignore
            // the IndexPath argument, and a null action makes the click a no-op.
            return new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, AlreTor.BLL.Orientation.Horizontal,
                [
                    new ButtonConfiguration()
                        .SetIdentifier("reset")
                        .SetText(resetButtonText)
                        .SetEnabled(true)
                        .SetSize(SizeCategory.Large)
                        .SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                        .SetButtonAction(_ => resetAction?.Invoke(), null),
                    new ButtonConfiguration()
                        .SetIdentifier("submit")
                        .SetText(submitButtonText)
                        .SetEnabled(true)
                        .SetSize(SizeCategory.Large)
                        .SetButtonAction(_ => submitAction?.Invoke(), null)
                ])
            {
                // This overload sets group margins of 10 and 20 and no Identifier. The identifier
                // overload below sets an Identifier but no margins.
                GroupTopMargin = 10,
                GroupBottomMargin = 20
            };
        }

        protected ButtonGroupConfiguration CreateButtonGroup(string groupIdentifier, Action? resetAction, Action? submitAction,
            string resetButtonText = "Nulstil", string submitButtonText = "Anvend",
            ButtonConfiguration.ColorStyle resetColorStyle = ButtonConfiguration.ColorStyle.BlackGhost,
            ButtonConfiguration.ColorStyle submitColorStyle = ButtonConfiguration.ColorStyle.Primary
        )
        {
            // This builds the same reset and submit pair with caller-chosen color styles. The
            // defaults are BlackGhost for reset and Primary for submit.
            return new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, AlreTor.BLL.Orientation.Horizontal,
                [
                    new ButtonConfiguration()
                        .SetIdentifier("reset")
                        .SetText(resetButtonText)
                        .SetEnabled(true)
                        .SetSize(SizeCategory.Large)
                        .SetStyle(resetColorStyle)
                        .SetButtonAction(_ => resetAction?.Invoke(), null),
                    new ButtonConfiguration()
                        .SetIdentifier("submit")
                        .SetText(submitButtonText)
                        .SetEnabled(true)
                        .SetSize(SizeCategory.Large)
                        .SetStyle(submitColorStyle)
                        .SetButtonAction(_ => submitAction?.Invoke(), null)
                ])
            {
                // Only the identifier is set on the group, so the margins keep
                // ButtonGroupConfiguration's defaults.
                Identifier = groupIdentifier
            };
        }

        protected FormCheckboxConfiguration CreateCheckboxConfiguration(string identifier, string description, Action<(bool IsChecked, string Identifier)> checkedChanged)
        {
            // The checkbox starts unchecked. The callback's tuple elements are named IsChecked and
            // Identifier, while the target overload uses isChecked and identifier. Tuple element
            // names are not part of the type, so the delegate passes through unchanged.
            return CreateCheckboxConfiguration(identifier, description, false, checkedChanged);
        }

        protected FormCheckboxConfiguration CreateCheckboxConfiguration(string identifier, string description, bool initialValue, Action<(bool isChecked, string identifier)> checkedChanged)
        {
            // The checkbox and radio helpers set the same StackSpacerBefore and StackSpacerAfter
            // values, so stacks mixing both kinds get equal spacing.
            return new FormCheckboxConfiguration(identifier, description, initialValue, checkedChanged)
            {
                StackSpacerBefore = 1.Px(),
                StackSpacerAfter = 1.Px()
            };
        }

        protected FormRadioButtonConfiguration CreateRadioButtonConfiguration(string identifier, string description, int radioButtonGroupId, bool initialValue, Action<(bool state, string identifier)> checkedChanged)
        {
            // radioButtonGroupId reaches the constructor unchanged, so buttons built with the same
            // id carry the same group value.
            return new FormRadioButtonConfiguration(identifier, description, radioButtonGroupId, initialValue, checkedChanged)
            {
                StackSpacerBefore = 1.Px(),
                StackSpacerAfter = 1.Px()
            };
        }

        protected FormButtonConfiguration CreateFormButtonConfiguration(string identifier, string description, string buttonLabel, Action buttonClicked)
        {
            // buttonClicked is stored as given and is not wrapped or null-checked here.
            return new FormButtonConfiguration
            {
                Identifier = identifier,
                Description = description,
                ButtonLabel = buttonLabel,
                ButtonClicked = buttonClicked
            };
        }

        protected FormGroupHeaderConfiguration CreateFormGroupHeaderConfiguration(string identifier, string title)
        {
            return new FormGroupHeaderConfiguration
            {
                Identifier = identifier,
                Title = title
            };
        }

        protected InfoBoxTileConfiguration CreateInfoBoxTileConfiguration(string identifier, string initialText, bool contentContainsHtml)
        {
            // The tile is visible by default because this forwards initiallyHidden as false.
            return CreateInfoBoxTileConfiguration(identifier, initialText, contentContainsHtml, false);
        }

        protected InfoBoxTileConfiguration CreateInfoBoxTileConfiguration(string identifier, string initialText, bool contentContainsHtml, bool initiallyHidden)
        {
            // This reads RuntimeID for UnderlyingViewModelProviderId, so it needs an instance,
            // unlike the static helpers in this file.
            return new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView, identifier)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                InitialText = initialText,
                IsHtml = contentContainsHtml,
                InitiallyHidden = initiallyHidden,
            };
        }

        protected NamedEntityViewConfiguration CreateNamedEntityViewConfiguration(string identifier)
        {
            // This returns a bare configuration with no Model set. The static overloads below fill
            // one in.
            return new NamedEntityViewConfiguration(identifier);
        }

        protected static NamedEntityViewConfiguration CreateNamedEntityViewConfiguration(string identifier, ImageReference? mainImage, string? titleText, AttributedTextItem[] detailTexts)
        {
            // The given image, title and detail texts are wrapped in a new NamedEntityModel, and
            // null image or title values pass through as given.
            return new NamedEntityViewConfiguration(identifier)
            {
                Model = new NamedEntityModel
                {
                    MainImage = mainImage,
                    TitleText = titleText,
                    DetailTexts = detailTexts
                }
            };
        }
        protected static NamedEntityViewConfiguration CreateNamedEntityViewConfiguration(string identifier, ImageReference? mainImage, string? titleText, AttributedTextItem[] detailTexts, bool autoInsertLinebreaks)
        {
            // This matches the overload above and also sets AutoInsertLinebreaks from the
            // argument. The previous overload leaves that property at the model's default.
            return new NamedEntityViewConfiguration(identifier)
            {
                Model = new NamedEntityModel
                {
                    MainImage = mainImage,
                    TitleText = titleText,
                    DetailTexts = detailTexts,
                    AutoInsertLinebreaks = autoInsertLinebreaks
                }
            };
        }

        protected static FormTextConfiguration CreateFieldFootnoteTileConfiguration(string identifier, string text)
        {
            // The footnote is visible by default because this forwards initiallyHidden as false.
            return CreateFieldFootnoteTileConfiguration(identifier, text, false);
        }

        protected static FormTextConfiguration CreateFieldFootnoteTileConfiguration(string identifier, string text, bool initiallyHidden)
        {
            // A footnote is a single TextRow in the BodySmall font size, light weight and dark
            // gray. Its margins are 5 left, 0 top, 5 right and 10 below.
            var textRows = new List<TextRow>
            {
                new (text, StyleManager.AppFont.BodySmall.Size, AlreTor.BLL.SystemFontWeight.Light, StyleManager.AppColor.DarkGray.ColorInfo)
            };

            return new FormTextConfiguration
            {
                Identifier = identifier,
                TextRows = textRows,
                LeftMargin = 5,
                TopMargin = 0,
                RightMargin = 5,
                BottomMargin = 10,
                InitiallyHidden = initiallyHidden
            };
        }

        protected static FormTextConfiguration CreateFormTextTileConfiguration(string identifier, List<TextRow> textRows, int topMargin, int bottomMargin, bool initiallyHidden)
        {
            // Unlike the footnote helper, the caller supplies the rows and the vertical margins.
            // LeftMargin and RightMargin are not set and keep FormTextConfiguration's defaults.
            return new FormTextConfiguration
            {
                Identifier = identifier,
                TextRows = textRows,
                TopMargin = topMargin,
                BottomMargin = bottomMargin,
                InitiallyHidden = initiallyHidden
            };
        }

        protected TwoColumnTextConfiguration CreateTwoColumnTextConfiguration(string identifier)
        {
            // This forwards false, so the outer margins keep the configuration's defaults.
            return CreateTwoColumnTextConfiguration(identifier, false);
        }

        protected TwoColumnTextConfiguration CreateTwoColumnTextConfiguration(string identifier, bool configureAsFormListItemChild)
        {
            // This text-less overload sets outer margins of 10 on each side for a form list item
            // child. The overloads that take texts use 3.
            var cfg = new TwoColumnTextConfiguration(identifier);

            if (configureAsFormListItemChild)
            {
                cfg.LeftOuterMargin = 10;
                cfg.RightOuterMargin = 10;
            }

            return cfg;
        }

        protected TwoColumnTextConfiguration CreateTwoColumnTextConfiguration(string identifier, string leftText, string rightText)
        {
            // This forwards false, so the outer margins keep the configuration's defaults.
            return CreateTwoColumnTextConfiguration(identifier, leftText, rightText, false);
        }

        protected TwoColumnTextConfiguration CreateTwoColumnTextConfiguration(string identifier, string leftText, string rightText, bool configureAsFormListItemChild)
        {
            // As a form list item child, this gets outer margins of 3 on each side; otherwise the
            // constructor's values stay.
            var cfg = new TwoColumnTextConfiguration(identifier, leftText, rightText);

            if (configureAsFormListItemChild)
            {
                cfg.LeftOuterMargin = 3;
                cfg.RightOuterMargin = 3;
            }

            return cfg;
        }

        protected TwoColumnTextConfiguration CreateTwoColumnTextConfiguration(string identifier, string leftText, string rightText, float leftWeight, float rightWeight, bool configureAsFormListItemChild)
        {
            // The weights are set before the margin step and do not depend on it. When
            // configureAsFormListItemChild is false, only the two weights differ from what the
            // constructor set.
            var cfg = new TwoColumnTextConfiguration(identifier, leftText, rightText);
            cfg.LeftWeight = leftWeight;
            cfg.RightWeight = rightWeight;

            if (configureAsFormListItemChild)
            {
                cfg.LeftOuterMargin = 3;
                cfg.RightOuterMargin = 3;
            }

            return cfg;
        }
        #endregion
    }
}
