// The image consent types of the passport's image page, by their service type id.
namespace TALTENEX.Fodbold.Droid.AppUI.Passport
{
    public enum PicrureAcceptence
    {
        TALTENEX = 1,
        Club = 2
    }
}
