/*
 * Keeps program settings as one line tagged [appsettings] in the shared data file at
 * Singleton.Instance.m_sDBLocation, among other tagged lines. Each method reads the whole file as
 * lines through _ReadFile, and saving and deleting change that list and write every line back.
 * Saving appends without removing an earlier settings line, and deleting removes only the first,
 * so deleting before saving keeps a single one. The sender text moves through
 * static_data.Absender_Text instead of the list: it is read there on saving and set there on
 * loading.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZarekiR
{
    class CAppSettings
    {
        /// <summary>
        /// Expects at least 19 entries; a missing or null one throws before the try, so only write
        /// errors reach the message box. Settings are written unchanged, so a ';' in one would
        /// shift later fields on loading.
        /// </summary>
        public static void _SaveAppSettings(ArrayList arrAppSettings)
        {
            ArrayList arrFile = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);

            
            string sAppSettings =
                "[appsettings]" +
                arrAppSettings[0].ToString() + ";" +
                arrAppSettings[1].ToString() + ";" +
                arrAppSettings[2].ToString() + ";" +
                arrAppSettings[3].ToString() + ";" +
                arrAppSettings[4].ToString() + ";" +
                arrAppSettings[5].ToString() + ";" +
                arrAppSettings[6].ToString() + ";" +
                arrAppSettings[7].ToString() + ";" +
                arrAppSettings[8].ToString() + ";" +
                arrAppSettings[9].ToString() + ";" +
                arrAppSettings[10].ToString() + ";" +
                arrAppSettings[11].ToString() + ";" +
                arrAppSettings[12].ToString() + ";" +
                arrAppSettings[13].ToString() + ";" +
                arrAppSettings[14].ToString() + ";" +
                arrAppSettings[15].ToString() + ";" +
                arrAppSettings[16].ToString() + ";" +
                arrAppSettings[17].ToString() + ";" +
                arrAppSettings[18].ToString();
            // The sender text is split at its first newline into fields 19 and 20. For example,
            // "A\nB" adds ";A;B". Field 20 always exists, so loading finds both fields. A Windows
            // line break counts as one newline; a ';' would start another field and becomes ','.
            static_data.Absender_Text = static_data.Absender_Text.Replace("\r\n", "\n").Replace(';', ',');
            int iLength = static_data.Absender_Text.Length;
            if (iLength > 0)
            {
                int iNewLine = static_data.Absender_Text.IndexOf('\n');

                    if (iNewLine < 0)
                    {
                        // The newline is also kept in static_data.Absender_Text, so saving "A"
                        // leaves "A\n", the same text loading rebuilds from ";A;".
                        static_data.Absender_Text = static_data.Absender_Text + '\n';
                        sAppSettings += ";" + static_data.Absender_Text.Substring(0, iLength) + ";";
                    }
                    else
                    {
                        // Example: "A\nB\nC" gives ";A;B C".
                        sAppSettings += ";" + static_data.Absender_Text.Substring(0, iNewLine);
                        // Further line breaks would end the settings line, so they become spaces.
                        sAppSettings += ";" + static_data.Absender_Text.Substring(iNewLine + 1).Replace('\n', ' ');
                    }
            }
            else
            {
                // Empty text writes two empty fields, which loading turns into a single "\n".
                sAppSettings += ";;";
            }

            arrFile.Add(sAppSettings);
            try
            {
                // A StreamWriter opened with only a path truncates the file, so every line read
                // above is written back in order.
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(Singleton.Instance.m_sDBLocation))
                {
                    foreach (string sLine in arrFile)
                    {
                        writer.WriteLine(sLine);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Programmeinstellungen konnte nicht gespeichert werden: " + e.Message);
            }
        }

        /// <summary>
        /// Returns fields 0 to 18 of each tagged line, plus any beyond 20, with fields 19 and 20
        /// held back for the sender text. Several tagged lines add their fields one after another,
        /// and the last one sets the text. With no tagged line the list is empty and the text is
        /// untouched.
        /// </summary>
        public static ArrayList _LoadAppSettings()
        {
            ArrayList arrAppSettings = new ArrayList();
            ArrayList arrFile = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);

            foreach (string sLine in arrFile)
            {
                if (sLine.IndexOf("[appsettings]") > -1)
                {
                    string[] words = System.Text.RegularExpressions.Regex.Split(sLine, ";");
                    int i = 0;
                    foreach (string word in words)
                    {
                        string newword = word.Replace("[appsettings]", "");
                        if (i == 19)
                        {
                            static_data.Absender_Text = word;
                        }
                        else if (i == 20)
                        {
                            static_data.Absender_Text 
                                = static_data.Absender_Text + "\n" + word;
                        }
                        else
                        {
                            arrAppSettings.Add(newword);
                        }
                        i++;
                    }
                }
            }
            return arrAppSettings;
        }

        /// <summary>
        /// Removes only the first tagged line; with none, the file is not rewritten. Write errors
        /// are not caught here.
        /// </summary>
        public static void _DeleteAppSettings()
        {
            ArrayList arrFile = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);

            int iCounter = 0;
            bool bFound = false;

            foreach (string sLine in arrFile)
            {
                if (sLine.Contains("[appsettings]"))
                {
                    // line found.. break and delete
                    bFound = true;
                    break;
                }
                iCounter++;
            }
            if (bFound)
            {
                arrFile.RemoveAt(iCounter);
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(Singleton.Instance.m_sDBLocation))
                {
                    foreach (string sLine in arrFile)
                    {
                        writer.WriteLine(sLine);
                    }
                }
            }
        }
    }
}
