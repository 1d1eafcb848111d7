/*
 * Maps XML elements holding an Id and a Name into RefBookingPersonTypeDTO objects, one at a time
 * through ParseXElement or as a list through GetList.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class RefBookingPersonTypeDTO : BaseDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<RefBookingPersonTypeDTO> ListOutput { get; set; }

        #region Constructors

        public RefBookingPersonTypeDTO()
        {
            this.IsTest = Config.Test.Referee;
        }

        public RefBookingPersonTypeDTO(XElement xe)
        {
            // The boolean result is discarded, so a bad element still yields an object, with Id
            // and Name left at their defaults or only partly set.
            ParseXElement(xe);
        }

        #endregion Constructors


        #region Parsing
        /// <summary>
        /// Parse the XElement returned from Xml parsing.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                this.Id = xe.Element("Id").GetInt();
                this.Name = xe.Element("Name").GetString();
                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public static List<RefBookingPersonTypeDTO> GetList(XElement xe)
        {
            try
            {

                List<RefBookingPersonTypeDTO> li = new List<RefBookingPersonTypeDTO>();
                // Descendants matches "BookingPersonType" elements at any depth below xe, in
                // document order.
                IEnumerable<XElement> odescendants = xe.Descendants("BookingPersonType");

                foreach (XElement o in odescendants)
                {
                    var item = new RefBookingPersonTypeDTO();

                    // Elements that fail to parse are dropped, so the list can be shorter than the
                    // number of matches, and no match at all yields an empty list.
                    if (item.ParseXElement(o))
                    {

                        li.Add(item);


                    }
                }

                return li;
            }
            catch (Exception)
            {
                // Null is returned only when an exception escapes the loop, for example when xe
                // itself is null.
                return null;
            }
        }


        #endregion Parsing

    }
}
