/*
 * Wraps a native library loaded from the application's temporary folder, exposing its exports for
 * file info, dependency text, bitmap loading and document-to-RTF conversion. The query and
 * conversion methods first run LibraryLoad, which loads the library once and binds each export it
 * finds to a delegate field. A missing export leaves its field null, and the matching method
 * returns an empty or failing result. File paths pass through EncodeString before reaching native
 * code. A shared instance is built by the static initializer, and Dispose or the finalizer unload
 * the library and clear the delegates, after which the next query reloads it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MELSALIO.Imports
{
    public class MediaPlayerCore : IDisposable
    {
        /// <summary>
        /// Passed to GetHBitmap as the native type argument, cast to int unchanged.
        /// </summary>
        public enum FileTypes
        {     
            PSD  = 13001,
            PCX  = 13002,
            TGA  = 13003,
            RAS  = 13004,
            PPM  = 13005
        }

        /// <summary>
        /// Created by the static initializer, so the first library load is attempted when the type
        /// is initialized.
        /// </summary>
        private static MediaPlayerCore m_oGlobal = new MediaPlayerCore();
        public static MediaPlayerCore Main { get { return m_oGlobal; } }

        IntPtr m_pLibraryHandle = IntPtr.Zero;
        DelegateGetStringValue m_oFuncGetInfo;
        DelegateGetStringValue m_oFuncGetDepends;
        DelegateGetHBitmap m_oFuncGetHBitmap;
        DelegateDocGetExtensions m_oFuncDocGetExtensions;
        DelegateDocConvertToRTF m_oFuncDocConvertToRTF;
        DelegateDocDestroy m_oFuncDocDestroy;

        public MediaPlayerCore()
        {
            LibraryLoad();
        }

        /// <summary>
        /// Unloads the native library if Dispose was never called.
        /// </summary>
        ~MediaPlayerCore()
        {
            LibraryFree();
        }

        /// <summary>
        /// Loads the library if it is not already loaded, otherwise does nothing.
        /// </summary>
        public void Create()
        {   
            LibraryLoad();
        }

        public void Dispose()
        {
            LibraryFree();
        }

        public string GetInfo(string sFilePath)
        {
            string sInfo = "";

            LibraryLoad();

            try
            {
                // Returns an empty string when the library or export is missing, or when the
                // native call throws.
                if (m_oFuncGetInfo != null)
                {
                    sInfo = m_oFuncGetInfo(EncodeString(sFilePath));
                }
            }
            catch
            {
                sInfo = "";
            }

            return sInfo;
        }

        public Bitmap LoadImage(string sFilePath, FileTypes eFileType)
        {
            Bitmap oImage = null;

            LibraryLoad();

            try
            {
                if (m_oFuncGetHBitmap != null)
                {
                    IntPtr pHandle = m_oFuncGetHBitmap(EncodeString(sFilePath), (int)eFileType);

                    // A zero handle means the native side produced no bitmap, so oImage stays
                    // null.
                    if (IntPtr.Zero != pHandle)
                    {   
                        oImage = Image.FromHbitmap(pHandle);

                        // The native handle is kept in Tag so it stays reachable from the returned
                        // image.
                        oImage.Tag = pHandle;
                    }
                }
            }
            catch
            {
                oImage = null;
            }

            return oImage;
        }

        public string GetDepends(string sFilePath)
        {
            string sInfo = "";

            LibraryLoad();

            try
            {
                if (m_oFuncGetDepends != null)
                {
                    sInfo = m_oFuncGetDepends(EncodeString(sFilePath));
                }
            }
            catch
            {
                sInfo = "";
            }

            return sInfo;
        }

        public string DocGetExtensions()
        {
            string sInfo = "";

            LibraryLoad();

            try
            {
                if (m_oFuncDocGetExtensions != null)
                {
                    sInfo = m_oFuncDocGetExtensions();
                }
            }
            catch
            {
                sInfo = "";
            }

            // DocDestroy runs after every attempt, whether or not the export was found or
            // succeeded.
            DocDestroy();

            return sInfo;
        }

        public bool DocConvertToRTF(string sFileIn, string sFileOut)
        {
            int nValue = 0;

            LibraryLoad();

            try
            {
                if (m_oFuncDocConvertToRTF != null)
                {
                    nValue = m_oFuncDocConvertToRTF(EncodeString(sFileIn), EncodeString(sFileOut));
                }
            }
            catch
            {
                nValue = 0;
            }

            DocDestroy();

            // A nonzero native result means success; a missing export or an exception leaves 0 and
            // yields false.
            return (0 != nValue);
        }

        public void DocDestroy()
        {
            try
            {
                if (m_oFuncDocDestroy != null)
                {
                    m_oFuncDocDestroy();
                }
            }
            catch
            {
                // If the native DocDestroy throws, the whole library is unloaded and the next
                // query reloads it.
                LibraryFree();
            }
        }

        void LibraryLoad()
        {
            try
            {
                // A nonzero handle means the library is already loaded, so the delegates bound
                // earlier are reused.
                if (IntPtr.Zero != m_pLibraryHandle)
                {
                    return;
                }

                // Clear
                m_oFuncGetInfo = null;
                m_oFuncGetDepends = null;
                m_oFuncGetHBitmap = null;
                m_oFuncDocGetExtensions = null;
                m_oFuncDocConvertToRTF = null;

                // Load lib
                m_pLibraryHandle = Kernel32.LoadLibrary(MELSALIO.Explorer.Classes.Common.TemporaryPathApp + "\\5x.dll");

                // If loading fails, the handle stays zero and the next query tries the load again.
                if (IntPtr.Zero == m_pLibraryHandle)
                {
                    return;
                }

                IntPtr pAddressGetInfo = Kernel32.GetProcAddress(m_pLibraryHandle, "GetInfo");
                IntPtr pAddressGetHBitmap = Kernel32.GetProcAddress(m_pLibraryHandle, "GetHBitmap");
                IntPtr pAddressGetDepends = Kernel32.GetProcAddress(m_pLibraryHandle, "GetDepends");
                IntPtr pAddressDocGetExtensions = Kernel32.GetProcAddress(m_pLibraryHandle, "DocGetExtensions");
                IntPtr pAddressDocConvertToRTF = Kernel32.GetProcAddress(m_pLibraryHandle, "DocConvertToRTF");
                IntPtr pAddressDocDestroy = Kernel32.GetProcAddress(m_pLibraryHandle, "DocDestroy");

                // Each export is bound only if found, so a library lacking some exports still
                // serves the others.
                if (IntPtr.Zero != pAddressGetInfo)
                {
                    m_oFuncGetInfo = (DelegateGetStringValue)Marshal.GetDelegateForFunctionPointer(pAddressGetInfo, typeof(DelegateGetStringValue));
                }

                if (IntPtr.Zero != pAddressGetHBitmap)
                {
                    m_oFuncGetHBitmap = (DelegateGetHBitmap)Marshal.GetDelegateForFunctionPointer(pAddressGetHBitmap, typeof(DelegateGetHBitmap));
                }

                if (IntPtr.Zero != pAddressGetDepends)
                {
                    m_oFuncGetDepends = (DelegateGetStringValue)Marshal.GetDelegateForFunctionPointer(pAddressGetDepends, typeof(DelegateGetStringValue));
                }

                if (IntPtr.Zero != pAddressDocGetExtensions)
                {
                    m_oFuncDocGetExtensions = (DelegateDocGetExtensions)Marshal.GetDelegateForFunctionPointer(pAddressDocGetExtensions, typeof(DelegateDocGetExtensions));
                }

                if (IntPtr.Zero != pAddressDocConvertToRTF)
                {
                    m_oFuncDocConvertToRTF = (DelegateDocConvertToRTF)Marshal.GetDelegateForFunctionPointer(pAddressDocConvertToRTF, typeof(DelegateDocConvertToRTF));
                }

                if (IntPtr.Zero != pAddressDocDestroy)
                {
                    m_oFuncDocDestroy = (DelegateDocDestroy)Marshal.GetDelegateForFunctionPointer(pAddressDocDestroy, typeof(DelegateDocDestroy));
                }
            }
            catch
            {
            }
        }

        void LibraryFree()
        {
            try
            {
                if (IntPtr.Zero == m_pLibraryHandle)
                {
                    return;
                }

                // The finally block resets the handle and all six delegates even if FreeLibrary
                // throws, so no delegate is left pointing into unloaded code.
                Kernel32.FreeLibrary(m_pLibraryHandle);
            }
            catch
            {
            }
            finally
            {
                // Clear
                m_pLibraryHandle = IntPtr.Zero;
                m_oFuncGetInfo = null;
                m_oFuncGetDepends = null;
                m_oFuncGetHBitmap = null;
                m_oFuncDocGetExtensions = null;
                m_oFuncDocConvertToRTF = null;
                m_oFuncDocDestroy = null;
            }
        }

        /// <summary>
        /// XORs each character code with 15, so each character changes on its own and applying the
        /// function twice returns the input: 'a' (97) becomes 'n' (110). A null input throws, and
        /// the callers' catch blocks turn that into their empty or false result.
        /// </summary>
        string EncodeString(string sString)
        {
            string sOut = "";

            for (int i = 0; i < sString.Length; i++)
            {
                sOut += (char)(sString[i] ^ 15);
            }

            return sOut;
        }

        /// <summary>
        /// Cdecl convention with a BSTR return, which the marshaller converts into a managed
        /// string.
        /// </summary>
        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.BStr)]
        delegate string DelegateGetStringValue(string sFile);

        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        delegate IntPtr DelegateGetHBitmap(string sFile, int nType);

        /// <summary>
        /// Without a return MarshalAs, the result uses default string marshalling, unlike
        /// DelegateGetStringValue.
        /// </summary>
        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        delegate string DelegateDocGetExtensions();

        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        delegate int DelegateDocConvertToRTF(string sFileIn, string sFileOut);

        [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
        delegate void DelegateDocDestroy();
    }
}
