/*
 * Turns a match video highlight into two things: a VideoReference built from its URL, start time
 * and duration, and a block of styled text lines for display. The one-argument ToVideoReference
 * passes Loop to the two-argument version, so the object is built in one place.
 */
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using AlreTor.BLL.Text;

namespace TALTENEX.Fodbold.BLL
{
	public static class MatchVideoHighLightExtensions
    {
	    public static VideoReference ToVideoReference(this DAL.AppService.DTO.FDK.MatchVideoHighLight videoHighlight)
	    {
		    return videoHighlight.ToVideoReference(VideoReference.VideoEndBehavior.Loop);
	    }

	    /// <summary>
	    /// Copies the DTO values over unchanged and applies the given end behaviour; it does not
	    /// check the URL, the start time or the duration.
	    /// </summary>
	    public static VideoReference ToVideoReference(this DAL.AppService.DTO.FDK.MatchVideoHighLight videoHighlight, VideoReference.VideoEndBehavior endBehavior)
	    {
		    return new VideoReference
		    {
			    Reference = videoHighlight.VideoUrl,
			    StartTime = videoHighlight.VideoStart,
			    Duration = videoHighlight.VideoDuration,
			    EndBehavior = endBehavior
		    };
	    }

	    /// <summary>
	    /// Produces seven items in this order: the score as "home - away" at size 28, the stadium
	    /// name at size 14 in light gray, then the match date and the match time at size 14 in
	    /// black, with the shared Newline item between each pair. For example, a home score of 2
	    /// and an away score of 1 give the first line "2 - 1".
	    /// </summary>
	    public static AttributedTextItem[] GetTeamMatchupCenterTextItems(this DAL.AppService.DTO.FDK.MatchVideoHighLight videoHighLight)
	    {
		    var attributedText = new System.Collections.Generic.List<AttributedTextItem>();

		    // ToShortDateString formats the date with the current culture, so the date line
		    // changes with the device locale.
		    attributedText.AddMany(
			    new AttributedTextItem
			    {
				    Text = $"{videoHighLight.VideoHomeScore} - {videoHighLight.VideoAwayScore}",
				    FontWeight = SystemFontWeight.Regular,
				    TextSize = 28,
				    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
			    },
			    AttributedTextItem.Newline,
					new AttributedTextItem
					{
						Text = videoHighLight.StadiumName, FontWeight = SystemFontWeight.Regular,
						TextSize = 14, TextColor = StyleManager.AppColor.LightGray.ColorInfo
					},
					AttributedTextItem.Newline,
					new AttributedTextItem
					{
						Text = videoHighLight.MatchDate.ToShortDateString(),
						FontWeight = SystemFontWeight.Regular, TextSize = 14,
						TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
					},
					AttributedTextItem.Newline,
					new AttributedTextItem
					{
						Text = videoHighLight.MatchTime,
						FontWeight = SystemFontWeight.Regular,
						TextSize = 14, TextColor = StyleManager.AppColor.FootballBlack.ColorInfo
					}
		    );

		    return attributedText.ToArray();
	    }
    }
}
