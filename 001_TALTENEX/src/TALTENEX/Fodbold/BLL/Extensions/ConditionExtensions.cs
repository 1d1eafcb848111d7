/*
 * Builds the Danish description of a terms or privacy condition, with its version number and its
 * creation date written with Danish month names.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Helper;

namespace TALTENEX.Fodbold.BLL.Extensions
{
    public static class ConditionExtensions
    {
        public static string VersionDescription(this Condition condition)
        {
            return "Dette er TALTENEX gældende privatlivs-politik. (" + VersionDateString(condition) + "). Ved spørgsmål og klager ret henvendelse til TALTENEX.";
        }

        public static string VersionDateString(this Condition condition)
        {
            // Month is 1-based, so it is reduced by one to index DanishMonthNames. Day 5 of month
            // 3 gives "5. marts", followed by the year.
            var dateString = $"{condition.Created.Day}. {DateHelper.DanishMonthNames[condition.Created.Month - 1].ToLower()} {condition.Created.Year}";
            return "Version " + condition.Version + ", " + dateString;
        }
    }
}
