/*
 * Builds self-hosted YouTube frame URLs by prefixing a base URL loaded from shared app
 * information. Await the initializer first; until then the prefix is null and concatenation
 * returns the video URL unchanged.
 */
using System;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor;
using AlreTor.BLL;
using Plugin.Connectivity;

namespace TALTENEX.Fodbold.BLL.Media
{
    public static class YouTubeVideoUtils
    {
        static string SelfHostedYouTubeVideoFrameBaseUrl = null;

        public static bool HasSelfHostedYouTubeVideoFrameBaseUrl
        {
            get { return SelfHostedYouTubeVideoFrameBaseUrl.HasVisibleCharacters(); }
        }

        public static string SelfHostedYoutubeVideoFrameUrl(string youtubeUrl)
        {
            string selfHostedYoutubeVideoFrameUrl = SelfHostedYouTubeVideoFrameBaseUrl + youtubeUrl;
            SSLogger.Log("YT ## " + selfHostedYoutubeVideoFrameUrl);
            return selfHostedYoutubeVideoFrameUrl;
        }
        
        public async static Task<bool> InitializeSelfHostedYouTubeVideoFrameBaseUrl()
        {
            // Skips the fetch once a visible base URL is already stored.
            if (HasSelfHostedYouTubeVideoFrameBaseUrl) { return true; }

            var sharedInfo = await SharedInformation.Get();
            if (sharedInfo != null) { SelfHostedYouTubeVideoFrameBaseUrl = sharedInfo.SelfHostedYouTubeVideoFrameBaseUrl; }

            // Returns true even when no shared information came back; check
            // HasSelfHostedYouTubeVideoFrameBaseUrl for the outcome.
            return true;
        }
    }    
}
