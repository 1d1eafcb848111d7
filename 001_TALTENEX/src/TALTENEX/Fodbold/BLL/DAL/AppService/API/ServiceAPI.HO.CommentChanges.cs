/*
 * Adds or deletes an activity comment through the "InsertHOComment" and "DeleteHOComment"
 * procedures. Unlike most calls here they always return a DBReturnDTO: read from the body when the
 * HTTP status was OK, built from the HTTP response message otherwise, and built from the exception
 * when the call throws. The comment text is base64url-encoded before sending.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
	public static partial class ServiceAPI
	{
		public static partial class HO
		{
			public static async Task<DBReturnDTO> InsertHOComment(int activityId, long personId, string comment, bool isPrivate, int userId, int parentId = 0)
			{
				try
				{
					const string SP = "InsertHOComment";

					var service = new ServiceProxy<string>(SP);

					var payload = new PostPayload();
					payload.AddItem("Activity", activityId.ToString());
					payload.AddItem("Person", personId.ToString());
					payload.AddItem("User", userId.ToString());
					payload.AddItem("IsPrivate", isPrivate.ToString());
					payload.AddItem("Comment", comment.ToBase64UrlEncoded());

					// ParentId is only sent when positive, so the default 0, or any negative
					// value, leaves the key out of the payload entirely.
					if (parentId > 0)
					{
						payload.AddItem("ParentId", parentId.ToString());
					}

					var response = await service.Post(payload);
					System.Console.WriteLine(response);

					// ResponseOK picks the source: the body is only parsed for a success status,
					// while an error status is described from the HTTP response message itself.
					return service.ResponseOK
						? DBReturnDTO.FromResponse(response)
						: DBReturnDTO.FromHttpResponseMessage(service.ResponseMessage);
				}
				catch (Exception e)
				{
					return DBReturnDTO.FromException(e);
				}
			}

			public static async Task<DBReturnDTO> DeleteHOComment(int commentId, int userId)
			{
				try
				{
					const string SP = "DeleteHOComment";

					var service = new ServiceProxy<string>(SP);
					// The comment id and the user id are sent in this order as GET request
					// parameters.
					service.AddRequestParameter(commentId);
					service.AddRequestParameter(userId);

					var response = await service.Get();
					System.Console.WriteLine(response);

					return service.ResponseOK
						? DBReturnDTO.FromResponse(response)
						: DBReturnDTO.FromHttpResponseMessage(service.ResponseMessage);
				}
				catch (Exception e)
				{
					// The exception is turned into a DBReturnDTO, so a failure reaches the caller
					// in the same shape as a server error.
					return DBReturnDTO.FromException(e);
				}
			}
		}
	}
}
