/*
 * Queries the Exercise controller of the TaltenexWebApi base for themes, sub-themes, exercise
 * divisions, exercises and trainings. Each method sends a GET to a route and parses the response
 * as a list into a ServiceResult. It returns that result when parsed, otherwise a new
 * ServiceResult built from a ServiceResponseException. None of these methods catch, so request or
 * parse exceptions reach the caller instead of becoming null as they do in the other ServiceAPI
 * groups.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

public static partial class ServiceAPI
{
	public static partial class Exercise
	{
		/// <summary>
		/// Callers detect failure from the returned result rather than from null. A failed parse is
		/// replaced by a result that carries a ServiceResponseException.
		/// </summary>
		public static async Task<ServiceResult<ExerciseThemeDTO>> GetListTheme()
		{
			ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Exercise", "GetListTheme"), Lib.TaltenexWebApi);
			string result = await service.Get();
			var serviceResult = new ServiceResult<ExerciseThemeDTO>(service.ParseResponse<List<ExerciseThemeDTO>>(result));

			return serviceResult.Parsed
				? serviceResult
				: new ServiceResult<ExerciseThemeDTO>(new ServiceResponseException());
		}

		/// <summary>
		/// Sub-themes come from the GetListUnderTheme route, with the same fallback on a failed
		/// parse.
		/// </summary>
		public static async Task<ServiceResult<ExerciseSubThemeDTO>> GetListUnderTheme()
		{
			ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Exercise", "GetListUnderTheme"), Lib.TaltenexWebApi);
			string result = await service.Get();
			var serviceResult = new ServiceResult<ExerciseSubThemeDTO>(service.ParseResponse<List<ExerciseSubThemeDTO>>(result));

			return serviceResult.Parsed
				? serviceResult
				: new ServiceResult<ExerciseSubThemeDTO>(new ServiceResponseException());
		}

		/// <summary>
		/// Exercise divisions use the same pattern; the list parses into ExerciseDivision items
		/// rather than a DTO type.
		/// </summary>
		public static async Task<ServiceResult<ExerciseDivision>> GetListExerciseDivision()
		{
			ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Exercise", "GetListExerciseDivision"), Lib.TaltenexWebApi);
			string result = await service.Get();
			var serviceResult = new ServiceResult<ExerciseDivision>(service.ParseResponse<List<ExerciseDivision>>(result));

			return serviceResult.Parsed
				? serviceResult
				: new ServiceResult<ExerciseDivision>(new ServiceResponseException());
		}

		/// <summary>
		/// The route name is GetListExercise. Every filter is optional: a zero or negative id, or a
		/// name without visible characters, is left out of the query. For example, name "  ",
		/// divisionId 4, themeId 0 and isFutsal true send userId, divisionId=4 and sourceId=3, plus
		/// deviceId if it is above zero.
		/// </summary>
		public static async Task<ServiceResult<ExerciseDTO>> GetExerciseList(string name, int divisionId, int themeId, int underThemeId, int userId, int deviceId, bool isFutsal = false)
		{
			ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Exercise", "GetListExercise"), Lib.TaltenexWebApi);
			// userId is always sent, even when it is zero.
			service.AddQueryStringParameter("userId", userId);
			if (deviceId > 0)
			{
				service.AddQueryStringParameter("deviceId", deviceId);
			}
			if (name.HasVisibleCharacters())
			{
				service.AddQueryStringParameter("name", name);
			}
			if (divisionId > 0)
			{
				service.AddQueryStringParameter("divisionId", divisionId);
			}
			if (themeId > 0)
			{
				service.AddQueryStringParameter("themeId", themeId);
			}
			if (underThemeId > 0)
			{
				service.AddQueryStringParameter("underThemeId", underThemeId);
			}
			if (isFutsal)
			{
				// isFutsal only adds sourceId=3; when it is false, no sourceId is sent at all.
				service.AddQueryStringParameter("sourceId", 3);
			}

			string result = await service.Get();
			var serviceResult = new ServiceResult<ExerciseDTO>(service.ParseResponse<List<ExerciseDTO>>(result));

			return serviceResult.Parsed
				? serviceResult
				: new ServiceResult<ExerciseDTO>(new ServiceResponseException());
		}

		/// <summary>
		/// Uses the same filter rules as GetExerciseList against the GetListTraining route, but has
		/// no futsal option, so sourceId is never sent.
		/// </summary>
		public static async Task<ServiceResult<ExerciseTrainingDTO>> GetExerciseTrainingList(string name, int divisionId, int themeId, int underThemeId, int userId, int deviceId)
		{
			ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Exercise", "GetListTraining"), Lib.TaltenexWebApi);
			service.AddQueryStringParameter("userId", userId);
			if (deviceId > 0)
			{
				service.AddQueryStringParameter("deviceId", deviceId);
			}
			if (name.HasVisibleCharacters())
			{
				service.AddQueryStringParameter("name", name);
			}
			if (divisionId > 0)
			{
				service.AddQueryStringParameter("divisionId", divisionId);
			}
			if (themeId > 0)
			{
				service.AddQueryStringParameter("themeId", themeId);
			}
			if (underThemeId > 0)
			{
				service.AddQueryStringParameter("underThemeId", underThemeId);
			}

			string result = await service.Get();
			var serviceResult = new ServiceResult<ExerciseTrainingDTO>(service.ParseResponse<List<ExerciseTrainingDTO>>(result));

			return serviceResult.Parsed
				? serviceResult
				: new ServiceResult<ExerciseTrainingDTO>(new ServiceResponseException());
		}

		public static async Task<ServiceResult<UserExerciseTrainingDTO>> GetListOfUsersExerciseTraining(int userId, int deviceId, bool isFutsal = false)
		{
			ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Exercise", "GetListOfUsersExerciseTraining"), Lib.TaltenexWebApi);
			service.AddQueryStringParameter("userId", userId);
			// Here deviceId is sent unconditionally, unlike the two list queries, which drop it
			// when it is not above zero.
			service.AddQueryStringParameter("deviceId", deviceId);
			if (isFutsal)
			{
				// As in GetExerciseList, futsal adds sourceId=3 and otherwise no source is sent.
				service.AddQueryStringParameter("sourceId", 3);
			}

			string result = await service.Get();

			var serviceResult = new ServiceResult<UserExerciseTrainingDTO>(service.ParseResponse<List<UserExerciseTrainingDTO>>(result));

			return serviceResult.Parsed
				? serviceResult
				: new ServiceResult<UserExerciseTrainingDTO>(new ServiceResponseException());
		}
	}
}
