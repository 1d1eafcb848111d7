// Plain Android stand-in (stubs/): whether a view takes part in autofill; a view keeps what is set.
namespace Android.Views
{
    [System.Flags]
    public enum ImportantForAutofill { Auto = 0, Yes = 1, No = 2, YesExcludeDescendants = 4, NoExcludeDescendants = 8 }

    public partial class View
    {
        public ImportantForAutofill ImportantForAutofill { get; set; }
    }
}
