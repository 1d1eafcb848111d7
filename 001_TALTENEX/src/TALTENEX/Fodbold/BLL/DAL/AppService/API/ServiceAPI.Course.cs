/*
 * Reads a person's course data by two routes: completed courses through a payload posted to a
 * named service method, and coach licenses through a GET on the Course route of the TaltenexWebApi
 * base. Both log exceptions with SSLogger but fall back differently.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

using System.Collections.Generic;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

public static partial class ServiceAPI
{
	public static class Course
	{
		public static async Task<List<CourseDTO>> GetCompletedCourseList(long personId, int type)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>("GetCompletedCourseList");
				var payload = new PostPayload();
				payload.AddItem("Person", personId);
				payload.AddItem("Type", type);

				string result = await service.Post(payload);
				System.Console.WriteLine(result);
				// A failed parse and an exception both give null here, so callers must handle a
				// null list.
				ServiceResult<CourseDTO> serviceResult = CourseDTO.ParseList(result);
                if (serviceResult.Parsed)
					return serviceResult.List;
				else
					return null;
			}
			catch (System.Exception ex)
			{
				System.SSLogger.Log($"Exception in ServiceAPI.Course.GetCompletedCourseList -> Person: {personId} -> Type: {type} -> Exception: {ex.Message}");
				return null;
			}
		}

		public static async Task<List<CoachLicenseDTO>> GetCoachLicenses(long personId)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>("Course/GetCoachLicenses", Lib.TaltenexWebApi);
				service.AddQueryStringParameter("personId", (decimal)personId);
				// The device id comes from GetDeviceID(), where the Communication calls read
				// GetDevice().ID.
				service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDeviceID());
				string result = await service.Get();
				System.Console.WriteLine(result);

				// Unlike the course list, this method never returns null. A null parse result or
				// any exception yields an empty list.
				return service.ParseResponse<List<CoachLicenseDTO>>(result) ?? new List<CoachLicenseDTO>();
			}
			catch (System.Exception ex)
			{
				System.SSLogger.Log($"Exception in ServiceAPI.Course.GetCoachLicenses -> Exception: {ex.Message}");
				return new List<CoachLicenseDTO>();
			}
		}
	}
}
