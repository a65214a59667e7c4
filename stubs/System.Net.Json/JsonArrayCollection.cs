/*
 * Stand-in for the outside JSON library: a JSON array, enumerated as its items in order.
 */
using System.Collections;
using System.Collections.Generic;

namespace System.Net.Json
{
    public class JsonArrayCollection : JsonObject, IEnumerable<JsonObject>
    {
        private List<JsonObject> items;

        public JsonArrayCollection(string name, List<JsonObject> items)
            : base(name, null)
        {
            this.items = items;
        }

        public override object GetValue()
        {
            return items;
        }

        public IEnumerator<JsonObject> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
