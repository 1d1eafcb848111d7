/*
 * Converts a referee card XML reply into a RefereeCardDTO, a CardModel subclass holding the
 * person, card number, exam details, union and club names, image URLs, flags and a list of
 * qualifications. The static ParseSingle and ParseList methods parse the text, strip namespaces
 * from the root and wrap the GetSingle result in a ServiceResult, turning exceptions into a failed
 * result. GetSingle reads each field from the root's direct children and hands the union name to
 * ParseUnionXElement and each qualification to RefereeQualification.GetRefQuali. RefereeStatistic
 * is a separate set of referee counts with no parsing of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using WalletLib.BLL.Models;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class RefereeCardDTO : CardModel
    {
        /// <summary>
        /// Filled by GetSingle with one entry for each "RefereeQualification" element found under
        /// "lRefQualification".
        /// </summary>
        public List<RefereeQualification> RefQualiList;

        public int Id { get; set; }
        public int Number { get; set; }
        public PersonDTO Person { get; set; }
        public DateTime ExamDate { get; set; }
        public string ExamCityUnion { get; set; }
        public string Examiner { get; set; }
        public string FrontCardImgUr { get; set; }
        public string BackCardImgUrl { get; set; }
        public RefereeQualification RefQuali { get; set; }
        public string RefArea { get; set; }
        public bool IsTALTENEXReferee { get; set; }

        public bool IsRefExaminer { get; set; }
        public ACardTypeDTO Type { get; set; }

        public PersonDTO ShareCardPerson { get; set; }
        public DateTime ShareCardPersonCreated { get; set; }
        public bool IsExpired
        { get; set; }


        /// <summary>
        /// GetSingle catches its own exceptions and returns null, so only an XML parse error
        /// reaches this catch. A bad field surfaces as the null passed to ServiceResult.
        /// </summary>
        public static ServiceResult<RefereeCardDTO> ParseSingle(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                return new ServiceResult<RefereeCardDTO>(GetSingle(xdoc.Root.StripNameSpaces()));
            }
            catch (Exception exc)
            {
                return new ServiceResult<RefereeCardDTO>(false, exc);
            }
        }

        public static ServiceResult<RefereeCardDTO> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                return new ServiceResult<RefereeCardDTO>(GetSingle(xdoc.Root.StripNameSpaces()));
            }
            catch (Exception exc)
            {
                // Unlike ParseSingle, this overload logs the exception through SSLogger before
                // returning the failed result.
                SSLogger.Log(exc);
                return new ServiceResult<RefereeCardDTO>(false, exc);

            }


        }




        /// <summary>
        /// Gets the data as a list.
        /// </summary>
        public static ServiceResult<RefereeCardDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            // Parsing happens before the try, so malformed XML throws to the caller instead of
            // producing a result; cleanedXml is set to null on both paths.
            var preXdoc = XDocument.Parse(xml);
            var xdoc = preXdoc.Root.StripNameSpaces();

            var listOutput = new List<RefereeCardDTO>();
            try
            {
                cleanedXml = null;

                // The list holds at most one card, the one GetSingle builds from the root.
                var singleItem = GetSingle(xdoc);
                listOutput.Add(singleItem);

                return new ServiceResult<RefereeCardDTO>(listOutput);
            }
            catch
            {
                cleanedXml = null;
                return new ServiceResult<RefereeCardDTO>(listOutput);
            }

        }




        public static RefereeCardDTO GetSingle(XContainer xc)
        {
            try
            {
                RefereeCardDTO o = new RefereeCardDTO();
                // IsExpired always starts false here, and nothing later in this method changes it.
                o.IsExpired = false;
               
                o.Person = new PersonDTO(xc.Element("Person"));
                o.Number = xc.Element("Number").GetInt();
                o.ExamDate = xc.Element("ExamDate").GetDateTime();
                // RefArea is read from the "RefereeClubName" element.
                o.RefArea = xc.Element("RefereeClubName").GetString();
                o.Examiner = xc.Element("Examiner").GetString();
                o.FrontCardImgUr = xc.Element("FrontCardImgUrl").GetString();
                o.BackCardImgUrl = xc.Element("BackCardImgUrl").GetString();

                // Only the Name child of "Union" is kept, as a plain string.
                o.ExamCityUnion = GetUnion(xc.Element("Union"));

                o.IsTALTENEXReferee = xc.Element("IsTALTENEXReferee").GetBoolean(false, false);

                o.IsRefExaminer = xc.Element("IsRefExaminer").GetBoolean(false, false);

                // The nested Descendants calls find qualification elements at any depth below any
                // "lRefQualification" element, in document order.
                var refQualis = xc.Descendants("lRefQualification").Descendants("RefereeQualification").Select(q => q);
                o.RefQualiList = new List<RefereeQualification>();
                // One instance is used only to call GetRefQuali, which returns a new object each
                // time, so the list entries are distinct.
                var item = new RefereeQualification();

                foreach (var refQuali in refQualis)
                    o.RefQualiList.Add(item.GetRefQuali(refQuali));

                // Type is a fresh ACardTypeDTO and is not read from the XML. When its
                // ConditionsText has content, both "<br/>" and "<br />" are replaced with
                // Environment.NewLine.
                o.Type = new ACardTypeDTO();

                if (o.Type.ConditionsText.IsNullEmptyOrWhiteSpace() == false)
                    o.Type.ConditionsText = o.Type.ConditionsText.Replace("<br/>", Environment.NewLine).Replace("<br />", Environment.NewLine);


                return o;
            }
            catch
            {
                // Any exception from a field read makes the whole card null rather than partly
                // filled.
                return null;
            }
        }        

        public static string GetUnion(XElement xe)
        {
            return ParseUnionXElement(xe);
        }

        public static string ParseUnionXElement(XElement xe)
        {
            try
            {
                // A missing "Union" element makes xe null, so the Element call throws and the
                // catch returns an empty string.
                return xe.Element("Name").GetString();
            }
            catch (Exception)
            {
                return "";
            }
        }
    }

    public class RefereeQualification
    {
        public string headerText { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string number { get; set; }

        /// <summary>
        /// Uses no state of its own instance; every field, including id and number, is kept as a
        /// string.
        /// </summary>
        public RefereeQualification GetRefQuali(XElement xe)
        {
            var item = new RefereeQualification()
            {
                headerText = xe.Element("HeaderText").GetString(),
                id = xe.Element("Id").GetString(),
                name = xe.Element("Name").GetString(),
                number = xe.Element("Number").GetString()
            };

            return item;
        }


    }

    /// <summary>
    /// Plain counters plus one weekday name; callers set every property themselves.
    /// </summary>
    public class RefereeStatistic
    {
        public int Matches { get; set; }
        public int MainReferee { get; set; }
        public int LineReferee { get; set; }
        public int Developer { get; set; } //Udviklingsdommer - Udtagelseskamp
        public int Supervisor { get; set; } //Overfunktionær
        public int Futsal { get; set; }
        public int YellowCard { get; set; }
        public int RedCard { get; set; }
        public string MostMatchWeekDay { get; set; }
        public int Haulage { get; set; } //KM
        public int MatchSelected { get; set; } //Udtaget
        public int HomeVictory { get; set; }
        public int AwayVictory { get; set; }
        public int Goals { get; set; }
    }
}
