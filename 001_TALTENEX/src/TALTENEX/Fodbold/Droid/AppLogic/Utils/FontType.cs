// The kind of font file an asset font is stored as.
namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public enum FontType
    {
        TrueType,
        OpenType
    }
}
