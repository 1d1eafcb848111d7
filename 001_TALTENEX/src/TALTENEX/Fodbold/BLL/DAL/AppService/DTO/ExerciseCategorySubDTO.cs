/*
 * Parses exercise subcategories, each with an ID, a name and a priority, from service XML. GetList
 * walks every ExerciseCategorySub element under the given element. It fills a fresh instance for
 * each node through ParseXElement and keeps only those that parsed without an exception.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ExerciseCategorySubDTO : BaseDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
        public List<ExerciseCategorySubDTO> ListOutput { get; private set; }

        public ExerciseCategorySubDTO()
        {
            // Only this constructor sets IsTest. GetList builds its items with it, so listed items
            // get the flag, while the XElement constructor leaves it at its default.
            IsTest = Config.Test.Exercise;
        }

        public ExerciseCategorySubDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        private bool ParseListXml(string xml)
        {
            base.ParseXml(xml);
            try
            {
                xdoc = XDocument.Parse(xml);
                ListOutput = GetList(xdoc.Root.StripNameSpaces());
                if (ListOutput != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool ParseXElement(XElement xe)
        { 
            try
            {
                ID = xe.Element("ID").GetInt();
                Name = xe.Element("Name").GetString("");
                Priority = xe.Element("Priority").GetInt();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static List<ExerciseCategorySubDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<ExerciseCategorySubDTO>();
                // Value joins all descendant text, so a list whose children carry no text, such as
                // <List><ExerciseCategorySub/></List>, returns empty before any node is examined.
                if (string.IsNullOrEmpty(xe.Value))
                {
                    return list;
                }

                foreach (var node in xe.Descendants("ExerciseCategorySub"))
                {
                    var dto = new ExerciseCategorySubDTO();
                    if (dto.ParseXElement(node))
                    {
                        list.Add(dto);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                // A null element makes xe.Value throw, which ends here, so callers get null rather
                // than an empty list.
                return null;
            }
        }

    }
}
