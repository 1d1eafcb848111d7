/*
 * Fetches the national team match list from the web API for the current device and returns it
 * wrapped in a ServiceResult. It has no try/catch, so network or proxy exceptions reach the
 * caller.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
	public static partial class ServiceAPI
	{
		public static partial class Feed
		{
			public static async Task<ServiceResult<NationalTeamMatch>> GetListNationalTeamMatches()
			{
				// The route is built from the controller name "Feed" and this method's own name.
				var service = new ServiceProxy<string>(ApiMethod("Feed", nameof(GetListNationalTeamMatches)), Lib.TaltenexWebApi);
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				var response = await service.Get();
				var resultDTO = new ServiceResult<NationalTeamMatch>(service.ParseResponse<List<NationalTeamMatch>>(response));
				// If the list cannot be parsed, a failed result carrying a new
				// ServiceResponseException is returned in place of the unparsed one.
				return resultDTO.Parsed ? resultDTO : new ServiceResult<NationalTeamMatch>(new ServiceResponseException());
			}
		}
	}
}
