/*
 * Keeps a reply's ret code and prompt text as strings, both empty until assigned.
 */
namespace SNSHelper.Kaixin001.Entity.Bitter
{
    public class ReturnResult
    {
        public string ret = string.Empty;
        public string prompt = string.Empty;
    }
}
