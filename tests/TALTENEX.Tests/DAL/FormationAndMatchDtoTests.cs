/*
 * Checks that formation positions keep the coordinates the service sends, and that a match whose
 * stadium has empty coordinate elements is still parsed into the list rather than dropped.
 */
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Xunit;

namespace TALTENEX.Tests.DAL
{
    public class FormationAndMatchDtoTests
    {
        [Fact]
        public void AFormationPosition_KeepsTheCoordinatesTheServiceGave()
        {
            // Id and Number are both 11 here, and the coordinates come from the lower-case posX
            // and posY elements.
            var position = FormationPositionDTO.GetSingle(XElement.Parse("<FormationPosition><Id>11</Id><Number>11</Number><posX>45</posX><posY>10</posY></FormationPosition>"));

            // Both coordinates come back unchanged as the decimals 45 and 10.
            Assert.Equal((45M, 10M), (position.PosX, position.PosY));
        }

        [Fact]
        public void AMatchWhoseStadiumHasNoCoordinates_StaysInTheList()
        {
            // The first match has empty latitude and longitude elements, and the second has real
            // ones.
            var matches = MatchDTO.GetList(XElement.Parse("<ArrayOfMatch><Match><ID>7001</ID><HomeTeam>Viby IF</HomeTeam><StadiumLatitude /><StadiumLongitude /></Match>"
                + "<Match><ID>7002</ID><HomeTeam>Lystrup IF</HomeTeam><StadiumLatitude>56.15</StadiumLatitude><StadiumLongitude>10.2</StadiumLongitude></Match></ArrayOfMatch>"));

            Assert.Equal(new[] { "7001", "7002" }, matches.ConvertAll(m => m.Id));
            // The empty latitude reads as 0, and the match stays in the list, before the one with
            // coordinates.
            Assert.Equal((0d, 56.15), (matches[0].StadiumLatitude, matches[1].StadiumLatitude));
        }
    }
}
