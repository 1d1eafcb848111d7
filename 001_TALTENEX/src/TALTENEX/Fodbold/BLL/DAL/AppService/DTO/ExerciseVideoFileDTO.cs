/*
 * Parses exercise video-file records, each with IDs, a name, a token and video, mobile and
 * thumbnail URLs. GetList creates an instance for each ExerciseVideoFile element below the given
 * element. It fills the instance through ParseXElement and keeps it only when every read
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ExerciseVideoFileDTO : BaseDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int FileId { get; set; }
        public string Token { get; set; }
        public string VideoUrl { get; set; }
        public string MobileUrl { get; set; }
        public string ThumbnailUrl { get; set; }
        public List<ExerciseVideoFileDTO> ListOutput { get; private set; }

        public ExerciseVideoFileDTO()
        {
            IsTest = Config.Test.Exercise;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one leaves IsTest unset and discards the
        /// success flag from ParseXElement.
        /// </summary>
        public ExerciseVideoFileDTO(XElement xe)
        {
            ParseXElement(xe);
        }
        
        /// <summary>
        /// Returns false on the first failing read, leaving earlier properties assigned, which is
        /// why GetList drops such instances.
        /// </summary>
        public bool ParseXElement(XElement xe)
        { 
            try
            {
                ID = xe.Element("ID").GetInt();
                Name = xe.Element("Name").GetString("");
                FileId = xe.Element("FileId").GetInt();
                Token = xe.Element("Token").GetString("");
                VideoUrl = xe.Element("VideoUrl").GetString("");
                MobileUrl = xe.Element("MobileUrl").GetString("");
                ThumbnailUrl = xe.Element("ThumbnailUrl").GetString("");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static List<ExerciseVideoFileDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<ExerciseVideoFileDTO>();
                // An element with no text anywhere below it yields an empty list at once, even if
                // it contains empty ExerciseVideoFile elements.
                if (string.IsNullOrEmpty(xe.Value))
                {
                    return list;
                }

                foreach (var node in xe.Descendants("ExerciseVideoFile"))
                {
                    var dto = new ExerciseVideoFileDTO();
                    if (dto.ParseXElement(node))
                    {
                        list.Add(dto);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
