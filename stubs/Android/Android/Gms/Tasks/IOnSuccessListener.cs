// Plain Android stand-in (stubs/): told of a Play services task's result.
namespace Android.Gms.Tasks
{
    public partial interface IOnSuccessListener
    {
        void OnSuccess(Java.Lang.Object result);
    }
}
