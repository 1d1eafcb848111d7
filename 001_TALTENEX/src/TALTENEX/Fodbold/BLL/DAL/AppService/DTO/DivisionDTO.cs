/*
 * Parses divisions, each an ID and a name, from service XML. ParseSingle and ParseList parse the
 * text and delegate to GetSingle or GetList, turning any exception into a failed ServiceResult.
 * GetList gathers every Division element at any depth below the root.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class DivisionDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public static ServiceResult<DivisionDTO> ParseSingle(string xml)
        {
            try 
            {
                var item = GetSingle(XDocument.Parse(xml).Root.StripNameSpaces());
                return new ServiceResult<DivisionDTO>(item);
            }
            catch (Exception ex)
            {
                return new ServiceResult<DivisionDTO>(false, ex);
            }
        }

        public static  ServiceResult<DivisionDTO> ParseList(string xml)
        {
            try
            {
                var item = GetList(XDocument.Parse(xml).Root.StripNameSpaces());
                return new ServiceResult<DivisionDTO>(item);
            }
            catch (Exception ex)
            {
                return new ServiceResult<DivisionDTO>(false, ex);
            }
        }

        public static DivisionDTO GetSingle(XContainer xc)
        {
            try
            {
                // Passes 0 and an empty string as the defaults for the ID and name reads. Any
                // exception returns null instead of a partial item.
                var item = new DivisionDTO
                {
                    Id = xc.Element("ID").GetInt(0),
                    Name = xc.Element("Name").GetString(""),
                };
                return item;
            }
            catch 
            {
                return null;
            }
        }

        public static List<DivisionDTO> GetList(XElement xe)
        {
            try
            {
                var items = new List<DivisionDTO>();
                foreach (var x in xe.Descendants("Division"))
                {
                    // Failed nodes are added as null entries, not skipped, so a returned list has
                    // one entry per Division element found.
                    items.Add(GetSingle(x));
                }
                return items;
            }
            catch 
            {
                return null;
            }
        }

    }
}
