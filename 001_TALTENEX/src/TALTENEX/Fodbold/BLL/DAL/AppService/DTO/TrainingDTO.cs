/*
 * Represents one training exercise and parses it from API XML in three shapes: a single Training
 * element, a list of them, and a database return payload. Each response parser calls the base
 * ParseXml, loads the text into xdoc and then reports through RaiseOnComplete or RaiseOnFailure.
 * The list result and the return payload are stored in ListOutput and DBReturnOutput.
 * ParseXElement does the field mapping and is shared by the single-item path, the XElement
 * constructor and GetList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// Exercise data 
    /// </summary>
    public class TrainingDTO : BaseDTO
    {
        /// <summary>
        /// Id
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// IsStandard
        /// </summary>
        public bool IsStandard { get; set; }

         /// <summary>
        /// ExerciseTime
        /// </summary>
        public int ExerciseTime { get; set; }

         /// <summary>
        /// Exercises
        /// </summary>
        public int Exercises { get; set; }

        /// <summary>
        /// Url
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// List of TrainingDTO - only used for serializer
        /// </summary>
        public List<TrainingDTO> ListOutput { get; private set; }

        /// <summary>
        /// DBReturnDTO - only used for serializer
        /// </summary>
        public DBReturnDTO DBReturnOutput { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public TrainingDTO()
        {
            // The XElement constructor does not run this body, so instances built from it are not
            // given IsTest here; GetList uses this constructor, so its items are.
            IsTest = Config.Test.Exercise;
        }

        /// <summary>
        /// Constructor for parsing traningelement
        /// </summary>
        /// <param name="xe"></param>
        public TrainingDTO(XElement xe)
        {
            // The bool result is ignored, so a bad element yields a partly filled instance without
            // any error.
            this.ParseXElement(xe);

        }

        /// <summary>
        /// Parse result from API
        /// </summary>
        /// <param name="serviceResponse"></param>
        protected override void ParseXml(string serviceResponse)
        {
            try
            {
                // The base call runs first and inside the try, so its exceptions are reported as
                // failures too.
                base.ParseXml(serviceResponse);
                this.xdoc = XDocument.Parse(serviceResponse);

                // The root itself is treated as the Training element, not as a wrapper around one.
                if (this.ParseXElement(xdoc.Root.StripNameSpaces()))
                {
                    this.RaiseOnComplete();
                }
                else
                {
                    this.RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception e)
            {
                this.RaiseOnFailure(e, "Parsing error");

            }
        }
        /// <summary>
        /// Parse result from API
        /// </summary>
        /// <param name="xml"></param>
        private bool ParseListXml(string xml)
        {
            // Unlike the other parsers, this base call sits outside the try, so an exception from
            // it propagates to the caller.
            base.ParseXml(xml);
            try
            {
                this.xdoc = XDocument.Parse(xml);
                // GetList returns null only when it catches an exception, which is the case the
                // failure branch below handles.
                this.ListOutput = GetList(xdoc.Root.StripNameSpaces());

                if (this.ListOutput != null)
                {
                    this.RaiseOnComplete();
                }
                else
                {
                    this.RaiseOnFailure("Parsing error");
                }
                // True follows either event, so the return value tells only whether this block
                // threw; in that case no event is raised.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parse XElement to create TrainingDTO
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                // Fields are copied as read, and any exception returns false with the fields
                // before it already set.
                this.ID = xe.Element("ID").GetInt(0);
                this.Name = xe.Element("Name").GetString("");
                this.Description = xe.Element("Description").GetString("");
                this.IsStandard = xe.Element("IsStandard").GetBoolean(false, false);
                this.ExerciseTime = xe.Element("ExerciseTime").GetInt(0);
                this.Exercises = xe.Element("Exercises").GetInt(0);
                this.Url = xe.Element("Url").GetString("");

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parse from XElement list
        /// </summary>
        public static List<TrainingDTO> GetList(System.Xml.Linq.XElement xe)
        {
            try
            {
                List<TrainingDTO> list = new List<TrainingDTO>();

                // Value concatenates all descendant text, so a wrapper with no text anywhere
                // returns an empty list without searching; a null xe throws here and ends in the
                // null return.
                if (String.IsNullOrEmpty(xe.Value))
                    return list;

                // Descendants finds Training elements at any depth, not only direct children; an
                // element whose parse fails is skipped, so three elements with one failure give a
                // list of two.
                foreach (XElement item in xe.Descendants("Training"))
                {
                    TrainingDTO trainingDTO = new TrainingDTO();
                    if (trainingDTO.ParseXElement(item))
                    {
                        list.Add(trainingDTO);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                // Null, not an empty list, signals an exception, which ParseListXml relies on to
                // raise failure.
                return null;
            }
        }


        /// <summary>
        /// Parse result from API
        /// </summary>
        /// <param name="serviceResponse"></param>
        private void ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);
                this.xdoc = XDocument.Parse(serviceResponse);
                XElement xeSegment = this.xdoc.Root.StripNameSpaces();

                // The whole root is handed to DBReturnDTO, and completion is raised without
                // checking its contents, so only an exception leads to failure.
                this.DBReturnOutput = new DBReturnDTO(xeSegment);

                this.RaiseOnComplete();
            }
            catch (Exception e)
            {
                this.RaiseOnFailure(e, "Parsing error");
            }
        }
    }
}
