using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Update.Comm;
using Xunit;

namespace Update.Tests
{
    /// <summary>
    /// Tool7Zip takes Windows paths; MONO_IOMAP=all lets them work here.
    /// </summary>
    public class Tool7ZipTests : IDisposable
    {
        private readonly string scratch = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public Tool7ZipTests()
        {
            Directory.CreateDirectory(scratch + @"\src\sub");
            File.WriteAllText(scratch + @"\src\a.txt", "first");
            File.WriteAllText(scratch + @"\src\sub\b.txt", "second");
        }

        public void Dispose()
        {
            Directory.Delete(scratch, true);
        }

        [Theory]
        [InlineData("")]
        [InlineData("secret")]
        public void FolderRoundTrip(string password)
        {
            Assert.Equal(CompressResults.Success, Tool7Zip.Compress7zZip(scratch + @"\src", scratch + @"\zip\Update.zip", password));
            using (var zip = new ZipFile(scratch + @"\zip\Update.zip"))
            {
                Assert.Equal(password != "", zip.GetEntry("a.txt").IsCrypted);
            }
            Assert.Equal(UnCompressResults.Success, Tool7Zip.UnCompress7zZip(scratch + @"\zip\Update.zip", scratch + @"\out", password));

            Assert.Equal("first", File.ReadAllText(scratch + @"\out\a.txt"));
            Assert.Equal("second", File.ReadAllText(scratch + @"\out\sub\b.txt"));
        }

        [Theory]
        [InlineData("")]
        [InlineData("secret")]
        public void FileRoundTrip(string password)
        {
            Assert.Equal(CompressResults.Success, Tool7Zip.Compress7zZip(scratch + @"\src\sub\b.txt", scratch + @"\zip\b.zip", password));
            using (var zip = new ZipFile(scratch + @"\zip\b.zip"))
            {
                Assert.Equal(password != "", zip.GetEntry("b.txt").IsCrypted);
            }
            Assert.Equal(UnCompressResults.Success, Tool7Zip.UnCompress7zZip(scratch + @"\zip\b.zip", scratch + @"\out", password));

            Assert.Equal(new[] { "b.txt" }, Array.ConvertAll(Directory.GetFiles(scratch + @"\out"), Path.GetFileName));
        }

        [Fact]
        public void MissingSource()
        {
            Assert.Equal(CompressResults.SourceObjectNotExist, Tool7Zip.Compress7zZip(scratch + @"\none", scratch + @"\zip\none.zip", ""));
        }
    }
}
