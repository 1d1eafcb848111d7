/*
 * Maps XML about row extra information into objects that each hold an integer ID and a Name/Value
 * string pair. ParseXml handles a reply that holds one item and reports the outcome through the
 * inherited completion and failure events. The static GetList turns every matching element of a
 * reply into a list and raises no events. Both use ParseXElement to map a single element.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml.Linq;
    using AlreTor.BLL;
    using AlreTor.BLL.DAL.Remote.Service;
    using AlreTor.BLL.DAL.Remote.Service.DTO;

    public class RowExtraInfoDTO : BaseDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public List<RowExtraInfoDTO> ListOutput { get; set; }

        public RowExtraInfoDTO()
        {
            IsTest = Config.Test.Row;
        }

        /// <summary>
        /// base.ParseXml runs on the raw reply first. The root is then stripped of namespaces so
        /// that the unqualified child names in ParseXElement match. Malformed XML throws inside the
        /// try and ends as a failure that carries the exception. A false result from ParseXElement
        /// ends as a failure without an exception.
        /// </summary>
        protected override void ParseXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);

                this.xdoc = XDocument.Parse(serviceResponse);
                if (this.ParseXElement(this.xdoc.Root.StripNameSpaces()))
                {
                    this.RaiseOnComplete();
                }
                else
                {
                    this.RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnFailure(ex, "Parsing error");
            }
        }


        /// <summary>
        /// Element reads only direct children of xe. When a read throws, the method returns false,
        /// but any fields assigned before the throw keep their new values.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {

                ID = xe.Element("ID").GetInt(0);
                Name = xe.Element("Name").GetString("");
                Value = xe.Element("Value").GetString("");

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Descendants finds RowExtraInfo elements at any depth below xe, in document order. An
        /// element that fails to parse is left out and does not stop the loop. Null is returned
        /// only when the walk itself throws, for example on a null xe, so an empty list means that
        /// no element matched.
        /// </summary>
        public static List<RowExtraInfoDTO> GetList(XElement xe)
        {
            try
            {

                List<RowExtraInfoDTO> list = new List<RowExtraInfoDTO>();
                foreach (XElement e in xe.Descendants("RowExtraInfo"))
                {
                    RowExtraInfoDTO item = new RowExtraInfoDTO();
                    if (item.ParseXElement(e))
                        list.Add(item);
                }
                return list;
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
