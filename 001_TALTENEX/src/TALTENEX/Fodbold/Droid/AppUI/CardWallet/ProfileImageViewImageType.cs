// Which picture a card's profile image view shows: the person's own photo or the placeholder.
namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
    public enum ProfileImageViewImageType
    {
        Placeholder,
        Photo
    }
}
