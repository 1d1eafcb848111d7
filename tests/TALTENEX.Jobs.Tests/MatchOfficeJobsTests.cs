/*
 * End-to-end tests that drive the football app on one shared Android host through its main menu.
 * Each test stores canned JSON or XML answers per route, taps and types by visible text through
 * Do, and asserts on the returned screen text and on the bodies the app posted. The helpers chain:
 * LoggedIn runs ToMainFeed and then MainFeedWithMenu, and AnswerTeamCard reads back the result
 * list that AnswerMatches stored, so call order matters. Every helper works on AppOnHost.Shared,
 * so the login and stored answers can carry over between tests. Icon buttons and unlabeled boxes,
 * which text taps cannot reach, are clicked inside Run through the view-tree helpers at the end.
 */
using Android.Views;
using Xunit;
using Auth = TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils;

namespace TALTENEX.Jobs.Tests
{
    /// <summary>Laws of the game, the referee's pages and the recurrence editor, reached from the main menu.</summary>
    public class MatchOfficeJobsTests
    {
        /// <summary>
        /// Prefix of the JSON routes, whose files end in .json; Service below prefixes the XML
        /// routes. A route's query is written after an @ inside the file name, as in
        /// Menu/GetMenuList@UserId=0&amp;DeviceId=7.json. AddToMenu and several tests join these
        /// prefixes with the host's DataFolder to read back what an answer holds.
        /// </summary>
        const string Api = "webapi.club.example/api/";
        /// <summary>
        /// Prefix of the XML service routes. Ids are built into the path, e.g.
        /// GetMatchWithPerson/7001/0/{person}.xml for match 7001, so each answer only matches the
        /// exact ids the app asks with.
        /// </summary>
        const string Service = "appservice.football-app.example/";

        // The main menu's items for these jobs, as the menu service gives them.
        const string Menu = "[" +
            "{\"Id\":91,\"Name\":\"Fodboldloven\",\"CategoryId\":9,\"CategoryName\":\"Regler\",\"CategoryPriority\":9,\"PageName\":\"LawsOfTheGamePage\",\"Priority\":1}," +
            "{\"Id\":101,\"Name\":\"Kampresultat\",\"CategoryId\":10,\"CategoryName\":\"Kamp\",\"CategoryPriority\":10,\"PageName\":\"UpdateMatchCheckPage\",\"Priority\":1}," +
            "{\"Id\":103,\"Name\":\"Livescore\",\"CategoryId\":10,\"CategoryName\":\"Kamp\",\"CategoryPriority\":10,\"PageName\":\"LivescorePage\",\"Priority\":3}," +
            "{\"Id\":102,\"Name\":\"Holdkort\",\"CategoryId\":10,\"CategoryName\":\"Kamp\",\"CategoryPriority\":10,\"PageName\":\"MatchTeamCardPage\",\"Priority\":2}," +
            "{\"Id\":104,\"Name\":\"Træningskampe\",\"CategoryId\":10,\"CategoryName\":\"Kamp\",\"CategoryPriority\":10,\"PageName\":\"PracticeMatchPage\",\"Priority\":4}," +
            "{\"Id\":111,\"Name\":\"Bliv dommer\",\"CategoryId\":11,\"CategoryName\":\"Dommer\",\"CategoryPriority\":11,\"PageName\":\"RefereeBecomePage\",\"Priority\":7}," +
            "{\"Id\":112,\"Name\":\"Fravær\",\"CategoryId\":11,\"CategoryName\":\"Dommer\",\"CategoryPriority\":11,\"PageName\":\"RefereeAbsencePage\",\"Priority\":2}," +
            "{\"Id\":113,\"Name\":\"Tilgængelighed\",\"CategoryId\":11,\"CategoryName\":\"Dommer\",\"CategoryPriority\":11,\"PageName\":\"RefereeAvailabilityPage\",\"Priority\":9}," +
            "{\"Id\":114,\"Name\":\"Dommerprogram\",\"CategoryId\":11,\"CategoryName\":\"Dommer\",\"CategoryPriority\":11,\"PageName\":\"RefereeMatchProgramPage\",\"Priority\":10}," +
            "{\"Id\":115,\"Name\":\"Vælg dommerkamp\",\"CategoryId\":11,\"CategoryName\":\"Dommer\",\"CategoryPriority\":11,\"PageName\":\"RefereeMatchSelectPage\",\"Priority\":11}," +
            "{\"Id\":116,\"Name\":\"Dommerdialog\",\"CategoryId\":11,\"CategoryName\":\"Dommer\",\"CategoryPriority\":11,\"PageName\":\"RefereeDialogMessageListPage\",\"Priority\":12}]";

        /// <summary>The main feed with this menu (for the user logged in, if any): the menu loads again as after a login (the app's reload message).</summary>
        static AppOnHost MainFeedWithMenu()
        {
            // Starts from ToMainFeed, so no dialog left open by an earlier test takes the reload
            // or the taps that follow.
            var host = ToMainFeed();
            // The user id picks the second route. With no one logged in it is 0, so the answer
            // goes to Menu/GetMenuList@UserId=0&DeviceId=7.json; after LoggedIn's login it is that
            // user's id.
            var user = host.Run(_ => Auth.IsUserLoggedIn() ? Auth.LocalUser.UserID : 0);
            // Both the user-less route and the per-user route get the items, so the menu shows
            // them whichever of the two lists is the one asked for.
            AddToMenu(host, "Menu/GetMenuList.json");
            AddToMenu(host, $"Menu/GetMenuList@UserId={user}&DeviceId=7.json");
            // The new items only appear once the menu loads again. Sending true under the
            // ReloadMainMenu key through ReactiveUI's MessageBus starts that load, and Settle runs
            // in the same Run before it returns. Run needs a value back, hence the return of 0.
            host.Run(_ => { ReactiveUI.MessageBus.Current.SendMessage(true, "ReloadMainMenu"); AndroidHost.Host.Settle(); return 0; });
            return host;
        }

        /// <summary>The main feed, with no dialog left open over it (an earlier test's alert would take the taps).</summary>
        static AppOnHost ToMainFeed()
        {
            var host = AppOnHost.Shared;
            // Dismisses every showing dialog. ToList copies the list first, so the loop does not
            // walk the very collection that each Dismiss may change; with no dialog open the loop
            // does nothing.
            host.Run(_ => { foreach (var dialog in Android.App.Dialog.Showing.ToList()) dialog.Dismiss(); AndroidHost.Host.Settle(); return 0; });
            // The host's own navigation to the feed; this wrapper only adds the dialog cleanup
            // before it.
            host.ToMainFeed();
            return host;
        }

        /// <summary>Adds these items to the menu answer the route has (other jobs' items stay).</summary>
        static void AddToMenu(AppOnHost host, string route)
        {
            // Reads the answer already stored for the route from the data folder, so the items
            // other jobs put there survive. With no such file the list starts empty.
            var file = Path.Combine(host.DataFolder, Api, route);
            var items = File.Exists(file) ? Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(file)) : new Newtonsoft.Json.Linq.JArray();
            // Merges by Id: an item whose Id is already in the stored list is skipped. For
            // example, a stored list holding only id 101 ends up with 101 once and the other ten
            // items appended in the constant's order. Calling this twice for the same route
            // therefore adds nothing the second time.
            foreach (var item in Newtonsoft.Json.Linq.JArray.Parse(Menu))
                if (!items.Any(i => (int)i["Id"] == (int)item["Id"]))
                    items.Add(item);
            // The merged list is stored back as the route's answer, in place of what was there.
            host.Answer(Api + route, items.ToString());
        }

        /// <summary>Logs in through the drawer's LOG IND when no one is; the main feed with the menu then, and the user's and person's ids.</summary>
        static (AppOnHost Host, long User, long Person) LoggedIn()
        {
            // Starts from ToMainFeed, so no dialog is open over the drawer whose LOG IND is tapped
            // below.
            var host = ToMainFeed();
            // The shared host can still be logged in from an earlier test. The form is only filled
            // when no one is, and later calls go straight to reading the ids.
            if (!host.Run(_ => Auth.IsUserLoggedIn()))
            {
                // Login answer: a success carrying user id 55 and person id 900, the ids that the
                // route strings and assertions of the tests later read back through Auth.
                const string dorte = "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\",\"ExtraReturnObj\":{\"UserId\":55,\"UserName\":\"dorte\",\"PersonId\":900,\"FirstName\":\"Dorte\",\"LastName\":\"Dommer\",\"Gender\":2,\"Email\":\"dorte@example.org\",\"ShowValidationPrompt\":false}}";
                // The same answer is stored with and without the deviceId query, so either form of
                // the login call finds it.
                host.Answer(Api + "User/GetUserByCredentials@deviceId=7.json", dorte);
                host.Answer(Api + "User/GetUserByCredentials.json", dorte);
                // Taps and types go by visible text; a type step fills the field named before =
                // with the value after it.
                host.Do("tap:LOG IND");
                host.Do("type:Username=dorte");
                host.Do("type:Password=hemmelig");
                host.Do("tap:Log in");
            }
            // The ids are read from Auth after the login, not taken from the answer above, so they
            // are the logged-in user's ids even when that login came from an earlier test. Both
            // are widened to long for the route strings.
            var (user, person) = host.Run(_ => ((long)Auth.LocalUser.UserID, (long)Auth.LocalPerson.ID));
            // Reloads the menu now that a user is known, so its per-user route carries this user's
            // id. It returns the same shared host, which is not needed here.
            MainFeedWithMenu();
            return (host, user, person);
        }

        /// <summary>
        /// Answers the referee pages: the referee card, one existing absence in union 1 that the
        /// absence list shows by its union name, and a successful insert that returns id 302. It
        /// needs no login, and the absence tests call it right after MainFeedWithMenu.
        /// </summary>
        static void AnswerReferee(AppOnHost host)
        {
            host.Answer(Service + "GetRefInfo.xml",
                "<RefereeCard><Person><ID>900</ID><Name>Dorte Dommer</Name></Person><Number>4711</Number><ExamDate>2020-05-01T00:00:00</ExamDate><RefereeClubName>Aarhus Dommerklub</RefereeClubName><Examiner></Examiner><FrontCardImgUrl></FrontCardImgUrl><BackCardImgUrl></BackCardImgUrl><Union><Name>DBU Jylland</Name></Union><IsTALTENEXReferee>false</IsTALTENEXReferee><IsRefExaminer>false</IsRefExaminer></RefereeCard>");
            // The one listed absence has empty TimeFrom, TimeTo and RecurrenceId, so the list
            // starts with an absence that has no times and no recurrence.
            host.Answer(Service + "GetRefAbsence.xml",
                "<AbsenceList><Absence><Id>301</Id><DateFrom>2026-12-20T00:00:00</DateFrom><DateTo>2026-12-27T00:00:00</DateTo><TimeFrom/><TimeTo/><Description>Juleferie</Description><UnionId>1</UnionId><UnionName>DBU Sjælland</UnionName><IsAvailableAsExaminer>false</IsAvailableAsExaminer><RecurrenceId/></Absence></AbsenceList>");
            // Every absence insert gets this success answer, whatever its body.
            host.Answer(Service + "InsertRefAbsence.xml", "<DBReturn><Value>302</Value><IsSuccess>true</IsSuccess><Message>Gemt</Message><Data></Data></DBReturn>");
        }

        // A match of the user's team (Aarhus Fremad U17, team 11) as the match services give it.
        const string MatchXml = "<Match><ID>7001</ID><Number>123456</Number><Date>2026-12-14T13:00:00</Date><Time>13:00</Time><HomeTeam>Aarhus Fremad U17</HomeTeam><HomeTeamId>11</HomeTeamId><HomeClubID>1</HomeClubID><AwayTeam>Viby IF U17</AwayTeam><AwayTeamId>12</AwayTeamId><AwayClubID>2</AwayClubID><PoolId>31</PoolId><PoolName>U17 Pulje 1</PoolName><RowId>41</RowId><RowName>U17 Drenge</RowName><RowGender>Male</RowGender><StadiumId>5</StadiumId><StadiumName>Riisvangen</StadiumName><StadiumLatitude>56.15</StadiumLatitude><StadiumLongitude>10.20</StadiumLongitude><MatchPlayed>false</MatchPlayed><MatchResult></MatchResult><LiveScoreStatus>0</LiveScoreStatus><CupTournament>false</CupTournament><HasPosition>false</HasPosition><UnionID>1</UnionID><IsTeamCardAllow>true</IsTeamCardAllow><AllowMatchLiveScore>true</AllowMatchLiveScore></Match>";

        /// <summary>
        /// Answers the match services for match 7001 of team 11. They are: the result list, with
        /// the match in m_Item3 and the user's team in m_Item4; the match looked up with the person
        /// id; the match check with the user id; and a successful result update. The user and
        /// person ids go into the route paths, so they must be the logged-in ids that LoggedIn
        /// returns.
        /// </summary>
        static void AnswerMatches(AppOnHost host, long user, long person)
        {
            host.Answer(Service + "GetResultList.xml",
                "<Result><Data><m_Item1></m_Item1><m_Item2></m_Item2><m_Item3>" + MatchXml + "</m_Item3><m_Item4><UserTeam><Id>1</Id><TeamId>11</TeamId><TeamName>Aarhus Fremad U17</TeamName><ClubId>1</ClubId><ClubName>Aarhus Fremad</ClubName><RowId>41</RowId><RowName>U17 Drenge</RowName><PoolId>31</PoolId><PoolName>U17 Pulje 1</PoolName><CupTournament>false</CupTournament></UserTeam></m_Item4></Data><Message></Message></Result>");
            host.Answer(Service + $"GetMatchWithPerson/7001/0/{person}.xml", MatchXml);
            host.Answer(Service + $"GetMatchCheckApp/7001/7/{user}.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>OK</Message><Data></Data></DBReturn>");
            host.Answer(Service + "UpdateMatchResult.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>Resultatet er indberettet</Message><Data></Data></DBReturn>");
        }

        /// <summary>The team-card matches of the user's team and the team card of match 7001.</summary>
        static void AnswerTeamCard(AppOnHost host, long person)
        {
            // Builds the team-card match list from the result list that AnswerMatches stored,
            // adding HomeTeamCard true just before IsTeamCardAllow. AnswerMatches must therefore
            // run first, or the file read here finds no answer or one from another test. The read
            // happens inside Run.
            host.Answer(Service + $"GetMatchTeamCardList/{person}/False.xml", host.Run(_ => File.ReadAllText(Path.Combine(host.DataFolder, Service, "GetResultList.xml")))
                .Replace("<IsTeamCardAllow>", "<HomeTeamCard>true</HomeTeamCard><IsTeamCardAllow>"));
            // Team card of team 11 with one player, person 1201 with number 7. ShowOfficials is
            // false here; the officials test reads this answer back and turns it on.
            host.Answer(Service + "GetMatchTeamCard.xml",
                "<MatchTeamCard><ID>0</ID><TeamId>11</TeamId><ClubId>1</ClubId><ClubGuid>00000000-0000-0000-0000-000000000000</ClubGuid><IsAccepted>false</IsAccepted><UserId>55</UserId><UserFirstName>Dorte</UserFirstName><UserLastName>Dommer</UserLastName><Created>2026-12-13T10:00:00</Created>" +
                "<ListOfPlayers><MatchTeamCardPlayer><ID>1</ID><PersonId>1201</PersonId><PersonFirstName>Mads</PersonFirstName><PersonLastName>Kjær</PersonLastName><PersonBirthDate>2009-03-01T00:00:00</PersonBirthDate><Number>7</Number><IsSubstitute>false</IsSubstitute><HasDispensation>false</HasDispensation><HasDispensationToPlaySameDay>false</HasDispensationToPlaySameDay><IsSubstituteKeeper>false</IsSubstituteKeeper><ProfileImage></ProfileImage></MatchTeamCardPlayer></ListOfPlayers>" +
                "<NewPlayerListMessage></NewPlayerListMessage><HasTeamOffice>false</HasTeamOffice><LatestMatchId>0</LatestMatchId><LatestMatchText></LatestMatchText><LatestPoolId>0</LatestPoolId><IsMatchTeamCardCanCopy>false</IsMatchTeamCardCanCopy><MatchTeamCardCopyText></MatchTeamCardCopyText><Updated>2026-12-13T10:00:00</Updated><UpdatedFirstName></UpdatedFirstName><UpdatedLastName></UpdatedLastName>" +
                "<IsMatchTeamCardWarningOK>true</IsMatchTeamCardWarningOK><MatchTeamCardSameDayText></MatchTeamCardSameDayText><TeamCardMinCoach></TeamCardMinCoach><TeamCardMaxCoach></TeamCardMaxCoach><HasNoneRegisteredPerson>false</HasNoneRegisteredPerson><ShowWarnings>false</ShowWarnings><Warnings></Warnings><ShowOfficials>false</ShowOfficials><CopyNewTeamActivityPerson>false</CopyNewTeamActivityPerson><CopyNewTeamActivityPersonText></CopyNewTeamActivityPersonText></MatchTeamCard>");
        }

        /// <summary>A menu item (one that needs a login: LoggedIn first).</summary>
        static string Open(AppOnHost host, string category, string item)
        {
            // Taps the category first so its items are on screen. The screen dump after tapping
            // the item is what callers assert on.
            host.Do("tap:" + category);
            return host.Do("tap:" + item);
        }

        [Fact]
        public void Match_select_lists_the_user_teams_matches_and_the_result_report_posts_the_result()
        {
            // LoggedIn comes before AnswerMatches, because the match routes carry the ids it
            // returns.
            var (host, user, person) = LoggedIn();
            AnswerMatches(host, user, person);

            var matches = Open(host, "Kamp", "Kampresultat");
            // Texts are matched with their quotes, so a label only passes when it is the whole
            // text of one view and not a part of a longer one.
            Assert.Contains("\"TILGÆNGELIGE KAMPE Indberet resultat og Kampfakta\"", matches);
            // The match is listed by its RowName and PoolName joined with a comma, both from
            // MatchXml.
            Assert.Contains("\"U17 Drenge, U17 Pulje 1\"", matches);

            var report = host.Do("tap:U17 Drenge, U17 Pulje 1");
            Assert.Contains("\"RESULTATINDBERETNING U17 Drenge, U17 Pulje 1\"", report);
            Assert.Contains("\"Viby IF U17\"", report);
            // Report and then Confirm submit the result, which goes to UpdateMatchResult.
            host.Do("tap:Report");
            host.Do("tap:Confirm");

            var posted = host.Posted("/UpdateMatchResult");
            // The posted body must name match 7001 and the reporting user's id.
            Assert.Contains(posted, p => p.Contains("<Match>7001</Match>") && p.Contains($"<User>{user}</User>"));
        }

        [Fact]
        public void The_live_report_of_a_match_asks_the_match_length_and_posts_it()
        {
            var (host, user, person) = LoggedIn();
            AnswerMatches(host, user, person);
            // The live-score list reuses the stored result list, so it holds match 7001.
            host.Answer(Service + $"GetLiveScoreList/{person}.xml", host.Run(_ => File.ReadAllText(Path.Combine(host.DataFolder, Service, "GetResultList.xml"))));
            // The info adds match-length fields and empty player and official lists to the match
            // by replacing its closing tag. MatchLengthInputText is not empty; it is the label the
            // page is then expected to show.
            host.Answer(Service + $"GetLiveScoreInfo/7001/31/{user}/{person}.xml",
                "<LiveScoreInfo>" + MatchXml.Replace("</Match>", "<MatchLengthOrdinary>40</MatchLengthOrdinary><MatchHalfTime>40</MatchHalfTime><AwayTeamPlayers/><HomeTeamPlayers/><lAwayTeamOfficals/><lHomeTeamOfficals/><lMatchReferee/></Match>") +
                "<AwayTeamMOM/><HomeTeamMOM/><HomeResult>0</HomeResult><AwayResult>0</AwayResult><MatchMinutes>0</MatchMinutes><ExtraMinutes>0</ExtraMinutes><MatchLiveScoreMessage></MatchLiveScoreMessage><NoLiveScoreMessage></NoLiveScoreMessage>" +
                $"<PublicUrl></PublicUrl><PublicUrlDescription></PublicUrlDescription><ServerTime>2026-12-14T12:40:00</ServerTime><Person><ID>{person}</ID><Name>Dorte Dommer</Name></Person><MatchLengthInputText>Kamplængde</MatchLengthInputText>" +
                "<EventList><MatchLiveScoreEvent><ID>1</ID><Name>Mål</Name><IsTeamEvent>true</IsTeamEvent></MatchLiveScoreEvent></EventList></LiveScoreInfo>");
            // Every match-length insert gets this success answer.
            host.Answer(Service + "InsertMatchLiveScoreMatchLength.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>OK</Message><Data></Data></DBReturn>");

            Open(host, "Kamp", "Livescore");
            var report = host.Do("tap:U17 Drenge, U17 Pulje 1");
            Assert.Contains("\"LIVESCOREINDBERETNING U17 Drenge, U17 Pulje 1\"", report);
            Assert.Contains("\"Aarhus Fremad U17\"", report);
            Assert.Contains("\"Kamplængde\"", report);

            // The match is stored as one half of 40: the field shows 40, and the typed 45 is the whole match.
            host.Do("type:40=45");
            // Save posts the length; the body must carry the typed 45 as OrdinaryLength.
            host.Do("tap:Save");

            var posted = host.Posted("/InsertMatchLiveScoreMatchLength");
            Assert.Contains(posted, p => p.Contains("<Match>7001</Match>") && p.Contains("<OrdinaryLength>45</OrdinaryLength>"));
        }

        [Fact]
        public void The_live_report_lists_the_reporters_events_with_the_score_and_an_edited_event_is_sent_again()
        {
            var (host, user, person) = LoggedIn();
            AnswerMatches(host, user, person);
            // Match 7002 is live (LiveScoreStatus 2), its length is set (no MatchLengthInputText) and the user reports it.
            var match = MatchXml.Replace("<ID>7001</ID>", "<ID>7002</ID>").Replace("2026-12-14T13:00:00", "2027-06-12T13:00:00").Replace("<PoolId>31</PoolId><PoolName>U17 Pulje 1</PoolName>", "<PoolId>32</PoolId><PoolName>U17 Pulje 2</PoolName>").Replace("<LiveScoreStatus>0</LiveScoreStatus>", "<LiveScoreStatus>2</LiveScoreStatus>");
            // Only match 7002 is listed, and m_Item4 is empty, so this answer holds no team of the
            // user.
            host.Answer(Service + $"GetLiveScoreList/{person}.xml", "<Result><Data><m_Item1></m_Item1><m_Item2></m_Item2><m_Item3>" + match + "</m_Item3><m_Item4></m_Item4></Data><Message></Message></Result>");
            // Builds a home-team player whose ID and PersonId are the same number, so 1201 and
            // 1202 are also the Person values that the posted events must name.
            string Player(int id, string first, string last, int number) => $"<MatchTeamCardPlayer><ID>{id}</ID><PersonId>{id}</PersonId><PersonFirstName>{first}</PersonFirstName><PersonLastName>{last}</PersonLastName><PersonBirthDate>2009-03-01T00:00:00</PersonBirthDate><Number>{number}</Number><IsSubstitute>false</IsSubstitute><HasDispensation>false</HasDispensation><HasDispensationToPlaySameDay>false</HasDispensationToPlaySameDay><IsSubstituteKeeper>false</IsSubstituteKeeper><ProfileImage></ProfileImage></MatchTeamCardPlayer>";
            // Two home players, and an event list with one team event (id 3) and one event for no
            // team (id 7).
            host.Answer(Service + $"GetLiveScoreInfo/7002/32/{user}/{person}.xml",
                "<LiveScoreInfo>" + match.Replace("</Match>", "<AwayTeamPlayers/><HomeTeamPlayers>" + Player(1201, "Mads", "Kjær", 7) + Player(1202, "Jonas", "Bech", 9) + "</HomeTeamPlayers><lAwayTeamOfficals/><lHomeTeamOfficals/><lMatchReferee/></Match>") +
                "<AwayTeamMOM/><HomeTeamMOM/><HomeResult>0</HomeResult><AwayResult>0</AwayResult><MatchMinutes>0</MatchMinutes><ExtraMinutes>0</ExtraMinutes><MatchLiveScoreMessage></MatchLiveScoreMessage><NoLiveScoreMessage></NoLiveScoreMessage>" +
                $"<PublicUrl></PublicUrl><PublicUrlDescription></PublicUrlDescription><ServerTime>2027-06-12T12:40:00</ServerTime><Person><ID>{person}</ID><Name>Dorte Dommer</Name></Person><MatchLengthInputText></MatchLengthInputText>" +
                "<EventList><MatchLiveScoreEvent><ID>3</ID><Name>Straffespark</Name><IsTeamEvent>true</IsTeamEvent></MatchLiveScoreEvent><MatchLiveScoreEvent><ID>7</ID><Name>Kampstart</Name><IsTeamEvent>false</IsTeamEvent></MatchLiveScoreEvent></EventList></LiveScoreInfo>");
            // Every event insert gets this success answer, so the edit's resend below is accepted
            // as well.
            host.Answer(Service + "InsertMatchLiveScore.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>OK</Message><Data></Data></DBReturn>");

            Open(host, "Kamp", "Livescore");
            host.Do("tap:U17 Drenge, U17 Pulje 2");
            // The report's floating menu (icons): home team event, milestone, away team event.
            host.Do("press:SSMenuControlItemView:2");
            host.Do("tap:Start 1. halvleg");
            host.Do("press:SSMenuControlItemView:1");
            // A team event asks for its player. Tapping the player, listed by name and birth date,
            // completes the penalty event for the home team.
            host.Do("tap:Straffespark");
            var report = host.Do("tap:Mads Kjær 01.03.2009");
            Assert.Contains("\"I gang\"", report);
            Assert.Contains("\"Kampstart\"", report);
            Assert.Contains("\"Mads Kjær\"", report);
            Assert.Contains("\"Straffespark\"", report);
            Assert.Contains("\"1 - 0\"", report); // the score the app counts from its events

            // Tapping the listed event and then Edit opens the event editor on its shooter.
            // Choosing the other player returns to the list with that event's player swapped.
            host.Do("tap:Mads Kjær");
            var editor = host.Do("tap:Edit");
            Assert.Contains("\"REDIGER HÆNDELSE Skytte\"", editor);
            report = host.Do("tap:Jonas Bech 01.03.2009");
            Assert.Contains("\"Jonas Bech\"", report);
            Assert.DoesNotContain("\"Mads Kjær\"", report);
            // The edited event is sent after the list is shown again.
            List<string> Sent() => host.Posted("/InsertMatchLiveScore").Where(p => p.Contains("<Match>7002</Match>") && p.Contains("<Event>3</Event>")).ToList();
            // The resend can come after the list is back on screen, so the host is settled up to
            // five times until a post for person 1202 shows. If none comes, the assertions below
            // fail instead of the test waiting without end.
            for (var i = 0; i < 5 && !Sent().Any(p => p.Contains("<Person>1202</Person>")); i++)
                host.Run(_ => { AndroidHost.Host.Settle(); return 0; });

            var sent = Sent();
            Assert.Contains(sent, p => p.Contains("<Person>1201</Person>"));
            // Takes the GUID of the first matching post, the event as first sent. The lazy group
            // stops at the first closing tag. The edited post must carry the same GUID, so the
            // edit has to reuse the event's GUID and not make a new one.
            var guid = System.Text.RegularExpressions.Regex.Match(sent.First(), "<GUID>(.*?)</GUID>").Groups[1].Value;
            Assert.Contains(sent, p => p.Contains("<Person>1202</Person>") && p.Contains($"<GUID>{guid}</GUID>"));
        }

        [Fact]
        public void The_team_card_of_a_match_opens_from_the_team_card_match_select()
        {
            var (host, user, person) = LoggedIn();
            AnswerMatches(host, user, person);
            // AnswerTeamCard comes after AnswerMatches, because it reads the result list that
            // AnswerMatches stored.
            AnswerTeamCard(host, person);

            var matches = Open(host, "Kamp", "Holdkort");
            Assert.Contains("\"TILGÆNGELIGE KAMPE Holdkort og startopstilling\"", matches);

            var card = host.Do("tap:U17 Drenge, U17 Pulje 1");
            // The card's title joins the match id with the row and pool names.
            Assert.Contains("\"MATCH 7001 U17 Drenge, U17 Pulje 1\"", card);
            Assert.Contains("TextView \"Spillere\"", card);
            // The card is asked for with match 7001 and team 11, the user's team in the result
            // list.
            Assert.Contains(host.Posted("/GetMatchTeamCard"), p => p.Contains("<Match>7001</Match>") && p.Contains("<Team>11</Team>"));
        }

        /// <summary>The players on a team card, as the team card service gives them (the own and the opponent's card).</summary>
        const string TeamCardPlayersXml = "<Result><IsSuccess>true</IsSuccess><Message></Message><m_Item1><MatchTeamCardPlayer><ID>1</ID><PersonId>9101</PersonId><PersonFirstName>Mikkel</PersonFirstName><PersonLastName>Uhre</PersonLastName>" +
            "<PersonBirthDate>2009-03-01T00:00:00</PersonBirthDate><Number>9</Number><IsSubstitute>false</IsSubstitute></MatchTeamCardPlayer></m_Item1><m_Item3></m_Item3></Result>";

        [Fact]
        public void Editing_a_player_on_the_Holdkort_tab_posts_the_player_attributes()
        {
            var (host, user, person) = LoggedIn();
            AnswerMatches(host, user, person);
            AnswerTeamCard(host, person);
            // The player service answers one player in m_Item1: row ID 1, person 9101, number 9,
            // not a substitute.
            host.Answer(Service + "GetMatchTeamCardPlayerPerson.xml", TeamCardPlayersXml);
            host.Answer(Service + "UpdateMatchTeamCardPlayer2.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>OK</Message><Data></Data></DBReturn>");

            Open(host, "Kamp", "Holdkort");
            host.Do("tap:U17 Drenge, U17 Pulje 1");
            // The Holdkort tab lists the player by name with his birth month and year.
            Assert.Contains("\"Mikkel Uhre 03-2009\"", host.Do("tap:Holdkort"));

            var edit = host.Do("tap:Mikkel Uhre 03-2009");
            Assert.Contains("\"REDIGER SPILLER Mikkel Uhre\"", edit);
            // Substitute toggles that one attribute before the save.
            host.Do("tap:Substitute");
            host.Do("tap:Save");

            // The post must keep row ID 1 and number 9, carry IsSubstitute flipped to true, and
            // name the user.
            Assert.Contains(host.Posted("/UpdateMatchTeamCardPlayer2"), p => p.Contains("<ID>1</ID>") && p.Contains("<Number>9</Number>") && p.Contains("<IsSubstitute>true</IsSubstitute>") && p.Contains($"<User>{user}</User>"));
        }

        /// <summary>The referee's match 7101 with its team card and the booking form's lists.</summary>
        static void AnswerBookingMatch(AppOnHost host)
        {
            // The referee's program holds match 7101, home team 11 against away team 13, with
            // booking open. The tests open it by tapping the away team's name.
            host.Answer(Service + "GetRefMatchProgram.xml",
                "<ArrayOfMatchProgram><MatchProgram><RefereeRound/><RefereeMatch><ID>7101</ID><DateTime>2026-12-19T14:00:00</DateTime><HomeTeamId>11</HomeTeamId><HomeTeamName>Aarhus Fremad</HomeTeamName><AwayTeamId>13</AwayTeamId><AwayTeamName>Lystrup IF</AwayTeamName><PoolId>51</PoolId><PoolName>Pulje 2</PoolName><RowId>61</RowId><RowName>Serie 1</RowName>" +
                "<StadiumId>5</StadiumId><StadiumName>Riisvangen</StadiumName><FieldName>Bane 2</FieldName><IsBookingOpen>true</IsBookingOpen><ShowOfficials>false</ShowOfficials><MatchRefereeResult/><MatchTeamCardType/><MatchStateShortName>IS</MatchStateShortName></RefereeMatch><RefereeRoleIcon></RefereeRoleIcon><RefereeRoleName>Dommer</RefereeRoleName></MatchProgram></ArrayOfMatchProgram>");
            // Match info with no referees and neither a confirm nor a remove button.
            host.Answer(Service + "GetRefMatchInfo.xml", "<RefMatchInfo><lReferee></lReferee><HomeClothes></HomeClothes><AwayClothes></AwayClothes><StadiumComment><Id>1</Id><Comment>Parkering bag klubhuset</Comment></StadiumComment><ShowConfirmButton>false</ShowConfirmButton><ShowRemoveButton>false</ShowRemoveButton><MatchConfirmed>2026-12-13T10:00:00</MatchConfirmed></RefMatchInfo>");
            // The team card tabs take their players from the shared players answer, so person 9101
            // is the one booked.
            host.Answer(Service + "GetMatchTeamCardPlayerPerson.xml", TeamCardPlayersXml);
            // The booking lists: two person kinds, one for players and one not; one category, id
            // 1; and one report type, id 11, in that category for players, with no victim
            // required. The type picker test relies on that type sitting in category 1.
            host.Answer(Api + "Booking/GetListBookingPerson.json", "[{\"Id\":1,\"Name\":\"Spiller\",\"IsPlayer\":true},{\"Id\":2,\"Name\":\"Leder\",\"IsPlayer\":false}]");
            host.Answer(Api + "Booking/GetListBookingTypeCategory.json", "[{\"Id\":1,\"Name\":\"Advarsel\"}]");
            host.Answer(Api + "Booking/GetListBookingType.json", "[{\"Id\":11,\"Name\":\"Usportslig optræden\",\"IsPlayer\":true,\"IsVictimRequired\":false,\"Category\":{\"Id\":1,\"Name\":\"Advarsel\"}}]");
        }

        [Fact]
        public void A_referee_books_a_player_from_the_team_card_of_his_match_and_from_its_context_menu_the_team_shown()
        {
            var (host, user, person) = LoggedIn();
            AnswerBookingMatch(host);
            // The booking insert's route carries the device id in its query.
            host.Answer(Api + "Booking/InsertBooking@DeviceID=7.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");

            Open(host, "Dommer", "Dommerprogram");
            host.Do("tap:Lystrup IF");
            // The Team card h tab shows the home team's players.
            Assert.Contains("\"Mikkel Uhre\"", host.Do("tap:Team card h"));

            var booking = host.Do("tap:Mikkel Uhre");
            // Tapping a player opens the booking form for him. The steps that follow type 12 into
            // the first unlabeled field, answer the questions, pick category 1 and type 11, and
            // submit.
            Assert.Contains("\"REPORT\"", booking);
            // The questions' Yes/No boxes have no text: the 2nd, 4th and 6th box answer No.
            foreach (var step in new[] { "type:=12", "press:Checkbox:2", "tap:Category Not chosen", "tap:Advarsel", "tap:Report type Not chosen", "tap:Usportslig optræden", "press:Checkbox:4", "press:Checkbox:6", "tap:Report" })
                Assert.NotNull(host.Do(step));

            // The booking is for match 7101 and team 11, the home team, because it was made from
            // the home tab. PersonId 9101 is the tapped player, BookingTypeId 11 the chosen type,
            // and Minute 12 the value typed first.
            Assert.Contains(host.Posted("/Booking/InsertBooking"), p => p.Contains("\"MatchId\":7101") && p.Contains("\"TeamId\":11") && p.Contains("\"PersonId\":9101") && p.Contains("\"BookingTypeId\":11") && p.Contains("\"Minute\":12"));

            // The context menu's booking (no person chosen) is for the team whose card tab is shown.
            host.Do("press:NavigationButtonView:2");
            // The second navigation button's menu makes a booking with no player; while the home
            // tab is shown, its title names the home team.
            Assert.Contains("\"REPORT Aarhus Fremad\"", host.Do("tap:Create report"));
            // Back closes that form, so the away tab can be chosen.
            host.Do("back");
            host.Do("tap:Team card a");
            host.Do("press:NavigationButtonView:2");
            // After the switch to the away tab, the same menu titles the booking with the away
            // team.
            Assert.Contains("\"REPORT Lystrup IF\"", host.Do("tap:Create report"));
        }

        [Fact]
        public void A_referees_report_type_picker_opened_before_a_category_offers_only_not_chosen()
        {
            var (host, user, person) = LoggedIn();
            AnswerBookingMatch(host);

            Open(host, "Dommer", "Dommerprogram");
            host.Do("tap:Lystrup IF");
            host.Do("tap:Team card h");
            // The booking form opens, but no category is picked before the type picker is tapped.
            Assert.Contains("\"REPORT\"", host.Do("tap:Mikkel Uhre"));

            // No category yet: the offences of no category are offered, so only "Not chosen".
            var picker = host.Do("tap:Report type Not chosen");
            // The picker is shown as a bottom sheet dialog.
            Assert.Contains("[BottomSheetDialog]", picker);
            Assert.Contains("SSTextView \"Not chosen\"", picker);
            // The only report type belongs to category 1, so with no category chosen it is left
            // out.
            Assert.DoesNotContain("Usportslig optræden", picker);
        }

        [Fact]
        public void A_referee_approves_the_report_of_his_match_and_the_approval_is_posted()
        {
            var (host, user, person) = LoggedIn();
            // Match 7102 is played, has state S and has a team card type. It is opened by tapping
            // its away team's name.
            host.Answer(Service + "GetRefMatchProgram.xml",
                "<ArrayOfMatchProgram><MatchProgram><RefereeRound/><RefereeMatch><ID>7102</ID><DateTime>2026-12-12T14:00:00</DateTime><HomeTeamId>14</HomeTeamId><HomeTeamName>Skovbakken</HomeTeamName><AwayTeamId>15</AwayTeamId><AwayTeamName>Brabrand IF</AwayTeamName><PoolId>51</PoolId><PoolName>Pulje 2</PoolName><RowId>61</RowId><RowName>Serie 1</RowName>" +
                "<StadiumId>5</StadiumId><StadiumName>Riisvangen</StadiumName><IsBookingOpen>true</IsBookingOpen><ShowOfficials>false</ShowOfficials><MatchRefereeResult/><MatchTeamCardType><Id>1</Id></MatchTeamCardType><MatchStateShortName>S</MatchStateShortName></RefereeMatch><RefereeRoleIcon></RefereeRoleIcon><RefereeRoleName>Dommer</RefereeRoleName></MatchProgram></ArrayOfMatchProgram>");
            host.Answer(Service + "GetRefMatchInfo.xml", "<RefMatchInfo><lReferee></lReferee><StadiumComment><Id>1</Id><Comment></Comment></StadiumComment><ShowConfirmButton>false</ShowConfirmButton><ShowRemoveButton>false</ShowRemoveButton></RefMatchInfo>");
            // The live score and comment route carries match 7102, pool 51, the user and the
            // person. Its events are the end, a home goal in minute 23 by person 9101, and the
            // start, listed newest first.
            host.Answer(Service + $"GetLiveScoreAndComment/7102/51/{user}/5/0/0/{person}.xml",
                "<LiveScoreInfo><Match><ID>7102</ID><Number>7102</Number><Date>2026-12-12T14:00:00</Date><Time>14:00</Time><HomeTeam>Skovbakken</HomeTeam><HomeTeamId>14</HomeTeamId><HomeClubID>514</HomeClubID><AwayTeam>Brabrand IF</AwayTeam><AwayTeamId>15</AwayTeamId><AwayClubID>515</AwayClubID><PoolId>51</PoolId><PoolName>Serie 1 Pulje 2</PoolName><RowId>61</RowId><RowName>Serie 1</RowName><RowGender>Male</RowGender><StadiumId>5</StadiumId><StadiumName>Riisvangen</StadiumName><StadiumLatitude>56.15</StadiumLatitude><StadiumLongitude>10.20</StadiumLongitude><MatchPlayed>true</MatchPlayed><MatchResult>1-0</MatchResult><LiveScoreStatus>0</LiveScoreStatus><CupTournament>false</CupTournament><HasPosition>false</HasPosition><UnionID>1</UnionID><AwayTeamPlayers/><HomeTeamPlayers/><lAwayTeamOfficals/><lHomeTeamOfficals/><lMatchReferee/></Match><AwayTeamMOM/><HomeTeamMOM/><HomeResult>1</HomeResult><AwayResult>0</AwayResult><MatchMinutes>90</MatchMinutes><ExtraMinutes>0</ExtraMinutes><MatchLiveScoreMessage></MatchLiveScoreMessage><NoLiveScoreMessage></NoLiveScoreMessage><PublicUrl></PublicUrl><PublicUrlDescription></PublicUrlDescription><ServerTime>2026-12-12T16:00:00</ServerTime><Person><ID>0</ID></Person><MatchLengthInputText></MatchLengthInputText>" +
                "<EventList><MatchLiveScoreEvent><ID>1</ID><Name>Mål</Name><IsTeamEvent>true</IsTeamEvent></MatchLiveScoreEvent><MatchLiveScoreEvent><ID>7</ID><Name>Kampstart</Name><IsTeamEvent>false</IsTeamEvent></MatchLiveScoreEvent><MatchLiveScoreEvent><ID>10</ID><Name>Kamp slut</Name><IsTeamEvent>false</IsTeamEvent></MatchLiveScoreEvent></EventList>" +
                "<MatchLiveScores><MatchLiveScore><ID>203</ID><Created>2026-12-12T15:50:00</Created><EventName>Kamp slut</EventName><GUID>4f1c2b7e-0000-4000-8000-000000000203</GUID><Minute>90</Minute><ExtraMinute></ExtraMinute><TeamID>0</TeamID><TeamName></TeamName><Person><ID>0</ID></Person><EventID>10</EventID><IsEditable>true</IsEditable><IsLiveScore>false</IsLiveScore><BookingMisconductId>0</BookingMisconductId></MatchLiveScore><MatchLiveScore><ID>202</ID><Created>2026-12-12T14:25:00</Created><EventName>Mål</EventName><GUID>4f1c2b7e-0000-4000-8000-000000000202</GUID><Minute>23</Minute><ExtraMinute></ExtraMinute><TeamID>14</TeamID><TeamName>Skovbakken</TeamName><Person><ID>9101</ID><FirstName>Mikkel</FirstName><LastName>Uhre</LastName></Person><EventID>1</EventID><IsEditable>true</IsEditable><IsLiveScore>false</IsLiveScore><BookingMisconductId>0</BookingMisconductId></MatchLiveScore><MatchLiveScore><ID>201</ID><Created>2026-12-12T14:00:00</Created><EventName>Kampstart</EventName><GUID>4f1c2b7e-0000-4000-8000-000000000201</GUID><Minute>1</Minute><ExtraMinute></ExtraMinute><TeamID>0</TeamID><TeamName></TeamName><Person><ID>0</ID></Person><EventID>7</EventID><IsEditable>true</IsEditable><IsLiveScore>false</IsLiveScore><BookingMisconductId>0</BookingMisconductId></MatchLiveScore></MatchLiveScores></LiveScoreInfo>");
            // The approval answer; its Message is the text the confirm step is expected to show.
            host.Answer(Service + "InsertRefMatchReportTALTENEX.xml", "<DBReturn><Value>7102</Value><IsSuccess>true</IsSuccess><Message>Indberetning modtaget</Message></DBReturn>");

            Open(host, "Dommer", "Dommerprogram");
            host.Do("tap:Brabrand IF");
            // The match tab shows the events that the live score answer holds.
            var report = host.Do("tap:The match");
            Assert.Contains("\"Kamp slut\"", report);
            // The goal is listed by its minute with a ". min" suffix.
            Assert.Contains("\"23. min\"", report);

            // The match page's context menu (its second navigation button) sends the approval to the report.
            host.Do("press:NavigationButtonView:2");
            // Report match opens the result form.
            Assert.Contains("\"INDBERET RESULTAT\"", host.Do("tap:Report match"));
            // The two unlabeled fields take the home score 1 and then the away score 0, followed
            // by Approve; each step must return a screen.
            foreach (var step in new[] { "type:=1", "type:=0", "tap:Approve" })
                Assert.NotNull(host.Do(step));
            // Confirm posts the report and shows the answer's Message, and OK closes it.
            Assert.Contains("\"Indberetning modtaget\"", host.Do("tap:Confirm"));
            host.Do("tap:OK");

            // The body carries match 7102 with home score 1 and away score 0, in the order they
            // were typed.
            Assert.Contains(host.Posted("/InsertRefMatchReportTALTENEX"), p => p.Contains("<Match>7102</Match>") && p.Contains("<OrdinaryHomeScore>1</OrdinaryHomeScore>") && p.Contains("<OrdinaryAwayScore>0</OrdinaryAwayScore>"));
        }

        [Fact]
        public void Practice_matches_list_the_approved_and_pending_wishes_and_open_the_wish_editor()
        {
            var (host, user, person) = LoggedIn();
            AnswerMatches(host, user, person);
            // Two wishes: an approved one, and a pending one with an info title and info text.
            host.Answer(Api + $"PracticeMatch/GetList@userId={user}&deviceId=7.json",
                "[{\"MatchDate\":\"2026-12-19T00:00:00\",\"MatchTime\":\"11:00:00\",\"HomeTeamName\":\"Aarhus Fremad U17\",\"AwayTeamName\":\"Brabrand IF U17\",\"StadiumName\":\"Riisvangen\",\"IsApproved\":true}," +
                "{\"MatchDate\":\"2026-12-21T00:00:00\",\"MatchTime\":\"10:00:00\",\"HomeTeamName\":\"Aarhus Fremad U17\",\"AwayTeamName\":\"Lystrup IF U17\",\"StadiumName\":\"Riisvangen\",\"IsApproved\":false,\"InfoTitle\":\"Afventer\",\"InfoText\":\"Klubben har endnu ikke godkendt kampen\"}]");

            var list = Open(host, "Kamp", "Træningskampe");
            Assert.Contains("\"FRIENDLY MATCHES\"", list);
            Assert.Contains("\"Brabrand IF U17\"", list);
            Assert.Contains("\"Lystrup IF U17\"", list);
            var info = host.Do("tap:Lystrup IF U17");
            // The pending wish's info title is shown in capitals, Afventer becoming AFVENTER.
            Assert.Contains("TextView \"AFVENTER\"", info);
            Assert.Contains("FDKLabel \"Klubben har endnu ikke godkendt kampen\"", info);
            // OK closes the info dialog before the create button is tapped.
            host.Do("tap:OK");

            var editor = host.Do("tap:Create friendly match");
            Assert.Contains("\"CREATE FRIENDLY MATCH\"", editor);
        }

        [Fact]
        public void Laws_of_the_game_list_the_laws_the_backend_gave_and_open_a_law_in_its_page()
        {
            // No login here; the laws page is reached from the menu alone.
            var host = MainFeedWithMenu();
            // The route has isFutsal false and an empty search word, and two laws with web Urls
            // are answered.
            host.Answer(Api + "LawsOfTheGame/GetList@isFutsal=false&SearchWord=.json",
                "[{\"Id\":1,\"HeadLine\":\"Regel 1 – Banen\",\"Url\":\"https://laws.example/1\",\"IsFile\":false,\"Priority\":1}," +
                "{\"Id\":12,\"HeadLine\":\"Regel 12 – Fejl og forseelser\",\"Url\":\"https://laws.example/12\",\"IsFile\":false,\"Priority\":2}]");

            host.Do("tap:Regler");
            var list = host.Do("tap:Fodboldloven");
            Assert.Contains("\"FODBOLDLOVEN\"", list);
            Assert.Contains("\"Regel 12 – Fejl og forseelser\"", list);

            var law = host.Do("tap:Regel 1 – Banen");
            // A law opens in a web view.
            Assert.Contains("SSWebView", law);
            // WebViewUrls runs inside Run. The loaded Url must be the law's Url with a
            // Stripped=true query added.
            Assert.Contains("https://laws.example/1?Stripped=true", host.Run(_ => string.Join(" ", WebViewUrls())));
        }

        [Fact]
        public void Referee_absences_show_and_a_new_absence_is_saved()
        {
            var host = MainFeedWithMenu();
            AnswerReferee(host);

            host.Do("tap:Dommer");
            var absences = host.Do("tap:Fravær");
            Assert.Contains("\"Union DBU Sjælland\"", absences);

            host.Do("tap:Tilføj fravær");
            // The count before Save is taken because the list may already hold posts from other
            // absence tests; exactly one new post must follow.
            var before = host.Posted("/InsertRefAbsence").Count;
            host.Do("tap:Save");

            var posted = host.Posted("/InsertRefAbsence");
            Assert.Equal(before + 1, posted.Count);
            // ^1 indexes the last post, the one this Save made, and its Union must be 1.
            Assert.Contains("<Union>1</Union>", posted[^1]);
        }

        [Fact]
        public void The_time_the_absence_time_picker_opens_on_is_saved_when_confirmed()
        {
            var host = MainFeedWithMenu();
            AnswerReferee(host);
            host.Do("tap:Dommer");
            host.Do("tap:Fravær");
            host.Do("tap:Tilføj fravær");

            // The picker opens on the time now; OK takes it as it is.
            host.Do("tap:Tid --:--");
            host.Do("tap:OK");
            host.Do("tap:Save");

            // Only the presence of TimeFrom is checked, since the saved time is whatever the clock
            // read when the picker opened.
            Assert.Contains("<TimeFrom>", host.Posted("/InsertRefAbsence")[^1]);
        }

        [Fact]
        public void The_recurrence_editor_sets_a_weekly_rule_that_the_absence_is_saved_with()
        {
            var host = MainFeedWithMenu();
            AnswerReferee(host);
            host.Do("tap:Dommer");
            host.Do("tap:Fravær");
            host.Do("tap:Tilføj fravær");

            // Create, on the new absence, opens the recurrence editor, which offers its weekly
            // choice.
            var editor = host.Do("tap:Create");
            Assert.Contains("\"SET UP RECURRENCES\"", editor);
            Assert.Contains("\"Hver uge\"", editor);
            // Monday's box (its title is no button).
            host.Run(_ => DayBox("Mandag").PerformClick());
            // The editor's submit is the check button of its header.
            host.Run(_ => { SubmitButton().PerformClick(); AndroidHost.Host.Settle(); return 0; });
            // Save posts the absence together with the rule the editor returned.
            host.Do("tap:Save");

            var posted = host.Posted("/InsertRefAbsence")[^1];
            // The rule is checked in parts in iCalendar RRULE form: FREQ=WEEKLY from the weekly
            // choice and BYDAY=MO from Monday's box, in whatever order the rule lists them.
            Assert.Contains("<RecurrenceRule>", posted);
            Assert.Contains("FREQ=WEEKLY", posted);
            Assert.Contains("BYDAY=MO", posted);
        }

        [Fact]
        public void Referee_dialogues_list_the_threads_open_one_and_post_a_reply()
        {
            var (host, user, person) = LoggedIn();
            // The route's query holds the logged-in person id. One thread, 501, is answered, with
            // two messages, created by the person.
            host.Answer(Api + $"Communication/GetThreadList@personId={person}&deviceId=7.json",
                "[{\"Id\":501,\"UnionName\":\"DBU Jylland\",\"HasFiles\":false,\"MessageCount\":2,\"IsCreatedByPerson\":true,\"Created\":\"2026-12-10T09:00:00\",\"LastMessage\":{\"Id\":9001,\"MessageText\":\"Spørgsmål om offside\",\"PersonId\":900,\"PersonName\":\"Dorte Dommer\",\"IsRead\":true,\"Created\":\"2026-12-11T10:00:00\"}}]");
            host.Answer(Api + $"Communication/GetThreadMessageList@threadId=501&personId={person}&deviceId=7.json",
                "[{\"Id\":9000,\"MessageText\":\"Spørgsmål om offside\",\"PersonId\":900,\"PersonName\":\"Dorte Dommer\",\"IsRead\":true,\"Created\":\"2026-12-10T09:00:00\"}," +
                "{\"Id\":9001,\"MessageText\":\"Vi vender tilbage\",\"PersonId\":300,\"PersonName\":\"Dommerafdelingen\",\"UnionName\":\"DBU Jylland\",\"IsRead\":true,\"Created\":\"2026-12-11T10:00:00\"}]");
            // The reply insert answers with the new message id.
            host.Answer(Api + "Communication/InsertThreadMessage@deviceId=7.json", "{\"IsSuccess\":true,\"ReturnValue\":9002,\"MessageText\":\"OK\"}");

            var list = Open(host, "Dommer", "Dommerdialog");
            Assert.Contains("\"REFEREE DIALOGUES\"", list);
            // The count line reads MessageCount as replies and the last message's Created as a
            // long date.
            Assert.Contains("\"2 replies - latest 11. December 2026\"", list);

            // The thread is listed with a Dig: prefix before its last message text.
            var thread = host.Do("tap:Dig: Spørgsmål om offside");
            // A message is headed by the sender's PersonName and UnionName joined with a dash.
            Assert.Contains("\"Dommerafdelingen - DBU Jylland\"", thread);
            Assert.Contains("\"Vi vender tilbage\"", thread);

            // The composer's send button is an icon (no text): the test clicks it.
            host.Run(_ => { Views(Composer()).OfType<Android.Widget.EditText>().First().Text = "Tak for svaret"; return 0; });
            // Of the icon buttons under the composer, the first whose parent is the composer
            // itself is clicked, which leaves out buttons nested deeper. Settle runs before Run
            // returns.
            host.Run(_ => { Views(Composer()).OfType<AlreTor.BLL.CurrentPlatform.Views.SSIconButtonView>().First(b => b.Parent == Composer()).PerformClick(); AndroidHost.Host.Settle(); return 0; });

            // The posted body must hold the typed text and the thread id 501.
            Assert.Contains(host.Posted("/InsertThreadMessage"), p => p.Contains("Tak for svaret") && p.Contains("501"));
        }

        [Fact]
        public void The_become_a_referee_page_shows_its_header_and_web_view_once()
        {
            var page = Open(MainFeedWithMenu(), "Dommer", "Bliv dommer");
            // Counts SSWebView in the dump. Split gives one more part than there are matches, so
            // one web view makes two parts and a count of 1, and a doubled view would count 2.
            Assert.Equal(1, page.Split("SSWebView").Length - 1);
        }

        [Fact]
        public void Referee_accessibility_shows_the_days_and_saves_a_ticked_day()
        {
            var (host, user, person) = LoggedIn();
            // Monday starts unticked, and Tuesday and Saturday ticked.
            host.Answer(Service + "GetRefAccesibility.xml",
                "<RefAccesibility><Monday>false</Monday><Tuesday>true</Tuesday><Saturday>true</Saturday><SeniorSenior>true</SeniorSenior><NoDoubleMatch>true</NoDoubleMatch><ShowTALTENEX>false</ShowTALTENEX></RefAccesibility>");
            host.Answer(Service + "InsertRefAccesibility.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>Gemt</Message><Data></Data></DBReturn>");

            var page = Open(host, "Dommer", "Tilgængelighed");
            Assert.Contains("\"ACCESSIBILITY\"", page);
            Assert.Contains("\"Mandag\"", page);

            // Tapping Mandag ticks Monday. The post must keep the other ticked days as they came.
            host.Do("tap:Mandag");
            host.Do("tap:Save");

            var posted = host.Posted("/InsertRefAccesibility");
            // The post must also carry the logged-in person id.
            Assert.Contains(posted, p => p.Contains("<Monday>true</Monday>") && p.Contains("<Tuesday>true</Tuesday>") && p.Contains("<Saturday>true</Saturday>") && p.Contains($"<Person>{person}</Person>"));
        }

        [Fact]
        public void The_referee_match_program_lists_the_referees_matches()
        {
            var (host, user, person) = LoggedIn();
            // One match, on which the user is a line referee; the stadium and field names are
            // given apart.
            host.Answer(Service + "GetRefMatchProgram.xml",
                "<ArrayOfMatchProgram><MatchProgram><RefereeRound/><RefereeMatch><ID>7101</ID><DateTime>2026-12-19T14:00:00</DateTime><HomeTeamName>Aarhus Fremad</HomeTeamName><AwayTeamName>Lystrup IF</AwayTeamName><PoolId>51</PoolId><PoolName>Pulje 2</PoolName><RowId>61</RowId><RowName>Serie 1</RowName>" +
                "<StadiumName>Riisvangen</StadiumName><FieldName>Bane 2</FieldName><MatchRefereeResult/><MatchTeamCardType/><MatchStateShortName>IS</MatchStateShortName></RefereeMatch><RefereeRoleIcon></RefereeRoleIcon><RefereeRoleName>Linjedommer</RefereeRoleName></MatchProgram></ArrayOfMatchProgram>");

            var program = Open(host, "Dommer", "Dommerprogram");
            Assert.Contains("\"MY MATCH PROGRAMME\"", program);
            // Stadium and field show as one text, stadium first, joined with a comma.
            Assert.Contains("\"Riisvangen, Bane 2\"", program);
            Assert.Contains("\"Linjedommer\"", program);
            // The program is requested with the person id.
            Assert.Contains(host.Posted("/GetRefMatchProgram"), p => p.Contains($"<Person>{person}</Person>"));
        }

        [Fact]
        public void Referee_match_select_searches_the_matches_and_signs_up_for_one()
        {
            var (host, user, person) = LoggedIn();
            host.Answer(Api + "Row/GetListRowGender@deviceId=7.json", "[{\"Id\":1,\"Name\":\"Herrer\"},{\"Id\":2,\"Name\":\"Damer\"}]");
            host.Answer(Service + "GetDivisions.xml", "<Divisions><Division><ID>2</ID><Name>Herre senior</Name></Division></Divisions>");
            // The initial settings: a maximum distance of 150 and a default of 40. The distance
            // field starts at the default.
            host.Answer(Api + $"Referee/GetInitialRefereeMatchSelect@personId={person}&deviceId=7.json", "{\"MaxDistance\":150,\"DefaultDistance\":40,\"SpinnerText\":\"Søger\"}");
            host.Answer(Api + "Referee/GetListRefereeMatchSelectSearch.json",
                "[{\"MatchId\":7201,\"PoolId\":52,\"MatchDate\":\"2026-12-20T00:00:00\",\"MatchTime\":\"12:30\",\"HomeTeamName\":\"Viby IF\",\"AwayTeamName\":\"Brabrand IF\",\"RowName\":\"Serie 2\",\"Stadium\":{\"Id\":6,\"Name\":\"Viby Stadion\"},\"HasAbsence\":false,\"IsAccessible\":true,\"IsSelected\":false,\"DistanceToStadium\":6.5}]");
            host.Answer(Api + "Referee/GetInitialRefereeMatchSelectCheck.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"Vil du påsættes kampen?\"}");
            host.Answer(Api + "Referee/InsertRefereeMatchSelect.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"Du er påsat kampen\"}");

            var form = Open(host, "Dommer", "Vælg dommerkamp");
            Assert.Contains("\"MATCH SELECTION\"", form);
            // The default 40 shows in the text input whose id is textinput.
            Assert.Contains("TextInputEditText #textinput \"40\"", form);

            // Search lists the match that the search route answered.
            var result = host.Do("tap:Search");
            Assert.Contains("\"Brabrand IF\"", result);

            // Tapping a match asks the check route, and its MessageText is the question the dialog
            // shows.
            var dialog = host.Do("tap:Viby IF");
            Assert.Contains("\"Vil du påsættes kampen?\"", dialog);
            // The sign-up posts no body (its values are in the query): the insert's answer shows.
            var signedUp = host.Do("tap:Ja, påsæt mig!");
            // The insert's MessageText is shown after the sign-up.
            Assert.Contains("\"Du er påsat kampen\"", signedUp);
        }

        [Fact]
        public void The_practice_match_wish_editor_takes_its_choices_from_the_initial_data_and_posts_the_wish()
        {
            var (host, user, person) = LoggedIn();
            // An empty wish list, so the page starts with no wishes.
            host.Answer(Api + $"PracticeMatch/GetList@userId={user}&deviceId=7.json", "[]");
            host.Answer(Api + "Row/GetListRowGender@deviceId=7.json", "[{\"Id\":1,\"Name\":\"Herrer\"},{\"Id\":2,\"Name\":\"Damer\"}]");
            // The initial data offers one club, one union, and one combination of gender, age,
            // level and field type for union 1. The pickers below take their choices from it.
            host.Answer(Api + $"PracticeMatch/GetInitial@personId={person}&deviceId=7.json",
                "{\"ClubList\":[{\"Id\":1,\"Name\":\"Aarhus Fremad\",\"UnionId\":1}],\"TeamList\":[],\"UnionList\":[{\"Id\":1,\"Name\":\"DBU Jylland\"}],\"RefereeSettlementTypeList\":[]," +
                "\"RowTournamentList\":[{\"UnionId\":1,\"Gender\":{\"Id\":1,\"Name\":\"Herrer\"},\"Division\":{\"Id\":17,\"Name\":\"U17\"},\"Level\":{\"Id\":2,\"Name\":\"A-niveau\"},\"FieldType\":{\"Id\":11,\"Name\":\"11-mands\"}}]}");
            // Union 1's clubs, used for the opponent picker.
            host.Answer(Api + "Club/GetListByUnion@unionId=1&deviceId=7.json", "[{\"Id\":2,\"Name\":\"Viby IF\",\"UnionId\":1}]");
            // The stadiums of club 1, used for the place picker.
            host.Answer(Api + "Stadium/GetListByClub@clubId=1&deviceId=7.json", "[{\"Id\":5,\"Name\":\"Riisvangen\"}]");
            // Two referee types; Id -1 is the one for no referee.
            host.Answer(Api + "PracticeMatch/GetListRefereeType.json", "[{\"Id\":1,\"Name\":\"Klubdommer\"},{\"Id\":-1,\"Name\":\"Ingen dommer\"}]");
            host.Answer(Api + "PracticeMatch/InsertWish@deviceId=7.json", "{\"IsSuccess\":true,\"ReturnValue\":801,\"MessageText\":\"Sendt til godkendelse\"}");

            Open(host, "Kamp", "Træningskampe");
            var editor = host.Do("tap:Create friendly match");
            Assert.Contains("\"Info om mit hold\"", editor);
            // Each pair taps a picker by its label and current text, then the choice to make in
            // it; every step must return a screen.
            foreach (var step in new[] { "Club Vælg din klub", "Aarhus Fremad", "Gender Vælg dit holds køn", "Herrer", "Age Vælg dit holds alder", "U17",
                "Union Vælg modstanderholdets lokalunion", "DBU Jylland", "Club Vælg modstanderholdets klub", "Viby IF" })
                Assert.NotNull(host.Do("tap:" + step));
            // The opponent team name is typed into the field shown with that hint.
            host.Do("type:Angiv modstanderholdets holdnavn=Viby IF U17");
            foreach (var step in new[] { "Gender Vælg modstanderholdets køn", "Herrer", "Age Vælg modstanderholdets alder", "U17",
                "Level Angiv kampens niveau", "A-niveau", "Field type Vælg banetypen", "11-mands", "Referee Klubdommer" })
                Assert.NotNull(host.Do("tap:" + step));
            // The "no referee" entry is stored as picked, not the first referee type.
            Assert.Contains("\"Referee Ingen (vi sørger selv for dommer)\"", host.Do("tap:Ingen dommer"));
            // The date sheet's OK takes today; the time sheet's hour and minute are typed (a time other than now).
            Assert.NotNull(host.Do("tap:Date"));
            // OK on the date sheet keeps the date it opened on.
            Assert.NotNull(host.Do("tap:OK"));
            Assert.NotNull(host.Do("tap:Time"));
            // When the clock shows hour 10, 11 is typed; at any other hour, 10.
            Assert.NotNull(host.Do("type:Hour=" + (DateTime.Now.Hour == 10 ? 11 : 10)));
            Assert.NotNull(host.Do("tap:OK"));
            // The place picker lists the stadiums of the chosen club.
            host.Do("tap:Place Angiv spillested");
            var form = host.Do("tap:Riisvangen");
            Assert.Contains("\"Place Riisvangen\"", form);
            Assert.Contains("\"Field type 11-mands\"", form);

            var done = host.Do("tap:Create");
            Assert.Contains("\"Sendt til godkendelse\"", done);
            // The comma after -1 keeps the check from passing on a longer id such as -10.
            Assert.Contains(host.Posted("/InsertWish"), p => p.Contains("Viby IF U17") && p.Contains("Aarhus Fremad") && p.Contains("\"MatchRefereeTypeId\":-1,"));
        }

        [Fact]
        public void The_club_office_opens_a_practice_match_request_filled_from_its_details_and_creates_the_match()
        {
            var (host, user, person) = LoggedIn();
            // The club office in the menu (Klub, Klubkontor), its club and its practice match area.
            var menu = Path.Combine(host.DataFolder, Api, $"Menu/GetMenuList@UserId={user}&DeviceId=7.json");
            var items = Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(menu));
            if (!items.Any(i => (int)i["Id"] == 2001))
                items.Add(Newtonsoft.Json.Linq.JObject.Parse("{\"Id\":2001,\"Name\":\"Klubkontor\",\"CategoryId\":20,\"CategoryName\":\"Klub\",\"CategoryPriority\":7,\"PageName\":\"KlubOfficeMenuPage\",\"Priority\":1}"));
            host.Answer(Api + $"Menu/GetMenuList@UserId={user}&DeviceId=7.json", items.ToString());
            host.Run(_ => { ReactiveUI.MessageBus.Current.SendMessage(true, "ReloadMainMenu"); AndroidHost.Host.Settle(); return 0; });
            // The same club identifier links the access list's ClubId, the own club's KOId and the
            // team's KOClubId.
            const string ko = "3f2a6c1e-0b4d-4e8a-9f00-0000000000b1";
            host.Answer(Api + "KlubOffice/GetListClubAccess.json", $"[{{\"SystemAccountId\":61,\"ClubId\":\"{ko}\",\"FodaClubId\":1201,\"ClubName\":\"Boldklubben Nord\",\"IsSelected\":true}}]");
            host.Answer(Api + "KlubOffice/GetListMenu.json", "[{\"Id\":4,\"Name\":\"Træningskampe\",\"DisplayName\":\"Anmodninger om træningskampe\",\"PageName\":\"PracticeMatchRequestPage\",\"IconName\":\"MO_DummyIcon_80\",\"Priority\":4}]");
            // One request, id 951, whose details route carries that id.
            host.Answer(Api + "KlubOffice/GetListPracticeMatchRequest.json",
                "[{\"Id\":951,\"TeamName\":\"Boldklubben Nord U17\",\"OpponentTeamName\":\"Viby IF U17\",\"StadiumName\":\"Nordparken 1\",\"MatchDateTime\":\"2027-03-20T11:00:00\",\"Created\":\"2027-02-25T09:00:00\",\"LevelName\":\"A-niveau\"}]");
            // The details fill the request form: own club 1201 with team 11, opponent club 2 in
            // union 1, level 2, field type 11, and stadium 5.
            host.Answer(Api + "KlubOffice/GetPracticeMatchRequest/951.json",
                "{\"ClubUnionId\":1,\"ClubId\":1201,\"KOTeamId\":11,\"TeamName\":\"Boldklubben Nord U17\",\"GenderId\":1,\"DivisionId\":17,\"OpponentClubUnionId\":1,\"OpponentClubId\":2,\"OpponentTeamName\":\"Viby IF U17\",\"OpponentGenderId\":1,\"OpponentDivisionId\":17," +
                "\"LevelId\":2,\"FieldTypeId\":11,\"MatchDateTime\":\"2027-03-20T11:00:00\",\"StadiumId\":5,\"StadiumName\":\"Nordparken 1\",\"Remark\":\"Gerne formiddag\",\"CreatedBy\":{\"Id\":9300,\"FirstName\":\"Lars\",\"LastName\":\"Vest\"},\"Created\":\"2027-02-25T09:00:00\"}");
            host.Answer(Api + "Union/GetListUnion.json", "[{\"Id\":1,\"Name\":\"DBU Jylland\"}]");
            host.Answer(Api + "Person/GetListGender.json", "[{\"Id\":1,\"Name\":\"Mand\"}]");
            // Union 1's clubs are 1201 and 2, so OpponentClubId 2 is found among them.
            host.Answer(Api + "Club/GetListByUnion@unionId=1&deviceId=7.json", $"[{{\"Id\":1201,\"Name\":\"Boldklubben Nord\",\"UnionId\":1,\"KOId\":\"{ko}\"}},{{\"Id\":2,\"Name\":\"Viby IF\",\"UnionId\":1}}]");
            host.Answer(Api + "Team/GetListTeamsByClub.json", $"[{{\"Id\":11,\"Name\":\"Boldklubben Nord U17\",\"KOClubId\":\"{ko}\"}}]");
            host.Answer(Api + "PracticeMatch/GetListPracticeMatchDivision.json", "[{\"Id\":17,\"Name\":\"U17\"}]");
            host.Answer(Api + "PracticeMatch/GetListPracticeMatchLevel.json", "[{\"Id\":2,\"Name\":\"A-niveau\"}]");
            host.Answer(Api + "PracticeMatch/GetListPracticeMatchFieldType.json", "[{\"Id\":11,\"Name\":\"11-mands\"}]");
            host.Answer(Api + "PracticeMatch/GetListRefereeType.json", "[{\"Id\":1,\"Name\":\"Klubdommer\"}]");
            host.Answer(Api + "KlubOffice/CreatePracticeMatch.json", "{\"IsSuccess\":true,\"ReturnValue\":952,\"MessageText\":\"Træningskampen er oprettet\"}");

            Open(host, "Klub", "Klubkontor");
            var list = host.Do("tap:Træningskampe");
            // The list line shows the level and the request's Created date as day-month-year with
            // dashes.
            Assert.Contains("\"Niveau: A-niveau Anmodningsdato: 25-02-2027\"", list);
            var request = host.Do("tap:Viby IF U17");
            Assert.Contains("\"Club Boldklubben Nord\"", request);
            // The request shows its creator's first and last name.
            Assert.Contains("\"Lars Vest\"", request);
            Assert.Contains("\"Field type 11-mands\"", request);
            Assert.Contains("\"Place Nordparken 1\"", request);

            // Create posts the request and shows the answer's MessageText.
            Assert.Contains("\"Træningskampen er oprettet\"", host.Do("tap:Create"));
            // The created match is posted with request id 951, its team name and opponent club 2.
            Assert.Contains(host.Posted("/KlubOffice/CreatePracticeMatch"), p => p.Contains("\"Id\":951") && p.Contains("\"TeamName\":\"Boldklubben Nord U17\"") && p.Contains("\"OpponentClubId\":2"));
        }

        [Fact]
        public void A_practice_match_request_whose_opponent_club_is_not_in_its_unions_clubs_still_opens()
        {
            // Runs the whole previous test first. It logs in, adds the club office to the menu and
            // stores every answer this test reuses, and its assertions must pass before this one
            // goes on.
            The_club_office_opens_a_practice_match_request_filled_from_its_details_and_creates_the_match();
            // Back to the main feed, with any dialog closed.
            var host = ToMainFeed();
            var details = Api + "KlubOffice/GetPracticeMatchRequest/951.json";
            // Reads the stored details back and changes the opponent club to 3, which is not in
            // union 1's club list.
            host.Answer(details, File.ReadAllText(Path.Combine(host.DataFolder, details)).Replace("\"OpponentClubId\":2", "\"OpponentClubId\":3"));
            Open(host, "Klub", "Klubkontor");
            host.Do("tap:Træningskampe");
            // The request still opens, with the own club filled in.
            Assert.Contains("\"Club Boldklubben Nord\"", host.Do("tap:Viby IF U17"));
        }

        [Fact]
        public void A_practice_match_request_opens_when_the_age_groups_come_back_blank()
        {
            The_club_office_opens_a_practice_match_request_filled_from_its_details_and_creates_the_match();
            var host = ToMainFeed();
            // An empty answer for the age groups.
            host.Answer(Api + "PracticeMatch/GetListPracticeMatchDivision.json", "");
            Open(host, "Klub", "Klubkontor");
            host.Do("tap:Træningskampe");
            // The request form still opens.
            Assert.Contains("\"Club Viby IF\"", host.Do("tap:Viby IF U17"));
        }

        [Fact]
        public void A_practice_match_request_whose_unions_did_not_load_says_so_at_the_union_picker()
        {
            The_club_office_opens_a_practice_match_request_filled_from_its_details_and_creates_the_match();
            var host = ToMainFeed();
            // An empty answer for the unions.
            host.Answer(Api + "Union/GetListUnion.json", "");
            Open(host, "Klub", "Klubkontor");
            host.Do("tap:Træningskampe");
            host.Do("tap:Viby IF U17");
            // The union picker shows its no-options text instead of choices.
            Assert.Contains("\"Ingen tilgængelige valgmuligheder\"", host.Do("tap:Union Vælg din lokalunion"));
        }

        [Fact]
        public void The_practice_match_search_lists_the_requests_it_found()
        {
            // No login or menu here; the view model is driven directly.
            var host = ToMainFeed();
            // The search service answers one request.
            host.Answer(Service + "GetTeamPracticeMatchRequestSearch.xml", "<MatchRequests><MatchRequest><Id>5</Id><Title>Viby IF U17</Title><Date>2027-03-20T00:00:00</Date></MatchRequest></MatchRequests>");
            // The view model is created inside Run and used in the later Run.
            var vm = host.Run(_ => new TALTENEX.Fodbold.BLL.ViewModels.MatchPracticeSearchMatchesViewModel());
            var found = host.Run(_ =>
            {
                vm.InitForms();
                // FlatListItems starts with one blank item; after the search it must hold the
                // found request.
                vm.FlatListItems = new() { new() };
                vm.SelectedClub = new() { ID = 1, Name = "Aarhus Fremad" };
                List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchRequestDTO> result = null;
                // Execute returns the command's observable, and the subscriber keeps the list it
                // yields. Settle runs before result is read, so result stays null if nothing has
                // come by then.
                vm.Search.Execute().Subscribe(r => result = r);
                AndroidHost.Host.Settle();
                return result;
            });
            // Assert.Single fails unless exactly one request came back.
            Assert.Equal("Viby IF U17", Assert.Single(found).Title);
            Assert.Contains(vm.FlatListItems, x => x.Title == "Viby IF U17");
        }

        [Fact]
        public void Selecting_a_player_for_the_team_card_posts_the_player()
        {
            var (host, user, person) = LoggedIn();
            AnswerMatches(host, user, person);
            AnswerTeamCard(host, person);
            // One player who is not on the card yet, with shirt number 9.
            host.Answer(Service + "GetPersonTeamCard.xml",
                "<ArrayOfPersonTeamCard><PersonTeamCard><Person><ID>1202</ID><FirstName>Jonas</FirstName><LastName>Bech</LastName><BirthDate>2009-05-02T00:00:00</BirthDate></Person><ABList></ABList><ShirtNumber>9</ShirtNumber>" +
                "<IsOnTeamCard>false</IsOnTeamCard><IsBlocked>false</IsBlocked><BlockedReason></BlockedReason><HasQuarantine>false</HasQuarantine><QuarantineText></QuarantineText></PersonTeamCard></ArrayOfPersonTeamCard>");
            host.Answer(Service + "InsertMatchTeamCardPlayer2.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>OK</Message><Data></Data></DBReturn>");

            Open(host, "Kamp", "Holdkort");
            host.Do("tap:U17 Drenge, U17 Pulje 1");
            // Filtrer opens the filter and Anvend applies it, listing the players from the player
            // search answer.
            host.Do("tap:Filtrer");
            var players = host.Do("tap:Anvend");
            Assert.Contains("\"Jonas Bech 05-2009\"", players);

            // Tapping the player posts him straight to the card for match 7001 and team 11.
            host.Do("tap:Jonas Bech 05-2009");
            Assert.Contains(host.Posted("/InsertMatchTeamCardPlayer2"), p => p.Contains("<Person>1202</Person>") && p.Contains("<Match>7001</Match>") && p.Contains("<Team>11</Team>"));
        }

        [Fact]
        public void A_refused_official_can_be_tapped_again_and_is_posted_again()
        {
            var (host, user, person) = LoggedIn();
            AnswerMatches(host, user, person);
            AnswerTeamCard(host, person);
            // A team card with officials; the club's one official is not on it yet.
            host.Answer(Service + "GetMatchTeamCard.xml", host.Run(_ => File.ReadAllText(Path.Combine(host.DataFolder, Service, "GetMatchTeamCard.xml")))
                .Replace("<ShowOfficials>false</ShowOfficials>", "<ShowOfficials>true</ShowOfficials>"));
            // One official of team 11, person 1301 with the coach role, not on the card.
            host.Answer(Service + "GetSearchPersonTeamAssignment.xml",
                "<ArrayOfPersonTeamAssignment><PersonTeamAssignment><TeamId>11</TeamId><AssignmentId>3</AssignmentId><AssignmentName>Træner</AssignmentName><Person><ID>1301</ID><FirstName>Lars</FirstName><LastName>Lind</LastName></Person>" +
                "<IsOnTeamCard>false</IsOnTeamCard><IsBlocked>false</IsBlocked><BlockedReason></BlockedReason></PersonTeamAssignment></ArrayOfPersonTeamAssignment>");
            // Every add is refused, with IsSuccess false and a message.
            host.Answer(Service + "InsertMatchTeamCardPerson.xml", "<DBReturn><Value>0</Value><IsSuccess>false</IsSuccess><Message>Holdkortet er låst</Message><Data></Data></DBReturn>");

            Open(host, "Kamp", "Holdkort");
            host.Do("tap:U17 Drenge, U17 Pulje 1");
            Assert.Contains("\"Lars Lind Træner\"", host.Do("tap:Officials"));

            // The refusal's message is shown.
            Assert.Contains("\"Holdkortet er låst\"", host.Do("tap:Lars Lind Træner"));
            host.Do("tap:OK");
            // After OK, tapping the same official again sends another add.
            host.Do("tap:Lars Lind Træner");
            // Exactly two posts for person 1301 are expected, one per tap.
            Assert.Equal(2, host.Posted("/InsertMatchTeamCardPerson").Count(p => p.Contains("<Person>1301</Person>")));
        }

        [Fact]
        public void An_elite_team_cards_player_needs_a_status_before_the_save()
        {
            var (host, user, person) = LoggedIn();
            AnswerMatches(host, user, person);
            AnswerTeamCard(host, person);
            // A match with a team card type has an elite team card.
            host.Answer(Service + $"GetMatchTeamCardList/{person}/False.xml", host.Run(_ => File.ReadAllText(Path.Combine(host.DataFolder, Service, $"GetMatchTeamCardList/{person}/False.xml")))
                .Replace("<IsTeamCardAllow>", "<MatchTeamCardType><Id>2</Id><IsABList>false</IsABList><YoungAge>0</YoungAge><UseSubstituteKeeper>false</UseSubstituteKeeper><UseDispensation>false</UseDispensation></MatchTeamCardType><IsTeamCardAllow>"));
            // One player who is not on the card, with shirt number 14.
            host.Answer(Service + "GetPersonTeamCard.xml",
                "<ArrayOfPersonTeamCard><PersonTeamCard><Person><ID>1203</ID><FirstName>Oskar</FirstName><LastName>Lund</LastName><BirthDate>2009-06-02T00:00:00</BirthDate></Person><ABList></ABList><ShirtNumber>14</ShirtNumber>" +
                "<IsOnTeamCard>false</IsOnTeamCard><IsBlocked>false</IsBlocked><BlockedReason></BlockedReason><HasQuarantine>false</HasQuarantine><QuarantineText></QuarantineText></PersonTeamCard></ArrayOfPersonTeamCard>");
            host.Answer(Service + "InsertMatchTeamCardPlayer2.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>OK</Message><Data></Data></DBReturn>");

            Open(host, "Kamp", "Holdkort");
            host.Do("tap:U17 Drenge, U17 Pulje 1");
            host.Do("tap:Filtrer");
            host.Do("tap:Anvend");
            var edit = host.Do("tap:Oskar Lund 06-2009");
            Assert.Contains("\"REDIGER SPILLER Oskar Lund\"", edit);
            // The editor offers the status Starter inde.
            Assert.Contains("\"Starter inde\"", edit);

            // Save without a status shows the message, and no post names person 1203.
            Assert.Contains("\"Du mangler at sætte spillerens status\"", host.Do("tap:Save"));
            Assert.DoesNotContain(host.Posted("/InsertMatchTeamCardPlayer2"), p => p.Contains("<Person>1203</Person>"));

            host.Do("tap:OK");
            // Once Starter inde is chosen, the save posts the player with shirt 14 and
            // IsSubstitute false.
            host.Do("tap:Starter inde");
            host.Do("tap:Save");
            Assert.Contains(host.Posted("/InsertMatchTeamCardPlayer2"), p => p.Contains("<Person>1203</Person>") && p.Contains("<Number>14</Number>") && p.Contains("<IsSubstitute>false</IsSubstitute>"));
        }

        /// <summary>
        /// Walks a view tree depth first, parent before its children. A group with children A,
        /// which holds A1, and B yields the group, A, A1, B. A null root yields nothing, so callers
        /// need no null check.
        /// </summary>
        static IEnumerable<View> Views(View root)
        {
            if (root == null)
                yield break;
            yield return root;
            if (root is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    foreach (var v in Views(group.GetChildAt(i)))
                        yield return v;
        }

        /// <summary>
        /// The web views of the top activity's content. With no top activity, the null-conditional
        /// passes null and the result is empty.
        /// </summary>
        static IEnumerable<string> WebViewUrls()
            => Views(Android.App.ActivityStack.Top?.ContentParent).OfType<Android.Webkit.WebView>().Select(w => w.Url);

        /// <summary>
        /// The checkbox of the day's form element in the newest showing dialog: the first
        /// CheckBoxFormElement with a TextView whose text is exactly the day's name. First throws
        /// when there is no such element, and Showing[^1] throws when no dialog is showing.
        /// </summary>
        static View DayBox(string day)
            => Views(Android.App.Dialog.Showing[^1].ContentView).OfType<TALTENEX.Fodbold.Droid.AppUI.Controls.FormElements.CheckBoxFormElement>()
                .First(e => Views(e).OfType<Android.Widget.TextView>().Any(t => t.Text == day)).Checkbox;

        /// <summary>
        /// The first floating comment input on the top activity; First throws when the page has
        /// none.
        /// </summary>
        static View Composer()
            => Views(Android.App.ActivityStack.Top?.ContentParent).OfType<TALTENEX.Fodbold.Droid.AppUI.CommentStream.CommentStreamNewFloatingInputView>().First();

        /// <summary>
        /// The last icon button, in traversal order, in the newest showing dialog; the recurrence
        /// test clicks it as the header's check button.
        /// </summary>
        static View SubmitButton()
            => Views(Android.App.Dialog.Showing[^1].ContentView).OfType<AlreTor.BLL.CurrentPlatform.Views.SSIconButtonView>().Last();
    }
}
