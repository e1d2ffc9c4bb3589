/*
 * Writes an in-memory byte array to a target path once and remembers the outcome. Decompress skips
 * the write when a file of the same length already exists there. Otherwise it creates the folder
 * and writes the bytes. Any exception clears the flag and yields false.
 */
using System.IO;

namespace MELSALIO.Classes.Packages
{
    public class PackageBase
    {
        /// <summary>
        /// Set only after a matching file is found or the write succeeds; checked first so later
        /// calls return true at once.
        /// </summary>
        bool m_bInstalled = false;
        byte [] m_arBinary = null;
        string m_sFilePath = "";
        public string FilePath { get { return m_sFilePath; } }

        public PackageBase(string sFilePath, byte [] arBinary)
        {
            m_arBinary = arBinary;
            m_sFilePath = sFilePath;
        }

        public bool Decompress()
        {
            try
            {
                if (m_bInstalled)
                {
                    return true;
                }

                if (null == m_arBinary)
                {
                    return false;
                }

                // Only length is compared, so a file of equal size but different content counts as
                // already present.
                if (File.Exists(m_sFilePath))
                {
                    long uFileSizeA = new FileInfo(m_sFilePath).Length;
                    long uFileSizeB = m_arBinary.Length;

                    if (uFileSizeA == uFileSizeB)
                    {
                        m_bInstalled = true;

                        return true;
                    }
                }

                string sDir = Path.GetDirectoryName(m_sFilePath);

                Directory.CreateDirectory(sDir);

                File.WriteAllBytes(m_sFilePath, m_arBinary);

                m_bInstalled = true;
            }
            catch
            {
                m_bInstalled = false;
            }

            return m_bInstalled;
        }
    }
}
