/*
 * Builds a Stadium object from the stadium fields held flat on a TeamInfoDTO.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Extensions;

 public static class TeamInfoDTOExtensions
 {
     /// <summary>
     /// Creates a new Stadium on each call by copying the fields one to one, except Id, which is
     /// the numeric StadiumID converted with ToString.
     /// </summary>
     public static Stadium GetStadium(this TeamInfoDTO x)
     {
         return new Stadium
             {
                 Id = x.StadiumID.ToString(),
                 Address = x.StadiumAddress,
                 City = x.StadiumCity,
                 Mobile = x.StadiumMobile,
                 Name = x.StadiumName,
                 Phone1 = x.StadiumTelephone1,
                 Phone2 = x.StadiumTelephone2,
                 Zip = x.StadiumZip,
                 Latitude = x.StadiumLatitude,
                 Longitude = x.StadiumLongitude
             };
     }
 }
