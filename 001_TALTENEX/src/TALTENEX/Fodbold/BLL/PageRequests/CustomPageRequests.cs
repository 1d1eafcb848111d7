/*
 * Defines PageRequest subclasses that carry typed navigation arguments. Each constructor passes a
 * fixed page name to the base PageRequest and stores its arguments in properties. Most of these
 * properties have private setters, so they are fixed once the request is built.
 */
namespace TALTENEX.Fodbold.BLL.PageRequests;

using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

using AlreTor.BLL;
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.Model;

public class TeamCardPageRequest : PageRequest {
    /// <summary>
    /// Targets MatchPage, the same page as RefereeMatchPageRequest. The deep-link flags start false
    /// and HOActivityId starts at 0 unless set after construction.
    /// </summary>
    public TeamCardPageRequest() : base("MatchPage") { }
    public TeamCardPageRequest(UnifiedMatch match) : this() {
        Match = match;
    }

    public UnifiedMatch Match { get; set; }
    public bool DeepLinkContacts { get; set; }
    public bool DeepLinkFormation { get; set; }
    public int HOActivityId { get; set; }
}

public class RefereeMatchPageRequest : PageRequest {
    public RefereeMatchPageRequest() : base("MatchPage") { }
    public RefereeMatchPageRequest(UnifiedMatch match) : this() {
        Match = match;
    }

    public UnifiedMatch Match { get; set; }
}

public class PersonInfoPageRequest : PageRequest {
    /// <summary>
    /// The relation type defaults to None when not given.
    /// </summary>
    public PersonInfoPageRequest(UnifiedPerson person, ContactRelationType contactRelationType = ContactRelationType.None) : base("PersonInfoPage") {
        Person = person;
        ActiveContactRelationType = contactRelationType;
    }

    public UnifiedPerson Person { get; private set; }
    public ContactRelationType ActiveContactRelationType { get; private set; }
}

public class NTeamPageRequest : PageRequest {
    public NTeamPageRequest(Gender gender, NTeamTeamTypeDTO teamType, int yearFrom, int yearTo) : base("NTeamPage") {
        Gender = gender;
        TeamType = teamType;
        YearFrom = yearFrom;
        YearTo = yearTo;
    }

    public Gender Gender { get; private set; }
    public NTeamTeamTypeDTO TeamType { get; private set; }
    public int YearFrom { get; private set; }
    public int YearTo { get; private set; }
}

public class SearchPageRequest : PageRequest {
    public SearchPageRequest() : base("SearchPage") { }

    /// <summary>
    /// Both constructors chain to the parameterless one, so the page name is always SearchPage.
    /// </summary>
    public SearchPageRequest(SearchViewModel.SearchContext initialSearchPage, SearchContextConfiguration[] configurations) : this() {
        this.configurations = configurations;
        this.initialSearchPage = initialSearchPage;
    }

    public SearchPageRequest(SearchViewModel.SearchContext initialSearchPage) : this() {
        // Default contexts in this order: Club, Row, LiveMatch, Match, Stadium. Only LiveMatch and
        // Match pass true as the second argument.
        this.configurations = [
            new SearchContextConfiguration(SearchViewModel.SearchContext.Club, false),
            new SearchContextConfiguration(SearchViewModel.SearchContext.Row, false),
            new SearchContextConfiguration(SearchViewModel.SearchContext.LiveMatch, true),
            new SearchContextConfiguration(SearchViewModel.SearchContext.Match, true),
            new SearchContextConfiguration(SearchViewModel.SearchContext.Stadium, false)
        ];
        this.initialSearchPage = initialSearchPage;
    }

    public SearchViewModel.SearchContext initialSearchPage { get; set; }
    public SearchContextConfiguration[] configurations { get; set; }
}

public class SettingsHOTeamPageRequest : PageRequest {
    /// <summary>
    /// Passes "SettingsHOTeam" as the page name, without the "Page" suffix the other requests here
    /// use.
    /// </summary>
    public SettingsHOTeamPageRequest(string pageTitle, int teamId, Guid clubId) : base("SettingsHOTeam") {
        PageTitle = pageTitle;
        TeamId = teamId;
        ClubId = clubId;
    }

    public int TeamId { get; private set; }
    public Guid ClubId { get; private set; }
}
