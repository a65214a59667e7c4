/*
 * Stand-in for the outside JSON library that the project uses through `using System.Net.Json`.
 * A JsonObject is one named value of a parsed document: a string, a number (long or double), a
 * bool or null. Objects and arrays are the two collection classes beside it.
 */
namespace System.Net.Json
{
    public class JsonObject
    {
        private string name;
        private object value;

        public JsonObject(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// The member name in the enclosing object, or null for an array item or the root.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        public virtual object GetValue()
        {
            return value;
        }
    }
}
