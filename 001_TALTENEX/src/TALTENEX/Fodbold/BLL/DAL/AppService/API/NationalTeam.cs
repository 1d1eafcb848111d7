/*
 * Fetches the team types available to a person from the NationalTeam controller of the web API. It
 * sends the person id and device id on the query string and returns null when the call throws or
 * the reply does not parse.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NationalTeam;
using AlreTor.BLL.DAL.Remote.Service;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
	public static partial  class ServiceAPI
	{
	    public static class NationalTeam
		{
		    #region REST
		    
		    public static async Task<List<TeamType>> GetListTeamType(double personId)
		    {
			    try
			    {
				    var service = new ServiceProxy<string>(ApiMethod("NationalTeam", "GetListTeamType"), Lib.TaltenexWebApi);
				    // personId is a double, and its ToString() form is what goes on the query
				    // string.
				    service.AddQueryStringParameter("personId", personId.ToString());
				    service.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);

				    var json = await service.Get();
				    var serviceResult = new ServiceResult<TeamType>(service.ParseResponse<List<TeamType>>(json));
				    
				    // ListOrDefault is returned only for a parsed reply. An unparsed one returns
				    // null here, and an exception reaches the same null below.
				    return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
				    
			    }
			    catch
			    {
				    //ignored
			    }

			    return null;
		    }
		    
		    #endregion
		}	    
	}
}
