/*
 * Requests sponsor banners for a type and a user from the GetSponsorBanners service and maps each
 * SponsorBanner element into an instance. Both Get overloads post an XML payload and send the
 * reply to ParseListXml. ParseListXml stores all parsed banners in Result, copies the first
 * banner's fields onto this object and raises completion, or raises failure when no banner was
 * found. ParseXml maps a reply that holds one banner. The static GetList and ParseList parse XML
 * without raising events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AlreTor.BLL.DAL.Remote.Service;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class SponsorBannerDTO : BaseDTO
    {
        public int ID { get; set; }
        public string ReferenceNumber { get; set; }
        public string ImageUrl { get; set; }
        public string Url { get; set; }
        public ServiceResult<SponsorBannerDTO> Result { get; set; }
        /// <summary>
        /// Starts at 10, but ParseXElement overwrites it from the Duration element. The 10 remains
        /// only on objects that were never parsed or whose parse stopped before that line.
        /// </summary>
        public int Duration { get; set; } = 10;

        public SponsorBannerDTO()
        {
            IsTest = Config.Test.SponsorBanner;
        }

        /// <summary>
        /// Parses xe without setting IsTest. The bool result of ParseXElement is discarded, so a
        /// failed parse leaves the fields partly filled.
        /// </summary>
        public SponsorBannerDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        /// <summary>
        /// Type and User are always sent. ClubID and RowID are added only when they are above zero,
        /// so 0 or a negative value leaves them out. For example, rowID 0 with clubID 12 produces a
        /// payload with Type, User and ClubID only.
        /// </summary>
        public void Get(string bannerType, int rowID, int clubID, int userId)
        {
            serviceMethod = "GetSponsorBanners";

            PostPayload payload = new PostPayload();
            payload.AddItem("Type", bannerType);
            payload.AddItem("User", userId);

            if (clubID > 0)
                payload.AddItem("ClubID", clubID);

            if (rowID > 0)
                payload.AddItem("RowID", rowID);

            var postData = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);
            SSLogger.Log(payload);
            // The reply is read as a list rather than through ParseXml, so Result is filled and
            // this object takes the first banner's values.
            this.RunPostRequest(postData,
                serviceResponse =>
                {
                    this.ParseListXml(serviceResponse);
                },
                (ex, description) =>
                {
                    this.RaiseOnFailure(ex, description);
                });
        }

        /// <summary>
        /// Each tuple becomes a payload item named by Item1 with the value Item2, added after Type
        /// and User in list order. No check for duplicate names is made here. A null list throws
        /// before any request is sent.
        /// </summary>
        public void Get(string bannerType, List<Tuple<string, string>> parameters, int userId)
        {
            serviceMethod = "GetSponsorBanners";

            PostPayload payload = new PostPayload();
            payload.AddItem("Type", bannerType);
            payload.AddItem("User", userId);

            parameters.ForEach(p =>
            {
                payload.AddItem(p.Item1, p.Item2);
            });

            var postData = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);
            SSLogger.Log(payload);
            
            this.RunPostRequest(postData,
                serviceResponse =>
                {
                    this.ParseListXml(serviceResponse);
                },
                (ex, description) =>
                {
                    this.RaiseOnFailure(ex, description);
                });
        }

        protected override void ParseXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);

                this.xdoc = XDocument.Parse(serviceResponse);
                if (ParseXElement(this.xdoc.Root.StripNameSpaces()))
                {
                    this.RaiseOnComplete();
                }
                else
                {
                    this.RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnFailure(ex, "Parsing error");
            }
        }

        private bool ParseListXml(string serviceResponse)
        {
            // base.ParseXml runs outside the try, so an exception from it reaches the caller and
            // is not raised as a failure.
            base.ParseXml(serviceResponse);

            try
            {
                this.xdoc = XDocument.Parse(serviceResponse);
                List<SponsorBannerDTO> list = GetList(this.xdoc.Root.StripNameSpaces());

                // Result wraps whatever GetList returned, which is null when its walk threw.
                Result = new ServiceResult<SponsorBannerDTO>(list);

                // An empty or null list is reported as a failure, yet the method still returns
                // true. It returns false only after an exception.
                if (Result.List != null && Result.List.Count > 0)
                {
                    try
                    {
                        // Copying the first banner lets callers that expect a single banner read
                        // it straight from this object. A copy error is only written to the
                        // console, and completion is still raised afterwards.
                        Result.List.First().With(x =>
                        {
                            this.ID = x.ID;
                            this.ReferenceNumber = x.ReferenceNumber;
                            this.ImageUrl = x.ImageUrl;
                            this.Url = x.Url;
                            this.Duration = x.Duration;
                        });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error copying first item into 'this' -> " + ex.Message);
                    }

                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }

                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }

            return false;
        }


        /// <summary>
        /// Reads direct children only. On an exception it returns false, and the fields assigned so
        /// far keep their values.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                ID = xe.Element("ID").GetInt(0);
                ReferenceNumber = xe.Element("ReferenceNumber").GetString("");
                ImageUrl = xe.Element("ImageUrl").GetString("");
                Url = xe.Element("Url").GetString("");
                Duration = xe.Element("Duration").GetInt(0);

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static List<SponsorBannerDTO> GetList(XElement xe)
        {
            try
            {

                List<SponsorBannerDTO> list = new List<SponsorBannerDTO>();
                // Finds SponsorBanner elements at any depth in document order. Elements that fail
                // to parse are skipped, and null is returned only when the walk throws.
                foreach (XElement e in xe.Descendants("SponsorBanner"))
                {
                    SponsorBannerDTO item = new SponsorBannerDTO();
                    if (item.ParseXElement(e))
                        list.Add(item);
                }
                return list;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Returns null both for malformed XML and for a failure inside GetList, so a caller cannot
        /// tell the two cases apart.
        /// </summary>
        public static List<SponsorBannerDTO> ParseList(string xml)
        {
            try
            {
                return GetList((XDocument.Parse(xml)).Root.StripNameSpaces());
            }
            catch
            {
            }
            return null;
        }
    }
}
