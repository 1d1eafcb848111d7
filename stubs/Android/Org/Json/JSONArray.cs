// Plain Android stand-in (stubs/): org.json.JSONArray, named by the bindings as a parameter.
namespace Org.Json
{
    public partial class JSONArray : Java.Lang.Object
    {
    }
}
