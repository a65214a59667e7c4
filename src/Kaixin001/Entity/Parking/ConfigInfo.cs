/*
 * Reads the parking game's money_minute and money_max entries through JsonHelper from the jsobj
 * field that EntityBase holds, once the base constructor has taken the object. Both values stay
 * strings and can only be read. The parameterless constructor leaves both null.
 */
using System;
using System.Net.Json;
using SNSHelper.Common;

namespace SNSHelper.Kaixin001.Entity.Parking
{
    public class ConfigInfo : EntityBase
    {
        private string money_minute;
        private string money_max;

        public ConfigInfo() { }
        public ConfigInfo(Object obj)
            : base(obj)
        {

            money_minute = JsonHelper.GetJsonStringValue(jsobj, "money_minute");
            money_max = JsonHelper.GetJsonStringValue(jsobj, "money_max");
        }

        public string MoneyMinute { get => money_minute; }
        public string MoneyMax { get => money_max; }
    }
}
