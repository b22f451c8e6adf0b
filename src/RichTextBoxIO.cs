using System;
using System.Windows;
using System.Windows.Documents;
using System.IO;

namespace Cute_Timer
{
    /// <summary>
    /// All three methods work on DATA\&lt;name&gt;.xaml under the application base directory.
    /// Load and delete swallow every exception; a failed save is shown in a message box.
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
                using (FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + @"DATA\" + FileName + ".xaml", FileMode.Open))
                {
                    textRange.Load(fileStream, DataFormats.XamlPackage);
                }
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
                // The content is saved to memory first, so a failing Save leaves an existing file
                // as it was; the DATA folder is made before the file is written.
                MemoryStream memoryStream = new MemoryStream();
                textRange.Save(memoryStream, DataFormats.XamlPackage);
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DATA");
                File.WriteAllBytes(AppDomain.CurrentDomain.BaseDirectory + @"DATA\" + FileName + ".xaml", memoryStream.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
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
