/*
 * Holds a color code read from XML, where Name and HexValue may each hold several values separated
 * by slashes; those values are also exposed split into arrays.
 */
using System;
using System.Text;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ColorCodeDTO : BaseDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string HexValue { get; set; }

        public string[] Names{ get; set; }
        public string[] HexValues { get; set; }

        public ColorCodeDTO() { }

        public ColorCodeDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        public bool ParseXElement(XElement xe)
        {
            try
            {
                Id = xe.Element("Id").GetInt();
                Name = xe.Element("Name").GetString();
                HexValue = xe.Element("HexValue").GetString();

                // Splitting only happens when IsNullEmptyOrWhiteSpace is false, so Names stays
                // null on a new instance. For example, "Red/White" gives two entries and "Red"
                // gives one. Names and HexValues are split independently, so their lengths can
                // differ.
                if (!Name.IsNullEmptyOrWhiteSpace())
                {
                    Names = Name.Split('/');
                }
                if (!HexValue.IsNullEmptyOrWhiteSpace())
                {
                    HexValues = HexValue.Split('/');
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
