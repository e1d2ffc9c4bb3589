/*
 * Registers or unregisters a COM DLL inside this process by loading it and calling its
 * self-registration export. It can also skip registration when a type library with the given GUID
 * is already recorded in the registry with a file that exists. Both Register overloads and
 * Unregister go through Process. Process extends the process PATH with the DLL's folder, loads the
 * library, calls DllRegisterServer or DllUnregisterServer, then frees the library and puts PATH
 * back. IsTypeLibGUIDExists only reads the registry and never loads anything.
 */
using System;
using Microsoft.Win32;
using System.IO;

using MELSALIO.Imports;

namespace MELSALIO.Classes.COM
{
    public class RegSvr32
    {
        /// <summary>
        /// Returns true without loading the DLL when the type library is already registered and its
        /// file is present. A null or empty GUID, or a GUID that is not found, falls through to a
        /// normal registration, whose result is false if the DLL cannot be loaded, lacks the export
        /// or the export reports failure.
        /// </summary>
        public static bool Register(string strFilePath, string strTypeLibGUID)
        {
            if (null == strTypeLibGUID || 1 > strTypeLibGUID.Length)
            {
                return Register(strFilePath);
            }
            if (IsTypeLibGUIDExists(strTypeLibGUID))
            {
                return true;
            }
            return Register(strFilePath);
        }

        public static bool Register(string strFilePath)
        {
            return Process(strFilePath, true);
        }

        public static bool Unregister(string strFilePath)
        {
            return Process(strFilePath, false);
        }

        /// <summary>
        /// bRegister picks the export: true calls DllRegisterServer, false calls
        /// DllUnregisterServer. The export is invoked through User32.CallWindowProc with zeroed
        /// arguments, and its HRESULT comes back as the return value, so only 0 (S_OK) counts as
        /// success. Every failure path, including an exception, yields false, and the finally block
        /// runs on each of them.
        /// </summary>
        private static bool Process(string strFilePath, bool bRegister)
        {
            IntPtr hDll = IntPtr.Zero;
            IntPtr proc = IntPtr.Zero;
            
            // Stays empty until PATH has been read, and the finally block restores PATH only when
            // this holds a non-empty value.
            string strPATH = "";

            try
            {
                //  注册或撤销注册的过程中，需要用到该DLL所依赖的其它DLL，而在通常情况下，
                //  Windows寻找DLL的路径是不会包括该DLL所在的路径的，因此在注册的过程中，
                //  DLL虽然可以注册成功，但是在注册的过程中没有考虑任何配置问题，因此需要
                //  把当前正在操作的DLL的目录暂时追加到系统的PATH路径中，完成注册操作之后
                //  再恢复原始的PATH内容。

                strPATH = Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Process);
                // For strFilePath "C:\codecs\a.ax", ";C:\codecs" is appended to the current value.
                // The change applies to this process only, because of
                // EnvironmentVariableTarget.Process.
                Environment.SetEnvironmentVariable("path", strPATH + ";" + Path.GetDirectoryName(strFilePath), EnvironmentVariableTarget.Process);

                // 加载DLL文件。
                hDll = Kernel32.LoadLibrary(strFilePath);
                // LoadLibrary gives a zero handle when the file or one of its dependencies cannot
                // be loaded, and nothing further is attempted.
                if (IntPtr.Zero == hDll)
                {
                    return false;
                }

                // 加载DLL文件的入口。
                if (bRegister)
                {
                    proc = Kernel32.GetProcAddress(hDll, "DllRegisterServer");
                }
                else
                {
                    proc = Kernel32.GetProcAddress(hDll, "DllUnregisterServer");
                }
                // A DLL without the export cannot be registered or unregistered.
                if (IntPtr.Zero == proc)
                {
                    return false;
                }

                // 调用DLL的注册或撤销注册的入口。
                IntPtr nResult = User32.CallWindowProc(
                    proc,
                    IntPtr.Zero,
                    0,
                    IntPtr.Zero,
                    IntPtr.Zero);

                // 注册的结果：S_OK表示成功。
                return (IntPtr.Zero == nResult);
            }
            catch
            {
            }
            finally
            {
                // 尝试卸载DLL。
                try
                {
                    // hDll is still zero when loading failed, so FreeLibrary runs only for a
                    // library that was actually loaded.
                    if (IntPtr.Zero != hDll)
                    {
                        Kernel32.FreeLibrary(hDll);
                    }

                    if (0 < strPATH.Length)
                    {
                        Environment.SetEnvironmentVariable("path", strPATH, EnvironmentVariableTarget.Process);
                    }
                }
                catch
                {
                }
            }
            //  fail return
            return false;
        }

        //  判断TypeLib是否存在
        private static bool IsTypeLibGUIDExists(string strGUID)
        {
            // Walks TypeLib\{guid}\<version>\<locale>\win32 under HKEY_CLASSES_ROOT and returns
            // true at the first value naming a file that exists. A missing level, an empty value
            // or a registry error moves on to the next entry, and finishing every branch without a
            // hit gives false.
            try
            {
                // Braces are added when absent, so "ABC" and "{ABC}" both look up TypeLib\{ABC}.
                if (false == strGUID.StartsWith("{"))
                {
                    strGUID = "{" + strGUID;
                }
                if (false == strGUID.EndsWith("}"))
                {
                    strGUID += "}";
                }

                RegistryKey rk_TypeLib;
                rk_TypeLib = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"TypeLib\" + strGUID, false);
                if (null == rk_TypeLib)
                {
                    return false;
                }

                string[] VersionNames = rk_TypeLib.GetSubKeyNames();
                if (null == VersionNames || 1 > VersionNames.Length)
                {
                    rk_TypeLib.Close();
                    return false;
                }

                for (int i = 0; i < VersionNames.Length; i++)
                {
                    RegistryKey rk_Version = rk_TypeLib.OpenSubKey(VersionNames[i], false);
                    if (null == rk_Version)
                    {
                        continue;
                    }

                    string[] LocaleNames = rk_Version.GetSubKeyNames();
                    if (null == LocaleNames || 1 > LocaleNames.Length)
                    {
                        rk_Version.Close();
                        continue;
                    }

                    for (int j = 0; j < LocaleNames.Length; j++)
                    {
                        RegistryKey rk_Locale = rk_Version.OpenSubKey(LocaleNames[j], false);
                        if (null == rk_Locale)
                        {
                            continue;
                        }
                        try
                        {
                            RegistryKey rk_Win32 = rk_Locale.OpenSubKey("win32", false);
                            if (null == rk_Win32)
                            {
                                rk_Locale.Close();
                                continue;
                            }

                            string[] FilePathNames = rk_Win32.GetValueNames();
                            if (null == FilePathNames || 1 > FilePathNames.Length)
                            {
                                rk_Win32.Close();
                                rk_Locale.Close();
                                continue;
                            }

                            for (int k = 0; k < FilePathNames.Length; k++)
                            {
                                try
                                {
                                    // The cast throws for a value that is not a string, and the
                                    // inner catch then skips just that value.
                                    string strFilePath = (string)rk_Win32.GetValue(FilePathNames[k]);
                                    if (null == strFilePath || 1 > strFilePath.Length)
                                    {
                                        continue;
                                    }
                                    if (File.Exists(strFilePath))
                                    {
                                        rk_Win32.Close();
                                        rk_Locale.Close();
                                        rk_Version.Close();
                                        rk_TypeLib.Close();
                                        return true;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            rk_Win32.Close();
                        }
                        catch
                        {
                        }
                        rk_Locale.Close();
                    }
                    rk_Version.Close();
                }
                rk_TypeLib.Close();

                return false;
            }
            catch
            {
            }
            return false;
        }
    }
}
