/*
 * Fetches the division list and reports the outcome as a tuple of success flag, list and error
 * text, so callers get a message instead of a bare null.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;

public static partial class ServiceAPI
{
	public static class Division
	{
		public static async Task<(bool Success, List<DivisionDTO> DivisionList, string Error)> GetDivisions()
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>("GetDivisions");
				string result = await service.Get();
				System.Console.WriteLine(result);

				ServiceResult<DivisionDTO> serviceResult = DivisionDTO.ParseList(result);
				// On a parse failure the tuple still carries serviceResult.List together with a
				// localized parse-error text. An exception gives a null list and the exception's
				// message.
				if (serviceResult.Parsed)
					return (true, serviceResult.List, null);
				else
					return (false, serviceResult.List, TXT.Get("response_parse_error"));
			}
			catch (System.Exception ex)
			{
				return (false, null, ex.Message);
			}
		}
	}
}
