/*
 * Central static access point for the app's remote service endpoints, shared color constants and
 * the app resource delegate. Each service property builds a new ServiceInfo on every read. It
 * picks a production or test base URL from ServiceInfo.IsTest, appends
 * GlobalApp.ServiceUrlPortExtension, and attaches the credentials and authorization header from
 * the AppService Config. The two services differ in response format: one requests XML, while the
 * other requests JSON and is flagged as a web API.
 */
namespace TALTENEX.Fodbold.BLL
{
	public static class Lib
	{
		/// <summary>
		/// Must be assigned before any page header with a tab bar is built, because
		/// CommentStreamFloatingInputViewModel calls GetTabBarFont on it.
		/// </summary>
		public static FodboldAppResourceDelegate AppResources { get; set; }

		public static AlreTor.BLL.DAL.Remote.Service.ServiceInfo TaltenexAppService
		{
			get
			{
				var config = TALTENEX.Fodbold.BLL.DAL.AppService.Config.GetCredentials();
				var baseUrl = "https://appservice.club.example" + GlobalApp.ServiceUrlPortExtension;
				// IsTest is read on every access, so changing it changes which host later-built
				// ServiceInfo objects target.
				if (AlreTor.BLL.DAL.Remote.Service.ServiceInfo.IsTest)
				{
					baseUrl = "https://appservicetest.club.example" + GlobalApp.ServiceUrlPortExtension;
				}

				// This service asks for XML responses, unlike TaltenexWebApi, which asks for JSON.
				return new AlreTor.BLL.DAL.Remote.Service.ServiceInfo(baseUrl, config)
				{
					AuthorizationHeader = TALTENEX.Fodbold.BLL.DAL.AppService.Config.GetAuthorizationHeader(),
					AcceptHeader = new AlreTor.BLL.DAL.Remote.Service.RequestHttpHeader(null, AlreTor.BLL.DAL.Remote.Service.RequestHttpHeader.AcceptApplicationXml),
				};
			}
		}

		public static AlreTor.BLL.DAL.Remote.Service.ServiceInfo TaltenexWebApi
		{
			get
			{
				var config = TALTENEX.Fodbold.BLL.DAL.AppService.Config.GetCredentials();
				
				if (!AlreTor.BLL.DAL.Remote.Service.ServiceInfo.IsTest)
				{
					var prodUrl = "https://webapi.club.example" + GlobalApp.ServiceUrlPortExtension + "/api";
					return new AlreTor.BLL.DAL.Remote.Service.ServiceInfo(prodUrl, config)
					{
						IsWebApi = true,
						AuthorizationHeader = TALTENEX.Fodbold.BLL.DAL.AppService.Config.GetAuthorizationHeader(),
						AcceptHeader = new AlreTor.BLL.DAL.Remote.Service.RequestHttpHeader(null, AlreTor.BLL.DAL.Remote.Service.RequestHttpHeader.AcceptApplicationJson)
					};
				}

				// Only the test path consults UseLegacyTestServers; the production path uses one
				// fixed web API host.
				var testUrl = GlobalApp.UseLegacyTestServers
					? "https://legacy.club.example" + GlobalApp.ServiceUrlPortExtension + "/api"
					: "https://webapitest.club.example" + GlobalApp.ServiceUrlPortExtension + "/api";
				return new AlreTor.BLL.DAL.Remote.Service.ServiceInfo(testUrl, config)
				{
					IsWebApi = true,
					AuthorizationHeader = TALTENEX.Fodbold.BLL.DAL.AppService.Config.GetAuthorizationHeader(),
					AcceptHeader = new AlreTor.BLL.DAL.Remote.Service.RequestHttpHeader(null, AlreTor.BLL.DAL.Remote.Service.RequestHttpHeader.AcceptApplicationJson)
				};
			}
		}

		public static AlreTor.BLL.Drawing.ColorInfo DriblrBaseRed = new AlreTor.BLL.Drawing.ColorInfo(252, 34, 60);
		public static AlreTor.BLL.Drawing.ColorInfo DriblrBackgroundGray = new AlreTor.BLL.Drawing.ColorInfo("#F0F0F0");
		public static AlreTor.BLL.Drawing.ColorInfo DriblrWarningRed = new AlreTor.BLL.Drawing.ColorInfo(255, 28, 53);
		/// <summary>
		/// Copied from GlobalApp.Instance when Lib's static fields are initialized, not on each
		/// read, so GlobalApp.Instance must already exist by then.
		/// </summary>
		public static AlreTor.BLL.Drawing.ColorInfo HOButtonGreen = GlobalApp.Instance.HOButtonGreenColorInfo;
	}
}
