// Plain stand-in (stubs/) for UXCam's occlusion interface
// (com/uxcam/datamodel/UXCamOcclusion), which part 014 implements and invokes but does not hold.
using System.Collections;
using Android.Runtime;

namespace Com.Uxcam.Datamodel
{
    public partial interface IUXCamOcclusion : IJavaObject
    {
        bool ExcludeMentionedScreens { get; }

        bool IsWithoutGesture { get; }

        IList Screens { get; }
    }
}
