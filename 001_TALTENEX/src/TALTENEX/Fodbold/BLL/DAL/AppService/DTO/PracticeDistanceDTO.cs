/*
 * Holds a practice distance and its name as a ReactiveUI object and builds instances from service
 * XML. ParseSingle and ParseList parse the string, strip namespaces from the root and delegate to
 * GetSingle or GetList. They wrap the outcome, or the exception thrown, in a ServiceResult.
 * GetList calls GetSingle once for each PracticeDistance element.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class PracticeDistanceDTO : ReactiveObject
    {
        /// <summary>
        /// ReactiveUI.Fody weaves change notification into properties marked Reactive, so bound
        /// views update when Distance or Name is set.
        /// </summary>
        [Reactive]
        public int Distance { get; set; }

        [Reactive]
        public string Name { get; set; }

        public static ServiceResult<PracticeDistanceDTO> ParseSingle(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                PracticeDistanceDTO item = GetSingle(xe);
                return new ServiceResult<PracticeDistanceDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PracticeDistanceDTO>(false, ex);
            }
        }

        /// <summary>
        /// The List from GetList is handed to ServiceResult as it is. GetList catches its own
        /// errors, so a null list from a failed walk reaches ServiceResult the same way.
        /// </summary>
        public static ServiceResult<PracticeDistanceDTO> ParseList(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                var item = GetList(xe);
                return new ServiceResult<PracticeDistanceDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PracticeDistanceDTO>(false, ex);
            }
        }

        public static PracticeDistanceDTO GetSingle(XContainer xc)
        {
            try
            {
                PracticeDistanceDTO i = new PracticeDistanceDTO()
                {
                    Distance = xc.Element("Distance").GetInt(),
                    Name = xc.Element("Name").GetString(),
                };
                return i;
            }
            catch
            {
                return null;
            }
        }

        public static List<PracticeDistanceDTO> GetList(XElement xe)
        {

            try
            {
                var itemList = new List<PracticeDistanceDTO>();
                foreach (XElement element in xe.Descendants("PracticeDistance"))
                {
                    var item = PracticeDistanceDTO.GetSingle(element);
                    // Each GetSingle result is added without a null check, so an element that
                    // fails to parse becomes a null entry.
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
