/*
 * Reads seasons, each with an ID and a Name, from XML. ParseList wraps GetList's result in a
 * ServiceResult, or wraps the exception when the text cannot be parsed. GetList builds each Season
 * element through GetSingle.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class SeasonDTO : BaseDTO
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<SeasonDTO> ListOutput { get; private set; }

        public SeasonDTO()
        {
            // This runs for every instance, including those made by GetSingle's object
            // initializer, so IsTest takes the value of Config.Test.Stadium at construction.
            this.IsTest = Config.Test.Stadium;
        }

        public static SeasonDTO GetSingle(XElement xe)
        {
            try
            {
                return new SeasonDTO
                {
                    Id = xe.Element("ID").Value,
                    Name = xe.Element("Name").Value
                };
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static ServiceResult<SeasonDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<SeasonDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<SeasonDTO>(e);
            }
        }

        public static List<SeasonDTO> GetList(XElement xe)
        {
            try
            {
                List<SeasonDTO> list = new List<SeasonDTO>();
                foreach (XElement xe2 in xe.Descendants("Season"))
                {
                    // A null from GetSingle is added as it is, so a Season lacking ID or Name
                    // leaves a null item in the list.
                    list.Add(SeasonDTO.GetSingle(xe2));
                }
                return list;
            } catch {
                return null;
            }
        }
    }
}
