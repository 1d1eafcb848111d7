/*
 * Represents a practice response status as an Id and a Name read from service XML, alongside a
 * Status enum of named states. ParseSingle and ParseList parse a string, strip namespaces from the
 * root and call GetSingle or GetList. They wrap the data, or the caught exception, in a
 * ServiceResult. GetList applies GetSingle to every PracticeResponseStatus element it finds.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class PracticeResponseStatusDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The values are numbered explicitly, so an int cast keeps its meaning: casting 2 gives
        /// Approved and casting 0 gives Undefined.
        /// </summary>
        public enum Status
        {
            Undefined = 0,
            Waiting = 1,
            Approved = 2,
            Rejected = 3
        }

        public static ServiceResult<PracticeResponseStatusDTO> ParseSingle(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                PracticeResponseStatusDTO item = GetSingle(xe);
                return new ServiceResult<PracticeResponseStatusDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PracticeResponseStatusDTO>(false, ex);
            }
        }

        public static ServiceResult<PracticeResponseStatusDTO> ParseList(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                var item = GetList(xe);
                return new ServiceResult<PracticeResponseStatusDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PracticeResponseStatusDTO>(false, ex);
            }
        }

        /// <summary>
        /// Both fields must be read without an exception; otherwise null is returned instead of a
        /// partly filled object.
        /// </summary>
        public static PracticeResponseStatusDTO GetSingle(XContainer xc)
        {
            try
            {
                PracticeResponseStatusDTO i = new PracticeResponseStatusDTO()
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

        public static List<PracticeResponseStatusDTO> GetList(XElement xe)
        {

            try
            {
                var itemList = new List<PracticeResponseStatusDTO>();
                foreach (XElement element in xe.Descendants("PracticeResponseStatus"))
                {
                    var item = PracticeResponseStatusDTO.GetSingle(element);
                    // A null from GetSingle is still appended, so code that iterates the list
                    // should expect null entries.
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
