/*
 * Maps team activity file elements (id, file name and path) from service XML into small DTOs.
 * GetSingle builds one file, GetList collects every TeamActivityFile element below a container,
 * and ParseSingle/ParseList wrap these for a raw XML string inside a ServiceResult.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	public class HOTeamActivityFileDTO : BaseDTO
	{
		public int Id { get; set; }
		public string FileName { get; set; }
		public string FilePath { get; set; }

		#region Parse static

		public static ServiceResult<HOTeamActivityFileDTO> ParseSingle(string xml)
		{
			try
			{
				XDocument xdoc = XDocument.Parse(xml);
				return new ServiceResult<HOTeamActivityFileDTO>(HOTeamActivityFileDTO.GetSingle(xdoc.Root.StripNameSpaces()));
			}
			catch(Exception ex)
			{
				// An XML syntax error comes back as a failed result carrying the exception, not as
				// a thrown exception.
				return new ServiceResult<HOTeamActivityFileDTO>(false, ex);
			}
		}

		public static ServiceResult<HOTeamActivityFileDTO> ParseList(string xml)
		{
			try
			{
				XDocument xdoc = XDocument.Parse(xml);
				return new ServiceResult<HOTeamActivityFileDTO>(HOTeamActivityFileDTO.GetList(xdoc.Root.StripNameSpaces()));
			}
			catch(Exception ex)
			{
				return new ServiceResult<HOTeamActivityFileDTO>(false, ex);
			}
		}

		#endregion

		public static HOTeamActivityFileDTO GetSingle(XContainer xc)
		{
			try
			{
				// A missing element yields null, as does any exception while reading its children.
				if (xc == null)
					return null;

				return new HOTeamActivityFileDTO()
				{
					Id = xc.Element("Id").GetInt(),
					FileName = xc.Element("FileName").GetString(),
					FilePath = xc.Element("FilePath").GetString()
				};
			}
			catch
			{
				return null;
			}
		}

		public static List<HOTeamActivityFileDTO> GetList(XElement xe)
		{
			try
			{
				List<HOTeamActivityFileDTO> listOutput = new List<HOTeamActivityFileDTO>();

				// Descendants matches at any depth. If xe is null the foreach throws, and the
				// catch turns that into a null result rather than an empty list.
				foreach (var xa in xe?.Descendants("TeamActivityFile"))
				{
					// GetSingle can return null, so the list may hold null entries.
					listOutput.Add(HOTeamActivityFileDTO.GetSingle(xa));
				}

				return listOutput;
			}
			catch
			{
				return null;
			}
		}
	}
}
