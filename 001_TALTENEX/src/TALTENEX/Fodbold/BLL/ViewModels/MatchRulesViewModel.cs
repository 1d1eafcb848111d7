/*
 * Builds the content of a match-rules page: a floating header, plus one tile per extra-info rule
 * and an optional button that opens the rules URL when a row is given. Each constructor registers
 * the instance with ViewModelProvider under its RuntimeID. Only the pool-and-row overload sets
 * RowId, and InitListItems produces an empty list whenever RowId is 0. Header items are built on
 * the first resume. InitListItems must be called after Rules and the URL field are set, because it
 * reads them at that moment.
 */
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class MatchRulesViewModel : ViewModelBase
{
    #region Declarations

    public enum UIPage
    {
        None,
        MatchRules,
        WebPage
    }

    private List<RowExtraInfoDTO> _rules;
    private string _matchRulesURL;
    #endregion

    #region Properties
    public int RowId { get; private set; }

    public int PoolId { get; private set; }

    /// <summary>
    /// Composed from PoolId on each read, so it reflects the id given at construction.
    /// </summary>
    public string SoccorLawUrl => $"https://appservice.example/SoccerLaw/{PoolId}";

    public string MatchRulesURL
    {
        get
        {
            if (_matchRulesURL != null && !_matchRulesURL.Contains("https"))
            {
                _matchRulesURL = _matchRulesURL.Replace("http", "https");
            }
            return _matchRulesURL;
        }
        set
        {
            _matchRulesURL = value;
        }
    }

    public List<RowExtraInfoDTO> Rules
    {
        get
        {
            return _rules;
        }
        set
        {
            // A change notification is raised only when a different list reference is assigned;
            // changing items inside the same list raises none.
            this.RaiseAndSetIfChanged(ref _rules, value);
        }
    }
    #endregion

    #region Constructors
    public MatchRulesViewModel(int poolId, int rowId)
    {
        this.PoolId = poolId;
        this.RowId = rowId;
        ViewModelProvider.Instance.Set(this.RuntimeID, this);
    }

    public MatchRulesViewModel(int poolId)
    {
        this.PoolId = poolId;
        ViewModelProvider.Instance.Set(this.RuntimeID, this);
    }

    public MatchRulesViewModel(string matchRulesURL)
    {
        // Goes through the plain setter, so the https rewrite waits until the getter is first
        // read.
        this.MatchRulesURL = matchRulesURL;
        ViewModelProvider.Instance.Set(this.RuntimeID, this);
    }
    #endregion

    #region Instance Methods
    public override void OnAssociatedViewResume(bool firstResume)
    {
        base.OnAssociatedViewResume(firstResume);

        if (firstResume)
        {
            this.InitPageHeaderItems();
        }
    }

    protected override void InitPageHeaderItems()
    {
        // Keeps an already-assigned header list instead of replacing it.
        if (PageHeaderItems != null) return;

        List<TileModel> itemList = [];

        itemList.Add(new TileModel
        {
            CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
            Extras = new PageHeaderConfiguration
            {
                Title = TXT.Get("matchrules")
            }
        });

        // The content header background is gray when a row is shown and white otherwise.
        itemList.Add(new TileModel
        {
            CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
            CellBackgroundColor = RowId > 0 ? StyleManager.AppColor.BackgroundGray.ColorInfo : StyleManager.AppColor.White.ColorInfo
        });

        this.PageHeaderItems = itemList;
    }

    public void InitListItems()
    {
        List<ListItemModel> items = [];

        // With RowId 0, as left by the pool-only and URL constructors, both branches are skipped
        // and FlatListItems becomes an empty list.
        if (this.RowId > 0)
        {
            if (this.Rules.NotNullAndAny())
            {
                ListItemModelFactory.Wrap(this.Rules, TileIdentifier.ListItem).ForEach(listItem =>
                {
                    // Each wrapped item's payload is cast back to the rule DTO. Its trimmed name
                    // and value become the title and subtitle in body-size font, with no chevron
                    // and no click effect.
                    RowExtraInfoDTO dto = (RowExtraInfoDTO)listItem.Payload;

                    var cellConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        ShowVisualClickEffect = false,
                        TitleFontSize = StyleManager.AppFont.Body.Size,
                        SubtitleFontSize = StyleManager.AppFont.Body.Size
                    };

                    listItem.Title = dto.Name.TrimFromUserInput();
                    listItem.Subtitle = dto.Value.TrimFromUserInput();
                    listItem.ShowChevron = false;
                    listItem.CellIdentifier = TileIdentifier.ListItem.ToString();
                    listItem.TileConfiguration = cellConfiguration;

                    items.Add(listItem);
                });
            }

            // Reads the backing field rather than MatchRulesURL, so the button uses whatever the
            // field holds, which is the https form only if the getter has run since it was set.
            // The lambda reads the field when tapped, not when the list is built.
            if (this._matchRulesURL.HasVisibleCharacters())
            {
                items.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.SimpleButton.ToString(),
                    TileConfiguration = new SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
                    {
                        ShowVisualClickEffect = false,
                        TileBackgroundColor = ColorInfo.Transparent,
                        ButtonConfiguration = new ButtonConfiguration().SetText(TXT.Get("show", "matchrules"))
                                                                       .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                                                                       .SetSize(SizeCategory.Large)
                                                                       .SetAction(() => RequestPage(new MatchRulesDetailsPageRequest(_matchRulesURL)))
                                                                       .SetAlignment(Alignment.Center)
                                                                       .SetTopMargin(20)
                    }
                });
            }
        }

        this.FlatListItems = items;
    }
    #endregion
}
