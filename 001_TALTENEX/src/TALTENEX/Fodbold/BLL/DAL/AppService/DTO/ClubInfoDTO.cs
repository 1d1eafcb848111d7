/*
 * Holds a club's name, address, mailing, contact, logo and other text fields, all read from one
 * XML element. GetSingle(string) parses the text, strips namespaces from the root and passes it to
 * GetSingle(XElement). That method creates an instance and fills it through ParseXElement, which
 * copies each string property from the child element of the same name. LogoUrl is computed from
 * Logo and LogoExt rather than read. The class does not derive from BaseDTO and makes no service
 * calls.
 */
using System;
using System.Xml.Linq;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ClubInfoDTO
    {
        public string Name { get; set; }
        public string Adress1 { get; set; }
        public string Adress2 { get; set; }
        public string Attention { get; set; }
        public string City { get; set; }
        public string CountryName { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Homepage { get; set; }
        public string Logo { get; set; }
        public string LogoExt { get; set; }
        public string MailAdress1 { get; set; }
        public string MailAdress2 { get; set; }
        public string MailAdressCo { get; set; }
        public string MailCity { get; set; }
        public string MailCountry { get; set; }
        public string MailEmail { get; set; }
        public string MailName { get; set; }
        public string MailTelephone1 { get; set; }
        public string MailTelephone2 { get; set; }
        public string MailZip { get; set; }
        public string MemberOf { get; set; }
        public string Number { get; set; }
        public string Shirt1 { get; set; }
        public string Shirt2 { get; set; }
        public string Shorten1 { get; set; }
        public string Shorten2 { get; set; }
        public string Shorts1 { get; set; }
        public string Shorts2 { get; set; }
        public string Socks1 { get; set; }
        public string Socks2 { get; set; }
        public string Telephone1 { get; set; }
        public string Telephone2 { get; set; }
        public string Zip { get; set; }
        /// <summary>
        /// Joins Logo and LogoExt with a dot, so Logo "123" and LogoExt "png" give "123.png". The
        /// value is rebuilt on every read, and with both parts null it is just ".".
        /// </summary>
        public string LogoUrl
        {
            get
            {
                return String.Format($"{Logo}.{LogoExt}");
            }
        }

        /// <summary>
        /// Each property is read through nameof, so the XML element must carry the property's exact
        /// name, spelling included, and renaming a property changes what is read. The method stops
        /// and returns false at the first exception, and properties already assigned keep their new
        /// values.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                this.Adress1 = xe.Element(nameof(Adress1)).GetString();
                this.Adress2 = xe.Element(nameof(Adress2)).GetString();
                this.Attention = xe.Element(nameof(Attention)).GetString();
                this.City = xe.Element(nameof(City)).GetString();
                this.CountryName = xe.Element(nameof(CountryName)).GetString();
                this.Email = xe.Element(nameof(Email)).GetString();
                this.Fax = xe.Element(nameof(Fax)).GetString();
                this.Homepage = xe.Element(nameof(Homepage)).GetString();
                this.Logo = xe.Element(nameof(Logo)).GetString();
                this.LogoExt = xe.Element(nameof(LogoExt)).GetString();
                this.MailAdress1 = xe.Element(nameof(MailAdress1)).GetString();
                this.MailAdress2 = xe.Element(nameof(MailAdress2)).GetString();
                this.MailAdressCo = xe.Element(nameof(MailAdressCo)).GetString();
                this.MailCity = xe.Element(nameof(MailCity)).GetString();
                this.MailCountry = xe.Element(nameof(MailCountry)).GetString();
                this.MailEmail = xe.Element(nameof(MailEmail)).GetString();
                this.MailName = xe.Element(nameof(MailName)).GetString();
                this.MailTelephone1 = xe.Element(nameof(MailTelephone1)).GetString();
                this.MailTelephone2 = xe.Element(nameof(MailTelephone2)).GetString();
                this.MailZip = xe.Element(nameof(MailZip)).GetString();
                this.MemberOf = xe.Element(nameof(MemberOf)).GetString();
                // The reads follow alphabetical order, not declaration order; the order only
                // decides which properties are already filled if a later read throws.
                this.Name = xe.Element(nameof(Name)).GetString();
                this.Number = xe.Element(nameof(Number)).GetString();
                this.Shirt1 = xe.Element(nameof(Shirt1)).GetString();
                this.Shirt2 = xe.Element(nameof(Shirt2)).GetString();
                this.Shorten1 = xe.Element(nameof(Shorten1)).GetString();
                this.Shorten2 = xe.Element(nameof(Shorten2)).GetString();
                this.Shorts1 = xe.Element(nameof(Shorts1)).GetString();
                this.Shorts2 = xe.Element(nameof(Shorts2)).GetString();
                this.Socks1 = xe.Element(nameof(Socks1)).GetString();
                this.Socks2 = xe.Element(nameof(Socks2)).GetString();
                this.Telephone1 = xe.Element(nameof(Telephone1)).GetString();
                this.Telephone2 = xe.Element(nameof(Telephone2)).GetString();
                this.Zip = xe.Element(nameof(Zip)).GetString();

                // Reached only when all thirty-four reads finished without throwing.
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public static ClubInfoDTO GetSingle(XElement xe)
        {
            try
            {
                ClubInfoDTO cidto = new ClubInfoDTO();

                // The bool from ParseXElement is discarded, so a partly filled object is returned
                // rather than null.
                cidto.ParseXElement(xe);

                return cidto;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static ClubInfoDTO GetSingle(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);

                // An exception from XDocument.Parse or from StripNameSpaces lands in the catch and
                // gives null.
                return GetSingle(xdoc.Root.StripNameSpaces());
            }
            catch
            {
                return null;
            }
        }

    }
}
