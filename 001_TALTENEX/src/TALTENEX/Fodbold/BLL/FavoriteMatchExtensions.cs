/*
 * Joins a favorite match's row and pool names into one comma-separated label, skipping names with
 * no visible characters.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed;

using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class FavoriteMatchExtensions
    {
        #region Methods

        public static string RowPool(this FavoriteMatch item)
        {
            var additionalText = "";
            if (item.RowName.HasVisibleCharacters())
            {
                additionalText += $"{item.RowName}, ";
            }
            if (item.PoolName.HasVisibleCharacters())
            {
                additionalText += $"{item.PoolName}, ";
            }
            // Trim removes the trailing space, then TrimEnd drops the last comma. With neither
            // name present the result is an empty string.
            return additionalText.Trim().TrimEnd(',');
        }

        #endregion
    }
}
