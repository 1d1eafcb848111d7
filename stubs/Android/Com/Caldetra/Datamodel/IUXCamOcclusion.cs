// Plain stand-in (stubs/) for the layout library's occlusion interface
// (com/caldetra/datamodel/CaldeTraOcclusion), which part 014 implements and invokes but does not hold.
using System.Collections;
using Android.Runtime;

namespace Com.Caldetra.Datamodel
{
    public partial interface IUXCamOcclusion : IJavaObject
    {
        bool ExcludeMentionedScreens { get; }

        bool IsWithoutGesture { get; }

        IList Screens { get; }
    }
}
