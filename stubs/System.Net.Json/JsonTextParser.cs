/*
 * Stand-in for the outside JSON library's parser. The reading itself is handed on to
 * Newtonsoft.Json, which also takes single quotes and unquoted member names; its tokens are then
 * turned into JsonObject, JsonObjectCollection and JsonArrayCollection. Text that is not JSON
 * throws Newtonsoft's JsonReaderException.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Net.Json
{
    public class JsonTextParser
    {
        public JsonObject Parse(string text)
        {
            JsonTextReader reader = new JsonTextReader(new IO.StringReader(text));
            reader.DateParseHandling = DateParseHandling.None;
            return Convert(null, JToken.ReadFrom(reader));
        }

        private static JsonObject Convert(string name, JToken token)
        {
            if (token is JObject)
            {
                List<JsonObject> members = new List<JsonObject>();
                foreach (JProperty property in ((JObject)token).Properties())
                {
                    members.Add(Convert(property.Name, property.Value));
                }
                return new JsonObjectCollection(name, members);
            }
            if (token is JArray)
            {
                List<JsonObject> items = new List<JsonObject>();
                foreach (JToken item in (JArray)token)
                {
                    items.Add(Convert(null, item));
                }
                return new JsonArrayCollection(name, items);
            }
            return new JsonObject(name, ((JValue)token).Value);
        }
    }
}
