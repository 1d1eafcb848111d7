/*
 * Represents a task and loads the task list for an activity id. GetHOActivityTaskList sends the
 * id, and on success ParseListXml parses the XML. GetList then turns each TeamTasks element into
 * an instance through ParseXElement, and the result goes into ListOutput before OnComplete is
 * raised. One static GetList overload takes the raw response string and the other a
 * namespace-stripped element, and ParseList wraps the element overload's result in a
 * ServiceResult. Several car-related and section properties are not read by the parsing here.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class HOTeamTaskDTO : BaseDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool AllowComments { get; private set; }
        public string ImageName { get; private set; }
        public string ImagePath { get; private set; }
        public HOTeamActivityTaskPersonDTO TaskPerson { get; set; }
        public bool OnTeamActivity { get; set; }
        public bool IsDrivingTask { get; private set; }
        /// <summary>
        /// ParseXElement does not fill this, nor OpenForCarSelection or RelatedDrivingTaskId, so
        /// they keep their defaults unless set elsewhere.
        /// </summary>
        public int? MinCarSeats { get; set; }
        public bool OpenForCarSelection { get; set; }


        #region Output
        /// <summary>
        /// Excluded from JSON, so serializing a task leaves out the fetched list.
        /// </summary>
        [JsonIgnore]
        public List<HOTeamTaskDTO> ListOutput { get; private set; }
        #endregion 


        #region Calculated properties

        /// <summary>
        /// Takes the part of ImageName before the first underscore, passes it through
        /// CapitalizeFirstChar and appends it to "ListIcon_HO_Task_"; with ImageName "car_seat" the
        /// segment is "car". An ImageName without underscores is used whole, an empty one passes an
        /// empty segment, and a null one makes the getter throw.
        /// </summary>
        public string IconFile { get { return $"ListIcon_HO_Task_{ImageName.Split('_')[0].CapitalizeFirstChar()}"; } }
        #endregion 


        #region SectionItem Properties
        public bool IsFirstInSection { get; set; }
        public bool IsLastInSection { get; set; }
        public int SectionIndex { get; set; }
        #endregion 


        #region Fake properties
        public int RelatedDrivingTaskId { get; set; }
        #endregion



        #region Constructors
        public HOTeamTaskDTO() { IsTest = Config.Test.HO; }

        public HOTeamTaskDTO(XElement xe)
        {
            ParseXElement(xe);
        }
        #endregion


        #region Server request

        /// <summary>
        /// The method name and activity id are set before RunGetRequest. The tasks arrive through
        /// ListOutput and the completion or failure events, not as a return value.
        /// </summary>
        public void GetHOActivityTaskList(int activityId)
        {
            serviceMethod = "GetHOActivityTaskList";
            AddRequestParameter(activityId.ToString());
            RunGetRequest((serviceResponse) =>
            {
                ParseListXml(serviceResponse);
            }, (ex, description) =>
            {
                RaiseOnFailure(ex, description);
            });
        }
        #endregion


        #region Parsing
        #region Parsing single object
        void ParseSingleXml(string serviceResponse)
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
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }
        #endregion


        #region Parsing list
        bool ParseListXml(string xml)
        {
            base.ParseXml(xml);

            try
            {
                xdoc = XDocument.Parse(xml);

                ListOutput = GetList(xdoc.Root.StripNameSpaces());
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
        #endregion


        public bool ParseXElement(XElement xe)
        {
            try
            {
                Id = xe.Element("Id").GetInt();
                Name = xe.Element("Name").GetString("");
                AllowComments = xe.Element("AllowComments").GetBoolean();
                ImageName = xe.Element("ImageName").GetString("");
                ImagePath = xe.Element("ImagePath").GetString("");
                TaskPerson = new HOTeamActivityTaskPersonDTO(xe.Element("TaskPerson"));
                OnTeamActivity = xe.Element("OnTeamActivity").GetBoolean();
                IsDrivingTask = xe.Element("IsDrivingTask").GetBoolean();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion


        #region Parsing - Static
        /// <summary>
        /// Parses the raw response itself, so a malformed document returns null here instead of
        /// throwing. ParseList uses the element overload, so there XML errors become a failed
        /// ServiceResult.
        /// </summary>
        public static List<HOTeamTaskDTO> GetList(string serviceResponse)
        {
            try
            {
                var xe = (XDocument.Parse(serviceResponse).Root.StripNameSpaces());
                var list = new List<HOTeamTaskDTO>() { };

                // Each element named TeamTasks, with the plural name, is taken as one task, the
                // same as in the element overload below.
                foreach (var xActivity in xe.Descendants("TeamTasks"))
                {
                    var activity = new HOTeamTaskDTO();
                    if (activity.ParseXElement(xActivity))
                    {
                        list.Add(activity);
                    }
                }

                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static List<HOTeamTaskDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<HOTeamTaskDTO>() { };

                foreach (var xTask in xe.Descendants("TeamTasks"))
                {
                    var task = new HOTeamTaskDTO();
                    if (task.ParseXElement(xTask))
                    {
                        list.Add(task);
                    }
                }

                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// If the document parses but GetList returns null, the ServiceResult is built from that
        /// null.
        /// </summary>
        public static ServiceResult<HOTeamTaskDTO> ParseList(String xml)
        {
            try
            {
                var list = GetList(XDocument.Parse(xml).Root.StripNameSpaces());
                return new ServiceResult<HOTeamTaskDTO>(list);
            }
            catch (Exception ex)
            {
                return new ServiceResult<HOTeamTaskDTO>(false, ex);
            }
        }
        #endregion
    }
}
