/*
 * Holds one referee assigned to a match: the person, the referee type id and the type name. It is
 * built either from XML through ParseXElement and the XML GetList, or from MatchReferee objects
 * through the second GetList overload. Neither path fills CountryName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class RefMatchRefereeDTO : BaseDTO
    {
        public PersonDTO Person { get; set; }
        public string RefereeTypeName { get; set; }
        public int RefereeTypeId { get; set; }
        public string CountryName { get; set; }

		public RefMatchRefereeDTO()
		{
			IsTest = Config.Test.Referee;
		}

        public RefMatchRefereeDTO(XElement xe)
        {
            ParseXElement(xe);
        }
        public bool ParseXElement(XElement xe)
        {
            try
            {
                Person = new PersonDTO(xe.Element("Person"));
                RefereeTypeName = xe.Element("RefereeTypeName").GetString();
                RefereeTypeId = xe.Element("RefereeTypeId").GetInt();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static List<RefMatchRefereeDTO> GetList(XElement xe)
        {
            try
            {
                List<RefMatchRefereeDTO> temp = new List<RefMatchRefereeDTO>();
                // Every MatchReferee descendant is tried, and those that fail ParseXElement are
                // left out of the list.
                foreach (XElement xe1 in xe.Descendants("MatchReferee"))
                {
                    RefMatchRefereeDTO item = new RefMatchRefereeDTO();
                    if (item.ParseXElement(xe1))
                    {
                        temp.Add(item);

                    }
                }
                return temp;
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static List<RefMatchRefereeDTO> GetList(List<MatchReferee> matchReferees)
        {
            // Null or empty input gives a new empty list, whereas the XML overload gives null only
            // when it throws.
            if (!matchReferees.NotNullAndAny())
                return new List<RefMatchRefereeDTO>();

            List<RefMatchRefereeDTO> result = new List<RefMatchRefereeDTO>();
            matchReferees.ForEach(x =>
            {
                // Only the person's ID and FirstName are set, and the whole PersonName goes into
                // FirstName; a null PersonId would throw on the cast to long.
                result.Add(new RefMatchRefereeDTO()
                {
                    Person = new PersonDTO() { ID = (long)x.PersonId, FirstName = x.PersonName },
                    RefereeTypeId = x.RefereeTypeId,
                    RefereeTypeName = x.RefereeTypeName,
                });
            });

            return result;
        }
    }
}
