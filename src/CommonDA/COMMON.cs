/*
 * Keeps the database connection settings as shared static strings. Also reads and writes string
 * values under a per-application key in the current user's registry hive. Reading opens the key
 * read-only and returns an empty string when the key or the value is absent. Writing creates the
 * key when it is missing.
 */
using Microsoft.Win32;
using System;

namespace CommonDA
{
    public class COMMON
    {
        /// <summary>
        /// 접속 설정: init() 이 레지스트리에서 읽어 채운다.
        /// </summary>
        public static class ConfigInfo
        {
            public static string _sDbIPAddress = "";
            public static string _sDbUserID = "";
            public static string _sDbUserPwd = "";
            public static string _sDbLibrary = "";
            public static string _sDefaultLibraries = "";
        }

        /// <summary>
        /// HKEY_CURRENT_USER\Software\(app) 의 값을 읽고 쓴다.
        /// </summary>
        public static class RegistryInfo
        {
            /// <summary>
            /// 값이 없으면 "" 를 돌려준다.
            /// </summary>
            public static string ReadRegistry(string rsApp, string rsName)
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + rsApp))
                {
                    // Convert.ToString turns a stored value of another kind, such as a DWORD, into
                    // its text form.
                    return key == null ? "" : Convert.ToString(key.GetValue(rsName, ""));
                }
            }

            public static void WriteRegistry(string rsApp, string rsName, string rsValue)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + rsApp))
                {
                    key.SetValue(rsName, rsValue);
                }
            }
        }
    }
}
