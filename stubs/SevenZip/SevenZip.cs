// Stand-in for SevenZipSharp, the binding of the Windows-native 7z.dll, which can't be had here.
// It has only the members that Update.Comm.Tool7Zip calls, and hands the zip work, passwords included, to SharpZipLib.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Deflater = ICSharpCode.SharpZipLib.Zip.Compression.Deflater;

namespace SevenZip
{
    public enum CompressionLevel
    {
        Fast
    }

    public enum OutArchiveFormat
    {
        Zip
    }

    public class SevenZipCompressor
    {
        public CompressionLevel CompressionLevel { get; set; }

        public OutArchiveFormat ArchiveFormat { get; set; }

        /// <summary>
        /// There is no native library to load: SharpZipLib is managed code.
        /// </summary>
        public static void SetLibraryPath(string libraryPath)
        {
        }

        public void CompressDirectory(string directory, string archiveName)
        {
            CompressDirectory(directory, archiveName, null);
        }

        public void CompressDirectory(string directory, string archiveName, string password)
        {
            var zip = new FastZip { CompressionLevel = Deflater.CompressionLevel.BEST_SPEED, Password = password, CreateEmptyDirectories = true };
            zip.CreateZip(archiveName, directory, true, null);
        }

        public void CompressFiles(string archiveName, params string[] fileFullNames)
        {
            CompressFilesEncrypted(archiveName, null, fileFullNames);
        }

        public void CompressFilesEncrypted(string archiveName, string password, params string[] fileFullNames)
        {
            using (var zip = new ZipOutputStream(File.Create(archiveName)) { Password = password })
            {
                zip.SetLevel(Deflater.BEST_SPEED);
                foreach (var file in fileFullNames)
                {
                    zip.PutNextEntry(new ZipEntry(Path.GetFileName(file)) { DateTime = File.GetLastWriteTime(file) });
                    using (var input = File.OpenRead(file))
                    {
                        input.CopyTo(zip);
                    }
                }
            }
        }
    }

    public class SevenZipExtractor : IDisposable
    {
        private readonly string archiveFullName;

        private readonly string password;

        public SevenZipExtractor(string archiveFullName) : this(archiveFullName, null)
        {
        }

        public SevenZipExtractor(string archiveFullName, string password)
        {
            this.archiveFullName = archiveFullName;
            this.password = password;
        }

        public void ExtractArchive(string directory)
        {
            new FastZip { Password = password }.ExtractZip(archiveFullName, directory, null);
        }

        public void Dispose()
        {
        }
    }
}
