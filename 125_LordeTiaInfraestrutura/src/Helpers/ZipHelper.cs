/*
 * Packs every file under a folder into one GZip stream as a sequence of records, and unpacks such
 * a file back into a folder. CompressDirectory strips the folder prefix from each path and has
 * CompressFile append one record for it. DecompressToDirectory calls DecompressFile once per
 * record until the stream is exhausted. Writer and reader share only the record layout, so a
 * change to one must be mirrored in the other.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace LordeTia.Infraestrutura.Helpers
{
    public class ZipHelper
    {
        public delegate void ProgressDelegate(string sMessage);

        /// <summary>
        /// Record layout: a 4-byte name length in chars, each char as 2 bytes, a 4-byte content
        /// length, then the content. A 7-char path with 10 bytes of content takes 4 + 14 + 4 + 10 =
        /// 32 bytes before compression.
        /// </summary>
        public static void CompressFile(string sDir, string sRelativePath, GZipStream zipStream)
        {
            //Compress file name
            var chars = sRelativePath.ToCharArray();
            zipStream.Write(BitConverter.GetBytes(chars.Length), 0, sizeof(int));
            foreach (var c in chars)
                zipStream.Write(BitConverter.GetBytes(c), 0, sizeof(char));

            //Compress file content
            var bytes = File.ReadAllBytes(Path.Combine(sDir, sRelativePath));
            zipStream.Write(BitConverter.GetBytes(bytes.Length), 0, sizeof(int));
            zipStream.Write(bytes, 0, bytes.Length);
        }

        public static bool DecompressFile(string sDir, GZipStream zipStream, ProgressDelegate progress)
        {
            //Decompress file name
            var bytes = new byte[sizeof(int)];
            var Readed = zipStream.Read(bytes, 0, sizeof(int));
            // A short read here means no further record starts, and returning false is what ends
            // the loop in DecompressToDirectory.
            if (Readed < sizeof(int))
                return false;

            var iNameLen = BitConverter.ToInt32(bytes, 0);
            bytes = new byte[sizeof(char)];
            var sb = new StringBuilder();
            for (var i = 0; i < iNameLen; i++)
            {
                zipStream.Read(bytes, 0, sizeof(char));
                var c = BitConverter.ToChar(bytes, 0);
                sb.Append(c);
            }
            var sFileName = sb.ToString();
            // Progress receives the entry name before its content is read.
            progress?.Invoke(sFileName);

            //Decompress file content
            bytes = new byte[sizeof(int)];
            zipStream.Read(bytes, 0, sizeof(int));
            var iFileLen = BitConverter.ToInt32(bytes, 0);

            bytes = new byte[iFileLen];
            zipStream.Read(bytes, 0, bytes.Length);

            // An entry name that resolves outside sDir throws InvalidDataException. Missing
            // subfolders are created, and an existing file is replaced.
            var file = GetPathInsideDirectory(sDir, sFileName);
            var destDir = Path.GetDirectoryName(file);
            if (destDir != null && !Directory.Exists(destDir))
                Directory.CreateDirectory(destDir);

            using (var outFile = new FileStream(file,FileMode.Create,FileAccess.Write,FileShare.None))
                outFile.Write(bytes, 0, iFileLen);

            return true;
        }

        private static string GetPathInsideDirectory(string sDir, string sRelativePath)
        {
            // A null or empty sDir means the current folder. The trailing separator stops a
            // sibling such as C:\outX from passing the prefix test for C:\out.
            var baseDir = Path.GetFullPath(string.IsNullOrEmpty(sDir) ? "." : sDir);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;

            var file = Path.GetFullPath(Path.Combine(baseDir, sRelativePath));
            if (!file.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException($"Entry '{sRelativePath}' is outside the destination directory.");

            return file;
        }

        public static void CompressDirectory(string sInDir, string sOutFile, ProgressDelegate progress)
        {
            var sFiles = Directory.GetFiles(sInDir, "*.*", SearchOption.AllDirectories);
            // Prefix length including the separator: "C:\in" and "C:\in\" both give 6, which turns
            // "C:\in\sub\x.dll" into "sub\x.dll".
            var iDirLen = sInDir[sInDir.Length - 1] == Path.DirectorySeparatorChar ? sInDir.Length : sInDir.Length + 1;

            using (var outFile = new FileStream(sOutFile, FileMode.Create, FileAccess.Write, FileShare.None))
            using (var str = new GZipStream(outFile, CompressionMode.Compress))
                foreach (var sFilePath in sFiles.Select(sFilePath => sFilePath.Substring(iDirLen)))
                {
                    progress?.Invoke(sFilePath);
                    GetValue(sInDir, sFilePath, str);
                }
        }

        static void GetValue(string sInDir, string sRelativePath, GZipStream str)
        {
            CompressFile(sInDir, sRelativePath, str);
        }

        public static void DecompressToDirectory(string sCompressedFile, string sDir, ProgressDelegate progress)
        {
            // The GZipStream leaves infile open, but the outer using closes it once the loop ends.
            using (var infile = new FileStream(sCompressedFile, FileMode.Open, FileAccess.Read, FileShare.None))
            using (var zipStream = new GZipStream(infile, CompressionMode.Decompress, true))
                while (DecompressFile(sDir, zipStream, progress))
                    ;
        }
    }
}
