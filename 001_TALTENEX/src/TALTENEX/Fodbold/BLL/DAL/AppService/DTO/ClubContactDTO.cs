/*
 * Extends ContactDTO with an assignment id and name, read from the same XML element after the base
 * fields. GetList gathers every ClubContact element at any depth and keeps contacts whose parse
 * succeeds, and ParseList parses a raw string and wraps that list in a ServiceResult.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ClubContactDTO : ContactDTO
    {
        public string AssignmentId { get; set; }
        public string AssignmentName { get; set; }

        public override bool ParseXElement(XElement xe)
        {
            try
            {
                // Base fields are parsed first and the assignment fields are read only when that
                // succeeds; a base failure is raised as ServiceResponseParseException, which the
                // catch converts to false.
                bool succeeded = base.ParseXElement(xe);
                if (succeeded)
                {
                    // AssignmentId is read as a string rather than an int, so ids are kept as
                    // text.
                    this.AssignmentId = xe.Element("AssignmentId").GetString("");
                    this.AssignmentName = xe.Element("AssignmentName").GetString("");
                }
                else
                {
                    throw new ServiceResponseParseException();
                }
                
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static List<ClubContactDTO> GetList(XElement xe)
        {
            try
            {
                List<ClubContactDTO> list = new List<ClubContactDTO>();

                foreach (XElement node in xe.Descendants("ClubContact"))
                {
                    ClubContactDTO item = new ClubContactDTO();
                    if (item.ParseXElement(node)) list.Add(item);
                }

                return list;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static ServiceResult<ClubContactDTO> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xroot = xdoc.Root.StripNameSpaces();
                return new ServiceResult<ClubContactDTO>(ClubContactDTO.GetList(xroot));
            }
            catch (Exception e)
            {
                return new ServiceResult<ClubContactDTO>(false, e);
            }
        }

    }
}
