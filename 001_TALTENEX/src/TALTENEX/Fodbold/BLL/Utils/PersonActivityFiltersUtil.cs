/*
 * Persists the selected person-activity filters as comma-joined strings in CoreSettings and reads
 * them back as string lists, with one setting for activity types and one for persons.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class PersonActivityFiltersUtil
    {
        public static List<string> GetTypeFilters()
        {
            var filterText = CoreSettings.GetSelectedPersonActivityTypeFilters();
            if(filterText == null)
            {
                return new List<string>();
            }
            
            // Empty entries are dropped, so a stored "" gives an empty list and "3,,7" gives ["3",
            // "7"].
            return filterText.Split(",", StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static List<string> GetPersonFilters()
        {
            var filterText = CoreSettings.GetSelectedPersonActivityPersonFilters();
            if (filterText == null)
            {
                return new List<string>();
            }

            return filterText.Split(",", StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Stores each tag's Payload as text; for example, payloads 3 and 7 become "3,7". A null
        /// list leaves the stored value unchanged, while an empty list stores "".
        /// </summary>
        public static void UpdateTypeFilters(List<TagModel> tags)
        {
            if(tags == null)
            {
                return;
            }

            var values = string.Join(",", tags.Select(x => x.Payload.ToString()));
            CoreSettings.SetSelectedPersonActivityTypeFilters(values);
        }

        public static void UpdatePersonFilters(List<TagModel> tags)
        {
            if (tags == null)
            {
                return;
            }

            var values = string.Join(",", tags.Select(x => x.Payload.ToString()));
            CoreSettings.SetSelectedPersonActivityPersonFilters(values);
        }

        /// <summary>
        /// Stores empty strings rather than null, and both getters read those back as empty lists.
        /// </summary>
        public static void ClearFilters()
        {
            UpdatePersonFilters(new List<TagModel>());
            UpdateTypeFilters(new List<TagModel>());
        }
    }
}
