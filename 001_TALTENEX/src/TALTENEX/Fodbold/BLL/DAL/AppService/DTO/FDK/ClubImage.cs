/*
 * Records one club image: its type label, image URL, the club name, and when and by whom it was
 * last updated.
 */
using System;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class ClubImage
    {
        public string Type { get; set; }
        public string ImgUrl { get; set; }
        public string ClubName { get; set; }
        public DateTime Updated { get; set; }
        public string UpdatedBy { get; set; }
    }
}
