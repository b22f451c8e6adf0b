/*
 * Fetches a remote XML document, takes the text of its Version element and compares it with the
 * built-in version string. A newer remote version brings up a Yes/No box, and Yes opens the
 * release page in the default browser. Otherwise a plain message says this copy is current. Any
 * failure while downloading, parsing or comparing is caught and shows nothing.
 */
using System;
using System.Windows;
using System.Xml;
using System.Diagnostics;

namespace Cute_Timer.Code
{
    public class CheckForUpdate
    {
        public static void CheckUpdate()
        {
            string NewVersion = null;
            string xmlurl = "https://updates.example/cute-timer/VersionUpdate.xml";
            XmlTextReader reader = null;
            try {
                reader = new XmlTextReader(xmlurl);
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.MoveToContent();
                string elementn = "";
                // Only a document whose root element is VersionUpdate is scanned. Any other root
                // skips the loop entirely and leaves NewVersion null.
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "VersionUpdate"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Remembers the latest start tag so the text nodes that follow can be
                            // tied to it. If several Version elements appear, the last one's text
                            // wins.
                            elementn = reader.Name;
                        }
                        else
                        {
                            if ((reader.NodeType == XmlNodeType.Text) && (reader.HasValue))
                            {
                                switch (elementn)
                                {
                                    case "Version":
                                        NewVersion = reader.Value;
                                        break;
                                }
                            }
                        }
                    }
                }

                string NowVersion = "2.0.0.0";
                // Compared as versions, not text, so 10.0.0.0 ranks above 2.0.0.0; a missing
                // Version element throws into the catch instead of reporting the latest version.
                if (new Version(NowVersion).CompareTo(new Version(NewVersion)) < 0)
                {
                    // The dialog texts come from the language dictionary that
                    // CulturesHelper.ChangeCulture merges, so they follow the chosen language. A
                    // key missing from that dictionary ends in the catch.
                    string title = Application.Current.Resources["Update"].ToString();
                    string content = Application.Current.Resources["NewVersionAvailable"].ToString();
                    if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(content, title, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                    {
                        Process.Start("https://updates.example/cute-timer/releases");
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("It's the latest version!");
                }
            }
            catch { }
            finally {
                // Runs whether the check succeeded or failed, so the underlying stream is released
                // either way.
                if (reader != null)
                    reader.Close();
            }
            
        }
    }
}
