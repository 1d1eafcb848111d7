// Plain Android stand-in (stubs/): the platform's own resource ids (android.R), with Android's values.
namespace Android
{
    public sealed partial class Resource
    {
        public sealed partial class Attribute
        {
            public const int Gravity = 16842927;
        }
    }
}
