/*
 * Adds no options of its own. A garden section carries only IsOperate and IsAutoInstall from the
 * base class.
 */
namespace SNSHelper.Setting.Entity
{
    public class AccountGardenSetting : AccountAppBaseSetting
    {
    }
}
