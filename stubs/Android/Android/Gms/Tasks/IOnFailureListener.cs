// Plain Android stand-in (stubs/): told of a Play services task's failure.
namespace Android.Gms.Tasks
{
    public partial interface IOnFailureListener
    {
        void OnFailure(Java.Lang.Exception e);
    }
}
