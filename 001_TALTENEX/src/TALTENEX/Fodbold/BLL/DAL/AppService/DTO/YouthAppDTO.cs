/*
 * Maps XML responses from a remote service into data objects, chiefly for tutorial links, unions,
 * users, user menus and profile images. TutorialUrlDTO, UserMenuDTO and UnionDTO have static
 * parsers that take raw XML text, parse it, strip namespaces from the root and then build objects
 * from child elements. Their failures come back as a failed ServiceResult carrying the exception,
 * while the element-level helpers catch their own errors and return null. UserContentDTO instead
 * runs its own service request through members inherited from BaseDTO, fills itself in place and
 * reports the outcome through RaiseOnComplete or RaiseOnFailure. UserDTO and UserProfileImageDTO
 * fill themselves from an XElement through ParseItemXElement, which returns false on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System.Xml.Linq;
using AlreTor.BLL;
using ReactiveUI;
using System.Linq.Expressions;
using AlreTor.BLL.DAL.Remote.Service;
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// Works in two layers: ParseSingle and ParseList take raw text and wrap the outcome in a
    /// ServiceResult, while GetSingle and GetList work on parsed elements and signal failure by
    /// returning null instead of throwing.
    /// </summary>
    public class TutorialUrlDTO : BaseDTO
    {
        public int Id { get; set; }
        public int Priority { get; set; }
        public int TutorialId { get; set; }
        public string Url { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public bool IsUserRequest { get; set; }
        /// <summary>
        /// The document root itself is treated as the single item, so Id, Priority and the other
        /// fields must be direct children of the root. Malformed XML makes XDocument.Parse throw,
        /// which becomes a failed result carrying the exception; a null from GetSingle is placed in
        /// the result unchanged.
        /// </summary>
        public static ServiceResult<TutorialUrlDTO> ParseSingle(string xml)
        {
            try
            {
                return new ServiceResult<TutorialUrlDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<TutorialUrlDTO>(false, ex);
            }
        }
        /// <summary>
        /// GetList catches its own exceptions and returns null, which then goes into the result as
        /// the list, so this catch sees failures from parsing the text or reading its root.
        /// </summary>
        public static ServiceResult<TutorialUrlDTO> ParseList(string xml)
        {
            try
			{				
				return new ServiceResult<TutorialUrlDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
				return new ServiceResult<TutorialUrlDTO>(false, ex);
            }
        }
        /// <summary>
        /// XContainer.Element returns null for a missing child, and each lookup goes straight into
        /// GetInt or GetString with the argument shown. Any exception while building the object is
        /// swallowed and null is returned, so callers must check for it. IsUserRequest is not read
        /// here and keeps false.
        /// </summary>
        public static TutorialUrlDTO GetSingle(XContainer xc)
        {
            try
			{				
				return new TutorialUrlDTO
				{
					Id=xc.Element("Id").GetInt(0),
					Priority=xc.Element("Priority").GetInt(0),
					TutorialId=xc.Element("TutorialId").GetInt(0),
					Url=xc.Element("Url").GetString(""),
					Title=xc.Element("Title").GetString(""),
					Text=xc.Element("Text").GetString("")
				};
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Descendants matches TutorialUrl elements at any depth below xe, in document order, so a
        /// wrapper element between the root and the items needs no special handling; for example
        /// root, then List, then three TutorialUrl elements gives three entries. Because GetSingle
        /// returns null on failure, the list can hold null entries.
        /// </summary>
        public static List<TutorialUrlDTO> GetList(XElement xe)
        {
            try
			{				
				var elements = from item in xe.Descendants("TutorialUrl") select item;
				var result = new List<TutorialUrlDTO>();
				foreach (var element in elements)
				{
					result.Add(GetSingle(element));
				}
				return result;
            }
            catch
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Keeps the ID element as a raw string, unlike UnionDTO, which converts it to an int. The
    /// property and the element name are both spelled Adress here, and no list parser exists for
    /// this type.
    /// </summary>
    public class Union : BaseDTO
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Adress { get; set; }
        public string City { get; set; }
        public string Email { get; set; }
        public string LocalCity { get; set; }
        public string NameShorten { get; set; }
        public string Phone1 { get; set; }
        public string Url { get; set; }
        public string Zip { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string AppPoolURL { get; set; }
        public string LogoUrl { get; set; }
        /// <summary>
        /// Same swallow-and-return-null pattern as the other GetSingle methods; Latitude and
        /// Longitude are read through GetDouble with 0 passed.
        /// </summary>
        public static Union GetSingle(XContainer xc)
        {
            try
            {
                return new Union
                {
                    Id = xc.Element("ID").GetString(""),
                    Name = xc.Element("Name").GetString(""),
                    Adress = xc.Element("Adress").GetString(""),
                    City = xc.Element("City").GetString(""),
                    Email = xc.Element("Email").GetString(""),
                    LocalCity = xc.Element("LocalCity").GetString(""),
                    NameShorten = xc.Element("NameShorten").GetString(""),
                    Phone1 = xc.Element("Phone1").GetString(""),
                    Url = xc.Element("Url").GetString(""),
                    Zip = xc.Element("Zip").GetString(""),
                    Latitude = xc.Element("Latitude").GetDouble(0),
                    Longitude = xc.Element("Longitude").GetDouble(0),
                    AppPoolURL = xc.Element("AppPoolURL").GetString(""),
                    LogoUrl = xc.Element("LogoUrl").GetString("")
                };
            }
            catch
            {
                return null;
            }
        }
    }
    public partial class UnionDTO
    {
        /// <summary>
        /// Read from the same ID element that Union keeps as a string, here converted through
        /// GetInt.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Filled from the element spelled Adress, so the property name and the XML name differ and
        /// must not be aligned by renaming only one side.
        /// </summary>
        public string Address { get; set; }
        public string City { get; set; }
        public string Email { get; set; }
        public string LocalCity { get; set; }
        public string NameShorten { get; set; }
        public string Phone1 { get; set; }
        public string Url { get; set; }
        public string Zip { get; set; }        
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string AppPoolURL { get; set; }
        public string LogoUrl { get; set; }
        public int KODaysBeforeMatch { get; set; }
        public string MatchPracticeCreateText { get; set; }
        /// <summary>
        /// Any exception in the field reads returns null for the whole item rather than a partly
        /// filled object.
        /// </summary>
        public static UnionDTO GetSingle(XContainer xc)
        {
            try
            {
                return new UnionDTO
                {
                    Id = xc.Element("ID").GetInt(0),
                    Name = xc.Element("Name").GetString(""),
                    Address = xc.Element("Adress").GetString(""),
                    City = xc.Element("City").GetString(""),
                    Email = xc.Element("Email").GetString(""),
                    LocalCity = xc.Element("LocalCity").GetString(""),
                    NameShorten = xc.Element("NameShorten").GetString(""),
                    Phone1 = xc.Element("Phone1").GetString(""),
                    Url = xc.Element("Url").GetString(""),
                    Zip = xc.Element("Zip").GetString(""),                    
                    Latitude = xc.Element("Latitude").GetDouble(0),
                    Longitude = xc.Element("Longitude").GetDouble(0),
                    AppPoolURL = xc.Element("AppPoolURL").GetString(""),
                    LogoUrl = xc.Element("LogoUrl").GetString(""),
                    KODaysBeforeMatch = xc.Element("KODaysBeforeMatch").GetInt(0),
                    MatchPracticeCreateText = xc.Element("MatchPracticeCreateText").GetString("")
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the list inline rather than through a separate GetList. Descendants("Union")
        /// finds Union elements at any depth. An item that fails inside GetSingle is added as null
        /// rather than aborting the loop. A response with no Union elements gives a successful
        /// result with an empty list.
        /// </summary>
        public static ServiceResult<UnionDTO> ParseList(string xml)
        {
            try
            {
                var items = new List<UnionDTO>();
                foreach (var x in XDocument.Parse(xml).Root.StripNameSpaces().Descendants("Union"))
                {
                    items.Add(GetSingle(x));
                }
                return new ServiceResult<UnionDTO>(items);
            }
            catch (Exception ex)
            {
                return new ServiceResult<UnionDTO>(false, ex);
            }
        }
    }
    /// <summary>
    /// Plain holder whose four values are given through the constructor in the order id, display
    /// name, local flag, sort; the setters stay public, so they can change afterwards. Nothing here
    /// parses it from XML.
    /// </summary>
    public class UnionInfo
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
        public bool IsLocal { get; set; }
        public int Sort { get; set; }
        public UnionInfo(string id, string displayName, bool isLocal, int sort )
        {
            Id = id;
            DisplayName = displayName;
            IsLocal = isLocal;
            Sort = sort;
        }
    }       
    /// <summary>
    /// Instead of returning a value, an instance is filled in place by its own service call and
    /// raises completion or failure when the response has been handled.
    /// </summary>
    public class UserContentDTO : BaseDTO
    {        
        public string RefereeCalendarURL { get; set; }
        public string MyTeamCalendarURL { get; set; }
        public string MyActivitiesCalendarURL { get; set; }

        /// <summary>
        /// Klassekonstruktør til UserContentDTO klassen
        /// </summary>
        public UserContentDTO()
        {
            // Taken from configuration once, at construction, so a later change to
            // Config.Test.UserContent does not affect an existing instance.
            IsTest = Config.Test.UserContent;
        }

        /// <summary>
        /// Denne metode bruges til at hente brugerens kalenderadresser
        /// </summary>
        /// <param name="userId">Brugerens nummer</param>
        public void Fetch(int userId)
        {
            // The method name and the user id are set on the instance before RunGetRequest.
            // RunGetRequest takes the response text in the first callback and an exception with a
            // description in the second.
            serviceMethod = "GetUserContent";
            AddRequestParameter(userId);

            RunGetRequest((serviceResponse) =>
            {
                // Calls the private overload below that takes the response string, which itself
                // calls the base version first.
                ParseXml(serviceResponse);
            },
           (ex, description) =>
           {
               RaiseOnFailure(ex, description);
           });
        }

        /// <summary>
        /// Denne metode bruges parse og fortolke den tekst streng som er returneret fra
        /// serveren og map denne til de interne properties
        /// </summary>
        /// <param name="serviceResponse">En streng i XML format som er returneret fra serveren</param>
        private void ParseXml(string serviceResponse)
        {
            try
            {
                // The base class handles the response first. The text is then parsed again into
                // the inherited xdoc field so that its root can be stripped of namespaces before
                // the element lookups.
                base.ParseXml(serviceResponse);

                xdoc = XDocument.Parse(serviceResponse);
                XElement xroot = xdoc.Root.StripNameSpaces();

                // A false return and an exception both end in RaiseOnFailure with "Parsing error";
                // the exception is forwarded only in the second case.
                if (ParseXElement(xroot))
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

        /// <summary>
        /// The three calendar URLs are read as direct children of the given element. An exception
        /// part-way leaves the URLs already assigned in place and returns false.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                RefereeCalendarURL = xe.Element("RefereeCalendarURL").GetString("");                
                MyTeamCalendarURL = xe.Element("MyTeamCalendarURL").GetString("");
                MyActivitiesCalendarURL = xe.Element("MyActivitiesCalendarURL").GetString("");

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Klasse til at lagre data for en bruger
    /// </summary>
    [Newtonsoft.Json.JsonObject]
    public class UserDTO : BaseDTO
    {
        #region Konstruktører        
        /// <summary>
        /// Leaves every property at its default, with Person and UserProfileImage null. The
        /// JsonObject attribute on the class marks it for Newtonsoft.Json serialization.
        /// </summary>
        public UserDTO()
        {
        }
        /// <summary>
        /// Denne konstruktur bruges til at oprette en bruger med et bestemt id
        /// </summary>
        /// <param name="id">Id'et for brugeren</param>
        public UserDTO(int id)
        {
            Id = id;            
        }
        /// <summary>
        /// Denne konstruktur bruges til at konstruere objektet ud fra xml
        /// </summary>
        /// <param name="xe">Et XElement som indeholder xml for brugeren</param>
        public UserDTO(XElement xe)
        {
            // The bool result is ignored, so a failed parse still yields an object, filled only up
            // to the step that threw.
            ParseItemXElement(xe);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Brugerens ID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Personen som tilknyttet brugeren
        /// </summary>
        public PersonDTO Person { get; set; }
        /// <summary>
        /// Brugerens profilbillede
        /// </summary>
        public string ProfileImagePath { get; set; }
        /// <summary>
        /// Brugerens brugernavn
        /// </summary>
        public string ProfileName { get; set; }      
        /// <summary>
        /// Brugerens profilbillede
        /// </summary>
        public UserProfileImageDTO UserProfileImage { get; set; }        
        /// <summary>
        /// Brugerens hjemmesidenavn
        /// </summary>
        public string WebName { get; set; }
        #endregion
        /// <summary>
        /// Denne metode bruges til at parse en enkelt XElement til brugerens properties
        /// </summary>
        /// <param name="xe">En enkelt xElement med brugeren</param>
        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                // Fields are assigned in this order, so if building PersonDTO throws, Id is
                // already set and the later properties keep their previous values. A missing
                // Person or UserProfileImage child gives null from Element, and that null is
                // handed to the nested constructor.
                Id = xe.Element("ID").GetInt(0);
                Person = new PersonDTO(xe.Element("Person"));
                ProfileImagePath = xe.Element("ProfileImagePath").GetString("");
                ProfileName = xe.Element("ProfileName").GetString("");
                UserProfileImage = new UserProfileImageDTO(xe.Element("UserProfileImage"));
                WebName = xe.Element("WebName").GetString("");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }    
    /// <summary>
    /// Pairs an untyped Item with an int ItemType; nothing in this file sets or reads either.
    /// </summary>
    public class UserExerciseTrainingDTO
    {
        public object Item { get; set; }
        public int ItemType { get; set; }
    }    
    /// <summary>
    /// Follows the same two-layer pattern as TutorialUrlDTO: ServiceResult at the text level, null
    /// from the element-level helpers.
    /// </summary>
    public class UserMenuDTO : BaseDTO
    {
        public int Id{ get; set; }
        public MenuDTO Menu { get; set; }
        public string Url { get; set; }
        public int Priority { get; set; }
        public bool IsActive { get; set; }
        public static ServiceResult<UserMenuDTO> ParseSingle(string xml)
        {
            try
            {
                // As in TutorialUrlDTO, the root element itself is read as the single item.
                return new ServiceResult<UserMenuDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<UserMenuDTO>(false, ex);
            }
        }
        public static ServiceResult<UserMenuDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<UserMenuDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<UserMenuDTO>(false, ex);
            }
        }
        /// <summary>
        /// The Menu child is handed to the MenuDTO constructor, and an exception from it, like one
        /// from any field read, makes the whole item null. IsActive passes two false arguments to
        /// GetBoolean.
        /// </summary>
        public static UserMenuDTO GetSingle(XContainer xc)
        {
            try
            {
                return new UserMenuDTO
                {
                    Id=xc.Element("Id").GetInt(0),
                    Menu = new MenuDTO(xc.Element("Menu")),
                    Url=xc.Element("Url").GetString(""),
                    Priority=xc.Element("Priority").GetInt(0),
                    IsActive=xc.Element("IsActive").GetBoolean(false,false)
                };
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Collects UserMenu elements at any depth in document order; an item that fails in
        /// GetSingle appears as a null entry, and an exception in the loop itself returns null for
        /// the whole list.
        /// </summary>
        public static List<UserMenuDTO> GetList(XElement xe)
        {
            try
            {
                var elements = from item in xe.Descendants("UserMenu") select item;
                var result = new List<UserMenuDTO>();
                foreach (var element in elements)
                {
                    result.Add(GetSingle(element));
                }
                return result;
            }
            catch
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Has the same properties as UserMenuDTO but holds a MenuCache instead of a MenuDTO and has no
    /// parsing of its own; nothing here converts between the two.
    /// </summary>
    public class UserMenuCache
    {
        public int Id { get; set; }
        public MenuCache Menu { get; set; }
        public string Url { get; set; }
        public int Priority { get; set; }
        public bool IsActive { get; set; }
    }
    /// <summary>
    /// Its only constructor takes an XElement, so an instance is always built from XML; UserDTO
    /// creates one from its UserProfileImage child.
    /// </summary>
    public class UserProfileImageDTO : BaseDTO
    {
        #region Konstruktører        
        /// <summary>
        /// Denne konstruktur bruges til at konstruere objektet ud fra xml
        /// </summary>
        /// <param name="xe">Et XElement som indeholder xml for profilbilledet</param>
        public UserProfileImageDTO(XElement xe)
        {
            // The bool result is ignored, as in UserDTO, so a failed parse leaves some fields
            // null.
            ParseItemXElement(xe);
        }
        #endregion
        public string CategoryPath { get; set; }
        public string FileName { get; set; }
        public string Path { get; set; }
        public string Type { get; set; }



        /// <summary>
        /// Denne metode bruges til at parse en enkelt XElement til profilbilledets properties
        /// </summary>
        /// <param name="xe">En enkelt xElement med profilbilledet</param>
        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                // Fields are read in order; an exception stops at that field and returns false,
                // leaving the remaining strings null.
                CategoryPath = xe.Element("CategoryPath").GetString("");
                FileName = xe.Element("FileName").GetString("");
                Path = xe.Element("Path").GetString("");
                Type = xe.Element("Type").GetString("");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
