using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace AlreTor.BLL.DAL.Remote.Service
{
    /// <summary>
    /// Named values posted to a service, in the order they were added (a name may repeat). The
    /// app service gets them as XML (one element per item under a Payload root), the web API as a
    /// JSON object. A string value holding XML elements (for example the result of ToNestedXml)
    /// or a CDATA section is embedded as those nodes, any other value as text.
    /// </summary>
    public class PostPayload
    {
        public enum XmlEncoding
        {
            UTF_8,
            UTF_16
        }

        public const string RootElementName = "Payload";

        private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// A new empty payload on every read, so a caller adding to it changes no other call.
        /// An empty payload is posted as an empty body.
        /// </summary>
        public static PostPayload Empty => new PostPayload();

        public bool IsEmpty => items.Count == 0;

        public PostPayload AddItem(string name, object value)
        {
            items.Add(new KeyValuePair<string, object>(name, value));
            return this;
        }

        /// <summary>
        /// A list: in XML one itemName element per value inside the name element, in JSON an array.
        /// </summary>
        public void AddItem(string name, IEnumerable values, string itemName)
        {
            items.Add(new KeyValuePair<string, object>(name, new ItemList(itemName, values)));
        }

        private sealed class ItemList
        {
            public string ItemName { get; }
            public object[] Values { get; }

            public ItemList(string itemName, IEnumerable values)
            {
                ItemName = itemName;
                Values = values == null ? new object[0] : values.Cast<object>().ToArray();
            }
        }

        public string ToXml()
        {
            return ToXml(XmlEncoding.UTF_8, false);
        }

        public string ToXml(XmlEncoding encoding, bool printToConsole = false)
        {
            var declaration = new XDeclaration("1.0", encoding == XmlEncoding.UTF_16 ? "utf-16" : "utf-8", null);
            var xml = declaration + ToXElement().ToString(SaveOptions.DisableFormatting);
            if (printToConsole)
            {
                Console.WriteLine(xml);
            }
            return xml;
        }

        /// <summary>
        /// The item elements without declaration or root, to be added as the value of an item of
        /// another payload. preserveFormatting keeps the text exactly as given (no indenting).
        /// </summary>
        public string ToNestedXml(bool preserveFormatting = false)
        {
            var options = preserveFormatting ? SaveOptions.DisableFormatting : SaveOptions.None;
            return string.Concat(ToXElement().Elements().Select(x => x.ToString(options)));
        }

        /// <summary>
        /// A repeated name becomes an array of its values.
        /// </summary>
        public string ToJson()
        {
            var json = new JObject();
            foreach (var item in items)
            {
                var token = item.Value switch
                {
                    null => JValue.CreateNull(),
                    ItemList list => JArray.FromObject(list.Values),
                    _ => JToken.FromObject(item.Value)
                };
                var existing = json[item.Key];
                if (existing == null)
                {
                    json[item.Key] = token;
                }
                else if (existing is JArray array)
                {
                    array.Add(token);
                }
                else
                {
                    json[item.Key] = new JArray(existing, token);
                }
            }
            return json.ToString(Newtonsoft.Json.Formatting.None);
        }

        private XElement ToXElement()
        {
            return new XElement(RootElementName, items.Select(x => new XElement(x.Key, XmlContent(x.Value))));
        }

        private static object XmlContent(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case ItemList list:
                    return list.Values.Select(x => new XElement(list.ItemName, XmlContent(x))).ToList();
                case string text:
                    if (text.TrimStart().StartsWith("<"))
                    {
                        try
                        {
                            var fragment = XElement.Parse("<fragment>" + text + "</fragment>");
                            if (fragment.Nodes().Any(x => x is XElement or XCData))
                            {
                                return fragment.Nodes().ToList();
                            }
                        }
                        catch (XmlException) { }
                    }
                    return text;
                case bool flag:
                    return XmlConvert.ToString(flag);
                case DateTime dateTime:
                    return XmlConvert.ToString(dateTime, XmlDateTimeSerializationMode.RoundtripKind);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }
    }
}
