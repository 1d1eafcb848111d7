/*
 * Drives a user-account page: it builds the page header tiles from the locally stored user and
 * person, and refreshes the user from the server when the view starts. When that fetch succeeds,
 * the server user is merged into the local account and kept in ActiveTALTENEXUser. When it yields
 * nothing, a "ShouldLogOutUser" message is sent on the message bus instead.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL;
using AlreTor.BLL.MenuControl;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class UserAccountViewModel : ViewModelBase
{
    public string HeaderSummary
    {
        get
        {
            // Both strings stay empty unless the callback runs for a logged-in user. For example,
            // TaltenexID 42 yields the user name, a carriage return, and "TALTENEX ID: 42".
            string userName = "";
            string headerSummary = "";
            AuthorizationUtils.LocalUser.With(u => {
                if (u.LoggedIn())
                {
                    int taltenexId = u.TaltenexID();
                    userName = u.Username;
                    // The ID line is added only for a positive TaltenexID; otherwise the summary is
                    // just the user name.
                    headerSummary = taltenexId > 0 ? $"{userName}\rTALTENEX ID: {taltenexId}" : userName;
                }
            });
            return headerSummary;
        }
    }

    /// <summary>
    /// Each read of this property builds a new command that wraps GetUserImpl.
    /// </summary>
    public ReactiveCommand<Unit, bool> GetUser => ReactiveCommand.CreateFromTask<bool>(_ => GetUserImpl());

    public TaltenexUser ActiveTALTENEXUser { get; private set; }

    public UserAccountViewModel()
    {
        AnalyticsTrackingSegment = TrackingAppSegment.US;
        // Registers this instance under its RuntimeID so it can be looked up through the provider.
        ViewModelProvider.Instance.Set(RuntimeID, this);
    }

    public override void OnAssociatedViewStart()
    {
        base.OnAssociatedViewStart();
        // Execute only runs the command once it is subscribed, so the Subscribe call is what
        // actually triggers the fetch.
        GetUser.Execute().Subscribe();
    }

    protected override void InitPageHeaderItems()
    {
        base.InitPageHeaderItems();
        // Header tiles are built only once; later calls keep the existing list.
        if (PageHeaderItems != null) return;
        var types = new List<TileModel>();

        try
        {
            var personConfiguration = new PersonPageHeaderConfiguration
            {
                Person = AuthorizationUtils.LocalPerson,
                Title = AuthorizationUtils.IsUserLoggedIn() ? AuthorizationUtils.LocalPerson.FullName : "Opret bruger",
                Summary = HeaderSummary,
                ImageUrl = AuthorizationUtils.LocalUser.ProfileImage
            };

            types.Add(new TileModel { CellIdentifier = TileIdentifier.PersonPageHeader.ToString(), Extras = personConfiguration });

            // The tab bar tile is added only for a logged-in user, between the person header and
            // the content header.
            if(AuthorizationUtils.IsUserLoggedIn())
            {
                var tabBarConfiguration = new TabBarConfiguration();

                var tabbarItems = new List<SSMenuControlItemModel>
                {
                    new SSMenuControlItemModel().ConfigureTabBarItem("MO_Person_80", TXT.Get("my_information"), item => { tabBarConfiguration.ItemClicked(item); }),
                    new SSMenuControlItemModel().ConfigureTabBarItem("Kid_80", TXT.Get("contact_persons"), item => { tabBarConfiguration.ItemClicked(item); })
                };

                tabBarConfiguration.ItemModels = tabbarItems.SetIndexes().ToArray();

                types.Add(new TileModel { CellIdentifier = TileIdentifier.TabBar.ToString(), Extras = tabBarConfiguration });
            }

            types.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });
        }
        catch (Exception ex)
        {
            // On an exception, any tiles added so far are still assigned below.
            ex.WriteToConsole();
        }

        PageHeaderItems = types;
    }

    public async Task<bool> GetUserImpl()
    {
        IsBusy = true;

        // The local account is read before the await, and that same object receives the merge.
        var storedUserAccount = AuthorizationUtils.LocalUser;
        var taltenexUser = await AuthorizationUtils.GetLoggedInTaltenexUser();

        if (taltenexUser == null)
        {
            IsBusy = false;
            RxMessageBus.SendMessage<object>(null, "ShouldLogOutUser");
            return false;
        }
        storedUserAccount.MergeWithTaltenexUser(taltenexUser);
        ActiveTALTENEXUser = taltenexUser;
        IsBusy = false;
        return false;
    }
}
