/*
 * Stand-in for the outside JSON library: a JSON object, enumerated as its members in document
 * order. The string indexer gives the first member of that name, or null when there is none.
 */
using System.Collections;
using System.Collections.Generic;

namespace System.Net.Json
{
    public class JsonObjectCollection : JsonObject, IEnumerable<JsonObject>
    {
        private List<JsonObject> members;

        public JsonObjectCollection(string name, List<JsonObject> members)
            : base(name, null)
        {
            this.members = members;
        }

        public JsonObject this[string name]
        {
            get { return members.Find(m => m.Name == name); }
        }

        public override object GetValue()
        {
            return members;
        }

        public IEnumerator<JsonObject> GetEnumerator()
        {
            return members.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
