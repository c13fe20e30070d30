/*
 * Keeps "[testleiter]" entries in a line-based text file at Singleton.Instance.m_sDBLocation. Each
 * method reads the whole file through _ReadFile into a list. Adding and deleting change that list
 * and then rewrite the whole file, and listing returns the names with their tag removed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace ZarekiR
{
    class CTestleiterIO
    {
        public static void _AddTestleiter(String sTestleiter)
        {
            ArrayList alDBContent = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);

            String rConverted;
            // A name such as "Anna" is stored as the line "[testleiter]Anna". Nothing checks
            // whether the name is already present, so adding it twice leaves two lines.
            rConverted = "[testleiter]" + sTestleiter;
            alDBContent.Add(rConverted);

            try
            {
                // This StreamWriter constructor replaces the file's contents, so every line read
                // above is written back, with the new one last.
                using (StreamWriter Writer = new StreamWriter(Singleton.Instance.m_sDBLocation))
                {
                    foreach (String sLine in alDBContent)
                    {
                        Writer.WriteLine(sLine);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Testleiter konnte nicht gespeichert werden: " + e.Message);
            }
        }

        public static void _DeleteTestleiter(String sTestleiter)
        {
            ArrayList alDBContent = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);

            int iLineCounter = 0;
            bool bGefunden = false;
            foreach (String sLine in alDBContent)
            {
                // A line matches if it is the tag followed by the name, so "Anna" does not match
                // "[testleiter]Annabel". Only the first such line is removed.
                if (sLine == "[testleiter]" + sTestleiter)
                {
                    bGefunden = true;
                    break;
                }
                iLineCounter++;
            }
            if (bGefunden == true)
            {
                // iLineCounter is the index of the matching line only when bGefunden is set.
                alDBContent.RemoveAt(iLineCounter);
                // The file is rewritten only when a line was removed, so an unknown name leaves
                // the file untouched.
                using (StreamWriter Writer = new StreamWriter(Singleton.Instance.m_sDBLocation))
                {
                    foreach (String sLine in alDBContent)
                    {
                        Writer.WriteLine(sLine);
                    }
                }
            }

        }
        public static ArrayList _CreateTestleiterComboBoxItems()
        {
            ArrayList alTestleiter = new ArrayList();

            ArrayList alDBContent = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);

            String sConverted;
            foreach (String sLine in alDBContent)
            {
                // The tag may appear anywhere in the line, and Replace removes every copy of it,
                // so "x[testleiter]Bo" yields "xBo".
                if (sLine.IndexOf("[testleiter]") > -1)
                {
                    sConverted = sLine.Replace("[testleiter]", "");
                    alTestleiter.Add(sConverted);
                }
            }
            return alTestleiter;   
        }

    }
}
