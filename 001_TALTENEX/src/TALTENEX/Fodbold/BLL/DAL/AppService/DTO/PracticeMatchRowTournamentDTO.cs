/*
 * Describes the tournament side of a practice match row: a gender plus a practice level, a
 * division and a field type, each exposed as a ReactiveUI property. Parsing starts at ParseSingle
 * or ParseList, which strip namespaces from the XML root. It then runs through GetList, which
 * visits each PracticeMatchRowTournament element, to GetSingle. GetSingle fills the four
 * properties and hands each nested element to that type's own GetSingle. Results from the string
 * entry points come back in a ServiceResult.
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
    public class PracticeMatchRowTournamentDTO : ReactiveObject
    {
        /// <summary>
        /// Reactive properties raise change notifications when set, so UI bindings follow later
        /// edits to any of the four values.
        /// </summary>
        [Reactive]
        public FodaGender Gender { get; set; }

        [Reactive]
        public PracticeLevelDTO PracticeLevel { get; set; }

        [Reactive]
        public DivisionDTO Division { get; set; }

        [Reactive]
        public StadiumFieldTypeDTO FieldType { get; set; }

        public static ServiceResult<PracticeMatchRowTournamentDTO> ParseSingle(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                PracticeMatchRowTournamentDTO item = GetSingle(xe);
                return new ServiceResult<PracticeMatchRowTournamentDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PracticeMatchRowTournamentDTO>(false, ex);
            }
        }

        public static ServiceResult<PracticeMatchRowTournamentDTO> ParseList(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                var item = GetList(xe);
                return new ServiceResult<PracticeMatchRowTournamentDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PracticeMatchRowTournamentDTO>(false, ex);
            }
        }

        public static PracticeMatchRowTournamentDTO GetSingle(XContainer xc)
        {
            try
            {
                PracticeMatchRowTournamentDTO i = new PracticeMatchRowTournamentDTO()
                {
                    Gender = xc.Element("Gender").GetString().ToEnum<FodaGender>(true),
                    PracticeLevel = PracticeLevelDTO.GetSingle(xc.Element("PracticeLevel")),
                    Division = DivisionDTO.GetSingle(xc.Element("Division")),
                    FieldType = StadiumFieldTypeDTO.GetSingle(xc.Element("FieldType"))
                };
                return i;
            }
            catch
            {
                return null;
            }
        }

        public static List<PracticeMatchRowTournamentDTO> GetList(XElement xe)
        {

            try
            {
                var itemList = new List<PracticeMatchRowTournamentDTO>();
                foreach (XElement element in xe.Descendants("PracticeMatchRowTournament"))
                {
                    var item = PracticeMatchRowTournamentDTO.GetSingle(element);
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
