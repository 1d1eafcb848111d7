/*
 * Fetches and stores one referee's availability settings through a remote POST service and reads
 * them back from the XML reply. GetRefAccesibility sends only the person id; on reply it fills the
 * properties through ParseXml and ParseXElement, then raises completion or a "Parsing error"
 * failure. InsertRefAccesibility sends every flag plus the person id and hands the reply to
 * ParseDBReturnResponse, which stores the outcome in DBReturn. Both calls set serviceMethod on the
 * instance first and report only through the base class events, so a caller subscribes before
 * calling and reads the properties afterwards.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Xml.Linq;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// Availability of one referee: which weekdays, match categories and line duties they accept.
    /// The TALTENEX flags form a second set of weekdays alongside the plain ones.
    /// </summary>
    public class RefAccesibilityDTO : BaseDTO
    {
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }
        public bool SeniorSenior { get; set; }
        public bool SeniorYoung { get; set; }
        public bool YoungYoung { get; set; }
        /// <summary>
        /// Read from and written to the "Only11And8" element, not an element named after the
        /// property.
        /// </summary>
        public bool ElevenEight { get; set; }
        /// <summary>
        /// Read from and written to the "Only8And8" element.
        /// </summary>
        public bool EightEight { get; set; }
        public bool MinOneLinesmanJob { get; set; }
        public bool NoDoubleMatch { get; set; }
        public bool ShowTALTENEX { get; set; }
        public bool TALTENEXMonday { get; set; }
        public bool TALTENEXTuesday { get; set; }
        public bool TALTENEXWednesday { get; set; }
        public bool TALTENEXThursday { get; set; }
        public bool TALTENEXFriday { get; set; }
        public bool TALTENEXSaturday { get; set; }
        public bool TALTENEXSunday { get; set; }
        /// <summary>
        /// Filled only by the reply to InsertRefAccesibility; a GetRefAccesibility reply leaves it
        /// unchanged.
        /// </summary>
        public DBReturnDTO DBReturn { get; set; }

        #region Constructors

        /// <summary>
        /// Only this constructor sets IsTest from Config.Test.Referee; the XElement constructor
        /// parses without setting it.
        /// </summary>
        public RefAccesibilityDTO()
        {
            this.IsTest = Config.Test.Referee;
        }

        /// <summary>
        /// Builds the object straight from an element whose direct children are the flag elements.
        /// ParseXElement's success result is discarded, so a bad element still yields an object,
        /// with some or all flags left false.
        /// </summary>
        public RefAccesibilityDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        #endregion Constructors

        #region Service Methods

        /// <summary>
        /// Method to get Ref Accesibility
        /// </summary>
        public void GetRefAccesibility(long personId)
        {
            // Stored on the instance before the request runs; reusing one instance for both calls
            // overwrites it with the later method's name.
            this.serviceMethod = "GetRefAccesibility";

            var plObj = new PostPayload();
            // The person id is the only field sent; the reply carries the flags.
            plObj.AddItem("Person", personId);

            var payLoad = plObj.ToXml(PostPayload.XmlEncoding.UTF_8, true);

            // Writes the whole payload, including the person id, to the console on every call.
            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, payLoad);

            this.RunPostRequest(
                    payLoad,
                    serviceResponse =>
                    {
                        // ParseXml returns false for any exception during parsing, so a malformed
                        // reply ends in a "Parsing error" failure rather than an exception inside
                        // the callback.
                        if (this.ParseXml(serviceResponse))
                        {
                            this.RaiseOnComplete();
                        }
                        else
                        {
                            this.RaiseOnFailure("Parsing error");
                        }
                    },
                    (ex, des) =>
                    {
                        // Transport errors are forwarded with the exception and description the
                        // request reports.
                        this.RaiseOnFailure(ex, des);
                    });
        }

        /// <summary>
        /// Method to Insert Ref Accesibility
        /// </summary>
        public void InsertRefAccesibility(
            bool monday,
            bool tuesday,
            bool wednesday,
            bool thursday,
            bool friday,
            bool saturday,
            bool sunday,
            bool seniorSenior,
            bool seniorYoung,
            bool youngYoung,
            bool elevenEight,
            bool eightEight,
            bool minOneLinesmanJob,
            bool noDoubleMatch,
            bool showTALTENEX,
            bool taltenexMonday,
            bool taltenexTuesday,
            bool taltenexWednesday,
            bool taltenexThursday,
            bool taltenexFriday,
            bool taltenexSaturday,
            bool taltenexSunday,
            long personId)
        {
            this.serviceMethod = "InsertRefAccesibility";

            var plObj = new PostPayload();
            // The element names sent here are the same ones ParseXElement reads, so renaming one
            // side alone breaks the round trip.
            plObj.AddItem("Monday", monday);
            plObj.AddItem("Tuesday", tuesday);
            plObj.AddItem("Wednesday", wednesday);
            plObj.AddItem("Thursday", thursday);
            plObj.AddItem("Friday", friday);
            plObj.AddItem("Saturday", saturday);
            plObj.AddItem("Sunday", sunday);
            plObj.AddItem("SeniorSenior", seniorSenior);
            plObj.AddItem("SeniorYoung", seniorYoung);
            plObj.AddItem("YoungYoung", youngYoung);
            // ElevenEight and EightEight go out as "Only11And8" and "Only8And8".
            plObj.AddItem("Only11And8", elevenEight);
            plObj.AddItem("Only8And8", eightEight);
            plObj.AddItem("MinOneLinesmanJob", minOneLinesmanJob);
            plObj.AddItem("NoDoubleMatch", noDoubleMatch);
            plObj.AddItem("ShowTALTENEX", showTALTENEX);
            plObj.AddItem("TALTENEXMonday", taltenexMonday);
            plObj.AddItem("TALTENEXTuesday", taltenexTuesday);
            plObj.AddItem("TALTENEXWednesday", taltenexWednesday);
            plObj.AddItem("TALTENEXThursday", taltenexThursday);
            plObj.AddItem("TALTENEXFriday", taltenexFriday);
            plObj.AddItem("TALTENEXSaturday", taltenexSaturday);
            plObj.AddItem("TALTENEXSunday", taltenexSunday);
            plObj.AddItem("Person", personId);

            var payLoad = plObj.ToXml(PostPayload.XmlEncoding.UTF_8, true);

            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, payLoad);

            this.RunPostRequest(
                    payLoad,
                    serviceResponse =>
                    {
                        // ParseDBReturnResponse raises OnComplete or OnFailure itself.
                        this.ParseDBReturnResponse(serviceResponse);
                    },
                    (ex, des) =>
                    {
                        this.RaiseOnFailure(ex, des);
                    });
        }
        #endregion Service Methods

        #region Parsing
        /// <summary>
        /// Parse the XML returned from service.
        /// Overrides default ParseXml() in BaseDTO.
        /// </summary>
        private bool ParseXml(string serviceResponse)
        {
            try
            {
                // The base parser runs first; any exception from it, from XDocument.Parse or from
                // stripping the root is caught below and turns into false.
                base.ParseXml(serviceResponse);
                this.xdoc = XDocument.Parse(serviceResponse);
                // Namespaces are stripped so the unqualified names in ParseXElement match; the
                // flags must be direct children of the root, because Element searches only one
                // level down.
                return this.ParseXElement(this.xdoc.Root.StripNameSpaces());
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parse the XElement returned from Xml parsing.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                // Each flag is read independently. If one read throws, the flags already assigned
                // keep their new values, the rest keep their previous ones, and false is returned.
                this.Monday = xe.Element("Monday").GetBoolean(false, false);
                this.Tuesday =xe.Element("Tuesday").GetBoolean(false, false);
                this.Wednesday = xe.Element("Wednesday").GetBoolean(false, false);
                this.Thursday = xe.Element("Thursday").GetBoolean(false, false);
                this.Friday = xe.Element("Friday").GetBoolean(false, false);
                this.Saturday = xe.Element("Saturday").GetBoolean(false, false);
                this.Sunday = xe.Element("Sunday").GetBoolean(false, false);
                this.SeniorSenior = xe.Element("SeniorSenior").GetBoolean(false, false);
                this.SeniorYoung = xe.Element("SeniorYoung").GetBoolean(false, false);
                this.YoungYoung = xe.Element("YoungYoung").GetBoolean(false, false);
                this.ElevenEight = xe.Element("Only11And8").GetBoolean(false, false);
                this.EightEight = xe.Element("Only8And8").GetBoolean(false, false);
                this.MinOneLinesmanJob = xe.Element("MinOneLinesmanJob").GetBoolean(false, false);
                this.NoDoubleMatch = xe.Element("NoDoubleMatch").GetBoolean(false, false);
                this.ShowTALTENEX = xe.Element("ShowTALTENEX").GetBoolean(false, false);
                this.TALTENEXMonday = xe.Element("TALTENEXMonday").GetBoolean(false, false);
                this.TALTENEXTuesday = xe.Element("TALTENEXTuesday").GetBoolean(false, false);
                this.TALTENEXWednesday = xe.Element("TALTENEXWednesday").GetBoolean(false, false);
                this.TALTENEXThursday = xe.Element("TALTENEXThursday").GetBoolean(false, false);
                this.TALTENEXFriday = xe.Element("TALTENEXFriday").GetBoolean(false, false);
                this.TALTENEXSaturday = xe.Element("TALTENEXSaturday").GetBoolean(false, false);
                this.TALTENEXSunday = xe.Element("TALTENEXSunday").GetBoolean(false, false);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Used only for the insert reply; unlike ParseXml it raises the completion or failure
        /// events itself, and its caller ignores the return value.
        /// </summary>
        private bool ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);

                this.xdoc = XDocument.Parse(serviceResponse);
                var xe = this.xdoc.Root.StripNameSpaces();

                // DBReturnDTO receives the whole namespace-stripped root, not a child element.
                this.DBReturn = new DBReturnDTO(xe);

                // Completion is raised only after DBReturn is assigned, so handlers can read it.
                this.RaiseOnComplete();

                return true;
            }
            catch (Exception exc)
            {
                // Any exception here, including one from DBReturnDTO's constructor, becomes a
                // failure with the exception attached.
                this.RaiseOnFailure(exc, "Parsing error");
                return false;
            }
        }
        #endregion Parsing
    }
}
