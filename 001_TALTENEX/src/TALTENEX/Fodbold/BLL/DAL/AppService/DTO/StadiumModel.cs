/*
 * Plain stadium models: a base with id and name, fuller stadium details with optional decimal
 * coordinates and images, and stadium comments. Only StadiumCommentDTO has logic, a static reader
 * for one comment element.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class StadiumBaseModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class StadiumModel : StadiumBaseModel
    {
        public string Address { get; set; }
        public string LocalCity { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        /// <summary>
        /// The coordinates here are nullable decimals, unlike the double values in Stadium.
        /// </summary>
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public bool IsArtificialTurf { get; set; }
        public List<StadiumImageModel> ImageList { get; set; }
        public string PublicNotice { get; set; }
    }

    public class StadiumImageModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
    }

    public class StadiumCommentDTO
    {
        public int Id { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// Accepts any XContainer, so an XDocument or an XElement works, and Id and Comment must be
        /// direct children of xc. A null container, or a read that throws, returns null instead of
        /// raising an exception.
        /// </summary>
        public static StadiumCommentDTO GetSingle(XContainer xc)
        {
            try
            {
                return new StadiumCommentDTO
                {
                    Id = xc.Element("Id").GetInt(0),
                    Comment = xc.Element("Comment").GetString(""),
                };
            }
            catch
            {
            }
            return null;
        }
    }
}
