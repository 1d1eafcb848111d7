/*
 * Parses app-service XML into per-formation result records: a name, won, drawn and lost counts,
 * and a priority. ParseSingle wraps one record in a ServiceResult. ParseList returns a plain list,
 * or null when parsing fails, and passes no exception back. GetList gathers FormationStatistics
 * elements at any depth below the given element and keeps only those GetSingle could read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

public class FormationStatisticsDTO : BaseDTO
{
    public string? Name { get; set; }

    public int Wons { get; set; }

    public int Draws { get; set; }

    public int Losses { get; set; }

    public int Priority { get; set; }

    public static ServiceResult<FormationStatisticsDTO> ParseSingle(string xml)
    {
        try
        {
            return new(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
        }
        catch (Exception ex)
        {
            return new(false, ex);
        }
    }

    public static FormationStatisticsDTO? GetSingle(XContainer xc)
    {
        try
        {
            return new()
            {
                Name = xc.Element("Name").GetString(),
                Wons = xc.Element("Wons").GetInt(),
                Draws = xc.Element("Draws").GetInt(),
                Losses = xc.Element("Losses").GetInt(),
                Priority = xc.Element("Priority").GetInt()
            };
        }
        catch
        {
            return null;
        }
    }

    public static List<FormationStatisticsDTO>? ParseList(string xml)
    {
        try
        {
            return GetList(XDocument.Parse(xml).Root.StripNameSpaces());
        }
        catch
        {
            return null;
        }
    }

    public static List<FormationStatisticsDTO>? GetList(XElement xe)
    {
        try
        {
            List<FormationStatisticsDTO> lfsd = new();

            // A null element gives an empty list rather than null, so GetList returns null only
            // when an exception is thrown inside the try.
            if (xe != null)
            {
                foreach (XElement xeFormationStatisticsDTO in xe.Descendants("FormationStatistics"))
                {
                    FormationStatisticsDTO? fsd = GetSingle(xeFormationStatisticsDTO);

                    // Records that GetSingle could not read come back as null and are skipped, so
                    // one bad element does not drop the others.
                    if (fsd != null)
                    {
                        lfsd.Add(fsd);
                    }
                }
            }

            return lfsd;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
