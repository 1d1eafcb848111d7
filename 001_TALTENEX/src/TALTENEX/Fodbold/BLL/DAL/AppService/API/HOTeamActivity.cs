/*
 * Reads team activities, a single activity and activity types from the web API's TeamActivity
 * controller. Each call builds a route from the controller name and its own method name, adds the
 * device id and its filters as query string parameters, sends a GET and parses the JSON into
 * models. The two list calls also fill in each item's display fields after parsing. Every call
 * returns null both on parse failure and on any exception, so callers cannot tell the two apart.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
	public static partial class ServiceAPI
	{
		#region TeamActivity

		public static partial class HOTeamActivity
		{
			/// <summary>
			/// For example ("TeamActivity", "GetTeamActivity") gives
			/// "TeamActivity/GetTeamActivity".
			/// </summary>
			private static string ApiMethod(string controllerName, string methodName) => $"{controllerName}/{methodName}";

			public static async Task<List<TeamActivityListModel>> GetTeamActivityList(int teamId, Guid clubGuid, decimal personId, bool isCoach, bool all, DateTime fromDate)
			{
				try
				{
					var service = new ServiceProxy<string>(ApiMethod("TeamActivity", nameof(GetTeamActivityList)), Lib.TaltenexWebApi);
					service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
					service.AddQueryStringParameter("teamId", teamId);
					service.AddQueryStringParameter("clubId", clubGuid);
					service.AddQueryStringParameter("personId", personId);
					service.AddQueryStringParameter("isCoach", isCoach);
					service.AddQueryStringParameter("all", all);
					// The date travels as its tick count (100-nanosecond steps since 0001-01-01),
					// cast to decimal, so the server gets a plain number in place of a formatted
					// date string.
					service.AddQueryStringParameter("fromDate", (decimal)fromDate.Ticks);

					var response = await service.Get();
					var resultDTO = new ServiceResult<TeamActivityListModel>(service.ParseResponse<List<TeamActivityListModel>>(response));
					// Both checks are needed: a parsed reply can still carry no list, and the
					// ForEach below would throw on null.
					if (resultDTO.Parsed && resultDTO.List != null)
					{
						resultDTO.List.ForEach(x =>
						{
							// Role and TypeDisplayName are not set by parsing; they are derived
							// here from the raw ids. A TypeId with no named TeamActivityType
							// member shows up as its number, e.g. "7".
							x.Role = x.RoleId.ToEnum<TeamRole>();
							x.TypeDisplayName = ((TeamActivityType)x.TypeId).ToString();
						});

						return resultDTO.List;
					}
					// A parse failure or a null list gives null; an empty list from the server is
					// returned as an empty list.
					return null;
				}
				catch
				{
					return null;
				}
			}

            /// <summary>
            /// Same parsing and enrichment as GetTeamActivityList, but the only filters are the
            /// device and the person.
            /// </summary>
            public static async Task<List<TeamActivityListModel>> GetTeamActivityAllList(decimal personId)
			{
				try
				{
					var service = new ServiceProxy<string>(ApiMethod("TeamActivity", nameof(GetTeamActivityAllList)), Lib.TaltenexWebApi);
					service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
					service.AddQueryStringParameter("personId", personId);

					var response = await service.Get();
					var resultDTO = new ServiceResult<TeamActivityListModel>(service.ParseResponse<List<TeamActivityListModel>>(response));
					if (resultDTO.Parsed && resultDTO.List != null)
					{
						resultDTO.List.ForEach(x =>
						{
							x.Role = x.RoleId.ToEnum<TeamRole>();
							x.TypeDisplayName = ((TeamActivityType)x.TypeId).ToString();
						});

						return resultDTO.List;
					}
					
					return null;
				}
				catch
				{
					return null;
				}
			}

			public static async Task<TeamActivityModel> GetTeamActivity(int activityId)
			{
				try
				{
					var service = new ServiceProxy<string>(ApiMethod("TeamActivity", nameof(GetTeamActivity)), Lib.TaltenexWebApi);
					service.AddQueryStringParameter("id", activityId);
					service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

					var response = await service.Get();
					var resultDTO = new ServiceResult<TeamActivityModel>(service.ParseResponse<TeamActivityModel>(response));
					// SingleOrDefault hands back the one parsed model, with null returned when
					// parsing failed.
					return resultDTO.Parsed ? resultDTO.SingleOrDefault : null;
				}
				catch
				{
					return null;
				}
			}

			public static async Task<List<TypeModel>> GetTeamActivityTypeList(int teamId, Guid clubGuid)
			{
				try
				{
					var service = new ServiceProxy<string>(ApiMethod("TeamActivity", nameof(GetTeamActivityTypeList)), Lib.TaltenexWebApi);
					service.AddQueryStringParameter("teamId", teamId);
					service.AddQueryStringParameter("clubId", clubGuid);
					service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

					var response = await service.Get();
					var resultDTO = new ServiceResult<TypeModel>(service.ParseResponse<List<TypeModel>>(response));
					// Type models are returned as parsed, with no enrichment step like the
					// activity lists.
					return resultDTO.Parsed ? resultDTO.ListOrDefault : null;
				}
				catch
				{
					return null;
				}
			}
		}
		#endregion
	}
}
