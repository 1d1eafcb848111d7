// Plain Android stand-in (stubs/): the platform's own resource ids (android.R), with Android's values.
namespace Android
{
    public sealed partial class Resource
    {
        public sealed partial class Attribute
        {
            public const int Gravity = 16842927;
            public const int SelectableItemBackground = 16843534;
        }

        public sealed partial class Id
        {
            public const int Content = 16908290;
        }

        public sealed partial class Style
        {
            public const int AnimationDialog = 16973826;
        }

        public sealed partial class String
        {
            public const int Cancel = 17039360;
            public const int Ok = 17039370;
            public const int No = 17039369;
            public const int Yes = 17039379;
        }
    }
}
