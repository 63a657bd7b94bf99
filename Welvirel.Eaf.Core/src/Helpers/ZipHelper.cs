/*
 * Reads and writes text entries of password-protected zip files (DotNetZip). Entries are encrypted
 * with the password and hold their text as UTF-8 without a byte order mark. A missing file, a file
 * that is no zip, a wrong password or a missing entry give null, or false when writing fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ionic.Zip;
using Welvirel.Eaf.Core.Diagnostics;

namespace Welvirel.Eaf.Core.Helpers
{
    public static class ZipHelper
    {
        /// <summary>
        /// Writing and reading share this encoding, so entry text comes back unchanged and no byte
        /// order mark is placed at the start of an entry.
        /// </summary>
        private static readonly Encoding s_encoding = new UTF8Encoding(false);

        public class ZipContent
        {
            /// <summary>
            /// Pairs an entry's path inside the zip with its whole text.
            /// </summary>
            public ZipContent(string filename, string contentString)
            {
                Filename = filename;
                ContentString = contentString;
            }

            public string Filename { get; set; }

            public string ContentString { get; set; }
        }

        /// <summary>
        /// Reads one entry by name. Any exception, such as one from a wrong password, is logged and
        /// turns into null.
        /// </summary>
        public static ZipContent GetContent(string zipFileName, string password, string innerFileName)
        {
            try
            {
                if (File.Exists(zipFileName) && ZipFile.IsZipFile(zipFileName))
                {
                    using (ZipFile zip = ZipFile.Read(zipFileName))
                    {
                        // The indexer gives null for a name the zip does not contain, and that
                        // case reaches the null at the end.
                        ZipEntry entry = zip[innerFileName];
                        if (entry != null)
                        {
                            return ReadEntry(entry, password);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError("Reading '{0}' from '{1}' failed: {2}", innerFileName, zipFileName, ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Reads every entry in zip order with the one password. A single entry that fails to
        /// decrypt throws away the whole list and returns null, so a caller never gets a partial
        /// result.
        /// </summary>
        public static List<ZipContent> GetAllContents(string zipFileName, string password)
        {
            try
            {
                if (File.Exists(zipFileName) && ZipFile.IsZipFile(zipFileName))
                {
                    List<ZipContent> contents = new List<ZipContent>();
                    using (ZipFile zip = ZipFile.Read(zipFileName))
                    {
                        foreach (ZipEntry entry in zip)
                        {
                            contents.Add(ReadEntry(entry, password));
                        }
                    }
                    return contents;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError("Reading '{0}' failed: {1}", zipFileName, ex.Message);
            }
            return null;
        }

        public static bool WriteContent(string zipFileName, List<ZipContent> contents, string password)
        {
            try
            {
                // A fresh archive is built from the given contents alone; nothing is read from an
                // existing file of the same name.
                using (ZipFile zip = new ZipFile())
                {
                    // Set before the entries are added, so each entry is encrypted with this
                    // password.
                    zip.Password = password;
                    foreach (ZipContent content in contents)
                    {
                        zip.AddEntry(content.Filename, content.ContentString, s_encoding);
                    }
                    zip.Save(zipFileName);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Writing '{0}' failed: {1}", zipFileName, ex.Message);
                // A null list or a failing save ends here: it is logged and the method returns
                // false.
                return false;
            }
        }

        /// <summary>
        /// Decrypts the whole entry into memory and decodes it in one step. A wrong password throws
        /// here, and every caller catches that.
        /// </summary>
        private static ZipContent ReadEntry(ZipEntry entry, string password)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                entry.ExtractWithPassword(stream, password);
                return new ZipContent(entry.FileName, s_encoding.GetString(stream.ToArray()));
            }
        }
    }
}
