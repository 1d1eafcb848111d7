/*
 * Builds cascading choice lists for a practice-match form from tournament rows: divisions for a
 * union and gender, then levels for a chosen division, then field types for a chosen level. Each
 * step filters the rows on every earlier choice and keeps one entry per Id. Each step returns null
 * when the rows are null or empty. The overloads that take models turn a null model into id 0, so
 * they then match only rows whose id is 0.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels.PracticeMatch
{
    public static class PracticeMatchUtils
    {
        public static DivisionModel[]? GetClubDivisions(IEnumerable<RowTournament>? rowTournaments, int unionId, PersonGender gender)
        {
            if (rowTournaments.NotNullAndAny())
            {
                // Keeps the first division seen for each Id and orders the result by Sort.
                // Example: rows for A (Id 2, Sort 5), B (Id 1, Sort 9) and A again give [A, B].
                var divisions = rowTournaments.Where(x => x.UnionId == unionId && x.Gender.Id == gender.Id)?
                    .Select(x => x.Division)
                    .DistinctBy(x => x.Id)
                    .OrderBy(x => x.Sort);

                // When rows exist but none match, the result is an empty array rather than null.
                return divisions?.ToArray();
            }

            return null;
        }

        public static Level[]? GetLevels(IEnumerable<RowTournament>? rowTournaments, int unionId, DivisionModel? division, PersonGender? gender)
        {
            return GetLevels(rowTournaments, unionId, division?.Id ?? 0, gender?.Id ?? 0);
        }

        public static Level[]? GetLevels(IEnumerable<RowTournament>? rowTournaments, int unionId, int divisionId, int genderId)
        {
            if (rowTournaments.NotNullAndAny())
            {
                // Levels are ordered by Id, not by a sort value.
                var levels = rowTournaments.Where(x => x.UnionId == unionId && x.Division.Id == divisionId && x.Gender.Id == genderId)?
                    .Select(x => x.Level)
                    .DistinctBy(x => x.Id)
                    .OrderBy(x => x.Id);

                return levels?.ToArray();
            }

            return null;
        }

        public static FieldType[]? GetFieldTypes(IEnumerable<RowTournament>? rowTournaments, int unionId, DivisionModel? division, PersonGender? gender, Level? level)
        {
            return GetFieldTypes(rowTournaments, unionId, division?.Id ?? 0, gender?.Id ?? 0, level?.Id ?? 0);
        }

        public static FieldType[]? GetFieldTypes(IEnumerable<RowTournament>? rowTournaments, int unionId, int divisionId, int genderId, int levelId)
        {
            if (rowTournaments.NotNullAndAny())
            {
                // Field types are not sorted; each one keeps the position of its first matching
                // row.
                var fieldTypes = rowTournaments.Where(x => x.UnionId == unionId && x.Division.Id == divisionId && x.Gender.Id == genderId && x.Level.Id == levelId)?
                    .Select(x => x.FieldType)
                    .DistinctBy(x => x.Id)
                    .DistinctBy(x => x.Id);

                return fieldTypes?.ToArray();
            }

            return null;
        }
    }
}
