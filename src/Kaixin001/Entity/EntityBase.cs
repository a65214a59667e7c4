/*
 * Base of the entities that read their values from a parsed JSON object. The object handed to the
 * constructor is kept in jsobj when it is a JSON object, else jsobj stays null.
 */
using System.Net.Json;

namespace SNSHelper.Kaixin001.Entity
{
    public class EntityBase
    {
        protected JsonObjectCollection jsobj;

        public EntityBase()
        {
        }

        public EntityBase(object obj)
        {
            jsobj = obj as JsonObjectCollection;
        }
    }
}
