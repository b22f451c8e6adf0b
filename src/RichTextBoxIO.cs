using System;
using System.Windows;
using System.Windows.Documents;
using System.IO;

namespace Cute_Timer
{
    /// <summary>
    /// All three methods work on DATA\&lt;name&gt;.xaml under the application base directory and
    /// swallow every exception, so callers get no signal when a file is missing or unreadable.
    /// </summary>
    public class RichTextBoxIO
    {
        /// <summary>
        /// 从XAML载入内容
        /// </summary>
        /// <param name="FileName">XAML文件名</param>
        /// <param name="contentstart">TextPointer类型的起点</param>
        /// <param name="contentend">TextPointer类型的终点</param>
        public static void LoadRichTextBox(string FileName,TextPointer contentstart,TextPointer contentend)
        {
            try
            {
                TextRange textRange = new TextRange(contentstart,contentend);
                // FileMode.Open throws when the file is absent; the catch then leaves the range
                // unchanged.
                FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + @"DATA\" + FileName + ".xaml", FileMode.Open);
                textRange.Load(fileStream, DataFormats.XamlPackage);
                // Close is skipped if Load throws, so the stream stays open until it is finalized.
                fileStream.Close();
            }
            catch
            { 
            
            }
        }
        /// <summary>
        /// 保存内容到XAML
        /// </summary>
        /// <param name="FileName">XAML文件名</param>
        /// <param name="contentstart">TextPointer类型的起点</param>
        /// <param name="contentend">TextPointer类型的终点</param>
        public static void SaveRichTextBox(string FileName, TextPointer contentstart, TextPointer contentend)
        {
            try
            {
                TextRange textRange = new TextRange(contentstart, contentend);
                // FileMode.Create truncates an existing file; the DATA folder is made first.
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DATA");
                FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + @"DATA\" + FileName + ".xaml", FileMode.Create);
                textRange.Save(fileStream, DataFormats.XamlPackage);
                fileStream.Close();
            }
            catch
            {

            }
        }
        /// <summary>
        /// 删除数据文件夹内指定文件
        /// </summary>
        /// <param name="FileName">XAML文件名</param>
        public static void DeleteFile(string FileName)
        {
            try
            {
                // The Exists check skips deleting a file that is not there; any other failure is
                // swallowed.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"DATA\" + FileName + ".xaml"))
                {
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"DATA\" + FileName + ".xaml");
                }
            }
            catch
            {
            }
        }
    }
}
