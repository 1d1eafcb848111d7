/*
 * Holds the device-registration reply from the app service: app version and store links, help and
 * tutorial content, a tracking ID, a token, image-upload limits and a notification flag. Every
 * route in ends in ParseXElement: the XElement constructor, the string constructor and the
 * ParseXml override. ParseXElement reads child elements of the stripped root in a fixed order.
 * ParseXml also reports the outcome through the BaseDTO completion and failure events, while the
 * constructors report nothing to the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class DeviceReturnDTO : BaseDTO
    {
        public int ID { get; set; }
        [Obsolete]
        public DateTime Inserted { get; set; }
        [Obsolete]
        public int NoExpire { get; set; }
        [Obsolete]
        public DateTime SubscriptionDateTo { get; set; }

        public string Version { get; set; }
        public string AppStoreUrl { get; set; }
        public string GooglePlayUrl { get; set; }
        public string SoccerLawUrl { get; set; }
        public string SoccerBaseLawUrl { get; set; }
        public string TeamCardHelpPageUrl { get; set; }
        public string TeamCardHelpPageBaseUrl { get; set; }
        public bool ForceVersionUpdate { get; set; }
        public HelpContentDTO VersionUpdatePopupContent { get; set; }
        public string GATrackingID { get; set; }
        public List<TutorialUrlDTO> TutorialUrlList { get; set; }
        public int ClubSearchThrottle { get; set; }
        public string Token { get; set; }
        public int MaxImageUploadSizePx { get; set; }
        public int MaxImageUploadCompression { get; set; }
        public bool AcceptNotification { get; set; }

        public DeviceReturnDTO()
        {
            // Only this constructor sets IsTest; the XElement and string constructors leave it at
            // its default.
            IsTest = Config.Test.UpdateDevice;
        }

        public DeviceReturnDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        public DeviceReturnDTO(string xml)
        {
            try {
            // A failure here is only written to the console, so a bad string yields an object with
            // default values and no signal to the caller. The bool from ParseXElement is ignored
            // as well.
            var xe = XDocument.Parse(xml).Root.StripNameSpaces();
            ParseXElement(xe);
            }
            catch(Exception e) {
                Console.WriteLine(e.Message);
            }
        }
        protected override void ParseXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);
                // xdoc is assigned after the base call, so it holds this parse whatever the base
                // did with the response.
                xdoc = XDocument.Parse(serviceResponse);

                var success = ParseXElement(xdoc.Root.StripNameSpaces());

                if (success)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception e)
            {
                RaiseOnFailure(e, "Parsing error");
            }
        }

        /// <summary>
        /// Assigns properties one by one and returns false on the first exception, keeping whatever
        /// was assigned before it. Callers must check the result to know the object is complete.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                ID = xe.Element("ID").GetInt();
                // LINQ to XML matches element names case-sensitively, so this element must arrive
                // as lowercase "inserted" while its neighbours are capitalised.
                Inserted = xe.Element("inserted").GetDateTime();
                NoExpire = xe.Element("NoExpire").GetInt();
                SubscriptionDateTo = xe.Element("SubscriptionDateTo").GetDateTime();
                Version = xe.Element("Version").GetString("");
                AppStoreUrl = xe.Element("AppStoreUrl").GetString("");
                GooglePlayUrl = xe.Element("GooglePlayUrl").GetString("");
                SoccerLawUrl = xe.Element("SoccerLawUrl").GetString("");
                SoccerBaseLawUrl = xe.Element("SoccerBaseLawUrl").GetString("");
                TeamCardHelpPageUrl = xe.Element("TeamCardHelpPageUrl").GetString("");
                TeamCardHelpPageBaseUrl = xe.Element("TeamCardHelpPageBaseUrl").GetString("");
                ForceVersionUpdate = xe.Element("ForceVersionUpdate").GetBoolean();
                // The nested DTOs are handed the child element itself, which is null when that
                // child is absent from the reply.
                VersionUpdatePopupContent = HelpContentDTO.GetSingle(xe.Element("AppHelp"));
                GATrackingID = xe.Element("GATrackingID").GetString("");
                TutorialUrlList = TutorialUrlDTO.GetList(xe.Element("TutorialUrlList"));
                ClubSearchThrottle = xe.Element("ClubSearchThrottle").GetInt();
                Token = xe.Element("Token").GetString("");
                MaxImageUploadSizePx = xe.Element("MaxImageUploadSizePx").GetInt();
                MaxImageUploadCompression = xe.Element("MaxImageUploadCompression").GetInt();
                AcceptNotification = xe.Element("AcceptNotification").GetBoolean();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
