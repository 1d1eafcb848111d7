/*
 * Registers and reads device information and feature flags on the back end. GetDevice and
 * UpdateDeviceData use named service methods; the latter posts device, push-token and version
 * details and parses an XML reply into a DeviceReturnDTO. The flag and tutorial calls send GETs to
 * routes on the TaltenexWebApi base, keyed by the current device's ID. Each method turns failure
 * into its own fallback: an empty DTO, null or false.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

using System.Xml.Linq;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;

public static partial class ServiceAPI
{
	public static class Device
	{
		/// <summary>
		/// Any exception returns an empty DeviceReturnDTO rather than null, so callers receive an
		/// object even when the request fails.
		/// </summary>
		public static async Task<DeviceReturnDTO> GetDevice(int deviceId)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>("GetDevice");
				// deviceId is passed as a request parameter, not as a named query-string key.
				service.AddRequestParameter(deviceId);
				string result = await service.Get();

				return new DeviceReturnDTO(result) ?? new DeviceReturnDTO();
			}
			catch
			{
				return new DeviceReturnDTO();
			}
		}

		public static async Task<DeviceReturnDTO> UpdateDeviceData(string mac, string pushToken, Platform platform, int deviceId, string deviceName, string phoneId, string appVersion, string osVersion, bool isNewInstalled, bool noCommerical)
		{
			// The proxy and payload are built outside the try. An exception while building them
			// reaches the caller, while one from the request or the parsing is written to the
			// console and gives null.
			ServiceProxy<string> service = new ServiceProxy<string>("UpdateDeviceData");
			var payload = new PostPayload();
			payload.AddItem("Mac", mac);
			payload.AddItem("Token", pushToken);
			payload.AddItem("Name", deviceName);
			payload.AddItem("Version", appVersion);
			payload.AddItem("OS", osVersion);
			payload.AddItem("PhoneId", phoneId);
			payload.AddItem("Device", deviceId);
			payload.AddItem("Platform", (int)platform);
			payload.AddItem("IsNewInstalled", isNewInstalled);
			payload.AddItem("NoCommerical", noCommerical);

			try
			{
				string result = await service.Post(payload);

				// The reply is read as XML. Its root, with namespaces stripped, goes to
				// ParseXElement, and a false return falls through to the null at the end.
				XDocument xdoc = XDocument.Parse(result);

				DeviceReturnDTO deviceReturnDTO = new DeviceReturnDTO();
				if (deviceReturnDTO.ParseXElement(xdoc.Root.StripNameSpaces()))
					return deviceReturnDTO;
			}
			catch (System.Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}

			return null;
		}

		/// <summary>
		/// Returns true only when the response parses and the parsed value is true. A parse failure
		/// or any exception yields false.
		/// </summary>
		public static async Task<bool> GetDidomiCmpEnabled()
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Device", "GetDidomiCmpEnabled"), Lib.TaltenexWebApi);
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
				string result = await service.Get();

				ServiceResult<bool> serviceResult = new ServiceResult<bool>(service.ParseResponse<bool>(result));
				return serviceResult.Parsed && serviceResult.Single;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Works like GetDidomiCmpEnabled against its own route: false unless the response parses
		/// to true.
		/// </summary>
		public static async Task<bool> GetGemiusEnabled()
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Device", "GetGemiusEnabled"), Lib.TaltenexWebApi);
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
				string result = await service.Get();

				ServiceResult<bool> serviceResult = new ServiceResult<bool>(service.ParseResponse<bool>(result));
				return serviceResult.Parsed && serviceResult.Single;
			}
			catch
			{
				return false;
			}
		}

		public static async Task<System.Collections.Generic.List<TutorialUrlDTO>> GetListTutorialUrl()
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Device", "GetListTutorialUrl"), Lib.TaltenexWebApi);
				// Tutorial URLs are requested for the app's platform (as its int value), its
				// version as a string and the current device.
				service.AddQueryStringParameter("platformId", (int)Global.AppPlatform);
				service.AddQueryStringParameter("version", Global.AppVersion.ToString());
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
				string result = await service.Get();

				ServiceResult<TutorialUrlDTO> serviceResult = new ServiceResult<TutorialUrlDTO>(service.ParseResponse<System.Collections.Generic.List<TutorialUrlDTO>>(result));
				// There is no Parsed check here. ListOrDefault is returned as it is, and only an
				// exception gives null.
				return serviceResult.ListOrDefault;
			}
			catch
			{
				return null;
			}
		}
	}
}
