/*
 * Parses "BookingType" XML elements into RefBookingTypeDTO objects with an Id, a Name, an integer
 * Code and a nested RefBookingTypeCategoryDTO. ParseXElement fills one object, and GetList
 * collects every match found under a given element.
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
    public class RefBookingTypeDTO : BaseDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Code { get; set; }
        public RefBookingTypeCategoryDTO TypeCategory { get; set; }
        public List<RefBookingTypeDTO> ListOutput { get; set; }

        #region Constructors

        public RefBookingTypeDTO()
        {
            this.IsTest = Config.Test.Referee;
        }

        public RefBookingTypeDTO(XElement xe)
        {
            // Parses immediately; the success flag is dropped, and IsTest is not set on this path.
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
                // Code is read as an integer, the same way as Id.
                this.Code = xe.Element("Code").GetInt();
                // The category is built through its XElement constructor, which discards its own
                // parse result, so TypeCategory is never null after this line. A missing
                // "TypeCategory" child gives a category with Id 0 and Name null.
                this.TypeCategory = new RefBookingTypeCategoryDTO(xe.Element("TypeCategory"));
                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public static List<RefBookingTypeDTO> GetList(XElement xe)
        {
            try
            {

                List<RefBookingTypeDTO> li = new List<RefBookingTypeDTO>();
                // Descendants matches the exact name, so nested "TypeCategory" elements and any
                // "BookingTypeCategory" elements are not picked up as booking types.
                IEnumerable<XElement> odescendants = xe.Descendants("BookingType");

                foreach (XElement o in odescendants)
                {
                    var item = new RefBookingTypeDTO();

                    if (item.ParseXElement(o))
                    {

                        li.Add(item);


                    }
                }

                return li;
            }
            catch (Exception)
            {
                return null;
            }
        }


        #endregion Parsing
    }
}
