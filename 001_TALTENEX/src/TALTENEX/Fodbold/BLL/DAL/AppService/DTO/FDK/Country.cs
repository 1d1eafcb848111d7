/*
 * Turns an XML service response into a list of Country objects. ParseList parses the whole
 * document, takes the root through StripNameSpaces, and hands each Country element to
 * ParseItemElement. Any error while parsing the document becomes a failed ServiceResult, so the
 * method does not throw.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK {
    public class Country {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Shorten {get;set;}

        /// <summary>
        /// This is an instance method but it builds new Country objects and leaves this instance
        /// unchanged. Any exception, such as malformed XML, is caught and returned as a
        /// ServiceResult built with false and the exception.
        /// </summary>
        public ServiceResult<Country> ParseList(string serviceResponse) {
            try {
                List<Country> countryList = new List<Country>();
                XDocument xDoc = XDocument.Parse(serviceResponse);
                XElement xResult = xDoc.Root.StripNameSpaces();
                // Descendants matches Country elements at any depth below the root, not just
                // direct children.
                foreach (XElement xCountry in xResult.Descendants("Country")) {
                    // ParseItemElement returns null for an element it cannot read. Such an entry
                    // is still added, so callers can find null items in the list.
                    countryList.Add(ParseItemElement(xCountry));
                }
                return new ServiceResult<Country>(countryList);
            } catch (Exception ex) {
                return new ServiceResult<Country>(false, ex);
            }
        }

        /// <summary>
        /// Needs ID, Name and Shorten child elements. If one is missing, Element returns null and
        /// reading .Value throws; a failed ToInt would also throw. Either way the catch below
        /// swallows it and the method returns null.
        /// </summary>
        private Country ParseItemElement(XElement xe) {
            try {
                Country model = new Country {
                    ID = xe.Element("ID").Value.ToInt(),
                    Name = xe.Element("Name").Value,
                    Shorten = xe.Element("Shorten").Value
                };
                return model;
            } catch (Exception) {
            }
            return null;
        }
    }
}
