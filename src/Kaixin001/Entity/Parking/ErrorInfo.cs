/*
 * Exposes the "error" value of the JSON object held in EntityBase's jsobj as a string, read
 * through JsonHelper on every access.
 */
namespace SNSHelper.Kaixin001.Entity.Parking
{
    public class ErrorInfo : EntityBase
    {
        public ErrorInfo()
        { }

        public ErrorInfo(object obj) : base(obj)
        { }

        public string Error
        {
            get { return SNSHelper.Common.JsonHelper.GetJsonStringValue(jsobj, "error"); }
        }


    }
}
