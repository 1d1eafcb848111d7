/*
 * Declares a type with no members beyond an empty parameterless constructor.
 */
namespace TALTENEX.Fodbold.Droid.Sandbox
{
    public class MixedListTilesFragment
    {
        public MixedListTilesFragment()
        {
        }
    }
}
