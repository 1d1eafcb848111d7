/*
 * Searches for stadiums by free text or by club and maps each Stadium element of the reply into an
 * instance with contact details, coordinates and a turf flag. Search and GetByClub set the service
 * method and one parameter on this object's inherited request state. RunListRequest then sends the
 * request and passes the reply to ParseXml or ParseJson, and the results are collected in
 * ListOutput. The static ParseList, GetList and GetSingle parse XML without events and return
 * their results directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System.Globalization;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{

    public class Stadium : BaseDTO
    {
        public string Address { get; set; }

        public string City { get; set; }


        public string Id { get; set; }

        public string LocalCity { get; set; }

        public string Mobile { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }

        public string Phone1 { get; set; }

        public string Phone2 { get; set; }

        public string Zip { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public bool ArtificialTurf { get; set; }

        /// <summary>
        /// ParseXml replaces this with a new list on every XML parse, so results from an earlier
        /// request do not carry over.
        /// </summary>
        public List<Stadium> ListOutput { get; private set; }

        public Stadium()
        {
            IsTest = Config.Test.Stadium;
        }


        public void Search(string text)
        {
            serviceMethod = "GetStadiumSearch";
            // The parameter must be added before RunListRequest, because the Request is built from
            // the parameters collected up to that point.
            AddRequestParameter(text);
            RunListRequest();
        }

        public void GetByClub(string clubId)
        {
            // The string id is converted with ToInt and then follows the integer overload.
            GetByClub(clubId.ToInt());
        }

        public void GetByClub(int clubId)
        {
            serviceMethod = "GetStadiumsByClub";
            AddRequestParameter(clubId);
            RunListRequest();
        }

        /// <summary>
        /// The request asks for this object's own outputFormat, and the reply is dispatched on it.
        /// </summary>
        private void RunListRequest()
        {
            Request request = new Request(Service, serviceMethod, outputFormat, outputType, parameters, httpHeaders);
            request.OnComplete += (rc_sender, rc_e) =>
            {
                // An outputFormat other than Xml or Json matches no case. The reply is then
                // dropped, and neither completion nor failure is raised.
                switch (outputFormat)
                {
                    case Request.ServiceOutputFormat.Xml:
                        {
                            this.ParseXml(rc_e.Result.ToString());
                            break;
                        }

                    case Request.ServiceOutputFormat.Json:
                        {
                            this.ParseJson(rc_e.Result.ToString());
                            break;
                        }
                }
            };
            request.OnFailure += (rf_sender, rf_e) =>
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };
            request.Run();
        }

        protected override void ParseXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);
                this.xdoc = XDocument.Parse(serviceResponse);
                IEnumerable<XElement> xList;
                // Collects Stadium elements at any depth under the namespace-stripped root.
                xList = from o in xdoc.Root.StripNameSpaces().Descendants("Stadium")
                        select o;
                ListOutput = new List<Stadium>();

                if (xList == null)
                {
                    RaiseOnFailure("Parsing error");
                    return;
                }
                foreach (XElement e in xList)
                {
                    // Items that fail to parse come back null and are left out, so a reply with
                    // some bad elements still completes with the remaining items.
                    Stadium item = ParseItemElement(e);

                    if (item != null)
                    {
                        ListOutput.Add(item);
                    }
                }
                RaiseOnComplete();
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }

        /// <summary>
        /// Every field except IsArtificialTurf is read through .Value, so any missing element,
        /// including the one named Adress, throws and the whole item is discarded as null. Latitude
        /// and Longitude use the invariant culture and expect a point as the decimal separator.
        /// </summary>
        private Stadium ParseItemElement(XElement xe)
        {
            try
            {
                Stadium item = new Stadium
                {
                    Address = xe.Element("Adress").Value,
                    City = xe.Element("City").Value,
                    Id = xe.Element("ID").Value,
                    LocalCity = xe.Element("LocalCity").Value,
                    Mobile = xe.Element("Mobile").Value,
                    Name = xe.Element("Name").Value,
                    Number = xe.Element("Number").Value,
                    Phone1 = xe.Element("Phone1").Value,
                    Phone2 = xe.Element("Phone2").Value,
                    Zip = xe.Element("Zip").Value,
                    Latitude = double.Parse(xe.Element("Latitude").Value, CultureInfo.InvariantCulture),
                    Longitude = double.Parse(xe.Element("Longitude").Value, CultureInfo.InvariantCulture),
                    ArtificialTurf = xe.Element("IsArtificialTurf").GetBoolean(false)
                };

                return item;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Exceptions from reading the string itself come back as a failed ServiceResult that
        /// carries the exception. GetList swallows its own exceptions, so a failure inside it is
        /// wrapped as a null list.
        /// </summary>
        public static ServiceResult<Stadium> ParseList(string xml)
        {
            try
            {
                List<Stadium> list = GetList((XDocument.Parse(xml)).Root.StripNameSpaces());
                return new ServiceResult<Stadium>(list);
            }
            catch (Exception ex)
            {
                return new ServiceResult<Stadium>(false, ex);
            }
        }

        /// <summary>
        /// Reads the same elements as ParseItemElement but logs any exception through SSLogger
        /// before it returns null. The new Stadium gets IsTest from the parameterless constructor.
        /// </summary>
        public static Stadium GetSingle(XElement xe)
        {
            try
            {
                Stadium item = new Stadium();
                item.With(x =>
                {
                    x.Address = xe.Element("Adress").Value;
                    x.City = xe.Element("City").Value;
                    x.Id = xe.Element("ID").Value;
                    x.LocalCity = xe.Element("LocalCity").Value;
                    x.Mobile = xe.Element("Mobile").Value;
                    x.Name = xe.Element("Name").Value;
                    x.Number = xe.Element("Number").Value;
                    x.Phone1 = xe.Element("Phone1").Value;
                    x.Phone2 = xe.Element("Phone2").Value;
                    x.Zip = xe.Element("Zip").Value;
                    x.Latitude = double.Parse(xe.Element("Latitude").Value, CultureInfo.InvariantCulture);
                    x.Longitude = double.Parse(xe.Element("Longitude").Value, CultureInfo.InvariantCulture);
                    x.ArtificialTurf = xe.Element("IsArtificialTurf").GetBoolean(false);
                });
                return item;
            }
            catch (Exception ex)
            {
                SSLogger.Log(ex);
            }
            return null;
        }

        public static List<Stadium> GetList(XElement xe)
        {
            try
            {
                List<Stadium> list = new List<Stadium>();
                // Walks Stadium descendants at any depth in document order. Null is returned only
                // when the walk throws, for example on a null xe.
                foreach (XElement e in xe.Descendants("Stadium"))
                {
                    // As in ParseXml, failed items come back null and are skipped.
                    Stadium item = GetSingle(e);
                    if (item != null)
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
            catch
            {
            }
            return null;
        }
    }
}
