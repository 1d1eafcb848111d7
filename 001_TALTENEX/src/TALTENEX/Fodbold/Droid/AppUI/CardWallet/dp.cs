// Fixed layout sizes of the wallet cards: a zero size lets a weighted linear layout share out the space.
namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
    internal static class dp
    {
        public const int zero = 0;
    }
}
