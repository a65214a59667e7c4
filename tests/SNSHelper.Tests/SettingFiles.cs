using System;
using System.IO;
using SNSHelper.Setting.Provider;

namespace SNSHelper.Tests
{
    /// <summary>
    /// Writes or removes a settings file in the base folder and drops its provider's cached copy,
    /// so the next read loads from disk.
    /// </summary>
    static class SettingFiles
    {
        public static string PathOf(string fileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        public static void Write(string fileName, string xml)
        {
            if (xml == null)
                File.Delete(PathOf(fileName));
            else
                File.WriteAllText(PathOf(fileName), xml);
            if (fileName == AppSettingProvider.SNSAppSettingFileName)
                AppSettingProvider.AppSetting = null;
            else if (fileName == TrueManActionProvider.TrueManActionFileName)
                TrueManActionProvider.TrueManActions = null;
            else
                WallQAProvider.WallQAs = null;
        }
    }
}
