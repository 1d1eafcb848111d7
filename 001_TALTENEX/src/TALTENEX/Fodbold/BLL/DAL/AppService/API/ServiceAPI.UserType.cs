/*
 * Fetches the user types for one user ID through the "GetUserTypeList" service method, logs the
 * raw reply to the console, and parses it into a list. Returns null if anything throws.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class UserType
        {
            /// <summary>
            /// Get usertypes by userid
            /// </summary>
            /// <param name="user"></param>
            /// <returns></returns>
            public static async Task<List<UserTypeDTO>> GetUserTypeList(int user)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>("GetUserTypeList");
                    service.AddRequestParameter(user);
                    var responseString = await service.Get();
                    Console.WriteLine(responseString);

                    var result = UserTypeDTO.ParseList(responseString);

                    // Unlike GetUserTeamList, there is no Parsed flag to check here; the list from
                    // ParseList is returned as it is.
                    return result;
                }
                catch
                {
                    return null;
                }
            }
        }

    }
}
