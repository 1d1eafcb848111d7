/*
 * Parses practice levels, each an integer Id with a Name, out of service XML. The string entry
 * points ParseSingle and ParseList strip namespaces from the parsed root and call GetSingle or
 * GetList. They return a ServiceResult carrying either the parsed data or the exception.
 * PracticeMatchRowTournamentDTO also calls GetSingle directly for its nested PracticeLevel
 * element.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class PracticeLevelDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public static ServiceResult<PracticeLevelDTO> ParseSingle(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                PracticeLevelDTO item = GetSingle(xe);
                return new ServiceResult<PracticeLevelDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PracticeLevelDTO>(false, ex);
            }
        }

        public static ServiceResult<PracticeLevelDTO> ParseList(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                var item = GetList(xe);
                return new ServiceResult<PracticeLevelDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PracticeLevelDTO>(false, ex);
            }
        }

        /// <summary>
        /// Accepts a null container: xc.Element then throws, the catch returns null, and the
        /// caller's property stays null.
        /// </summary>
        public static PracticeLevelDTO GetSingle(XContainer xc)
        {
            try
            {
                PracticeLevelDTO i = new PracticeLevelDTO()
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

        public static List<PracticeLevelDTO> GetList(XElement xe)
        {

            try
            {
                var itemList = new List<PracticeLevelDTO>();
                // Every PracticeLevel element under xe, at any depth, becomes one entry, including
                // entries that came back null from GetSingle.
                foreach (XElement element in xe.Descendants("PracticeLevel"))
                {
                    var item = PracticeLevelDTO.GetSingle(element);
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
