/*
 * After a 500 ms wait, and without any service call, returns a ServiceResult holding the same
 * fixed list of nine integers on every call.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class ZipCode
        {
            public static async Task<ServiceResult<int>> GetZipCodes()
            {
                await Task.Delay(500);

                return new ServiceResult<int>(new List<int>() { 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000 });
            }
        }
    }
}
