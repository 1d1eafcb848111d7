/*
 * Checks how setting the ordinary total length of a match maps onto halves.
 */
using TALTENEX.Fodbold.BLL.MatchEvent;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    public class MatchEventReportTests
    {
        [Theory]
        [InlineData(100, 2, 90)]
        [InlineData(45, 1, 45)]
        public void Setting_the_ordinary_length_only_picks_the_number_of_halves(int total, int halves, int readBack)
        {
            var interaction = new MatchEventReportMatchLengthViewInteraction { HalfLength = 45 };

            // Only the number of halves is derived from the total and the 45-minute half length.
            // So 100 gives 2 halves and reads back as 2 × 45 = 90, while 45 gives 1 half and reads
            // back as 45.
            interaction.OrdinaryTotalLength = total;

            Assert.Equal(halves, interaction.NumberOfHalfs);
            Assert.Equal(readBack, interaction.OrdinaryTotalLength);
        }
    }
}
