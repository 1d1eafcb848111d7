/*
 * Represents a user profile as returned by the user service, with names, contact details, IDs,
 * consent flags and app-user subscription data. The constructor fills fieldNameConversion, which
 * maps each property name to the element name the service uses, and later parses look names up
 * through it. ParseXml is routed to ParseDBReturnXml, which only stores a DBReturnDTO.
 * ParseSingleUserXml reads the full profile and decides IsFoda from CentralDbPersonId, and both
 * parses report through the BaseDTO completion and failure events. From builds an instance from a
 * UserProfileModel without any XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class TaltenexUser : BaseDTO
    {
        /// <summary>
        /// Keys are property names and values are the service's element names. The indexer throws
        /// KeyNotFoundException for a key that is not listed, so fields without an entry, such as
        /// ShowValidationPrompt, are read by literal element name instead.
        /// </summary>
        private Dictionary<string, string> fieldNameConversion;

        /// <summary>
        /// Kaldes Adresse i serviceren
        /// </summary>
        public string Address { get; set; }
        public AppUser AppUser { get; set; }
        /// <summary>
        /// Kaldes Brugernavn i serviceren
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Kaldes By i serviceren
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// Kaldes CentralDBPersonID i serviceren
        /// </summary>
        public int CentralDbPersonId { get; set; }
        /// <summary>
        /// Kaldes Fornavn i serviceren
        /// </summary>
        public string FirstName { get; set; }
        /// <summary>
        /// Kaldes Efternavn i serviceren
        /// </summary>
        public string LastName { get; set; }
        /// <summary>
        /// Kaldes Email i serviceren
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Kaldes Facebook i serviceren
        /// </summary>
        public string FacebookId { get; set; }
        /// <summary>
        /// Kaldes Foedselsdag i serviceren
        /// </summary>
        public DateTime Birthday { get; set; }
        /// <summary>
        /// Kaldes Koen i serviceren
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// Kaldes LandId i serviceren
        /// </summary>
        public int CountryId { get; set; }
        /// <summary>
        /// Kaldes LandNavn i serviceren
        /// </summary>
        public string CountryName { get; set; }
        /// <summary>
        /// Kaldes PersonId i serviceren
        /// </summary>
        public long PersonId { get; set; }
        /// <summary>
        /// Kaldes Postnr i serviceren
        /// </summary>
        public string Zip { get; set; }
        /// <summary>
        /// Kaldes ProfilNavn i serviceren
        /// </summary>
        public string ProfileName { get; set; }
        /// <summary>
        /// Kaldes password i serviceren
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Kaldes Mobile i serviceren
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// Kaldes LightUserInfo i serviceren
        /// </summary>
        public string LightUserInfo { get; set; }

        /// <summary>
        /// Kaldes ProfileImage i serviceren
        /// </summary>
        public string ProfileImage { get; set; }

        public bool ProfileImageConsent { get; set; }

        /// <summary>
        /// Kaldes SekundaerEmail i serviceren
        /// </summary>
        public string SecondaryEmail { get; set; }

        public bool ShowValidationPrompt { get; set; }

        public bool NotifyRefAddressChanges { get; set; }

        public string AppleId { get; set; }
        /// <summary>
        /// Agreement whether the user would like his/her voice to be heard
        /// </summary>
        public MatchCommentUserAcknowledgement CommentAcknowledge { get; set; }

        /// <summary>
        /// Status Code
        /// </summary>
        public int StatusCode { get; set; }
        public string StatusCodeName { get; set; }

        public bool IsFoda { get; set; }

        public DBReturnDTO DBReturn { get; private set; }

        public TaltenexUser()
        {
            // Must run before any parse, since ParseSingleUserXml indexes fieldNameConversion and
            // would otherwise hit a null dictionary.
            InitFieldNameConversion();

            //Hvis CentralDBPersonId == -1 så er det ikke en rigtig fodbold bruger
            IsFoda = true; //Default til true. Hvis CentralDBPersonId == -1 i ParseXML så sættes IsFoda til false. 

            IsTest = Config.Test.User;
        }

        /// <summary>
        /// Does not call base.ParseXml and fills no profile fields; the response is handled as a
        /// database return instead.
        /// </summary>
        protected override void ParseXml(string serviceResponse)
        {
            ParseDBReturnXml(serviceResponse);
        }

        private void ParseDBReturnXml(string serviceResponse)
        {
            try
            {
                xdoc = XDocument.Parse(serviceResponse);

                Console.WriteLine(xdoc.ToString());

                var xRoot = xdoc.Root.StripNameSpaces();

                // DBReturn is the only state this parse sets, and completion is raised whatever
                // the DBReturnDTO holds.
                DBReturn = new DBReturnDTO(xRoot);

                RaiseOnComplete();
            }
            catch (Exception e)
            {
                RaiseOnFailure(e, "Parsing error");
            }
        }

        /// <summary>
        /// Fills the profile from a single-user reply. Elements read with a bare .Value are
        /// required: if one is missing, Element returns null and the .Value access throws. The
        /// outer catch then raises "Parsing error", with the fields before it already assigned.
        /// Elements wrapped in their own try are optional and keep their previous value when the
        /// read fails.
        /// </summary>
        public void ParseSingleUserXml(string serviceResponse)
        {
            try
            {
                xdoc = XDocument.Parse(serviceResponse);

                Console.WriteLine(xdoc);

                var xRoot = xdoc.Root.StripNameSpaces();

                try
                {
                    // If this read throws, StatusCode keeps its previous value, which is 0 on a
                    // fresh instance.
                    StatusCode = xRoot.Element(fieldNameConversion["StatusCode"]).Value.ToInt();
                }
                catch (Exception)
                { }

                StatusCodeName = xRoot.Element(fieldNameConversion["StatusCodeName"]).Value;
                // A -2 status is reported as a CredentialsException carrying the code and the
                // service's message, and no profile data is read.
                if (StatusCode == -2)
                {
                    RaiseOnFailure(new CredentialsException() { Code = StatusCode, UserMessage = StatusCodeName });
                    return;
                }

                Address = xRoot.Element(fieldNameConversion["Address"]).Value;
                Username = xRoot.Element(fieldNameConversion["Username"]).Value;
                City = xRoot.Element(fieldNameConversion["City"]).Value;
                FirstName = xRoot.Element(fieldNameConversion["FirstName"]).Value;
                LastName = xRoot.Element(fieldNameConversion["LastName"]).Value;
                Email = xRoot.Element(fieldNameConversion["Email"]).Value;
                FacebookId = xRoot.Element(fieldNameConversion["FacebookId"]).Value;
                Gender = xRoot.Element(fieldNameConversion["Gender"]).Value;
                CountryName = xRoot.Element(fieldNameConversion["CountryName"]).Value;
                Zip = xRoot.Element(fieldNameConversion["Zip"]).Value;
                ProfileName = xRoot.Element(fieldNameConversion["ProfileName"]).Value;
                ProfileImage = xRoot.Element(fieldNameConversion["ProfileImage"]).Value;
                Mobile = xRoot.Element(fieldNameConversion["Mobile"]).Value;
                SecondaryEmail = xRoot.Element(fieldNameConversion["SecondaryEmail"]).Value;
                // These three use literal element names and the GetBoolean and GetInt helpers
                // rather than the conversion map.
                ShowValidationPrompt = xRoot.Element("ShowValidationPrompt").GetBoolean();
                CommentAcknowledge = xRoot.Element("CommentAcknowledge").GetInt().ToEnum<MatchCommentUserAcknowledgement>();
                ProfileImageConsent = xRoot.Element("ProfileImageConsent").GetBoolean();
                AppleId = xRoot.Element(fieldNameConversion["AppleId"]).Value;

                try
                {
                    CentralDbPersonId = xRoot.Element(fieldNameConversion["CentralDbPersonId"]).Value.ToInt();
                }
                catch (Exception ex)
                {
                    // Unlike the other optional fields, a failure here is logged as a warning.
                    // CentralDbPersonId then stays 0 on a new instance, which later makes IsFoda
                    // false.
                    ex.WriteWarningToConsole(GetType().Name);
                }

                try
                {
                    // A failure anywhere in this conversion leaves Birthday unchanged.
                    Birthday = xRoot.Element(fieldNameConversion["Birthday"]).GetString("").ToDateTimeFromISO8601ExtendedDateString();
                }
                catch (Exception)
                { }

                try
                {
                    CountryId = xRoot.Element(fieldNameConversion["CountryId"]).Value.ToInt();
                }
                catch (Exception)
                { }

                try
                {
                    PersonId = xRoot.Element(fieldNameConversion["PersonId"]).Value.ToLong();
                }
                catch (Exception)
                { }

                // Value has already decoded real character references, so this only catches the
                // literal six characters &#10;, as sent when the XML escapes them as &amp;#10;.
                // For example, "A&amp;#10;B" becomes A, a newline and B.
                try
                {
                    //Replace line feed entities from the central database with line changes
                    LightUserInfo = xRoot.Element(fieldNameConversion["LightUserInfo"]).Value.ToString().Replace("&#10;", Environment.NewLine);
                }
                catch
                { }
                // AppUser is created before the try, so after this point it is not null, even when
                // the AppUser element is missing and the try exits early.
                AppUser = new AppUser();
                try
                {
                    var xAppUser = xRoot.Element("AppUser");
                    // Each field is read only when its element is present, so a reply lacking ID
                    // or SubscriptionDateTo leaves that value at its default.
                    if (xAppUser.Elements("ID").Any())
                    {
                        AppUser.Id = xAppUser.Element("ID").Value.ToInt();
                    }
                    if (xAppUser.Elements("SubscriptionDateTo").Any())
                    {
                        AppUser.SubscriptionDateTo = xAppUser.Element("SubscriptionDateTo").Value.ToDateTime();
                    }
                    AppUser.UserTypes = new List<Tuple<int, string>>();
                    if (xAppUser.Elements("UserTypes").Any())
                    {
                        // Each child of UserTypes becomes an (ID, Name) tuple. A child missing
                        // either element throws, which ends the loop but keeps the tuples added so
                        // far.
                        foreach (var xUserType in xAppUser.Element("UserTypes").Elements())
                        {
                            AppUser.UserTypes.Add(new Tuple<int, string>(xUserType.Element("ID").Value.ToInt(), xUserType.Element("Name").Value));
                        }
                    }
                }
                catch (Exception)
                { }

                //Hvis CentralDBPersonId == -1 så er det ikke en rigtig TALTENEX bruger
                IsFoda = CentralDbPersonId > 0;

                // IsFoda, set just above, is true only for a positive ID, so -1 and an unparsed 0
                // both give false. Completion then passes on the status code and name read at the
                // start.
                RaiseOnComplete(StatusCode, StatusCodeName);
            }
            catch (Exception e)
            {
                RaiseOnFailure(e, "Parsing error");
            }
        }


        private void ParseNonQueryXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);

                xdoc = XDocument.Parse(serviceResponse);

                var xRoot = xdoc.Root.StripNameSpaces();

                StatusCode = Int32.Parse(xRoot.Value);

                RaiseOnComplete();
            }
            catch (Exception e)
            {
                RaiseOnFailure(e, "Parsing error");
            }
        }

        /// <summary>
        /// Builds a user from a UserProfileModel without XML; the constructor still runs first, so
        /// the conversion map and IsTest are set. UserId becomes CentralDbPersonId and Gender is
        /// stored as its ToString text. Fields with no source, such as FacebookId, CountryName and
        /// ProfileName, stay null. IsFoda is not recomputed here and keeps its constructor value of
        /// true.
        /// </summary>
        public static TaltenexUser From(User.UserProfileModel userProfileModel)
        {
            var userResult = new TaltenexUser()
            {
                Address = userProfileModel.Address,
                Username = userProfileModel.UserName,
                City = userProfileModel.City,
                CentralDbPersonId = userProfileModel.UserId,
                FirstName = userProfileModel.FirstName,
                LastName = userProfileModel.LastName,
                Email = userProfileModel.Email,
                Gender = userProfileModel.Gender.ToString(),
                PersonId = userProfileModel.PersonId,
                Zip = userProfileModel.Zip,
                ProfileImage = userProfileModel.ImageUrl,
                Mobile = userProfileModel.Mobile,
                ShowValidationPrompt = userProfileModel.ShowValidationPrompt,
                CountryId = userProfileModel.CountryId
            };

            // Birthday is copied only when DOB has a value; otherwise it stays default(DateTime),
            // which is DateTime.MinValue.
            if (userProfileModel.DOB.HasValue)
            {
                userResult.Birthday = userProfileModel.DOB.Value;
            }

            return userResult;
        }

        /// <summary>
        /// Lookups are case-sensitive, so a key or value must match exactly; for example, the
        /// Password entry maps to the lowercase element password.
        /// </summary>
        private void InitFieldNameConversion()
        {
            fieldNameConversion = new Dictionary<string, string>
			{
			{"Address", "Adresse"},
			{"AppUser", "AppUser"},
			{"Username", "Brugernavn"},
			{"City", "By"},
			{"CentralDbPersonId", "CentralDBPersonID"},
			{"FirstName", "Fornavn"},
			{"LastName", "Efternavn"},
			{"Email", "Email"},
			{"FacebookId", "Facebook"},
			{"Birthday", "Foedselsdag"},
			{"Gender", "Koen"},
			{"CountryId", "LandId"},
			{"CountryName", "LandNavn"},
			{"PersonId", "PersonId"},
			{"Zip", "Postnr"},
			{"ProfileName", "ProfilNavn"},
			{"ProfileImage", "ProfileImage"},
			{"StatusCode", "StatusCode"},
			{"StatusCodeName", "StatusCodeName"},
            {"Password", "password"},
            {"Mobile", "Mobile"},
			{"LightUserInfo", "LightUserInfo"},
			{"SecondaryEmail", "SekundaerEmail"},
			{"AppleId", "AppleId" }
            };
        }
    }
}
