/*
 * Turns XML "BookingTypeCategory" elements into RefBookingTypeCategoryDTO objects carrying an Id
 * and a Name. RefBookingTypeDTO also builds one from its "TypeCategory" child through the XElement
 * constructor.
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
    public class RefBookingTypeCategoryDTO : BaseDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<RefBookingTypeCategoryDTO> ListOutput { get; set; }

        #region Constructors

        public RefBookingTypeCategoryDTO()
        {
            this.IsTest = Config.Test.Referee;
        }

        public RefBookingTypeCategoryDTO(XElement xe)
        {
            // Its return value is ignored, so a missing element, which makes ParseXElement throw
            // internally and return false, still produces an object with Id 0 and Name null.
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
                // Both reads sit inside one try, so a failure on Id leaves Name unread.
                this.Id = xe.Element("Id").GetInt();
                this.Name = xe.Element("Name").GetString();
                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public static List<RefBookingTypeCategoryDTO> GetList(XElement xe)
        {
            try
            {

                List<RefBookingTypeCategoryDTO> li = new List<RefBookingTypeCategoryDTO>();
                // Elements are found at any depth and kept in document order; items that fail
                // ParseXElement are skipped.
                IEnumerable<XElement> odescendants = xe.Descendants("BookingTypeCategory");

                foreach (XElement o in odescendants)
                {
                    var item = new RefBookingTypeCategoryDTO();

                    if (item.ParseXElement(o))
                    {

                        li.Add(item);


                    }
                }

                return li;
            }
            catch (Exception)
            {
                // Null signals an exception such as a null xe, while an empty list means no
                // matching element was found.
                return null;
            }
        }


        #endregion Parsing

    }
}
