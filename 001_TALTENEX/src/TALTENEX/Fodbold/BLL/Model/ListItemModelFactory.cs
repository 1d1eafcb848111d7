/*
 * Builds ListItemModel rows, flat lists and sectioned lists for list screens. It makes placeholder
 * rows for empty, error, in-progress and dummy states, rows that show an exception, and button
 * rows, and its extension methods wrap arbitrary source items as row payloads. Each placeholder
 * factory builds one fresh model, and its List and SectionedList variants only hand that model to
 * ToNewList or ToNewSectionedList. The Wrap methods walk source items in order, assigning Index,
 * IndexPath and, for sectioned output, SectionInfo flags; the grouped overloads open a new section
 * whenever an item's computed title differs from the previous one, so input must already be
 * ordered by section. Titles come from a WrappingDataSource, which either calls ToString or
 * formats a DateTime value as a month, a year or both, and every Wrap overload catches any
 * exception and returns null instead of a partial list.
 */
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Utilities;
using StyleManager = TALTENEX.Fodbold.BLL.Styling.StyleManager;

namespace TALTENEX.Fodbold.BLL.Model;

public static class ListItemModelFactory
{
    /// <summary>
    /// Placeholder rows shown instead of data. All of them put their text in Extras and use the
    /// gray background unless a color is passed. Preparing and Developing use a separate tile
    /// identifier; the rest use NoDataDescription.
    /// </summary>
    public static class NoDataDescription
    {
        /// <summary>
        /// Generic no-data row whose text is TXT.DataTransferErrorMessage. Error below differs only
        /// in using TXT.DefaultErrorMessage.
        /// </summary>
        public static ListItemModel Item() => new ListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            Extras = TXT.DataTransferErrorMessage
        };

        public static ListItemModel Error() => new ListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            Extras = TXT.DefaultErrorMessage
        };

        public static ListItemModel Item(string description) => new ListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            Extras = description
        };

        public static ListItemModel Item(string description, ColorInfo backgroundColor) => new ListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription.ToString(),
            CellBackgroundColor = backgroundColor,
            Extras = description
        };

        /// <summary>
        /// Overloads that take a button build a NoDataDescriptionListItemModel, the subtype that
        /// carries CallToActionButton and Illustration. The declared return type is still
        /// ListItemModel, so a caller must cast to read those back.
        /// </summary>
        public static ListItemModel Item(string description, ButtonConfiguration callToActionButton) => new NoDataDescriptionListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            Extras = description,
            CallToActionButton = callToActionButton
        };

        public static ListItemModel Item(string description, ColorInfo backgroundColor, ButtonConfiguration callToActionButton) => new NoDataDescriptionListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription.ToString(),
            CellBackgroundColor = backgroundColor,
            Extras = description,
            CallToActionButton = callToActionButton
        };

        /// <summary>
        /// Adds an illustration to the button overload. ExceptionModels calls this with an empty
        /// description and a null button to get a row that shows only the exception illustration.
        /// </summary>
        public static ListItemModel Item(NoDataIllustration illustration, string description, ButtonConfiguration callToActionButton) => new NoDataDescriptionListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            Extras = description,
            CallToActionButton = callToActionButton,
            Illustration = illustration
        };

        public static ListItemModel Item(NoDataIllustration illustration, string description, ColorInfo backgroundColor, ButtonConfiguration callToActionButton) => new NoDataDescriptionListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription.ToString(),
            CellBackgroundColor = backgroundColor,
            Extras = description,
            CallToActionButton = callToActionButton,
            Illustration = illustration
        };

        /// <summary>
        /// Same as Item(description) but on BackgroundRed instead of BackgroundGray.
        /// </summary>
        public static ListItemModel RedItem(string description) => new ListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
            Extras = description
        };

        /// <summary>
        /// Each List and SectionedList overload builds its item through the matching Item or Error
        /// overload on every call, so separate calls never share a model instance.
        /// </summary>
        public static List<ListItemModel> List()
        {
            return (Item()).ToNewList();
        }

        public static List<ListItemModel> ErrorList()
        {
            return (Error()).ToNewList();
        }

        public static List<ListItemModel> List(string description)
        {
            return (Item(description)).ToNewList();
        }

        public static List<ListItemModel> List(string description, ColorInfo backgroundColor)
        {
            return (Item(description, backgroundColor)).ToNewList();
        }

        public static List<ListItemModel> List(string description, ButtonConfiguration callToActionButton)
        {
            return (Item(description, callToActionButton)).ToNewList();
        }

        public static List<ListItemModel> List(string description, ColorInfo backgroundColor, ButtonConfiguration callToActionButton)
        {
            return (Item(description, backgroundColor, callToActionButton)).ToNewList();
        }

        public static List<ListItemModel> List(NoDataIllustration illustration, string description, ButtonConfiguration callToActionButton)
        {
            return (Item(illustration, description, callToActionButton)).ToNewList();
        }

        public static List<ListItemModel> List(NoDataIllustration illustration, string description, ColorInfo backgroundColor, ButtonConfiguration callToActionButton)
        {
            return (Item(illustration, description, backgroundColor, callToActionButton)).ToNewList();
        }

        public static List<List<ListItemModel>> SectionedList()
        {
            return (Item()).ToNewSectionedList();
        }

        public static List<List<ListItemModel>> ErrorSectionedList()
        {
            return (Error()).ToNewSectionedList();
        }

        public static List<List<ListItemModel>> SectionedList(string description)
        {
            return (Item(description)).ToNewSectionedList();
        }

        public static List<List<ListItemModel>> SectionedList(string description, ColorInfo backgroundColor)
        {
            return (Item(description, backgroundColor)).ToNewSectionedList();
        }

        public static List<List<ListItemModel>> SectionedList(string description, ButtonConfiguration callToActionButton)
        {
            return (Item(description, callToActionButton)).ToNewSectionedList();
        }

        public static List<List<ListItemModel>> SectionedList(string description, ColorInfo backgroundColor, ButtonConfiguration callToActionButton)
        {
            return (Item(description, backgroundColor, callToActionButton)).ToNewSectionedList();
        }

        public static List<List<ListItemModel>> SectionedList(NoDataIllustration illustration, string description, ButtonConfiguration callToActionButton)
        {
            return (Item(illustration, description, callToActionButton)).ToNewSectionedList();
        }

        public static List<List<ListItemModel>> SectionedList(NoDataIllustration illustration, string description, ColorInfo backgroundColor, ButtonConfiguration callToActionButton)
        {
            return (Item(illustration, description, backgroundColor, callToActionButton)).ToNewSectionedList();
        }

        /// <summary>
        /// Preparing and Developing switch to the NoDataDescription_ProgrammerWorking tile
        /// identifier and carry fixed literal text in Extras rather than a TXT resource.
        /// </summary>
        public static ListItemModel Preparing() => new ListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription_ProgrammerWorking.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            Extras = "Under klargøring"
        };

        public static List<ListItemModel> PreparingList()
        {
            return (Preparing()).ToNewList();
        }

        public static List<List<ListItemModel>> PreparingSectionedList()
        {
            return (Preparing()).ToNewSectionedList();
        }

        public static ListItemModel Developing() => new ListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription_ProgrammerWorking.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            Extras = "Under udvikling"
        };

        public static List<ListItemModel> DevelopingList()
        {
            return (Developing()).ToNewList();
        }

        public static List<List<ListItemModel>> DevelopingSectionedList()
        {
            return (Developing()).ToNewSectionedList();
        }

        /// <summary>
        /// Same tile as Developing(), with caller-supplied text in place of the fixed literal.
        /// </summary>
        public static ListItemModel Developing(string text) => new ListItemModel()
        {
            CellIdentifier = TileIdentifier.NoDataDescription_ProgrammerWorking.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            Extras = text
        };

        public static List<ListItemModel> DevelopingList(string text)
        {
            return (Developing(text)).ToNewList();
        }

        public static List<List<ListItemModel>> DevelopingSectionedList(string text)
        {
            return (Developing(text)).ToNewSectionedList();
        }
    }

    /// <summary>
    /// Placeholder row with no payload. The cell is transparent while its tile is gray. The click
    /// effect is turned off on both the model and its tile configuration, so tapping gives no
    /// visual feedback.
    /// </summary>
    public static class Dummy
    {
        public static ListItemModel Item() => new ListItemModel()
        {
            CellIdentifier = TileIdentifier.DummyListItem.ToString(),
            CellBackgroundColor = ColorInfo.Transparent,
            ShowVisualClickEffect = false,
            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.DummyListItem)
            {
                TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                ShowVisualClickEffect = false
            }
        };

        public static List<ListItemModel> List()
        {
            return (Item()).ToNewList();
        }

        public static List<List<ListItemModel>> SectionedList()
        {
            return (Item()).ToNewSectionedList();
        }
    }

    /// <summary>
    /// Puts the ExceptionModels rows into a one-element outer list through a collection expression,
    /// giving exactly one section.
    /// </summary>
    public static List<List<ListItemModel>> ExceptionModelsSection(Exception ex, SSAction callToAction = null)
    {
        return ([ ExceptionModels(ex, callToAction) ]);
    }

    /// <summary>
    /// Builds the exception display in a fixed order: an illustration-only no-data row, then a
    /// light-red row for the exception, then a second such row for InnerException if present, then
    /// a button row when callToAction is given. Only one level of inner exception gets its own row;
    /// anything deeper is reachable only through the Payload objects.
    /// </summary>
    public static List<ListItemModel> ExceptionModels(Exception ex, SSAction callToAction = null)
    {
        var tileIdentifier = TileIdentifier.ListItem;

        var titleString = "Exception";
        // The subtitle starts with a separator line and uses CRLF line breaks. The stack-trace
        // block is appended only when HasVisibleCharacters reports true; otherwise the row shows
        // just the type and message.
        var subtitleString = $"---\r\n" +
                             $"Type: {ex.GetType().FullName}\r\n" +
                             $"Message: {ex.Message}";
        if (ex.StackTrace.HasVisibleCharacters())
        {
            subtitleString += $"\r\n" +
                              $"---\r\n" +
                              $"StackTrace:\r\n{ex.StackTrace}";
        }

        // The illustration row must stay first, ahead of the exception row. The exception object
        // itself is kept as Payload. The tile configuration travels in Extras and sets a
        // body-size, medium-weight black subtitle.
        List<ListItemModel> returnList = new List<ListItemModel>()
        {
            NoDataDescription.Item(NoDataIllustration.Exception, "", null),
            new()
            {
                Title = titleString,
                Subtitle = subtitleString,
                Payload = ex,
                TileContentBackgroundColor = StyleManager.AppColor.LightRed.ColorInfo,
                CellIdentifier = tileIdentifier.ToString(),
                ShowVisualClickEffect = false,
                Extras = new ListItemTileConfiguration(tileIdentifier)
                {
                    SubtitleFontSize = StyleManager.AppFont.Body.Size,
                    SubtitleFontWeight = MontserratFontWeight.Medium,
                    SubtitleTextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                }
            }
        };
        // Same layout as the outer row, built from InnerException and holding it as Payload.
        if (ex.InnerException != null)
        {
            var titleString2 = "Inner Exception";
            var subtitleString2 = $"---\r\n" +
                                  $"Type: {ex.InnerException.GetType().FullName}\r\n" +
                                  $"Message: {ex.InnerException.Message}";
            if (ex.InnerException.StackTrace.HasVisibleCharacters())
            {
                subtitleString2 += $"\r\n" +
                                   $"---\r\n" +
                                   $"StackTrace:\r\n{ex.InnerException.StackTrace}";
            }

            returnList.Add(new()
            {
                Title = titleString2,
                Subtitle = subtitleString2,
                Payload = ex.InnerException,
                TileContentBackgroundColor = StyleManager.AppColor.LightRed.ColorInfo,
                CellIdentifier = tileIdentifier.ToString(),
                ShowVisualClickEffect = false,
                Extras = new ListItemTileConfiguration(tileIdentifier)
                {
                    SubtitleFontSize = StyleManager.AppFont.Body.Size,
                    SubtitleFontWeight = MontserratFontWeight.Medium,
                    SubtitleTextColor = StyleManager.AppColor.FootballBlack.ColorInfo
                }
            });
        }

        // The button label comes from callToAction.Name, and pressing it invokes callToAction. Its
        // width is fixed at 60 percent of the current screen width, with 20 units of margin above
        // and below. Passing true to SimpleButton enables the activity indicator for this row.
        if (callToAction != null)
        {
            returnList.Add(SimpleButton(new SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
            {
                ShowVisualClickEffect = false,
                TileBackgroundColor = StyleManager.AppColor.Transparent.ColorInfo,
                ButtonConfiguration = new ButtonConfiguration()
                    .SetText(callToAction.Name)
                    .SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                    .SetSize(SizeCategory.Large)
                    .SetAlignment(Alignment.Center)
                    .SetTopMargin(20)
                    .SetRightMargin(0)
                    .SetBottomMargin(20)
                    .SetLeftMargin(0)
                    .SetAction(callToAction.Invoke)
                    .SetWidthMeasuring(SizeMeasuring.Fixed)
                    .SetWidthValue(CurrentPlatform.Screen.Width.Percent(60))
            }, true));
        }

        return returnList;
    }

    /// <summary>
    /// Convenience overload with the activity indicator off.
    /// </summary>
    public static ListItemModel SimpleButton(TileConfigurationBase tileConfiguration)
    {
        return SimpleButton(tileConfiguration, false);
    }

    /// <summary>
    /// Sets fields on the ActivityIndicator object the new model already holds rather than
    /// assigning one, so it relies on ListItemModel creating it. A target view name is set only
    /// when the indicator is enabled; a disabled one keeps ListItemModel's default target.
    /// </summary>
    public static ListItemModel SimpleButton(TileConfigurationBase tileConfiguration, bool activityIndicatorEnabled)
    {
        var retVal = new ListItemModel()
        {
            CellIdentifier = TileIdentifier.SimpleButton.ToString(),
            TileConfiguration = tileConfiguration
        };
        retVal.ActivityIndicator.IsEnabled = activityIndicatorEnabled;
        if (activityIndicatorEnabled)
        {
            retVal.ActivityIndicator.TargetViewIdentifier = "button";
        }

        return retVal;
    }

    /// <summary>
    /// Convenience overload with the activity indicator off.
    /// </summary>
    public static ListItemModel DualButton(TileConfigurationBase tileConfiguration)
    {
        return DualButton(tileConfiguration, false);
    }

    /// <summary>
    /// The nested initializer ActivityIndicator = { ... } sets members on the existing
    /// ActivityIndicator instead of replacing it. Unlike SimpleButton, this sets BlockUIWhenOn to
    /// true whether or not the indicator is enabled, and it names no target view.
    /// </summary>
    public static ListItemModel DualButton(TileConfigurationBase tileConfiguration, bool activityIndicatorEnabled)
    {
        return new ListItemModel()
        {
            CellIdentifier = TileIdentifier.DualButton.ToString(),
            TileConfiguration = tileConfiguration,
            ActivityIndicator = { IsEnabled = activityIndicatorEnabled, BlockUIWhenOn = true }
        };
    }

    /// <summary>
    /// Wraps each source item as a flat row. Index and the IndexPath row are both the item's
    /// position i, the tile identifier's name becomes CellIdentifier, and the configuration is
    /// passed in Extras. An empty list gives an empty result. A null source list, or a null
    /// configuration with a non-empty list, throws inside the try, so the method returns null.
    /// </summary>
    public static List<ListItemModel> Wrap<T>(this IList<T> sourceList, ListItemTileConfiguration configuration)
    {
        try
        {
            var returnList = new List<ListItemModel>();
            for (int i = 0; i < sourceList.Count; i++)
            {
                var item = sourceList[i];
                var listItem = new ListItemModel()
                {
                    Index = i,
                    IndexPath = IndexPath.FromRow(i),
                    Payload = item,
                    CellIdentifier = configuration.TileIdentifier.ToString(),
                    Extras = configuration
                };
                returnList.Add(listItem);
            }

            return returnList;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Same as the configuration overload, but takes the cell identifier directly and leaves Extras
    /// unset. For an enum value, cellIdentifier.ToString() yields the member name.
    /// </summary>
    public static List<ListItemModel> Wrap<T>(this IList<T> sourceList, Enum cellIdentifier)
    {
        try
        {
            var returnList = new List<ListItemModel>();
            for (int i = 0; i < sourceList.Count; i++)
            {
                var item = sourceList[i];
                var listItem = new ListItemModel()
                {
                    Index = i,
                    IndexPath = IndexPath.FromRow(i),
                    Payload = item,
                    CellIdentifier = cellIdentifier.ToString()
                };
                returnList.Add(listItem);
            }

            return returnList;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Keeps the source's section structure one to one: source section i becomes output section i,
    /// even when it is empty. Index counts rows across all sections, while IndexPath restarts its
    /// row in each section. For example, sections of 2 and 3 items give Index 0 to 4, and the first
    /// row of the second section has Index 2, IndexPath row 0 and section 1.
    /// </summary>
    public static List<List<ListItemModel>> WrapSectioned<T>(this List<List<T>> sourceList, ListItemTileConfiguration configuration)
    {
        try
        {
            var returnList = new List<List<ListItemModel>>();
            var lastIndex = 0;
            // lastIndex is never reset per section, which is what makes Index run across the whole
            // result.
            for (int i = 0; i < sourceList.Count; i++)
            {
                returnList.Add(new List<ListItemModel>());

                var sectionList = sourceList[i];
                for (int j = 0; j < sectionList.Count; j++)
                {
                    var item = sectionList[j];
                    var listItem = new ListItemModel()
                    {
                        Index = lastIndex,
                        IndexPath = IndexPath.FromRowSection(j, i),
                        Payload = item,
                        CellIdentifier = configuration.TileIdentifier.ToString(),
                        Extras = configuration
                    };
                    // Appends to the section added at the top of this outer iteration.
                    returnList[returnList.Count - 1].Add(listItem);
                    lastIndex++;
                }
            }

            return returnList;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Wraps pre-sectioned items, merging consecutive source sections whose titles are equal into
    /// one output section. Titles are looked up in sectionTitles by source index. For example,
    /// titles A, A, B over source sections of 2, 1 and 1 items give two output sections with 3 and
    /// 1 rows.
    /// </summary>
    public static List<List<ListItemModel>> Wrap<T>(this List<List<T>> sourceList, string[] sectionTitles, Enum cellIdentifier)
    {
        try
        {
            var returnList = new List<List<ListItemModel>>();
            var lastSectionTitle = "";
            for (int i = 0; i < sourceList.Count; i++)
            {
                var sectionList = sourceList[i];
                var sectionTitle = "";
                // Source sections past the end of sectionTitles get an empty title. If the very
                // first title is empty, a section is still opened for it.
                if (i < sectionTitles.Length)
                {
                    sectionTitle = sectionTitles[i];
                }

                if (sectionTitle != lastSectionTitle || returnList.Count == 0)
                {
                    returnList.Add(new List<ListItemModel>());
                    lastSectionTitle = sectionTitle;
                }

                int lastReturnList = returnList.Count - 1;
                var currentSection = returnList[lastReturnList];

                for (int j = 0; j < sectionList.Count; j++)
                {
                    // SectionInfo.Index refers to the output section, while IsFirstItem,
                    // IsLastItem and the IndexPath use the source section index i and row j. In
                    // the A, A, B example, the row from the second source section gets IndexPath
                    // row 0, section 1, Section.Index 0 and IsFirstItem true.
                    SectionInfo sectionInfo = new SectionInfo();
                    sectionInfo.Title = sectionTitle;
                    sectionInfo.Index = lastReturnList;
                    sectionInfo.IsFirstItem = j == 0;
                    sectionInfo.IsLastItem = j == sectionList.Count - 1;

                    var item = sectionList[j];
                    var listItem = new ListItemModel()
                    {
                        IndexPath = IndexPath.FromRowSection(j, i),
                        Section = sectionInfo,
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            Title = sectionTitle,
                            IgnoreTitle = false,
                        },
                        Payload = item,
                        CellIdentifier = cellIdentifier.ToString()
                    };

                    currentSection.Add(listItem);
                }
            }

            return returnList;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Uses a default data source. T2 appears in no parameter, so callers must give both type
    /// arguments explicitly. The parameterless WrappingDataSource&lt;T2&gt; turns each section
    /// value into a title with ToString.
    /// </summary>
    public static List<List<ListItemModel>> Wrap<T1, T2>(this IList<T1> sourceList, string sectionTitlePropertyName, Enum cellIdentifier)
    {
        return Wrap(sourceList, sectionTitlePropertyName, cellIdentifier, new WrappingDataSource<T2>());
    }

    /// <summary>
    /// Groups a flat list into sections by a property read by name through
    /// GetPropertyValue&lt;T2&gt;, which dataSource turns into a title. Only adjacent rows are
    /// grouped, so the list must already be ordered: titles A, A, B, A produce three sections of 2,
    /// 1 and 1 rows. Any exception from reading the property or building a title ends in a null
    /// result.
    /// </summary>
    public static List<List<ListItemModel>> Wrap<T1, T2>(this IList<T1> sourceList, string sectionTitlePropertyName, Enum cellIdentifier, WrappingDataSource<T2> dataSource)
    {
        try
        {
            var returnList = new List<List<ListItemModel>>();
            var lastSectionTitle = "";
            for (int i = 0; i < sourceList.Count; i++)
            {
                var item = sourceList[i];
                SectionInfo sectionInfo = new SectionInfo();
                T2 sectionIdObj = item.GetPropertyValue<T2>(sectionTitlePropertyName);
                string sectionTitle = dataSource.GetSectionTitle(sectionIdObj);
                if (sectionTitle != lastSectionTitle)
                {
                    returnList.Add(new List<ListItemModel>());
                    lastSectionTitle = sectionTitle;
                }

                int lastReturnList = returnList.Count - 1;
                var currentSection = returnList[lastReturnList];

                sectionInfo.Title = sectionTitle;
                sectionInfo.Index = lastReturnList;
                // A section is only empty here when its title just changed, so for i > 0 the row
                // before this one was the last of its section. The final row is the last of its own.
                if (i > 0 && currentSection.Count == 0)
                {
                    returnList[lastReturnList - 1].Last().Section.IsLastItem = true;
                }
                sectionInfo.IsLastItem = i == sourceList.Count - 1;

                // Index is the position in the flat source list, not within the section. IndexPath
                // is set after the Add, from the section's count.
                var listItem = new ListItemModel()
                {
                    Index = i,
                    Section = sectionInfo,
                    Payload = item,
                    CellIdentifier = cellIdentifier.ToString(),
                    SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                    {
                        Title = sectionTitle,
                        IgnoreTitle = false
                    }
                };

                currentSection.Add(listItem);
                // Set after the Add so the count includes this row: a count of 1 means the row
                // opened its section.
                sectionInfo.IsFirstItem = (currentSection.Count == 1);
                // The IndexPath is built from the row's position inside its section and that
                // section's index in the output. For example, the third row of the second section
                // gets 2 and 1, while Index keeps the row's flat position.
                listItem.IndexPath = new IndexPath(currentSection.Count - 1, returnList.Count - 1);
            }

            return returnList;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Same grouping as the data-source overload above, with two differences. The configuration
    /// goes into TileConfiguration rather than Extras, and rows get no section header
    /// configuration.
    /// </summary>
    public static List<List<ListItemModel>> Wrap<T1, T2>(this IList<T1> sourceList, string sectionTitlePropertyName, Enum cellIdentifier, ListItemTileConfiguration configuration, WrappingDataSource<T2> dataSource)
    {
        try
        {
            var returnList = new List<List<ListItemModel>>();
            var lastSectionTitle = "";
            for (int i = 0; i < sourceList.Count; i++)
            {
                var item = sourceList[i];
                SectionInfo sectionInfo = new SectionInfo();
                T2 sectionIdObj = item.GetPropertyValue<T2>(sectionTitlePropertyName);
                string sectionTitle = dataSource.GetSectionTitle(sectionIdObj);
                if (sectionTitle != lastSectionTitle)
                {
                    returnList.Add(new List<ListItemModel>());
                    lastSectionTitle = sectionTitle;
                }

                int lastReturnList = returnList.Count - 1;
                var currentSection = returnList[lastReturnList];

                sectionInfo.Title = sectionTitle;
                sectionInfo.Index = lastReturnList;
                // As above, opening a new section marks the previous section's final row as its
                // last.
                if (i > 0 && currentSection.Count == 0)
                {
                    returnList[lastReturnList - 1].Last().Section.IsLastItem = true;
                }
                sectionInfo.IsLastItem = i == sourceList.Count - 1;

                var listItem = new ListItemModel()
                {
                    Index = i,
                    Section = sectionInfo,
                    Payload = item,
                    CellIdentifier = cellIdentifier.ToString(),
                    TileConfiguration = configuration,
                };

                currentSection.Add(listItem);
                sectionInfo.IsFirstItem = (currentSection.Count == 1);
                listItem.IndexPath = new IndexPath(currentSection.Count - 1, returnList.Count - 1);
            }

            return returnList;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Same as the configuration overload, but needs no type argument for the section value. The
    /// property is read as a string and titled by WrappingDataSource.Default, whose GetSectionTitle
    /// returns that string's ToString.
    /// </summary>
    public static List<List<ListItemModel>> Wrap<T1>(this IList<T1> sourceList, string sectionTitlePropertyName, Enum cellIdentifier, ListItemTileConfiguration configuration)
    {
        try
        {
            var returnList = new List<List<ListItemModel>>();
            var lastSectionTitle = "";
            // Default builds a new instance on each read, so it is read once here and reused for
            // every row.
            var dataSource = WrappingDataSource.Default;
            for (int i = 0; i < sourceList.Count; i++)
            {
                var item = sourceList[i];
                SectionInfo sectionInfo = new SectionInfo();
                string sectionIdObj = item.GetPropertyValue<string>(sectionTitlePropertyName);
                string sectionTitle = dataSource.GetSectionTitle(sectionIdObj);
                if (sectionTitle != lastSectionTitle)
                {
                    returnList.Add(new List<ListItemModel>());
                    lastSectionTitle = sectionTitle;
                }

                int lastReturnList = returnList.Count - 1;
                var currentSection = returnList[lastReturnList];

                sectionInfo.Title = sectionTitle;
                sectionInfo.Index = lastReturnList;
                if (i > 0 && currentSection.Count == 0)
                {
                    returnList[lastReturnList - 1].Last().Section.IsLastItem = true;
                }
                sectionInfo.IsLastItem = i == sourceList.Count - 1;

                var listItem = new ListItemModel()
                {
                    Index = i,
                    Section = sectionInfo,
                    Payload = item,
                    CellIdentifier = cellIdentifier.ToString(),
                    TileConfiguration = configuration,
                };

                currentSection.Add(listItem);
                sectionInfo.IsFirstItem = (currentSection.Count == 1);
                listItem.IndexPath = new IndexPath(currentSection.Count - 1, returnList.Count - 1);
            }

            return returnList;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Same grouping, setting CellBackgroundColor on each row instead of a tile configuration.
    /// </summary>
    public static List<List<ListItemModel>> Wrap<T1, T2>(this IList<T1> sourceList, string sectionTitlePropertyName, Enum cellIdentifier, ColorInfo cellBackgroundColor, WrappingDataSource<T2> dataSource)
    {
        try
        {
            var returnList = new List<List<ListItemModel>>();
            var lastSectionTitle = "";
            for (int i = 0; i < sourceList.Count; i++)
            {
                var item = sourceList[i];
                SectionInfo sectionInfo = new SectionInfo();
                T2 sectionIdObj = item.GetPropertyValue<T2>(sectionTitlePropertyName);
                string sectionTitle = dataSource.GetSectionTitle(sectionIdObj);
                if (sectionTitle != lastSectionTitle)
                {
                    returnList.Add(new List<ListItemModel>());
                    lastSectionTitle = sectionTitle;
                }

                int lastReturnList = returnList.Count - 1;
                var currentSection = returnList[lastReturnList];

                sectionInfo.Title = sectionTitle;
                sectionInfo.Index = lastReturnList;
                if (i > 0 && currentSection.Count == 0)
                {
                    returnList[lastReturnList - 1].Last().Section.IsLastItem = true;
                }
                sectionInfo.IsLastItem = i == sourceList.Count - 1;

                var listItem = new ListItemModel()
                {
                    Index = i,
                    Section = sectionInfo,
                    Payload = item,
                    CellIdentifier = cellIdentifier.ToString(),
                    CellBackgroundColor = cellBackgroundColor,
                };

                currentSection.Add(listItem);
                sectionInfo.IsFirstItem = (currentSection.Count == 1);
                listItem.IndexPath = new IndexPath(currentSection.Count - 1, returnList.Count - 1);
            }

            return returnList;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Same grouping, setting both the tile configuration and the cell background color on each
    /// row.
    /// </summary>
    public static List<List<ListItemModel>> Wrap<T1, T2>(this IList<T1> sourceList, string sectionTitlePropertyName, Enum cellIdentifier, ListItemTileConfiguration configuration, ColorInfo cellBackgroundColor, WrappingDataSource<T2> dataSource)
    {
        try
        {
            var returnList = new List<List<ListItemModel>>();
            var lastSectionTitle = "";
            for (int i = 0; i < sourceList.Count; i++)
            {
                var item = sourceList[i];
                SectionInfo sectionInfo = new SectionInfo();
                T2 sectionIdObj = item.GetPropertyValue<T2>(sectionTitlePropertyName);
                string sectionTitle = dataSource.GetSectionTitle(sectionIdObj);
                if (sectionTitle != lastSectionTitle)
                {
                    returnList.Add(new List<ListItemModel>());
                    lastSectionTitle = sectionTitle;
                }

                int lastReturnList = returnList.Count - 1;
                var currentSection = returnList[lastReturnList];

                sectionInfo.Title = sectionTitle;
                sectionInfo.Index = lastReturnList;
                if (i > 0 && currentSection.Count == 0)
                {
                    returnList[lastReturnList - 1].Last().Section.IsLastItem = true;
                }
                sectionInfo.IsLastItem = i == sourceList.Count - 1;

                var listItem = new ListItemModel()
                {
                    Index = i,
                    Section = sectionInfo,
                    Payload = item,
                    CellIdentifier = cellIdentifier.ToString(),
                    CellBackgroundColor = cellBackgroundColor,
                    TileConfiguration = configuration,
                };

                currentSection.Add(listItem);
                sectionInfo.IsFirstItem = (currentSection.Count == 1);
                listItem.IndexPath = new IndexPath(currentSection.Count - 1, returnList.Count - 1);
            }

            return returnList;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Base title source that turns a section value into a title with ToString. GetSectionTitle is
    /// virtual so the generic subclass can format dates instead. A null value makes ToString throw,
    /// which the Wrap callers turn into a null result.
    /// </summary>
    public class WrappingDataSource
    {
        /// <summary>
        /// Chooses how WrappingDataSource&lt;T&gt; renders a date section value. None keeps plain
        /// ToString.
        /// </summary>
        public enum SectionTitleDateTimeFormatting
        {
            None,
            Month,
            Year,
            MonthYear
        }

        public virtual string GetSectionTitle(object obj)
        {
            return obj.ToString();
        }

        /// <summary>
        /// Expression-bodied, so each read returns a new object.
        /// </summary>
        public static WrappingDataSource Default => new();
    }

    /// <summary>
    /// Adds optional date formatting. T only fixes the type Wrap reads the property as;
    /// GetSectionTitle still receives the value as object and converts it itself.
    /// </summary>
    public class WrappingDataSource<T> : WrappingDataSource
    {
        private SectionTitleDateTimeFormatting _dateTimeFormatting = SectionTitleDateTimeFormatting.None;

        public WrappingDataSource()
        { }

        /// <summary>
        /// The formatting is fixed at construction. The parameterless constructor keeps None.
        /// </summary>
        public WrappingDataSource(SectionTitleDateTimeFormatting dateTimeFormatting)
        {
            _dateTimeFormatting = dateTimeFormatting;
        }

        /// <summary>
        /// In the date modes, obj goes through Convert.ChangeType, so it must be a DateTime or a
        /// value that IConvertible can turn into one, otherwise it throws. Month names come from
        /// DateUtils.DanishMonthNames at Month - 1 because DateTime.Month runs 1 to 12, so a date
        /// in March reads index 2. MonthYear appends the year number after a space.
        /// </summary>
        public override string GetSectionTitle(object obj)
        {
            switch (_dateTimeFormatting)
            {
                case SectionTitleDateTimeFormatting.Month:
                    DateTime monthDate = (DateTime)Convert.ChangeType(obj, typeof(System.DateTime));
                    return DateUtils.DanishMonthNames[monthDate.Month - 1];
                case SectionTitleDateTimeFormatting.Year:
                    DateTime yearDate = (DateTime)Convert.ChangeType(obj, typeof(System.DateTime));
                    return yearDate.Year.ToString();
                case SectionTitleDateTimeFormatting.MonthYear:
                    DateTime dateTime = (DateTime)Convert.ChangeType(obj, typeof(System.DateTime));
                    return $"{DateUtils.DanishMonthNames[dateTime.Month - 1]} {dateTime.Year}";
                case SectionTitleDateTimeFormatting.None:
                default:
                    return obj.ToString();
            }
        }
    }

    /// <summary>
    /// Derives from WrappingDataSource&lt;string&gt; with the default None formatting. Its
    /// GetSectionTitle(T) is a new overload and does not override. When it is passed to Wrap as a
    /// WrappingDataSource&lt;string&gt;, the inherited object overload is the one called, and with
    /// None it also returns ToString.
    /// </summary>
    public class NoFormattingWrappingDataSource<T> : WrappingDataSource<string>
    {
        public virtual string GetSectionTitle(T obj)
        {
            return obj.ToString();
        }
    }

    /// <summary>
    /// Bare model carrying only the tile identifier's name as CellIdentifier. Every other field
    /// keeps ListItemModel's defaults.
    /// </summary>
    public static ListItemModel Create(TileIdentifier tileIdentifier)
    {
        return new()
        {
            CellIdentifier = tileIdentifier.ToString()
        };
    }

    /// <summary>
    /// Same bare model, with the tile configuration attached.
    /// </summary>
    public static ListItemModel Create(TileIdentifier tileIdentifier, TileConfigurationBase tileConfiguration)
    {
        return new()
        {
            CellIdentifier = tileIdentifier.ToString(),
            TileConfiguration = tileConfiguration
        };
    }
}
