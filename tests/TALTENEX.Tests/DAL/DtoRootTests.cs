/*
 * Checks how service replies become DTOs. It covers XML arrays and element lists read through the
 * ParseList and GetList helpers, a reply that is not XML, and a JSON pool table read through
 * ServiceProxy's ParseResponse. Each test feeds a literal reply and compares the resulting fields.
 * Element names, nesting and missing elements are pinned down this way.
 */
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Xunit;

namespace TALTENEX.Tests.DAL
{
    public class DtoRootTests
    {
        [Fact]
        public void OrderTeams_AreReadFromTheServiceXml()
        {
            // The elements carry the service's XML namespace, and the LiveScore element feeds the
            // Livescore property.
            var xml = "<ArrayOfOrderTeam xmlns=\"http://tempuri.org/\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\">"
                    + "<OrderTeam><Team>12</Team><Pool>34</Pool><Changes>true</Changes><Start>false</Start><Result>true</Result><LiveScore>true</LiveScore><IsPool>false</IsPool></OrderTeam>"
                    + "<OrderTeam><Team>56</Team><Pool>78</Pool><Changes>false</Changes><Start>true</Start><Result>false</Result><LiveScore>false</LiveScore><IsPool>true</IsPool></OrderTeam>"
                    + "</ArrayOfOrderTeam>";

            // ParseList reports success in Parsed and carries the items in List.
            var result = OrderTeamDTO.ParseList(xml);

            Assert.True(result.Parsed);
            Assert.Collection(result.List,
                a => Assert.Equal((12, 34, true, false, true, true, false), (a.Team, a.Pool, a.Changes, a.Start, a.Result, a.Livescore, a.IsPool)),
                b => Assert.Equal((56, 78, false, true, false, false, true), (b.Team, b.Pool, b.Changes, b.Start, b.Result, b.Livescore, b.IsPool)));
        }

        [Fact]
        public void Persons_AreTheDirectPersonElements_WithUserAndPlayerInfoOnlyWhenGiven()
        {
            var list = System.Xml.Linq.XElement.Parse("<CarPassengerList>"
                + "<Person><ID>4711</ID><FirstName>Anna</FirstName><LastName>Berg</LastName><Mobile>12345678</Mobile>"
                + "<User><ID>9</ID><ProfileImagePath>https://img/9.png</ProfileImagePath><Person><ID>4711</ID></Person></User></Person>"
                + "<Person><ID>4712</ID><LastName>Holm</LastName><PlayerInfo><NickName>Holle</NickName></PlayerInfo></Person>"
                + "</CarPassengerList>");

            // Only the two direct Person children count. The Person nested inside User does not
            // become a third entry.
            var persons = PersonDTO.GetList(list);

            Assert.Equal(2, persons.Count);
            // A missing FirstName leaves the last name alone as the full name. Missing User or
            // PlayerInfo elements give null, and the Mobile number becomes the one dialable
            // number.
            Assert.Equal(("Anna Berg", "https://img/9.png", (PlayerInfoDTO)null), (persons[0].FullName, persons[0].User.ProfileImagePath, persons[0].PlayerInfo));
            Assert.Equal(new[] { "12345678" }, persons[0].DialablePhoneNumbers);
            Assert.Equal(("Holm", (UserDTO)null, "Holle"), (persons[1].FullName, persons[1].User, persons[1].PlayerInfo.NickName));
            Assert.Empty(persons[1].DialablePhoneNumbers);
        }

        [Fact]
        public void SignupTypes_AreReadAsSignupTypes()
        {
            var list = System.Xml.Linq.XElement.Parse("<ArrayOfTeamActivitySignupType>"
                + "<TeamActivitySignupType><Id>2</Id><Name>Tilmelding</Name></TeamActivitySignupType>"
                + "</ArrayOfTeamActivitySignupType>");

            var types = HOTeamActivitySignupTypeDTO.GetList(list);

            // IsType checks the exact type, so the list must hold HOTeamActivitySignupTypeDTO
            // items themselves.
            var type = Assert.IsType<HOTeamActivitySignupTypeDTO>(Assert.Single(types));
            Assert.Equal((2, "Tilmelding"), (type.Id, type.Name));
        }

        [Fact]
        public void AReplyThatIsNoXml_GivesAFailedResultOrNull()
        {
            // A text reply must not throw. ParseList reports it with Parsed false and keeps the
            // exception, and ParseSingle gives null.
            var orders = OrderNewsDTO.ParseList("Service unavailable");

            Assert.False(orders.Parsed);
            Assert.NotNull(orders.ParseException);
            Assert.Null(PoolInfoDTO.ParseSingle("Service unavailable"));
        }

        [Fact]
        public void SubPoolScores_ReadTheirPositionsFromLPoolScore()
        {
            var json = "[{\"SubPoolName\":\"Pulje A\",\"lPoolScore\":["
                     + "{\"Position\":1,\"TeamId\":7,\"TeamName\":\"B1909\",\"Matches\":3,\"Score\":9,\"ScoreAgainst\":2,\"Point\":9,\"HasLineAfter\":true,\"LineTypeId\":1},"
                     + "{\"Position\":2,\"TeamId\":8,\"TeamName\":\"OB\",\"Matches\":3,\"Score\":4,\"ScoreAgainst\":4,\"Point\":4}]}]";

            // The pool rows come from the lPoolScore key, and GoalDiffText joins Score and
            // ScoreAgainst as 9:2. The second row has no HasLineAfter or LineTypeId, so it gets
            // false and null.
            var scores = new ServiceProxy<string>().ParseResponse<List<SubPoolScoreDTO>>(json);

            var positions = Assert.Single(scores).PoolPositions;
            Assert.Equal((1, "B1909", "9:2", true, (int?)1), (positions[0].Position, positions[0].TeamName, positions[0].GoalDiffText, positions[0].HasLineAfter, positions[0].LineTypeId));
            Assert.Equal((false, (int?)null), (positions[1].HasLineAfter, positions[1].LineTypeId));
        }
    }
}
