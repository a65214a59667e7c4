using System;
using System.IO;
using SNSHelper.Setting.Provider;

namespace SNSHelper.Tests
{
    /// <summary>
    /// Writes or removes the settings files in the base folder and drops the providers' cached
    /// copies, so the next read loads from disk.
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
            AppSettingProvider.AppSetting = null;
            TrueManActionProvider.TrueManActions = null;
            WallQAProvider.WallQAs = null;
        }
    }
}
