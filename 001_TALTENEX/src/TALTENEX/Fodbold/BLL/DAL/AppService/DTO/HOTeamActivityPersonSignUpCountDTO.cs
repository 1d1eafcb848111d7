/*
 * Reads per-status sign-up counts for an activity from service XML. GetSingle parses one element
 * and gives it a Priority from its status kind, and GetList collects every
 * TeamActivityPersonSignUpCount element found anywhere below the given one.
 */
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	public class HOTeamActivityPersonSignUpCountDTO
	{
		public int Count { get; set; }
		public bool IsConfirmed { get; set; }
		public HOTeamActivitySignUpStatusDTO SignUpStatus { get; set; }
		/// <summary>
		/// Set only from SignUpStatus.Kind in GetSingle, not read from the XML.
		/// </summary>
		public int Priority { get; set; }

		public static HOTeamActivityPersonSignUpCountDTO GetSingle(XElement xe)
		{
			try
			{
				HOTeamActivityPersonSignUpCountDTO singleOutput = new HOTeamActivityPersonSignUpCountDTO();
				singleOutput.Count = xe.Element("Count").GetInt();
				singleOutput.IsConfirmed = xe.Element("IsConfirmed").GetBoolean();
				singleOutput.SignUpStatus = new HOTeamActivitySignUpStatusDTO(xe.Element("SignUpStatus"));

				// Kinds rank from Undefined 1 through Unsubscribed 5; any kind not listed gets 0,
				// which orders it before all of them when sorted ascending.
				switch (singleOutput.SignUpStatus.Kind)
				{
					case HOTeamActivitySignUpStatusDTO.StatusKind.Undefined:
						singleOutput.Priority = 1;
						break;
					case HOTeamActivitySignUpStatusDTO.StatusKind.Available:
						singleOutput.Priority = 2;
						break;
					case HOTeamActivitySignUpStatusDTO.StatusKind.Selected:
						singleOutput.Priority = 3;
						break;
					case HOTeamActivitySignUpStatusDTO.StatusKind.Subscribed:
						singleOutput.Priority = 4;
						break;
					case HOTeamActivitySignUpStatusDTO.StatusKind.Unsubscribed:
						singleOutput.Priority = 5;
						break;
					case HOTeamActivitySignUpStatusDTO.StatusKind.RegisteredCoaches:
						// int.MaxValue puts coach counts after every other kind under an ascending
						// sort by Priority.
						singleOutput.Priority = int.MaxValue;
						break;
					default:
						singleOutput.Priority = 0;
						break;
				}
				return singleOutput;
			}
			catch
			{
				// Any failure, including a missing element, yields null for that item.
				return null;
			}
		}

		public static List<HOTeamActivityPersonSignUpCountDTO> GetList(XElement xe)
		{
			try
			{
				List<HOTeamActivityPersonSignUpCountDTO> listOutput = new List<HOTeamActivityPersonSignUpCountDTO>();

				foreach (var xa in xe.Descendants("TeamActivityPersonSignUpCount"))
				{
					// Failed items are added as null rather than skipped, unlike the person list
					// parser; a null xe throws and makes the whole result null.
					listOutput.Add(HOTeamActivityPersonSignUpCountDTO.GetSingle(xa));
				}

				return listOutput;
			}
			catch(Exception)
			{
				return null;
			}
		}
	}
}
