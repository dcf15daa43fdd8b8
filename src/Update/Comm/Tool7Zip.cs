/*
 * Zips a file or folder and unzips an archive through the SevenZip library, loading 7z.dll from
 * the application's startup folder before any work. Each method checks its source path, prepares
 * the target directory, then picks the password or no-password overload by whether the password is
 * null or empty. Any exception is shown to the user in a message box and returned as UnKnown
 * instead of being rethrown, so callers only ever see the result value.
 */
using SevenZip;
using System;
using System.Windows.Forms;

namespace Update.Comm
{
    /// <summary>
    /// 7z压缩加解密工具 http://www.7z.org/download.html
    /// </summary>
    public class Tool7Zip
    {
        /// <summary>
        /// 7ZIP压缩方法
        /// </summary>
        /// <param name="objectPathName">待压缩文件</param>
        /// <param name="objectZipPathName">已压缩文件</param>
        /// <param name="strPassword">zip密码  不传为空字符串</param>
        /// <returns></returns>
        public static CompressResults Compress7zZip(string objectPathName, string objectZipPathName, string strPassword)
        {
            try
            {
                // The native library path is set before the compressor is constructed on the next
                // lines; a missing 7z.dll surfaces as an exception and comes back as UnKnown.
                string dllpath = Application.StartupPath + @"\7z.dll";
                SevenZipCompressor.SetLibraryPath(dllpath);  //dll
                SevenZipCompressor tmp = new SevenZipCompressor();
                tmp.CompressionLevel = CompressionLevel.Fast;
                tmp.ArchiveFormat = OutArchiveFormat.Zip;

                // The source may be a folder or a single file; when neither exists the method
                // returns before anything on disk is touched.
                if (!System.IO.Directory.Exists(objectPathName) && !System.IO.File.Exists(objectPathName))
                {
                    //zip原文件不存在
                    return CompressResults.SourceObjectNotExist;
                }

                // The parent folder is cut at the last backslash, so the target must be a path
                // containing one: for C:\out\a.zip the parent is C:\out.
                int nzEnd = objectZipPathName.LastIndexOf('\\');
                string objzParent = objectZipPathName.Substring(0, nzEnd);
                //目标文件夹不存在,创建文件夹
                if (!System.IO.Directory.Exists(objzParent))
                {
                    System.IO.Directory.CreateDirectory(objzParent);
                }
                else//文件已经存在将其删除
                {
                    // An old archive is deleted only when the folder already existed, since a
                    // folder created just above cannot hold one.
                    if (System.IO.File.Exists(objectZipPathName))
                        System.IO.File.Delete(objectZipPathName);
                }
                if (System.IO.Directory.Exists(objectPathName))//文件夹压缩
                {
                    // A null or empty password selects the unencrypted overload; note that
                    // CompressFiles below takes the archive path first, the reverse of
                    // CompressDirectory.
                    if (string.IsNullOrEmpty(strPassword))
                    {
                        tmp.CompressDirectory(objectPathName, objectZipPathName);                   
                    }
                    else
                    {
                        tmp.CompressDirectory(objectPathName, objectZipPathName, strPassword);
                    }
                }
                else if (string.IsNullOrEmpty(strPassword))
                    tmp.CompressFiles(objectZipPathName, objectPathName);//对文件进行压缩
                else
                    tmp.CompressFilesEncrypted(objectZipPathName, strPassword, objectPathName);
                return CompressResults.Success;
            }
            catch (Exception ex)
            {
                MessageBox.Show("压缩文件失败！" + ex.Message);
                return CompressResults.UnKnown;
            }
        }

        /// <summary>
        /// 7ZIP解压方法
        /// </summary>
        /// <param name="zipFilePathName">已压缩文件</param>
        /// <param name="unCompressDir">unZip保存目录</param>
        /// <param name="strPassword">zip密码  不传为空字符串</param>
        public static UnCompressResults UnCompress7zZip(string zipFilePathName, string unCompressDir, string strPassword)
        {
            try
            {
                // The library path is set before the SevenZipExtractor is created.
                string dllpath = Application.StartupPath + @"\7z.dll";
                SevenZipCompressor.SetLibraryPath(dllpath);  //dll
                #region 解压缩zip，无密码
                if (!System.IO.File.Exists(zipFilePathName))
                {
                    MessageBox.Show("解压文件不存在！" + zipFilePathName);
                    return UnCompressResults.SourceObjectNotExist;
                }
                //判断是否unZip保存目录是否存在，不存在创建
                System.IO.File.SetAttributes(zipFilePathName, System.IO.FileAttributes.Normal);
                // The archive's attributes were just reset to Normal, clearing read-only; the
                // output folder is created if it is missing.
                if (!System.IO.Directory.Exists(unCompressDir))
                {
                    System.IO.Directory.CreateDirectory(unCompressDir);
                }
                SevenZipExtractor tmp;
                if (string.IsNullOrEmpty(strPassword))
                {
                    tmp = new SevenZipExtractor(zipFilePathName);
                }
                else
                {
                    tmp = new SevenZipExtractor(zipFilePathName, strPassword);
                }
                //解压zip文件
                using (tmp)
                {
                    // The using block disposes the extractor after extraction, also when
                    // ExtractArchive throws.
                    tmp.ExtractArchive(unCompressDir);
                }
                #endregion
                return UnCompressResults.Success;
            }
            catch (Exception ex)
            {
                MessageBox.Show("解压缩文件失败！" + ex.Message);
                return UnCompressResults.UnKnown;
            }
        }
    }
}
