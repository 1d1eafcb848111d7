/*
 * Fetches the extra row info for a row as a list of RowExtraInfoDTO by calling GetMatchRules with
 * the row ID and a public flag, then parsing the XML reply.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public class MatchRules
        {
            public static async Task<ServiceResult<List<RowExtraInfoDTO>>> GetList(int rowId, bool isPublic)
            {
                var service = new ServiceProxy<string>("GetMatchRules");
                service.AddRequestParameter(rowId);
                service.AddRequestParameter(isPublic);
                                    
                string response = await service.Get();

                // Namespaces are stripped before RowExtraInfoDTO.GetList reads the root. A
                // malformed reply makes XDocument.Parse throw, and nothing here catches it.
                return new ServiceResult<List<RowExtraInfoDTO>>(RowExtraInfoDTO.GetList(XDocument.Parse(response).Root.StripNameSpaces()));
            }
        }
        
    }
}
