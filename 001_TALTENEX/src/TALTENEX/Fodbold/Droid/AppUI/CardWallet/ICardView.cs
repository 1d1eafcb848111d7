// Marks a wallet card view (CardViewBase and the card types built on it).
namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
    public interface ICardView
    {
    }
}
