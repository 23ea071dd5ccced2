// Stand-in for I2's MiniJSON: hands on to Newtonsoft.Json and gives MiniJSON's shapes (Dictionary<string, object>, List<object>, long, double, string, bool).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace I2.MiniJSON
{
    public static class Json
    {
        // Null for text that is not JSON, as MiniJSON answers.
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                {
                    return ToPlain(JToken.ReadFrom(reader));
                }
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        public static string Serialize(object obj) => JsonConvert.SerializeObject(obj);

        static object ToPlain(JToken token)
        {
            if (token is JObject obj)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                foreach (JProperty property in obj.Properties())
                {
                    dict[property.Name] = ToPlain(property.Value);
                }
                return dict;
            }
            if (token is JArray array)
            {
                List<object> list = new List<object>();
                foreach (JToken item in array)
                {
                    list.Add(ToPlain(item));
                }
                return list;
            }
            return ((JValue)token).Value;
        }
    }
}
