/*
 * Talks to the Communication controller of the TaltenexWebApi base about message threads and
 * referee unions. Each call builds a ServiceProxy from a "Controller/Method" route and adds
 * query-string parameters, including the current device's ID. It then either sends a GET and
 * parses a list, or POSTs a model or an empty payload and parses a DBReturnStatus. The list
 * readers return null when parsing fails or any exception is thrown. The writers never throw; they
 * turn exceptions into a DBReturnStatus.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL.DAL.Remote.Service;

public static partial class ServiceAPI
{
	public static class Communication
	{
		/// <summary>
		/// Builds the "Controller/Method" route used with the TaltenexWebApi base, e.g.
		/// ("Communication", "GetThreadList") gives "Communication/GetThreadList".
		/// </summary>
		private static string ApiMethod(string controllerName, string methodName) => $"{controllerName}/{methodName}";

		public static async Task<List<ThreadModel>> GetThreadList(long personId)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Communication", "GetThreadList"), Lib.TaltenexWebApi);
				// personId is added as a decimal rather than a long, and every personId query
				// parameter in this class does the same. threadId is added as an int.
				service.AddQueryStringParameter("personId", (decimal)personId);
				// The device is looked up at request time. Any exception from GetDevice() or from
				// reading its ID falls into the catch and yields null.
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
				string result = await service.Get();

				var serviceResult = new ServiceResult<ThreadModel>(service.ParseResponse<List<ThreadModel>>(result));
				// A response that does not parse gives null, the same value a thrown exception
				// gives, rather than an empty list.
				return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
			}
			catch
			{
				return null;
			}
		}

		public static async Task<List<ThreadMessageModel>> GetThreadMessageList(int threadId, long personId)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Communication", "GetThreadMessageList"), Lib.TaltenexWebApi);
				service.AddQueryStringParameter("threadId", threadId);
				service.AddQueryStringParameter("personId", (decimal)personId);
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
				string result = await service.Get();

				var serviceResult = new ServiceResult<ThreadMessageModel>(service.ParseResponse<List<ThreadMessageModel>>(result));
				return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Creates a new thread for a union. The text, sender and union travel in a ComThreadModel
		/// body, and imageStream stays null when the caller omits it.
		/// </summary>
		public static async Task<DBReturnStatus> InsertThread(long personId, string messageText, int unionId, ImageStream imageStream = null)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Communication", "InsertThread"), Lib.TaltenexWebApi);
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
				var comThreadModel = new ComThreadModel
				{
					PersonId = personId,
					MessageText = messageText,
					UnionId = unionId,
					ImageStream = imageStream,
				};
				// Post receives the model object itself instead of a PostPayload. deviceId still
				// travels in the query string added above.
				string result = await service.Post(comThreadModel);

				return service.ParseResponse<DBReturnStatus>(result);
			}
			catch (System.Exception ex)
			{
				// Any exception, whether from the device lookup, the request or the parse, becomes
				// a DBReturnStatus built from it. Callers check the returned status instead of
				// catching.
				return DBReturnStatus.FromException(ex);
			}
		}

		public static async Task<DBReturnStatus> DeleteThread(int threadId)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Communication", "DeleteThread"), Lib.TaltenexWebApi);
				service.AddQueryStringParameter("threadId", threadId);
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
				// The body is an empty payload sent with PostJson. The thread to delete and the
				// device both travel only in the query string.
				string result = await service.PostJson(PostPayload.Empty);

				return service.ParseResponse<DBReturnStatus>(result);
			}
			catch (System.Exception ex)
			{
				return DBReturnStatus.FromException(ex);
			}
		}

		/// <summary>
		/// Follows the same pattern as InsertThread, but the body is a ComThreadMessageModel tied
		/// to an existing threadId instead of a union id.
		/// </summary>
		public static async Task<DBReturnStatus> InsertThreadMessage(int threadId, long personId, string messageText, ImageStream imageStream = null)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Communication", "InsertThreadMessage"), Lib.TaltenexWebApi);
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
				var comThreadModel = new ComThreadMessageModel
				{
					ThreadId = threadId,
					PersonId = personId,
					MessageText = messageText,
					ImageStream = imageStream,
				};
				string result = await service.Post(comThreadModel);

				return service.ParseResponse<DBReturnStatus>(result);
			}
			catch (System.Exception ex)
			{
				return DBReturnStatus.FromException(ex);
			}
		}

		/// <summary>
		/// Follows the same GET-and-parse pattern as GetThreadList. It returns the referee unions
		/// for personId, or null on a parse failure or an exception.
		/// </summary>
		public static async Task<List<UnionBaseModel>> GetRefereeUnionList(long personId)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Communication", "GetRefereeUnionList"), Lib.TaltenexWebApi);
				service.AddQueryStringParameter("personId", (decimal)personId);
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
				string result = await service.Get();

				var serviceResult = new ServiceResult<UnionBaseModel>(service.ParseResponse<List<UnionBaseModel>>(result));
				return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
			}
			catch
			{
				return null;
			}
		}
	}
}
