/*
 * Scans a folder for files matching SE-Explorer*.dll. Each one is loaded as an assembly, an
 * instance of the type SE.Classes.Packages.PackageFile is created, and its public Install method
 * is called with the install folder. Errors inside one file are swallowed so the loop moves on to
 * the next. Create returns false only when something outside InstallPackage throws, such as
 * listing the folder.
 */
using System;
using System.IO;
using System.Reflection;

namespace MELSALIO.Classes.Packages
{
    public class PackageManager
    {
        public bool Create(string sPackagesFolderPath, string sFolderWhereToInstall)
        {
            try
            {
                // An empty folder or no matching files returns true, since there is nothing to
                // install.
                string [] arFiles = Directory.GetFiles(sPackagesFolderPath, "SE-Explorer*.dll");

                if (null == arFiles || arFiles.Length < 1)
                {
                    return true;
                }

                for(int i = 0; i < arFiles.Length; i++)
                {
                    InstallPackage(arFiles[i], sFolderWhereToInstall);
                }

                return true;
            }
            catch
            {
            }

            return false;
        }

        void InstallPackage(string sPackageFilePath, string sFolderWhereToInstall)
        {
            Assembly oAssemblyPackage = null;
            object oPackageObject = null;

            try
            {   // Load Source package file
                oAssemblyPackage = Assembly.LoadFile(sPackageFilePath);

                if (null == oAssemblyPackage)
                {
                    return;
                }

                oPackageObject = oAssemblyPackage.CreateInstance("SE.Classes.Packages.PackageFile");

                if (null == oPackageObject)
                {
                    return;
                }

                Type oObjectType = oPackageObject.GetType();

                // GetMethod by name alone throws when Install is overloaded; the catch below turns
                // that into a silent skip of this file.
                MethodInfo oMethodInstall = oObjectType.GetMethod("Install");

                if (null == oMethodInstall)
                {
                    return;
                }

                oMethodInstall.Invoke(oPackageObject, new object[] { sFolderWhereToInstall });
            }
            catch
            {
            }
        }
    }
}
