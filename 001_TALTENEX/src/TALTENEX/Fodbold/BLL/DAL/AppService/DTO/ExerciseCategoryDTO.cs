/*
 * Holds one exercise category (ID, Name, Priority) and fetches the category list from the remote
 * service. Calling GetList() sets the service method name and issues a GET through the base class.
 * Its callback hands the raw response to ParseListXml, which builds an XDocument, strips
 * namespaces and calls the static GetList(XElement). The static method turns each ExerciseCategory
 * element into a DTO via ParseXElement. The list is kept in ListOutput, and callers learn the
 * result from the base completion and failure events.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ExerciseCategoryDTO : BaseDTO
    {
        
        public Int32 ID { get; set; }
        
        public String Name { get; set; }
        
        public Int32 Priority { get; set; }
        
        public List<ExerciseCategoryDTO> ListOutput { get; private set; }
        public ExerciseCategoryDTO()
        {
            // IsTest is set from the exercise test flag here but not in the XElement constructor.
            IsTest = Config.Test.Exercise;
        }
        
        public ExerciseCategoryDTO(XElement xe)
        {
            // The result is ignored, so a bad element leaves unassigned fields at 0 or null.
            ParseXElement(xe);
        }
        public void GetList()
        {
            // Set first because RunGetRequest sends whatever method name is stored at call time.
            serviceMethod = "GetExerciseCategory";
            RunGetRequest(serviceResponse => {
                ParseListXml(serviceResponse);
            }, (ex, description) => {
                RaiseOnFailure(ex, description);
            });
        }
        private bool ParseListXml(string xml)
        {
            // Runs before the try, so its exceptions are not turned into failure events here.
            base.ParseXml(xml);
            try
            {
            
                xdoc = XDocument.Parse(xml);
                // Null comes back only when GetList caught an exception; zero categories is an
                // empty list and still completes.
                ListOutput = GetList(xdoc.Root.StripNameSpaces());
                if (ListOutput != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
                // Returned whenever parsing did not throw, including after the failure raised for
                // a null list.
                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        } 
        
        public bool ParseXElement(XElement xe)
        {
            try
            {
                // An exception on any field returns false with earlier fields already overwritten,
                // e.g. ID set but Name and Priority not.
                ID = xe.Element("ID").GetInt();
                Name = xe.Element("Name").GetString();
                Priority = xe.Element("Priority").GetInt();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static List<ExerciseCategoryDTO> GetList(XElement xe)
        {
            try
            {
                List<ExerciseCategoryDTO> list = new List<ExerciseCategoryDTO>();
                // A root with no text in any descendant short-circuits to an empty list.
                if (String.IsNullOrEmpty(xe.Value))
                {
                    return list;
                }
                // Matches ExerciseCategory elements at any depth; ones that fail to parse are left
                // out.
                foreach (var element in xe.Descendants("ExerciseCategory")) {
                
                    ExerciseCategoryDTO result = new ExerciseCategoryDTO();
                    if (result.ParseXElement(element))
                    {
                        list.Add(result);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                // Signals failure to ParseListXml, e.g. a null xe throws on xe.Value.
                return null;
            }
        }
    }
}
