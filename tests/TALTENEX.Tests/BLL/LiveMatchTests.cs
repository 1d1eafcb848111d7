/*
 * Checks how live match events are read from service XML and shown as text, and when a social
 * comment has an image.
 */
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.LiveMatch;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    public class LiveMatchTests
    {
        [Fact]
        public void A_reported_goal_keeps_its_clock_type_and_scorer()
        {
            // The event is built straight from a MatchLiveScore element as the service sends it.
            var evt = new LiveScoreEvent(XElement.Parse(
                "<MatchLiveScore><Created>2024-05-01T18:47:00</Created><EventName>Mål</EventName><GUID>g1</GUID>" +
                "<Minute>45</Minute><ExtraMinute>2</ExtraMinute><EventID>1</EventID><ID>9</ID><TeamID>7</TeamID>" +
                "<Person><ID>3</ID><FirstName>Jens</FirstName><LastName>Hansen</LastName></Person><Person2 /><User /></MatchLiveScore>"));

            Assert.Equal(MatchEventCategory.LiveScore, evt.Category);
            Assert.Equal(MatchEventType.LiveScore_Goal, evt.Type);
            Assert.Equal((45, 2), (evt.Minute, evt.ExtraMinute));
            // The name joins first and last name. The empty Person2 element gives an empty assist
            // text.
            Assert.Equal("Jens Hansen", evt.LiveScoreViewPersonName);
            Assert.Equal("", evt.LiveScoreViewAssistDisplay);
        }

        [Fact]
        public void A_numbered_scorer_is_shown_with_number_and_assist()
        {
            var evt = new LiveScoreEvent
            {
                Type = MatchEventType.LiveScore_Goal,
                PersonPlayerNumber = 10,
                Person = new PersonDTO { ID = 3, FirstName = "Jens", LastName = "Hansen" },
                Person2 = new PersonDTO { ID = 4, FirstName = "Ole", LastName = "Olsen" },
            };

            // With a player number the display starts "number - name", and Person2 follows as the
            // assist in parentheses.
            Assert.Equal("10 - Jens Hansen (Assist: Ole Olsen)", evt.LiveScoreViewPersonNameWithNumberWithAssist);
        }

        [Fact]
        public void A_player_without_id_is_shown_as_unknown()
        {
            var evt = new LiveScoreEvent { Person = new PersonDTO { FirstName = "Jens", LastName = "Hansen" } };

            // A person without an ID is shown as "Ukendt spiller" even when names are set.
            Assert.Equal("Ukendt spiller", evt.LiveScoreViewPersonName);
        }

        [Fact]
        public void A_comment_shows_its_image_only_when_path_and_both_thumbnails_are_there()
        {
            var comment = new SocialEvent { ImagePath = "a.jpg", ImageThumbNail = "t.jpg" };
            // An image shows only when ImagePath, ImageThumbNail and ImageCommentThumbNail are all
            // set; two of the three are not enough.
            Assert.False(comment.HasPostImage);

            comment.ImageCommentThumbNail = "c.jpg";
            Assert.True(comment.HasPostImage);
        }
    }
}
