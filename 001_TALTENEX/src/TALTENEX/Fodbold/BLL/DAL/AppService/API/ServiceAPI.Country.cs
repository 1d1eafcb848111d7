/*
 * Fetches the country list from the GetCountries service method, writes the raw response to the
 * console and parses it through a Country instance. Any exception yields null.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

using System.Collections.Generic;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;

public static partial class ServiceAPI
{
	public static class Country
	{
		public static async Task<List<DTO.FDK.Country>> GetCountries()
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>("GetCountries");
				string result = await service.Get();
				System.Console.WriteLine(result);

				DTO.FDK.Country country = new DTO.FDK.Country();
				return country.ParseList(result).List;
			}
			catch (System.Exception)
			{
				return null;
			}
		}
	}
}
