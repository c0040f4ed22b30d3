/*
 * Whole-file text helpers, plus a factory for a UTF-8 writer. The reader and the writer's stream
 * both share the file for reading and writing, so a file that is still being written can be read
 * at once.
 */
using System.IO;
using System.Text;

namespace Utility
{
    public sealed class FileUtil
    {
        public static void StringToFile(string sFilename, string sText)
        {
            // A null text writes an empty file and replaces any existing content.
            File.WriteAllText(sFilename, sText ?? "");
        }

        public static string FileToString(string sFilename)
        {
            // The log file may still be open for writing, so it is shared for reading and writing.
            using (FileStream oStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader oReader = new StreamReader(oStream))
            {
                return oReader.ReadToEnd();
            }
        }

        public static void CreateFileStream(string sFilename, bool bAppend, bool bAutoFlush, out FileStream oFileStream, out StreamWriter oStreamWriter)
        {
            // Append adds to the end of an existing file or creates it, while Create truncates it.
            oFileStream = new FileStream(sFilename, bAppend ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            oStreamWriter = new StreamWriter(oFileStream, Encoding.UTF8);
            oStreamWriter.AutoFlush = bAutoFlush;
        }
    }
}
