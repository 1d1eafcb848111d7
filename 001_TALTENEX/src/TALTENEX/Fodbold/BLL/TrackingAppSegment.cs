/*
 * Tracking segments with explicit values 0 to 31 and no gaps, None being 0; members may be
 * reordered without changing numbers, but a new one needs an unused value, next 32.
 */
namespace TALTENEX.Fodbold.BLL
{
    public enum TrackingAppSegment
    {
        None = 0,
        KK = 1,
        LH = 2,
        HK = 3,
        TK = 4,
        TU = 5,
        KA = 6,
        IN = 7,
        FL = 8,
        IS = 9,
        AK = 10,
        VK = 11,
        MH = 12,
        NH = 13,
        OB = 14,
        DG = 15,
        US = 16,
        BC = 17,
        FP = 18,
        MS = 19,
        WA = 20,
        AT = 21,
        KO = 22,
        DI = 23,
        CMS = 24,
        KU = 25,
        NS = 26,
        NL = 27,
        Referee = 28,
        TeamStatistics = 29,
        HOClubActivities = 30,
        ClubActivities = 31,
    }
}
