/*
 * Loads the help text for one platform, version and page by calling the "GetHelpContent" service
 * with those three values as positional request parameters. Any parse failure or exception yields
 * null.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
	public static partial class ServiceAPI
	{
		public static class HelpContent
		{
			public static async Task<HelpContentDTO> GetHelpContent(int platform, string version, string page)
			{
				try
				{
					// The proxy gets only the procedure name, with no base API argument, unlike
					// the TeamActivity calls.
					var service = new ServiceProxy<string>("GetHelpContent");
					service.AddRequestParameter(platform);
					service.AddRequestParameter(version);
					service.AddRequestParameter(page);

					var response = await service.Get();
					System.Console.WriteLine(response);

					var resultDTO = HelpContentDTO.ParseSingle(response);
					// Parsed guards Single, so a malformed body gives null rather than an empty
					// DTO.
					return resultDTO.Parsed ? resultDTO.Single : null;
				}
				catch
				{
					return null;
				}
			}
		}
	}
}
