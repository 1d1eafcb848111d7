/*
 * Converts between the Gender and FodaGender enums and gives Danish display labels for both. The
 * conversions are not symmetric: ToLegacyGender maps unmatched values to Undefined, while
 * ToFodaGender turns every value other than Female, Undefined included, into Male.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class GenderExtensions
    {
        #region Methods

        public static Gender ToLegacyGender(this FodaGender g)
        {
            if (g == FodaGender.Female)
            {
                return Gender.Female;
            }
            else if (g == FodaGender.Male)
            {
                return Gender.Male;
            }
            else
            {
                return Gender.Undefined;
            }
        }

        public static FodaGender ToFodaGender(this Gender g)
        {
            if (g == Gender.Female)
            {
                return FodaGender.Female;
            }
            else
            {
                return FodaGender.Male;
            }
        }

        public static string TournamentSearchDisplayName(this Gender g)
        {
            if (g == Gender.Female)
            {
                return "Kvinder/piger";
            }
            else if (g == Gender.Male)
            {
                return "Herrer/drenge";
            }
            else
            {
                // Any value other than Female or Male, such as Undefined, gets the unknown label.
                return "Ukendt";
            }
        }

        public static string DisplayName(this FodaGender g)
        {
            if (g == FodaGender.Female)
            {
                return "Kvinder/piger";
            }
            else
            {
                // Like ToFodaGender, this gives every non-Female value the male label, so there is
                // no unknown text here.
                return "Herrer/drenge";
            }
        }

        #endregion
    }
}
