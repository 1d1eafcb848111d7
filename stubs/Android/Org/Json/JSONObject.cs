// Plain Android stand-in (stubs/): org.json.JSONObject, named by the bindings as a parameter.
namespace Org.Json
{
    public partial class JSONObject : Java.Lang.Object
    {
    }
}
