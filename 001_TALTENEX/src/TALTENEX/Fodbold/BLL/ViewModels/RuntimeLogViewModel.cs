/*
 * Shows the shared runtime service-call log as a filterable list and opens a detail page for a
 * tapped entry. Running GetItems waits briefly, copies the log entries and passes them to
 * UpdateFilteredListItems, which filters them by the chosen type and by the search text and
 * rebuilds FlatListItems. The filter control sends text changes and picker choices back into the
 * same filtering, with _searchText and _selectedLogItemType as the state they share. If loading
 * throws, the exception is kept so that tapping the no-data cell can show its message and stack
 * trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Helper;
using ReactiveUI;
using System.Diagnostics;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Media;
using AlreTor.BLL.DataSet;
using System.Reactive;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class RuntimeLogViewModel : ViewModelBase
    {
        /// <summary>
        /// These texts serve both as the picker row titles and as the dropdown label set after a
        /// pick, so both places show the same wording.
        /// </summary>
        static string s_AllCallsDisplayText = "Alle kald";
        static string s_SuccessfulCallsDisplayText = "Succesfulde kald";
        static string s_FailedCallsDisplayText = "Fejlede kald";

        List<System.SSLogger.RuntimeLogItem> _items;
        System.SSLogger.RuntimeLogItem _selectedItem;

        string _searchText;
        /// <summary>
        /// Starts as Undefined, which UpdateFilteredListItems treats as no type filter.
        /// </summary>
        LogItemType _selectedLogItemType;
        /// <summary>
        /// Set only when GetItemsImpl fails and cleared at the start of each run; read when the
        /// no-data cell is tapped.
        /// </summary>
        Exception _noDataException;

        public List<System.SSLogger.RuntimeLogItem> Items
        {
            get => _items;
            set => this.RaiseAndSetIfChanged(ref _items, value);
        }

        public System.SSLogger.RuntimeLogItem SelectedItem
        {
            get => _selectedItem;
            set => this.RaiseAndSetIfChanged(ref _selectedItem, value);
        }
        /// <summary>
        /// Navigation request for the detail page, carrying the tapped log entry.
        /// </summary>
        public class RuntimeLogItemPageRequest : AppPageManager.PageRequest
        {
            public System.SSLogger.RuntimeLogItem LogItem { get; private set; }

            public RuntimeLogItemPageRequest(System.SSLogger.RuntimeLogItem logItem)
                : base("RuntimeLogItemPage")
            {
                LogItem = logItem;
            }
        }

        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, List<System.SSLogger.RuntimeLogItem>> GetItems { get; private set; }

        public RuntimeLogViewModel()
        {
            ViewTitle = "Service Log";
            
            // Wraps GetItemsImpl as a command whose result is the filtered entries, or null when
            // loading threw.
            GetItems = ReactiveCommand.CreateFromTask(_ => GetItemsImpl());
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // Headers are built on the first resume only, after the base handling has run.
            if (firstResume)
            {
                InitPageHeaderItems();

            }
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            // The no-data cell is the way to reach the stored load exception; with no stored
            // exception the tap does nothing.
            if (listItem.CellIdentifier == "NoDataDescription")
            {
                if (_noDataException != null)
                {
                    string msg = _noDataException.Message;
                    string stack = _noDataException.StackTrace;

                    // The stack trace is appended under a --- separator only when it has visible
                    // characters; otherwise only the message is shown.
                    string text = stack.HasVisibleCharacters() ? msg + "\r\n" + "---" + "\r\n" + stack : msg;

                    ShowAlertDialog(text, "Exception", TXT.Ok);
                }

                return;
            }

            if (listItem.CellIdentifier == "SimpleButton")
            {
                return;
            }

            // Placeholder rows built for null log entries carry an Exception payload, so a tap on
            // them leads nowhere.
            if (listItem.Payload is Exception)
            {
                return;
            }

            // Any other row is taken to carry the RuntimeLogItem payload set when
            // UpdateFilteredListItems wrapped the entries.
            RequestPage(new RuntimeLogItemPageRequest((System.SSLogger.RuntimeLogItem)listItem.Payload));
        }

        protected override void InitPageHeaderItems()
        {
            // Once headers are set they are kept, so a later change of SelectedItem does not swap
            // the header layout.
            if (PageHeaderItems != null)
            {
                return;
            }

            List<TileModel> heads = new List<TileModel>();

            // With no selected entry a floating header over a gray content header is used;
            // otherwise a slim header whose email button sends the selected entry.
            if (SelectedItem == null)
            {
                heads.Add(new TileModel()
                {
                    CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                    Extras = new PageHeaderConfiguration
                    {
                        Title = this.ViewTitle
                    }
                });
                heads.Add(new TileModel()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                });
            }
            else
            {
                heads.Add(new TileModel()
                {
                    CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
                    Extras = new SlimPageHeaderConfiguration()
                    {
                        Title = this.ViewTitle,
                        TitleTextColor = StyleManager.AppColor.White.ColorInfo,
                        SpaceBelow = 0f,
                        Accessories = new List<ListItemAccessoryConfiguration>()
                {
                    ListItemAccessoryConfiguration.ImageButtonAccessory("Email", new ImageReference("Email_80", ImageReference.ReferenceType.EmbeddedResource, TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.White.ColorInfo), clicked: _ => { ComposeMail(); })
                }
                    }
                });
                heads.Add(new TileModel()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.White.ColorInfo
                });
            }


            PageHeaderItems = heads;
        }

        public FormListItemTileConfiguration GetListFilterControlConfiguration()
        {
            // The text field reports every change to HandleSearchTextUpdated, and the dropdown
            // opens the type picker preselected with the current type; the key filter_types must
            // match the one HandleItemTypesPicked uses to relabel the button.
            return CreateListFilterControlConfiguration(true, true,
                CreateTextInputConfiguration("filter_text", null, "Tekst søgning", true, false, text =>
                {
                    HandleSearchTextUpdated(text);
                }),
                CreateDropdownButtonConfiguration("filter_types", "Typer", TXT.All, () =>
                {
                    PickItemTypes(_selectedLogItemType);
                }));
        }

        async Task<List<System.SSLogger.RuntimeLogItem>> GetItemsImpl()
        {
            try
            {
                _noDataException = null;
                // Busy is raised for the wait and the read, then lowered before filtering; the
                // catch lowers it as well so it is not left on after a failure.
                IsBusy = true;
                // Waits 1250 ms before the log is read.
                await Task.Delay(1250);

                List<System.SSLogger.RuntimeLogItem> items = System.SSLogger.RuntimeLog.SharedInstance.LogItems;

                IsBusy = false;
                // Filling a fresh list means a null or empty log gives an empty list instead of
                // null, which leads to the no-data branch of the filter.
                List<System.SSLogger.RuntimeLogItem> all = new List<System.SSLogger.RuntimeLogItem>();
                if (items.NotNullAndAny())
                {
                    all.AddRange(items);
                }

                // Items holds the filtered result, not the whole log.
                Items = UpdateFilteredListItems(all);

                return Items;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _noDataException = ex;

                // Replaces the list with exception rows whose Send Email action mails this
                // exception.
                FlatListItems = ListItemModelFactory.ExceptionModels(ex, new SSAction("Send Email", x =>
                    {
                        ComposeExceptionMail(ex);
                    }));

                // Null tells the command's subscribers that loading failed.
                return null;
            }
        }

        /// <summary>
        /// Applies the type filter first and then the search filter, turns the remaining entries
        /// into rows in FlatListItems and returns them. Example: with type ServiceRequest_Failed
        /// and search text login, an entry with an Exception and MethodName UserLogin is kept,
        /// while one whose MethodName is null is dropped.
        /// </summary>
        private List<System.SSLogger.RuntimeLogItem> UpdateFilteredListItems(List<System.SSLogger.RuntimeLogItem> items)
        {
            IEnumerable<System.SSLogger.RuntimeLogItem> typeFilteredItems;
            switch (_selectedLogItemType)
            {
                case LogItemType.ServiceRequest_Success:
                    // Success and failure are told apart only by whether Exception is null.
                    typeFilteredItems = items.Where(x => x.Exception == null);
                    break;
                case LogItemType.ServiceRequest_Failed:
                    typeFilteredItems = items.Where(x => x.Exception != null);
                    break;
                default:
                    typeFilteredItems = items;
                    break;
            }

            IEnumerable<System.SSLogger.RuntimeLogItem> searchTextFiltered;
            // The search matches MethodName as a case-insensitive substring; entries with no
            // MethodName never match a non-blank search.
            if (_searchText.HasVisibleCharacters())
            {
                searchTextFiltered = typeFilteredItems.Where(x => x.MethodName?.Contains(_searchText, StringComparison.OrdinalIgnoreCase) == true);
            }
            else
            {
                searchTextFiltered = typeFilteredItems?.ToList();
            }

            List<System.SSLogger.RuntimeLogItem> result = searchTextFiltered?.ToList();

            if (result.NotNullAndAny())
            {
                // Each row's Payload holds its log entry and is read back below.
                List<ListItemModel> models = ListItemModelFactory.Wrap(result, new ListItemTileConfiguration(TileIdentifier.ListItem));
                models.ForEach(x =>
                {
                    System.SSLogger.RuntimeLogItem logItem = (System.SSLogger.RuntimeLogItem)x.Payload;

                    if (logItem != null)
                    {
                        string serviceName = logItem.ServiceName();

                        x.Title = logItem.MethodName ?? "MethodName: null";
                        x.ShowChevron = false;
                        List<TextRow> t = new List<TextRow>();
                        // Detail rows are the execution time, the service name when it has visible
                        // text, and the duration in milliseconds, e.g. Responstid: 350 ms.
                        t.Add(new TextRow(DateHelper.GetDateMonthYearTimeString2(logItem.Executed)));

                        if (serviceName.HasVisibleCharacters())
                        {
                            t.Add(new TextRow("Service: " + serviceName));
                        }
                        t.Add(new TextRow($"Responstid: {logItem.Duration.TotalMilliseconds} ms"));

                        // A green check icon marks calls without an exception and a red warning
                        // icon marks failed ones.
                        x.RightAccessories = new ListItemAccessoryConfiguration[]
                        {
                            ListItemAccessoryConfiguration.ImageAccessory(new ImageReference(logItem.Exception == null ? "ic_check_circle_white_48pt" : "ic_warning_white_48pt", ImageReference.ReferenceType.EmbeddedResource, logItem.Exception == null ? StyleManager.AppColor.GrassGreen.ColorInfo : StyleManager.AppColor.CtaRed.ColorInfo))
                        };
                        x.TextDetails = t.ToArray();
                    }
                    else
                    {
                        x.Title = "RuntimeLogItem : Null";
                        string msg = "Fejlhåndtering i logvisningen";
                        x.TextDetails = new TextRow[] { new TextRow(msg) };
                        // The Exception payload marks this row so that
                        // OnAssociatedListItemSelected ignores taps on it.
                        x.Payload = new Exception();
                    }
                });

                // Only rows whose Data is non-null are published.
                FlatListItems = models.Where(x => x.Data != null).ToList();
            }
            else
            {
                // An empty result, including when the search leaves nothing, shows the no-data
                // cell; tapping it shows an alert only if the last load failed.
                FlatListItems = ListItemModelFactory.NoDataDescription.List($"Ingen data - det er træls");
            }
            return result;
        }

        private void ComposeMail()
        {
            // Uses SelectedItem, which was non-null when the header holding the email button was
            // built, since that header is only created for a selected entry.
            string subject = "TALTENEX Fodbold - " + ViewTitle + " - " + SelectedItem.MethodName;
            // The mail body is the selected entry serialized as JSON.
            string body = SelectedItem.ToJson(false);

            this.RequestEmailSender(subject, body, string.Empty);
        }

        void PickItemTypes(LogItemType initialValue)
        {
            // Row order fixes the indices: Undefined 0, Success 1, Failed 2.
            var items = new PickerSheetListItemModel[]
            {
                new PickerSheetListItemModel()
                {
                    Title = s_AllCallsDisplayText,
                    ItemSelected = x =>
                    {
                        HandleItemTypesPicked(LogItemType.Undefined);
                    },
                    Payload = LogItemType.Undefined
                },


                new PickerSheetListItemModel()
                {
                    Title = s_SuccessfulCallsDisplayText,
                    ItemSelected = x =>
                    {
                        HandleItemTypesPicked(LogItemType.ServiceRequest_Success);
                    },
                    Payload = LogItemType.ServiceRequest_Success
                },

                new PickerSheetListItemModel()
                {
                    Title = s_FailedCallsDisplayText,
                    ItemSelected = x =>
                    {
                        HandleItemTypesPicked(LogItemType.ServiceRequest_Failed);
                    },
                    Payload = LogItemType.ServiceRequest_Failed
                }
            };

            // Preselects the row whose payload equals the current type, e.g. ServiceRequest_Failed
            // gives index 2.
            var initialIndex = Array.FindIndex(items, x =>
            {
                if (x.Payload is LogItemType value)
                {
                    return value == initialValue;
                }

                return false;
            });

            RequestPickerSheet("Vælg type", items.ToArray(), initialIndex);
        }

        void HandleItemTypesPicked(LogItemType itemType)
        {
            // Stored before refiltering, because UpdateFilteredListItems reads this field.
            _selectedLogItemType = itemType;

            // find configuration
            FormListItemTileConfiguration conf = ListFilterConfiguration;

            string newText;

            switch (itemType)
            {
                case LogItemType.ServiceRequest_Success:
                    newText = s_SuccessfulCallsDisplayText;
                    break;
                case LogItemType.ServiceRequest_Failed:
                    newText = s_FailedCallsDisplayText;
                    break;
                default:
                    newText = s_AllCallsDisplayText;
                    break;
            }

            // The dropdown button's label follows the chosen type.
            UpdateFormDropdownButtonLabelText(conf, "filter_types", newText);

            // Refilters the current shared log directly: FlatListItems is rebuilt, while Items
            // keeps the list from the last GetItems run.
            UpdateFilteredListItems(System.SSLogger.RuntimeLog.SharedInstance.LogItems);
        }

        void HandleSearchTextUpdated(string text)
        {
            // Each text change refilters at once from the shared log, with no load delay.
            _searchText = text;
            UpdateFilteredListItems(System.SSLogger.RuntimeLog.SharedInstance.LogItems);
        }

        /// <summary>
        /// Undefined also stands for the all-calls choice.
        /// </summary>
        enum LogItemType
        {
            Undefined,
            ServiceRequest_Success,
            ServiceRequest_Failed
        }
    }
}
