/*
 * Converts .NET dictionaries to Java-side types: a JavaDictionary for Java APIs, and an org.json
 * JSONObject built from string-keyed entries.
 */
using Android.Runtime;
using Org.Json;

namespace AlreTor.BLL.CurrentPlatform;

public static class DictionaryExtensions
{
	public static JavaDictionary<TKey, TValue> ToJavaDictionary<TKey, TValue>(this Dictionary<TKey, TValue> d) where TKey : notnull
	{
		return new JavaDictionary<TKey, TValue>(d);
	}

	public static JSONObject ToOrgJsonObject(this Dictionary<string, object> d)
	{
		return new JSONObject(d);
	}
}
