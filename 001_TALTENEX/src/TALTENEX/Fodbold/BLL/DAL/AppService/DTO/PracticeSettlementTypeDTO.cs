/*
 * Builds PracticeSettlementTypeDTO objects, each an Id and a Name, from service XML. ParseSingle
 * treats the whole stripped root as one item. ParseList hands the root to GetList, which calls
 * GetSingle for each PracticeSettlementType element below it. Both string entry points return a
 * ServiceResult holding either the parsed data or the exception thrown while parsing.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class PracticeSettlementTypeDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Reads Id and Name directly from the children of the root, so the document must have the
        /// fields at top level rather than wrapped in a PracticeSettlementType element.
        /// </summary>
        public static ServiceResult<PracticeSettlementTypeDTO> ParseSingle(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                PracticeSettlementTypeDTO item = GetSingle(xe);
                return new ServiceResult<PracticeSettlementTypeDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PracticeSettlementTypeDTO>(false, ex);
            }
        }

        public static ServiceResult<PracticeSettlementTypeDTO> ParseList(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                var item = GetList(xe);
                return new ServiceResult<PracticeSettlementTypeDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PracticeSettlementTypeDTO>(false, ex);
            }
        }

        public static PracticeSettlementTypeDTO GetSingle(XContainer xc)
        {
            try
            {
                PracticeSettlementTypeDTO i = new PracticeSettlementTypeDTO()
                {
                    Id = xc.Element("Id").GetInt(),
                    Name = xc.Element("Name").GetString(),
                };
                return i;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an empty list when no element matches. Returns null only when the walk itself
        /// throws, for example when xe is null.
        /// </summary>
        public static List<PracticeSettlementTypeDTO> GetList(XElement xe)
        {

            try
            {
                var itemList = new List<PracticeSettlementTypeDTO>();
                foreach (XElement element in xe.Descendants("PracticeSettlementType"))
                {
                    var item = PracticeSettlementTypeDTO.GetSingle(element);
                    itemList.Add(item);
                }
                return itemList;
            }
            catch
            {
                return null;
            }
        }
    }
}
