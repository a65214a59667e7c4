/*
 * Appends timestamped messages to one UTF-8 log file per day, kept in an Exception folder under
 * the application's base directory.
 */
using System;
using System.Text;
using System.IO;

namespace SNSHelper.Common
{
    /// <summary>
    /// 异常帮助类
    /// </summary>
    public class ExceptionHelper
    {
        static string exceptionFolder;
        /// <summary>
        /// Runs once before the first Record call and creates the folder if needed; if that throws,
        /// the type initializer fails and every later use of this class throws too.
        /// </summary>
        static ExceptionHelper()
        {
            exceptionFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Exception");
            if (!Directory.Exists(exceptionFolder))
            {
                Directory.CreateDirectory(exceptionFolder);
            }
        }

        /// <summary>
        /// 记录异常
        /// </summary>
        /// <param name="exceptionMsg"></param>
        public static void Record(string exceptionMsg)
        {
            string fileName = DateTime.Now.ToString("yyyyMMdd") + ".log";
            // Write failures are swallowed so logging never throws to its caller, and the message
            // is then lost.
            try
            {
                File.AppendAllText(Path.Combine(exceptionFolder, fileName),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss: ") + exceptionMsg + "\r\n", Encoding.UTF8);
            }
            catch (Exception)
            { }
        }
    }
}
