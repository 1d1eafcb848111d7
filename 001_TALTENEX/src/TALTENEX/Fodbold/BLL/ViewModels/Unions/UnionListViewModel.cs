/*
 * Loads the contact list of unions and shows each one as a row with address lines and four action
 * buttons. On the first resume a fixed page header is built once. GetUnions sets IsBusy around the
 * service call and stores the result in Unions. It then fills FlatListItems with one configured
 * row per union, a no-data row for an empty list, or an error row plus UserContentError when the
 * call returns null. The map, website, e-mail and phone buttons look up their union by row index
 * in Unions when tapped, so Unions and the rows must stay in the same order.
 */
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.Maps;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels.Unions
{
    public class UnionListViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by GetUnionsImpl on a non-null response; a null response keeps the previous
        /// value.
        /// </summary>
        public List<UnionModel> Unions { get; private set; }
        /// <summary>
        /// Each read creates a new command; its output is the stored Unions list.
        /// </summary>
        public ReactiveCommand<Unit, List<UnionModel>> GetUnions
        {
            get
            {
                return ReactiveCommand.CreateFromTask((CancellationToken _) => GetUnionsImpl());
            }
        }

        public UnionListViewModel()
        {
            AnalyticsTrackingSegment = TrackingAppSegment.DI;
        }
        
        /// <summary>
        /// The header is built before the base resume runs, and only on the first resume.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                InitPageHeaderItems();
            }
            
            base.OnAssociatedViewResume(firstResume);
        }
        
        protected override void InitPageHeaderItems()
        {
            // Guard keeps an existing header from being rebuilt.
            if (PageHeaderItems != null) return;

            // Two header tiles: a floating header with centered summary text, then a gray content
            // header above the rows.
            var e = new List<TileModel>
            {
                new TileModel
                {
                    CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                   
                    Extras = new ControlConfiguration.PageHeaderConfiguration
                    {
                        Title = "Kontakt",
                        Summary = "TALTENEX, Divisionsforeningen, Kvindedivisionsforeningen & Lokalunionerne.",
                        SummaryTextAlignment = TextAlignment.Center
                    }
                },
                
                new TileModel
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                }
            };

            PageHeaderItems = e;
        }
        
        private async Task<List<UnionModel>> GetUnionsImpl()
        {
            // IsBusy is cleared as soon as the call returns, before any rows are built.
            IsBusy = true;
            
            var unions = await ServiceAPI.Union.GetListUnionContact();
            
            IsBusy = false;
            
            // Three outcomes: null means a transfer error, an empty list shows the no-data row,
            // and anything else gets one row per union.
            if (unions != null)
            {
                this.Unions = unions;
                
                if (Unions.NotNullAndAny())
                {
                    var listItems = ListItemModelFactory.Wrap(Unions, TileIdentifier.UnionListItem);
                    
                    listItems.ForEach(x =>
                    {
                        // Payload holds the wrapped UnionModel for this row.
                        var union = (UnionModel)x.Payload;
                        
                        var config = new UnionListItemTileConfiguration(TileIdentifier.UnionListItem)
                        {
                            ShowVisualClickEffect = false,
                            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                            
                            UnderlyingViewModelProviderId = RuntimeID
                        };
                        
                        x.TileConfiguration = config;
                        
                        x.Title = union.Name;
                        
                        // Joins zip and city with one space and skips blank parts: zip 1234 and
                        // city Town give "1234 Town", city alone gives "Town", and neither gives
                        // an empty string.
                        var cityZip = "";
                     
                        if (union.Zip.HasVisibleCharacters())
                        {
                            cityZip += union.Zip;
                        }
                        
                        if (union.City.HasVisibleCharacters())
                        {
                            cityZip += (cityZip.HasVisibleCharacters() ? " " : "") + union.City;
                        }
                        
                        // Two detail rows, either of which can be null. The first is the address,
                        // with LocalCity appended after a comma when both are present. The second
                        // is the zip-city line when it is not blank.
                        x.TextDetails = new TextRow[]
                        {
                            union.Address.HasVisibleCharacters() ? (union.LocalCity.HasVisibleCharacters() ? new TextRow(union.Address + ", " + union.LocalCity) : new TextRow(union.Address)) : null,
                            !cityZip.HasVisibleCharacters() ? null : new TextRow(cityZip)
                        };
                        
                        // The four buttons share icon size, tint and provider id; each receives
                        // this row's IndexPath and resolves the union from ip.Row at tap time.
                        List<ButtonConfiguration> buttons = new List<ButtonConfiguration>()
                        {
                            new ButtonConfiguration()
                                .SetText("Kort")
                                .SetIconBundleResource("Maps_80")
                                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                                .SetUnderlyingViewModelProviderId(RuntimeID)
                                .SetButtonAction(ip =>
                                {
                                    // Relies on row n being Unions[n]; the map request carries the
                                    // union's coordinates and address fields.
                                    var u = Unions[ip.Row];
                                    
                                    RequestMap(new MapModel
                                    {
                                        LocationName = u.Name, 
                                        Latitude = u.Latitude, 
                                        Longitude = u.Longitude,
                                        Address = u.Address, 
                                        Zip = u.Zip, 
                                        City = u.City
                                    });
                                }, x.IndexPath),
                            
                            new ButtonConfiguration()
                                .SetText("Website")
                                .SetIconBundleResource("Web_80")
                                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                                .SetUnderlyingViewModelProviderId(RuntimeID)
                                .SetButtonAction(ip =>
                                {
                                    var u = Unions[ip.Row];
                                    
                                    RequestBrowser(u.Url);
                                }, x.IndexPath),
                            
                             new ButtonConfiguration()
                                .SetText("E-mail")
                                .SetIconBundleResource("Email_80")
                                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                                .SetUnderlyingViewModelProviderId(RuntimeID)
                                .SetButtonAction(ip =>
                                {
                                    var u = Unions[ip.Row];
                                    
                                    RequestEmailSender("", u.Email);
                                }, x.IndexPath),
                            
                             new ButtonConfiguration()
                                .SetText("Telefon")
                                .SetIconBundleResource("Phone_80")
                                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                                .SetUnderlyingViewModelProviderId(RuntimeID)
                                .SetButtonAction(ip =>
                                {
                                    var u = Unions[ip.Row];
                                    
                                    // The dialer takes an array, here holding the single phone
                                    // number.
                                    var r = new[] { u.Phone };
                                    
                                    RequestPhoneDialer(r);
                                }, x.IndexPath),
                        };
                        
                        // Icon buttons laid out horizontally, with the separator flags for the top
                        // edge and between buttons combined.
                        config.ActionButtonGroup = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle, buttons.ToArray());
                        // The group's Payload points back at its own list item.
                        config.ActionButtonGroup.Payload = x;
                    });
                   
                    FlatListItems = listItems;
                }
                else
                {
                    FlatListItems = ListItemModelFactory.NoDataDescription.List();
                }
            }
            else
            {
                // A null response leaves Unions as it was, and that earlier value is what this
                // method returns.
                UserContentError = new ErrorInfo(TXT.DataTransferErrorMessage);
                FlatListItems = ListItemModelFactory.NoDataDescription.ErrorList();
            }
            
            return Unions;
        }
    }
}
