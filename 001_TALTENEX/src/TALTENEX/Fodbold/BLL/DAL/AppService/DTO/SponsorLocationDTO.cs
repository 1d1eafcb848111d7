/*
 * Loads sponsor locations, each with an address and map coordinates, from the GetSponsorLocation
 * service and converts them into map view objects. Get sends a GET request and passes the reply to
 * ParseListXml. ParseListXml fills ListOutput through the static GetList and raises completion or
 * failure. ParseXml instead maps a reply that holds one location onto this object.
 * ToSponsorLocationView copies one parsed location into the SponsorLocationView type from the map
 * view model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.ViewModels.MapViewModel;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class SponsorLocationDTO : BaseDTO
    {
        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public int Zip { get; set; }
        public string City { get; set; }
        public string LocationPinImageUrl { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string ReferenceNumber { get; set; }

        public List<SponsorLocationDTO> ListOutput { get; private set; }

        #endregion Properties

        #region Constructors

        public SponsorLocationDTO()
        {
            // IsTest follows Global.IsDev here and not a Config.Test setting.
            IsTest = Global.IsDev;
        }

        /// <summary>
        /// Parses without setting IsTest and discards the bool result.
        /// </summary>
        public SponsorLocationDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The reply is read as a list, so the results appear in ListOutput and not on this
        /// object's properties.
        /// </summary>
        public void Get()
        {
            serviceMethod = "GetSponsorLocation";

            this.RunGetRequest(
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

                xdoc = XDocument.Parse(serviceResponse);
                if (ParseXElement(xdoc.Root.StripNameSpaces()))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }

        private bool ParseListXml(string xml)
        {
            // base.ParseXml runs outside the try, so an exception from it propagates to the
            // caller.
            base.ParseXml(xml);

            try
            {

                this.xdoc = XDocument.Parse(xml);
                this.ListOutput = SponsorLocationDTO.GetList(this.xdoc.Root.StripNameSpaces());

                // An empty list still counts as success. A reply with no SponsorLocation elements
                // completes with an empty ListOutput. Only a null from GetList, which means its
                // walk threw, is reported as a failure.
                if (this.ListOutput != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }

                // False means the XML could not be read, and in that case failure is raised.
                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
            return false;
        }

        public bool ParseXElement(XElement xe)
        {
            try
            {
                ID = xe.Element("ID").GetInt(0);
                Name = xe.Element("Name").GetString("");
                Address = xe.Element("Address").GetString("");
                Zip = xe.Element("Zip").GetInt(0);
                City = xe.Element("City").GetString("");
                LocationPinImageUrl = xe.Element("LocationPinImageUrl").GetString("");
                // double.Parse with the invariant culture expects a point as the decimal
                // separator, as in "55.6761". A value it rejects, such as an empty string, throws.
                // The method then returns false and GetList drops the location, although the
                // fields before this line are already set.
                Latitude = double.Parse(xe.Element("Latitude").GetString(""), CultureInfo.InvariantCulture);
                Longitude = double.Parse(xe.Element("Longitude").GetString(""), CultureInfo.InvariantCulture);
                ReferenceNumber = xe.Element("ReferenceNumber").GetString("");

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static List<SponsorLocationDTO> GetList(XElement xe)
        {
            try
            {
                var sponsorLocationsList = new List<SponsorLocationDTO>();

                // A container with no text anywhere inside it returns an empty list before any
                // element is parsed. A null xe throws and leads to null.
                if (string.IsNullOrEmpty(xe.Value))
                {
                    return sponsorLocationsList;
                }

                // Finds SponsorLocation elements at any depth. Elements that fail to parse, for
                // example on bad coordinates, are skipped.
                foreach (XElement e in xe.Descendants("SponsorLocation"))
                {
                    SponsorLocationDTO item = new SponsorLocationDTO();
                    if (item.ParseXElement(e))
                        sponsorLocationsList.Add(item);
                }

                return sponsorLocationsList;
            }
            catch (Exception)
            {
            }
            return null;
        }
        
        /// <summary>
        /// A null dto throws inside the try and the method returns null. Otherwise the fields are
        /// copied one to one, with ID becoming Id.
        /// </summary>
        public static SponsorLocationView ToSponsorLocationView(SponsorLocationDTO dto)
        {
            try
            {
                var location = new SponsorLocationView
                {
                    Id = dto.ID,
                    Name = dto.Name,
                    Address = dto.Address,
                    Zip = dto.Zip,
                    City = dto.City,
                    LocationPinImageUrl = dto.LocationPinImageUrl,
                    Latitude = dto.Latitude,
                    Longitude = dto.Longitude,
                    ReferenceNumber = dto.ReferenceNumber
                };

                return location;
            }
            catch (Exception)
            {
            }
            return null;
        }



        #endregion Methods

    }
}
