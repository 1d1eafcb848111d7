/*
 * Checks pool and stadium parsing. Pools parsed from the service XML feed a RowPoolModel, which
 * combines a row id and the picked pool. Stadium coordinates are read with a period as the decimal
 * separator, and a stadium that lacks fields is skipped.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using Xunit;

namespace TALTENEX.Tests.DAL
{
    public class PoolAndStadiumTests
    {
        [Fact]
        public void PickedPool_GivesTheRowPoolIds_FromTheGetPoolsXml()
        {
            var pools = Pool.ParseList("<ArrayOfPool xmlns=\"http://tempuri.org/\">"
                + "<Pool><ID>310</ID><Name>Pulje 1</Name></Pool><Pool><ID>311</ID><Name>Pulje 2</Name></Pool></ArrayOfPool>");

            // The row id is the string 42, and the pool is the second parsed pool.
            var rowPool = new RowPoolModel(new Row { Id = "42" }, pools[1]);

            Assert.Equal(new[] { "Pulje 1", "Pulje 2" }, pools.ConvertAll(p => p.Name));
            // RowId is 42 as an int, and PoolId and Pool come from the pool with ID 311.
            Assert.Equal((42, 311, "Pulje 2"), (rowPool.RowId, rowPool.PoolId, rowPool.Pool.Name));
            // Converting to a RowPoolTeamModel keeps the same Pool instance rather than a copy.
            Assert.Same(rowPool.Pool, RowPoolTeamModel.FromRowPoolModel(rowPool).Pool);
        }

        [Fact]
        public void Stadiums_ReadInvariantCoordinates_AndAnIncompleteOneIsSkipped()
        {
            var full = "<Stadium><Adress>Vej 1</Adress><City>Odense</City><ID>7</ID><LocalCity>Bolbro</LocalCity><Mobile /><Name>Stadion</Name>"
                + "<Number>1</Number><Phone1 /><Phone2 /><Zip>5000</Zip><Latitude>55.39</Latitude><Longitude>10.38</Longitude><IsArtificialTurf>true</IsArtificialTurf></Stadium>";

            // The second stadium has only an ID, so only the full one is expected in the list.
            var result = Stadium.ParseList("<ArrayOfStadium>" + full + "<Stadium><ID>8</ID></Stadium></ArrayOfStadium>");

            Assert.Single(result.List);
            // The Id stays the string 7. The coordinates are read as 55.39 and 10.38 whatever the
            // current culture, and IsArtificialTurf maps to ArtificialTurf.
            Assert.Equal(("7", 55.39, 10.38, true), (result.List[0].Id, result.List[0].Latitude, result.List[0].Longitude, result.List[0].ArtificialTurf));
        }
    }
}
