/*
 * Checks that a match result given as a status word rather than a score yields a null away score
 * and an empty display string.
 */
using TALTENEX.Fodbold.BLL.Model;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    public class UnifiedMatchTests
    {
        [Fact]
        public void A_result_shown_as_a_status_word_gives_no_away_score()
        {
            var match = new UnifiedMatch { MatchResult = "Udsat", ShowResult = true };

            Assert.Null(match.AwayScore);
            Assert.Equal("", match.DisplayAwayScore);
        }
    }
}
