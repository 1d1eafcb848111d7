using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A single row/series in tournament
    /// </summary>
    public class Row : BaseDTO
    {
        /// <summary>
        /// Read from the "ID" element and kept as a string, not converted to a number.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Name of this series
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Indicating if this series is Cup-tournament or not<br />
        /// This value depends on Serie is cup or not
        /// <ul>
        /// <li><b>True: </b> This series is a Cup-tournament</li>
        /// <li><b>False: </b> This series is not a Cup-tournament</li>
        /// </ul>
        /// </summary>
        public bool CupTournament { get; set; }
        /// <summary>
        /// A Division Id 
        /// </summary>
        public string DivisionId { get; set; }
        /// <summary>
        /// A Gender Id
        /// </summary>
        public string GenderId { get; set; }
        /// <summary>
        /// A number
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// Indicating if the position in the serie has to be visible at a match
        /// </summary>
        public bool ShowPosition { get; set; }
        /// <summary>
        /// Indicating if the series has a program
        /// </summary>
        public bool ShowProgram { get; set; }

        /// <summary>
        /// Convert input XElement to a single row
        /// </summary>
        /// <param name="xc">XElement to be converted</param>
        /// <returns>The data of input XElement</returns>
        public static Row GetSingle(XContainer xc)
        {
            // Any missing element makes this return null instead of a half-filled row.
            try
            {
                return new Row
                {
                    Id = xc.Element("ID").GetString(),
                    Name = xc.Element("Name").GetString(),
                    CupTournament = xc.Element("CupTournament").GetBoolean(),
                    DivisionId = xc.Element("DivisionId").GetString(),
                    GenderId = xc.Element("GenderId").GetString(),
                    Number = xc.Element("Number").GetString(),
                    ShowPosition = xc.Element("ShowPosition").GetBoolean(),
                    ShowProgram = xc.Element("ShowProgram").GetBoolean()
                };
            }
            catch { return null; }
        }

        /// <summary>
        /// Convert input xml to a list of rows
        /// </summary>
        /// <param name="xml">xml to be converted</param>
        /// <returns>List of rows from input xml</returns>
        public static List<Row> ParseList(string xml)
        {
            try
            {
                // Namespaces are stripped first so the unqualified "Row" lookup in GetList finds
                // the elements; malformed XML gives null.
                return GetList(XDocument.Parse(xml).Root.StripNameSpaces());
            }
            catch { return null; }
        }

        /// <summary>
        /// Convert info of XElement to list of Rows
        /// </summary>
        /// <param name="xe">XElement to be converted</param>
        /// <returns>list of Rows</returns>
        public static List<Row> GetList(XElement xe)
        {
            try
            {
                List<Row> temp = new List<Row>();

                // Searches all depths; rows that fail to read are skipped, so a reply with no Row
                // elements gives an empty list, not null.
                foreach (XElement xe1 in xe.Descendants("Row"))
                {
                    Row row = GetSingle(xe1);
                    if (row != null)
                    {
                        temp.Add(row);
                    }
                }
                return temp;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
