/*
 * Contract for a list section header carrying a settable index and title.
 */
namespace TALTENEX.Fodbold.Droid.AppLogic.UI;

public interface IListSectionHeader
{
    int Index { get; set; }
    string Title { get; set; }
}
