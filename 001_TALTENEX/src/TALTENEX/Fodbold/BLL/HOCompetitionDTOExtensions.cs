/*
 * Builds display text for a competition: a row-and-pool label and a multi-line stadium address.
 * The address includes only fields with visible characters, so blank parts leave no empty lines.
 */
using System.Text;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class HOCompetitionDTOExtensions
    {
        #region Methods

        public static string RowPoolText(this HOCompetitionDTO competition)
        {
            // Both names are used as they are, so a missing one still leaves the " - " separator
            // in place.
            return string.Format("{0} - {1}", competition.RowName, competition.PoolName);
        }

        public static string StadiumInfoText(this HOCompetitionDTO competition)
        {
            if (competition.Stadium != null)
            {
                var stadium = competition.Stadium;
                var str = new StringBuilder();

                if (stadium.Name.HasVisibleCharacters())
                {
                    str.AppendLine(stadium.Name);
                }
                if (stadium.Address.HasVisibleCharacters())
                {
                    str.AppendLine(stadium.Address);
                }
                if (stadium.LocalCity.HasVisibleCharacters())
                {
                    str.AppendLine(stadium.LocalCity);
                }

                // Zip and city share one line when both exist. Otherwise whichever one is present
                // gets a line of its own.
                if (stadium.Zip.HasVisibleCharacters() && stadium.City.HasVisibleCharacters())
                {
                    str.AppendLineWithFormat("{0} {1}", stadium.Zip, stadium.City);
                }
                else if (stadium.Zip.HasVisibleCharacters())
                {
                    str.AppendLine(stadium.Zip);
                }
                else if (stadium.City.HasVisibleCharacters())
                {
                    str.AppendLine(stadium.City);
                }

                // Trim drops the line break after the last line. A stadium with no usable fields
                // yields an empty string, while a null stadium yields null.
                return str.ToString().Trim();
            }

            return null;
        }

        #endregion
    }
}
