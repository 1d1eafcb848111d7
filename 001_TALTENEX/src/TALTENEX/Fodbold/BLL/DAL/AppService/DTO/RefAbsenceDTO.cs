/*
 * Models a referee absence period and exchanges it with the remote service. GetRefAbsence,
 * InsertRefAbsence and DeleteRefAbsence each build a PostPayload, serialize it to UTF-8 XML and
 * call RunPostRequest with a success callback and a failure callback. On success the response is
 * parsed on the same instance: into ListOutput for a fetch, or into DBReturn for an insert or
 * delete. The outcome is then signalled through RaiseOnComplete or RaiseOnFailure. These methods
 * return nothing, so callers read ListOutput or DBReturn from the instance afterwards.
 * ParseXElement maps one absence element onto the properties and is shared by the XElement
 * constructor and GetList.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class RefAbsenceDTO : BaseGroupableDTO
    {
        public int Id { get; set; }

        public System.DateTime DateFrom { get; set; }

        public System.DateTime? DateTo { get; set; }

        public System.TimeSpan? TimeFrom { get; set; }

        public System.TimeSpan? TimeTo { get; set; }

        public bool AllDay { get; set; }

        public string Description { get; set; }

        public int UnionId { get; set; }

        public string UnionName { get; set; }

        public bool IsRefExaminer { get; set; }

        public bool IsAvailableAsExaminer { get; set; }

        public int? RecurrenceId { get; set; }

        /// <summary>
        /// Excluded from JSON serialization. It holds the absences parsed from the last
        /// GetRefAbsence response.
        /// </summary>
        [JsonIgnore]
        public List<RefAbsenceDTO> ListOutput { get; set; }

        [JsonIgnore]
        public DBReturnDTO DBReturn { get; set; }

        /// <summary>
        /// Sets IsTest from Config.Test.Referee, which the XElement constructor does not do, and
        /// seeds DisplayTexts with five empty strings.
        /// </summary>
        public RefAbsenceDTO() : base()
        {
            IsTest = Config.Test.Referee;
            DisplayTexts = new List<string> { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        }

        /// <summary>
        /// The result of ParseXElement is not checked. An element that fails midway keeps the
        /// fields read before the failure, and the rest stay at their defaults.
        /// </summary>
        public RefAbsenceDTO(XElement xe) : base()
        {
            this.ParseXElement(xe);
            DisplayTexts = new List<string> { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        }

        public void GetRefAbsence(long personId)
        {
            serviceMethod = "GetRefAbsence";
            PostPayload PostData = new PostPayload();
            PostData.AddItem("Person", personId);
            string postString = PostData.ToXml(PostPayload.XmlEncoding.UTF_8, printToConsole: true);
            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, postString);
            RunPostRequest(postString,
               (serviceResponse) =>
               {
                   // ParseListXml stores the Absence elements found in the response in ListOutput.
                   ParseListXml(serviceResponse);
               },
               (ex, des) =>
               {
                   RaiseOnFailure(ex, des);
               });
            return;
        }

        public void InsertRefAbsence(int? id, DateTime dateFrom, DateTime? dateTo, TimeSpan? timeFrom, TimeSpan? timeTo, string description, int unionId, long personId, bool isExaminerAvail, string recurrenceRule)
        {
            serviceMethod = "InsertRefAbsence";
            PostPayload PostData = new PostPayload();
            if (id.HasValue) PostData.AddItem("ID", id.Value);
            // Dates and times are sent as Ticks, counts of 100-nanosecond intervals: a TimeFrom of
            // 08:00 is sent as 288,000,000,000.
            PostData.AddItem("DateFrom", dateFrom.Ticks);
            if (dateTo.HasValue) PostData.AddItem("DateTo", dateTo.Value.Ticks);
            if (timeFrom.HasValue) PostData.AddItem("TimeFrom", timeFrom.Value.Ticks);
            if (timeTo.HasValue) PostData.AddItem("TimeTo", timeTo.Value.Ticks);
            // Optional values are left out of the payload rather than sent empty. A null or
            // whitespace description is not added, and neither is a recurrence rule with no
            // visible characters.
            if (!description.IsNullEmptyOrWhiteSpace()) PostData.AddItem("Description", description);
            PostData.AddItem("Union", unionId);
            PostData.AddItem("Person", personId);
            PostData.AddItem("IsAvailableAsExaminer", isExaminerAvail);
            if (recurrenceRule.HasVisibleCharacters()) PostData.AddItem("RecurrenceRule", recurrenceRule);
            string postString = PostData.ToXml(PostPayload.XmlEncoding.UTF_8, printToConsole: true);
            RunPostRequest(postString,
               (serviceResponse) =>
               {
                   ParseDBReturnResponse(serviceResponse);
               },
               (ex, des) =>
               {
                   RaiseOnFailure(ex, des);
               });
            return;
        }

        public void DeleteRefAbsence(int id, long personId, int recurrenceId = 0)
        {
            serviceMethod = "DeleteRefAbsence";
            PostPayload PostData = new PostPayload();
            PostData.AddItem("ID", id);
            PostData.AddItem("Person", personId);
            // RecurrenceId is sent only when it is positive, so the default of 0 leaves it out.
            if (recurrenceId > 0) PostData.AddItem("RecurrenceId", recurrenceId);
            string postString = PostData.ToXml(PostPayload.XmlEncoding.UTF_8, printToConsole: true);
            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, postString);
            RunPostRequest(postString,
               (serviceResponse) =>
               {
                   ParseDBReturnResponse(serviceResponse);
               },
               (ex, des) =>
               {
                   RaiseOnFailure(ex, des);
               });
            return;
        }

        /// <summary>
        /// Returns false instead of throwing when any read fails, which lets GetList drop the item.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                Id = xe.Element("Id").GetInt();
                DateFrom = xe.Element("DateFrom").GetDateTime();
                // DateTo, TimeFrom and TimeTo stay null when their element has no content. The
                // element must still be present, because a missing one makes .IsEmpty throw and
                // the whole parse return false.
                if (!xe.Element("DateTo").IsEmpty) DateTo = xe.Element("DateTo").GetDateTime();
                // XmlConvert.ToTimeSpan reads the xs:duration form, so PT8H30M becomes 08:30:00.
                if (!xe.Element("TimeFrom").IsEmpty) TimeFrom = XmlConvert.ToTimeSpan(xe.Element("TimeFrom").GetString());
                if (!xe.Element("TimeTo").IsEmpty) TimeTo = XmlConvert.ToTimeSpan(xe.Element("TimeTo").GetString());
                Description = xe.Element("Description").GetString();
                UnionId = xe.Element("UnionId").GetInt();
                UnionName = xe.Element("UnionName").GetString();
                IsAvailableAsExaminer = xe.Element("IsAvailableAsExaminer").GetBoolean();
                RecurrenceId = xe.Element("RecurrenceId").GetNullableInt();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private bool ParseXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);
                if (ParseXElement(xdoc.Root.StripNameSpaces()))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        private bool ParseListXml(string xml)
        {
            base.ParseXml(xml);
            try
            {
                xdoc = XDocument.Parse(xml);
                ListOutput = GetList(xdoc.Root.StripNameSpaces());
                // GetList returns null only when its walk throws. A response with no Absence
                // elements gives an empty ListOutput and still raises completion.
                if (ListOutput != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }

        private bool ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);
                var xe = xdoc.Root.StripNameSpaces();
                // DBReturnDTO is built from the stripped root. The result is kept in DBReturn and
                // is also passed to RaiseOnComplete.
                DBReturn = new DBReturnDTO(xe);
                RaiseOnComplete(DBReturn);
                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }

        public static List<RefAbsenceDTO> GetList(XElement xe)
        {
            try
            {
                var itemList = new List<RefAbsenceDTO>();
                // Each Absence element gets a fresh instance from the default constructor, so its
                // IsTest is set. The instance is kept only when ParseXElement returns true.
                foreach (XElement element in xe.Descendants("Absence"))
                {
                    var item = new RefAbsenceDTO();
                    if (item.ParseXElement(element)) itemList.Add(item);
                }
                return itemList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
