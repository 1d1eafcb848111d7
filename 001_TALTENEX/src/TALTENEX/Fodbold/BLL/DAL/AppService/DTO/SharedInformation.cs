/*
 * Fetches one record of shared links and texts from the GetSharedInformation service and maps its
 * child elements into string properties. The static Get methods send the request through a
 * ServiceProxy and pass the raw reply to the string constructor, which parses it at once. ParseXml
 * reports errors through events rather than exceptions, so Get judges success by whether the last
 * property was filled. Any exception or null reply gives the caller null.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class SharedInformation : BaseDTO
    {
        public string PoolCalendarURL { get; set; }
        public string PoolGUID { get; set; }
        public string PoolProgramURL { get; set; }
        public string PositionURL { get; set; }
        public string TeamCalendarURL { get; set; }
        public string TeamGUID { get; set; }
        public string TeamProgramURL { get; set; }
        public string ProfilePictureConsentText { get; set; }
        public string AndroidiCalMailText { get; set; }
        public string AndroidiCalFAQUrl { get; set; }
        public string iOSiCalFAQUrl { get; set; }
        public string LiveScoreMatchFactLink { get; set; }
        public string SelfHostedYouTubeVideoFrameBaseUrl { get; set; }

        public string ACardRulesLink { get; set; }


        public SharedInformation()
        {
            IsTest = Config.Test.SharedInformation;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one leaves IsTest unset and parses the reply
        /// immediately. ParseXml catches its own exceptions, so construction succeeds even when the
        /// input is bad, and the caller must inspect the properties to tell.
        /// </summary>
        public SharedInformation(string serviceResponse)
        {
            ParseXml(serviceResponse);
        }

        protected override void ParseXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);

                this.xdoc = XDocument.Parse(serviceResponse);
                // The namespaces are stripped so that the plain element names below match whatever
                // namespace the service uses.
                XElement xe = xdoc.Root.StripNameSpaces();

                // These seven values are read through .Value, so a missing element throws a
                // NullReferenceException. The parse then ends as a failure, and every property
                // after that point stays null.
                PoolCalendarURL = xe.Element("PoolCalendarURL").Value;
                PoolGUID = xe.Element("PoolGUID").Value;
                PoolProgramURL = xe.Element("PoolProgramURL").Value;
                PositionURL = xe.Element("PositionURL").Value;
                TeamCalendarURL = xe.Element("TeamCalendarURL").Value;
                TeamGUID = xe.Element("TeamGUID").Value;
                TeamProgramURL = xe.Element("TeamProgramURL").Value;
                ProfilePictureConsentText = xe.Element("ProfilePictureConsentText").GetString("");
                AndroidiCalMailText = xe.Element("AndroidiCalMailText").GetString("");
                // The XML names differ from the property names here: AndroidiCalLink fills
                // AndroidiCalFAQUrl and iOSiCalLink fills iOSiCalFAQUrl.
                AndroidiCalFAQUrl = xe.Element("AndroidiCalLink").GetString("");
                iOSiCalFAQUrl = xe.Element("iOSiCalLink").GetString("");
                ACardRulesLink = xe.Element("ACardRulesLink").GetString("");

                LiveScoreMatchFactLink = xe.Element("LiveScoreMatchFactLink").GetString("");

                // This must stay the last assignment, because Get reads a null in this property as
                // a failed parse.
                SelfHostedYouTubeVideoFrameBaseUrl = xe.Element("SelfHostedYouTubeVideoFrameBaseUrl").GetString("");

                RaiseOnComplete();
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }

        public async static Task<SharedInformation> Get()
        {
            // Sends "0" as both request parameters.
            return await Get("0", "0");
        }

        public async static Task<SharedInformation> Get(string param1, string param2)
        {
            ServiceProxy<string> serviceProxy = new ServiceProxy<string>("GetSharedInformation");

            // The parameters go out in call order, param1 before param2.
            serviceProxy.AddRequestParameter(param1);
            serviceProxy.AddRequestParameter(param2);

            try
            {
                string response = await serviceProxy.Get(null);

                if (response != null)
                {
                    SharedInformation newItem = new SharedInformation(response);
                    // The last field is only set when the parse got that far without failing.
                    if (newItem.SelfHostedYouTubeVideoFrameBaseUrl == null)
                    {
                        return null;
                    }
                    return newItem;
                }
            }
            catch
            {
                // Network and proxy exceptions are not passed on; the caller only sees null, the
                // same result as for a null reply.
                return null;
            }

            return null;
        }
    }

}
