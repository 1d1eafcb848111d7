/*
 * Checks display rules of match models. A status word in place of a result yields no away score.
 * The configured row or pool mode picks which name is shown, for the current match and the old
 * program item alike.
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
            // ShowResult is set, but "Udsat" holds no score to split. The away score stays null
            // and its display text is empty.
            var match = new UnifiedMatch { MatchResult = "Udsat", ShowResult = true };

            Assert.Null(match.AwayScore);
            Assert.Equal("", match.DisplayAwayScore);
        }

        [Fact]
        public void The_pool_mode_shows_the_pool_and_the_row_mode_the_row()
        {
            var pool = new UnifiedMatchProgramConfiguration { RowPoolDisplay = TALTENEX.Fodbold.BLL.RowPoolDisplayMode.Pool };
            var row = new UnifiedMatchProgramConfiguration { RowPoolDisplay = TALTENEX.Fodbold.BLL.RowPoolDisplayMode.Row };
            var match = new UnifiedMatch { RowName = "U15", PoolName = "Pulje 2" };
            var oldItem = new UnifiedMatchProgramItemOld { RowName = "U15", PoolName = "Pulje 2" };

            Assert.Equal(("Pulje 2", "U15"), (match.RowPoolDisplay(pool), match.RowPoolDisplay(row)));
            Assert.Equal(("Pulje 2", "U15"), (oldItem.RowPoolDisplay(pool), oldItem.RowPoolDisplay(row)));
        }
    }
}
