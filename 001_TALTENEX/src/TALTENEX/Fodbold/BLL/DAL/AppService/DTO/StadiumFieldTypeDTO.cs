/*
 * Turns XML service responses into StadiumFieldTypeDTO objects that hold an Id and a Name.
 * ParseSingle and ParseList parse the text, strip namespaces from the root, and pass it to
 * GetSingle or GetList, wrapping the outcome in a ServiceResult. An exception while parsing yields
 * a result built with false and the exception instead.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class StadiumFieldTypeDTO
    {
        public int Id { get; set; }
   
        public string Name { get; set; }
        public static ServiceResult<StadiumFieldTypeDTO> ParseSingle(string xml)
        {
            try
            {
                var xDoc = XDocument.Parse(xml);
                var cleanXml = xDoc.Root.StripNameSpaces();
                return new ServiceResult<StadiumFieldTypeDTO>(GetSingle(cleanXml));
            }
            catch (Exception e)
            {
                return new ServiceResult<StadiumFieldTypeDTO>(false, e);
            }
        }
        public static ServiceResult<StadiumFieldTypeDTO> ParseList(string xml)
        {
            try
            {
                var xDoc = XDocument.Parse(xml);
                var cleanXml = xDoc.Root.StripNameSpaces();
                return new ServiceResult<StadiumFieldTypeDTO>(GetList(cleanXml));
            }
            catch (Exception e)
            {
                return new ServiceResult<StadiumFieldTypeDTO>(false, e);
            }
        }

        /// <summary>
        /// Reads Id and Name from direct children of xc; if either read throws, the whole record is
        /// discarded and null is returned.
        /// </summary>
        public static StadiumFieldTypeDTO GetSingle(XContainer xc)
        {
            try
            {
                var stadiumFieldTypeDTO = new StadiumFieldTypeDTO
                {
                    Id = xc.Element("Id").GetInt(),
                    Name = xc.Element("Name").GetString()

                };
                return stadiumFieldTypeDTO;
            }
            catch
            {
                return null;
            }
        }

        public static List<StadiumFieldTypeDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<StadiumFieldTypeDTO>();
                // Descendants searches every depth, so FieldType elements nested anywhere below
                // the root are collected in document order; a record that GetSingle could not read
                // is added as null rather than skipped.
                var xeStadiumFieldType = xe.Descendants("FieldType");
                foreach (var x in xeStadiumFieldType)
                {

                    list.Add(GetSingle(x));
                }

                return list;
            }
            catch
            {
                return null;
            }
        }
    }
}
