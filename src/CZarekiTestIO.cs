/*
 * Stores test records in the same shared data file as lines tagged [zarekitest], each with 82
 * ';'-separated fields, and reads them back by test id or by person id. Each method reads the
 * whole file through _ReadFile, and saving and deleting then rewrite every line in order. A test
 * line is found by the tag directly followed by its id and a ';', so the id must be field 0, and
 * id "1" does not match a line for id "12". Saving appends without replacing, loading takes the
 * last matching line and deleting removes the first, so deleting before saving keeps one line per
 * id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZarekiR
{
    class CZarekiTestIO
    {
        /// <summary>
        /// Expects at least 82 entries (indices 0 to 81); a missing or null entry throws before the
        /// try, so only write errors show the message box. Values are written unchanged, so one
        /// holding ';' or a line break would shift the fields that loading and the listing read by
        /// position.
        /// </summary>
        public static void _SaveZarekiTest(ArrayList arrTestData)
        {
            ArrayList arrFile = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);
            // Field 0 follows the tag with no separator, so after splitting, field 0 still carries
            // the tag. The listing reads field 0 as the id, field 1 as the date and field 81 as
            // the open-task flag.
            string sTestdata =
                "[zarekitest]" +
                arrTestData[0].ToString() + ";" +
                arrTestData[1].ToString() + ";" +
                arrTestData[2].ToString() + ";" +
                arrTestData[3].ToString() + ";" +
                arrTestData[4].ToString() + ";" +
                arrTestData[5].ToString() + ";" +
                arrTestData[6].ToString() + ";" +
                arrTestData[7].ToString() + ";" +
                arrTestData[8].ToString() + ";" +
                arrTestData[9].ToString() + ";" +
                arrTestData[10].ToString() + ";" +
                arrTestData[11].ToString() + ";" +
                arrTestData[12].ToString() + ";" +
                arrTestData[13].ToString() + ";" +
                arrTestData[14].ToString() + ";" +
                arrTestData[15].ToString() + ";" +
                arrTestData[16].ToString() + ";" +
                arrTestData[17].ToString() + ";" +
                arrTestData[18].ToString() + ";" +
                arrTestData[19].ToString() + ";" +
                arrTestData[20].ToString() + ";" +
                arrTestData[21].ToString() + ";" +
                arrTestData[22].ToString() + ";" +
                arrTestData[23].ToString() + ";" +
                arrTestData[24].ToString() + ";" +
                arrTestData[25].ToString() + ";" +
                arrTestData[26].ToString() + ";" +
                arrTestData[27].ToString() + ";" +
                arrTestData[28].ToString() + ";" +
                arrTestData[29].ToString() + ";" + 
                arrTestData[30].ToString() + ";" +
                arrTestData[31].ToString() + ";" +
                arrTestData[32].ToString() + ";" +
                arrTestData[33].ToString() + ";" +         
                arrTestData[34].ToString() + ";" +
                arrTestData[35].ToString() + ";" +
                arrTestData[36].ToString() + ";" +
                arrTestData[37].ToString() + ";" +
                arrTestData[38].ToString() + ";" +
                arrTestData[39].ToString() + ";"  +  
                arrTestData[40].ToString() + ";" +
                arrTestData[41].ToString() + ";" +
                arrTestData[42].ToString() + ";" +
                arrTestData[43].ToString() + ";" +
                arrTestData[44].ToString() + ";" +
                arrTestData[45].ToString() + ";" +
                arrTestData[46].ToString() + ";" +
                arrTestData[47].ToString() + ";" +
                arrTestData[48].ToString() + ";" +
                arrTestData[49].ToString() + ";" +
                arrTestData[50].ToString() + ";" +
                arrTestData[51].ToString() + ";" +
                arrTestData[52].ToString() + ";" +
                arrTestData[53].ToString() + ";" +
                arrTestData[54].ToString() + ";" +
                arrTestData[55].ToString() + ";" +
                arrTestData[56].ToString() + ";" +
                arrTestData[57].ToString() + ";" +
                arrTestData[58].ToString() + ";" +
                arrTestData[59].ToString() + ";" +
                arrTestData[60].ToString() + ";" +
                arrTestData[61].ToString() + ";" +
                arrTestData[62].ToString() + ";" +
                arrTestData[63].ToString() + ";" +
                arrTestData[64].ToString() + ";" +
                arrTestData[65].ToString() + ";" +                
                arrTestData[66].ToString() + ";" +
                arrTestData[67].ToString() + ";" +
                arrTestData[68].ToString() + ";" +
                arrTestData[69].ToString() + ";" +
                arrTestData[70].ToString() + ";" +
                arrTestData[71].ToString() + ";" +
                arrTestData[72].ToString() + ";" +
                arrTestData[73].ToString() + ";" +
                arrTestData[74].ToString() + ";" +
                arrTestData[75].ToString() + ";" +
                arrTestData[76].ToString() + ";" +
                arrTestData[77].ToString() + ";" +
                arrTestData[78].ToString() + ";" +
                arrTestData[79].ToString() + ";" +
                arrTestData[80].ToString() + ";" +
                arrTestData[81].ToString();
            arrFile.Add(sTestdata);

            try
            {
                // Opening with only a path truncates the file, so the loop writes back every
                // earlier line plus the new one at the end.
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
                MessageBox.Show("Zareki-R Test konnte nicht gespeichert werden: " + e.Message);
            }
        }

        /// <summary>
        /// Returns all fields of the matching line with the tag removed from field 0, so index 0 is
        /// the id; with no match the list is empty. For a line "[zarekitest]7;d;p;..." the list
        /// starts "7", "d", "p".
        /// </summary>
        public static ArrayList _LoadZarekiTest(string sTestId)
        {
            ArrayList arrTestData = new ArrayList();
            ArrayList arrFile = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);

            foreach (string sLine in arrFile)
            {
                if (sLine.IndexOf("[zarekitest]" + sTestId + ";") > -1)
                {
                    // A test saved twice is loaded from its last line.
                    arrTestData.Clear();
                    // The pattern ";" has no special characters, so this splits like String.Split
                    // on ';' and keeps empty fields.
                    string[] words = System.Text.RegularExpressions.Regex.Split(sLine, ";");
                    foreach (string word in words)
                    {
                        string newword = word.Replace("[zarekitest]", "");
                        arrTestData.Add(newword);
                    }
                }
            }
            return arrTestData;
        }
        /// <summary>
        /// Removes only the first line whose field 0 equals sTestId and rewrites the file; with no
        /// match nothing is written. Unlike saving, write errors are not caught here.
        /// </summary>
        public static void _DeleteZarekiTest(string sTestId)
        {
            ArrayList arrFile = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);

            int iCounter = 0;
            bool bFound = false;

            foreach (string sLine in arrFile)
            {
                if (sLine.Contains("[zarekitest]"  + sTestId + ";"))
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

        /// <summary>
        /// Builds one list row per test line found for the person: the id as text with image index
        /// 0, then the date, then "ja" or "nein" for field 81. Rows follow the line order of the
        /// file, and duplicate lines for one test give duplicate rows.
        /// </summary>
        public static List<ListViewItem> _CreateTestListViewItems(string sTestpersonId)
        {
            List<ListViewItem> lstTestItems = new List<ListViewItem>();
            ArrayList arrFile = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);

            foreach (string sLine in arrFile)
            {
                // The person id is field 2, so it is searched between two separators.
                if (sLine.IndexOf("[zarekitest]") > -1 && sLine.IndexOf(";" + sTestpersonId + ";") > -1)
                {
                    string[] words = System.Text.RegularExpressions.Regex.Split(sLine, ";");
                    string sId = "";
                    string sDate = "";
                    string sOpenTask = "";
                    int iwordCounter = 0;
                    foreach (string word in words)
                    {
                        // Fields are picked by position while walking the split array; a line with
                        // fewer than 82 fields leaves sOpenTask empty, which shows as "nein".
                        if (iwordCounter == 0) sId = word.Replace("[zarekitest]", "");
                        if (iwordCounter == 1) sDate = word;
                        if (iwordCounter == 81) sOpenTask = word;
                        iwordCounter++;
                    }

                    ListViewItem lvItem = new ListViewItem(sId, 0);
                    lvItem.SubItems.Add(sDate);
                    // Only the exact text "True" counts as open; "true" or any other value shows
                    // "nein".
                    if (sOpenTask == "True")
                    {
                        sOpenTask = "ja";
                    }
                    else
                    {
                        sOpenTask = "nein";
                    }

                    lvItem.SubItems.Add(sOpenTask);
                    
                    lstTestItems.AddRange(new ListViewItem[]{ lvItem });
                }
            }
            return lstTestItems;
        }
    }
}
