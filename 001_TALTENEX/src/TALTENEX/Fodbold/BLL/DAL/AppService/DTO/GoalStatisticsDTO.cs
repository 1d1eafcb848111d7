/*
 * Parses app-service XML into goal statistics records holding an optional minute, an optional
 * minute interval and an event type id. ParseSingle wraps a single record in a ServiceResult and
 * turns exceptions into a failed result. ParseList returns a plain list, or null if the text
 * cannot be parsed. GetList reads every GoalStatistics element below the given element and keeps
 * the ones GetSingle converts.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

public class GoalStatisticsDTO : BaseDTO
{
    public int? Minute { get; set; }

    public int? MinuteInterval { get; set; }

    public int EventTypeId { get; set; }

    public static ServiceResult<GoalStatisticsDTO> ParseSingle(string xml)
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

    public static GoalStatisticsDTO? GetSingle(XContainer xc)
    {
        try
        {
            // Minute and MinuteInterval are nullable ints filled through GetNullableInt, while
            // EventTypeId is a plain int read with GetInt. A failure on any of the three makes the
            // method return null.
            return new()
            {
                Minute = xc.Element("Minute").GetNullableInt(),
                MinuteInterval = xc.Element("MinuteInterval").GetNullableInt(),
                EventTypeId = xc.Element("EventTypeId").GetInt()
            };
        }
        catch
        {
            return null;
        }
    }

    public static List<GoalStatisticsDTO>? ParseList(string xml)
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

    public static List<GoalStatisticsDTO>? GetList(XElement xe)
    {
        try
        {
            List<GoalStatisticsDTO> lgsd = new();

            if (xe != null)
            {
                foreach (XElement xeGoalStatisticsDTO in xe.Descendants("GoalStatistics"))
                {
                    GoalStatisticsDTO? gsd = GetSingle(xeGoalStatisticsDTO);

                    if (gsd != null)
                    {
                        lgsd.Add(gsd);
                    }
                }
            }

            return lgsd;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
