/*
 * Keeps test person records in the text database as lines that start with "[testperson]", followed
 * by fields separated by semicolons. Every method gets the whole database from Singleton._ReadFile
 * and, when it changes data, rewrites the entire file. Removal can also drop "[zarekitest]" lines
 * that belong to the person. The list and mailing loaders write the address fields of the record
 * into static_data, so later readers see the values of the last matching line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ZarekiR
{
    class CTestpersonIO
    {
       //-- Generiert für die Testperson eine ersetzte ID  TXXXXX welche den Namen ersetzt! 
        public static String _GenerateTestpersonID()
        {
            String sTestpersonId;

            Random rNum = new Random();
            int minValue = 10000;
            int maxValue = 99999;
            int iNum = rNum.Next(minValue, maxValue);

            sTestpersonId = "T" + iNum;

            return sTestpersonId;
        }

        //-- Berechnet anhand des eingegebenem Geburtsdatums das Alter der Testperson!
        public static int _BerechneAlterTestperson(DateTime dtTestdatum, DateTime dtGeburtsdatum)
        {
            // The difference of the years alone is one too high if the birthday has not yet come
            // in the test year. For example, a child born in June and tested in March, 14 calendar
            // years later, first gets 14, then 13 after the check.
            int Alter = dtTestdatum.Year - dtGeburtsdatum.Year;
            if (dtGeburtsdatum.AddYears(Alter) > dtTestdatum)
                Alter--;
            return Alter;
        }

        //-- Speichert den Datensatz der Testperson!
        public static ulong _SaveTestperson(ArrayList arrTestpersonData)
        {
            uint nextwritesize = 0;
            ulong totalwritesize = 0;

            ZarekiR.Singleton Zarekisingelton = ZarekiR.Singleton.Instance;

            // The new record is appended to the current lines, and then the whole file is written
            // again from this list.
            System.Collections.ArrayList Dataset = Zarekisingelton._ReadFile(Zarekisingelton.m_sDBLocation);

            // Expects at least 14 entries. Entry 0 is the ID that the delete and lookup methods
            // search for right after the "[testperson]" tag.
            string Datensatz = "[testperson]"+ arrTestpersonData[0] + ";" + arrTestpersonData[1] + ";" + arrTestpersonData[2] + ";" + arrTestpersonData[3] + ";" +  arrTestpersonData[4] + ";" + arrTestpersonData[5] + ";" + arrTestpersonData[6] + ";" + arrTestpersonData[7] + ";" + arrTestpersonData[8] + ";" + arrTestpersonData[9] + ";" + arrTestpersonData[10] + ";" + arrTestpersonData[11] + ";" + arrTestpersonData[12] + ";" + arrTestpersonData[13];

            Dataset.Add(Datensatz);

            try
            {
                using (StreamWriter DBWriter = new StreamWriter(Zarekisingelton.m_sDBLocation))
                {
                    foreach (string line in Dataset)
                    {
                        // Counts characters without line breaks, so the return value is less than
                        // the number of bytes in the file.
                        nextwritesize = (uint)line.Length;

                        // _ReadFile never returns a line over 512 characters, so only the new
                        // record can trigger this. The lines before it are already written and the
                        // record itself is not stored.
                        if (nextwritesize > 512)
                        {
                            return totalwritesize;
                        }
                        else
                        {
                            totalwritesize += nextwritesize;
                        }

                        DBWriter.WriteLine(line);
                    }
                }
            }
            catch (Exception e)
            {
                // On an I/O error the user sees a message and the method returns the characters
                // counted up to the failure.
                System.Windows.Forms.MessageBox.Show("Testperson konnte nicht gespeichert werden: " + e.Message);
            }

            return totalwritesize;
        }

        //-- Löscht den Datensatz der Testperson!
        public static void _DeleteTestperson(String sTestpersonId)
        {
            ZarekiR.Singleton Zarekisingelton = ZarekiR.Singleton.Instance;

            System.Collections.ArrayList Dataset = Zarekisingelton._ReadFile(Zarekisingelton.m_sDBLocation);

            // After the loop, iIndex holds the position of the first matching line. Only that one
            // line is removed, and any further matches stay.
            int iIndex = 0;
            bool bTprsnIdFound = false;
            foreach (string line in Dataset)
            {
                if (line.Contains("[testperson]"+ sTestpersonId))
                {
                    bTprsnIdFound = true;
                    break;
                }

                iIndex++;
            }
            
            // The file is rewritten only when a match exists, so an unknown ID leaves the database
            // untouched.
            if (bTprsnIdFound)
            {
                Dataset.RemoveAt(iIndex);

                using (StreamWriter DBWriter = new StreamWriter(Zarekisingelton.m_sDBLocation))
                {
                    foreach (string line in Dataset)
                    {
                        DBWriter.WriteLine(line);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the person's record together with every "[zarekitest]" line whose third field is
        /// this ID. It collects the positions first and then rewrites the file without them.
        /// </summary>
        public static void _DeleteTestpersonTotal(String sTestpersonId)
        {
            ZarekiR.Singleton Zarekisingelton = ZarekiR.Singleton.Instance;

            System.Collections.ArrayList Dataset = Zarekisingelton._ReadFile(Zarekisingelton.m_sDBLocation);

            int iIndex = 0;
            int iInccIndex = 0;
            // Sized to the line count, so it can hold every line as a match. The positions are
            // stored in ascending order because the lines are scanned front to back.
            int[] arrIndex = new int[Dataset.Count];
            foreach (string line in Dataset)
            {
                if (line.Contains("[testperson]" + sTestpersonId))
                {
                    arrIndex[iInccIndex] = iIndex;
                    iInccIndex++;
                }
                else if (line.Contains("[zarekitest]"))
                {
                    String[] words = System.Text.RegularExpressions.Regex.Split(line, ";");

                    if (words[2] == sTestpersonId)
                    {
                        arrIndex[iInccIndex] = iIndex;
                        iInccIndex++;
                    }
                }

                iIndex++;
            }

            iIndex = 0;
            int i = 0;
            using (StreamWriter DBWriter = new StreamWriter(Zarekisingelton.m_sDBLocation))
            {
                foreach (string line in Dataset)
                {
                    if (i == iInccIndex || iIndex != arrIndex[i])
                    {
                        DBWriter.WriteLine(line);
                    }
                    else
                    {
                        if (i < iInccIndex)
                            i++;
                    }

                    iIndex++;
                }
            }
        }

        //-- Baut die ListViewItems anhand der Datenbank auf!
        public static List<ListViewItem> _CreateTestpersonenListViewItems()
        {
            List<ListViewItem> Datensatz = new List<ListViewItem>();

            ZarekiR.Singleton Zarekisingelton = ZarekiR.Singleton.Instance;

            System.Collections.ArrayList Dataset = Zarekisingelton._ReadFile(Zarekisingelton.m_sDBLocation);

            foreach (string line in Dataset)
            {
                // Each test person line becomes one row. Other line types are ignored.
                if (line.IndexOf("[testperson]") > -1)
                {
                    String[] words = System.Text.RegularExpressions.Regex.Split(line, ";");

                    String sTparticipant_ID = "";
                    String sDoB = "";
                    String sAge = "";
                    String sGender = "";
                    String sMunicipality = "";
                    String sTestperson = "";
                    String sDoBCut = "";
                    String sMother_Tounge = "";

                    int iCnt = 0;

                    // Fields past index 13 are ignored. Missing fields leave the local values
                    // empty and the static_data values unchanged.
                    foreach (string part in words)
                    {
                        if (iCnt == 0)
                            sTparticipant_ID = part.Replace("[testperson]", "");

                        if (iCnt == 1)
                            sDoB = part;

                        if (iCnt == 2)
                            sAge = part;

                        if (iCnt == 3)
                            sGender = part;

                        if (iCnt == 4)
                            sMunicipality = part;
                        
                        if (iCnt == 5)
                            sTestperson = part;

                        if (iCnt == 6)
                            sDoBCut = part;

                        if (iCnt == 7)
                            sMother_Tounge = part;

                        // Fields 8 to 13 are not shown in the list. Instead they go into
                        // static_data, which afterward holds the address of the last test person
                        // in the file.
                        if (iCnt == 8)
                            static_data.Anschrift_Anrede = part;
                        if (iCnt == 9)
                            static_data.Anschrift_Titel = part;
                        if (iCnt == 10)
                            static_data.Anschrift_Name = part;
                        if (iCnt == 11)
                            static_data.Anschrift_Vorname = part;
                        if (iCnt == 12)
                            static_data.Anschrift_Straße = part;
                        if (iCnt == 13)
                            static_data.Anschrift_Ort = part;

                        iCnt++;
                    }

                    // Column order: ID, birth date, age, gender, municipality, a fixed "X", then
                    // fields 5, 6 and 7.
                    ListViewItem item = new ListViewItem(sTparticipant_ID, 0);
                    item.SubItems.Add(sDoB);
                    item.SubItems.Add(sAge);
                    item.SubItems.Add(sGender);
                    item.SubItems.Add(sMunicipality);
                    item.SubItems.Add("X");
                    item.SubItems.Add(sTestperson);
                    item.SubItems.Add(sDoBCut);
                    item.SubItems.Add(sMother_Tounge);
                    Datensatz.AddRange(new ListViewItem[] { item});
                }
            }

            return Datensatz;
        }

        /// <summary>
        /// Fills static_data with the mother tongue and address of the given person. If several
        /// lines match, the last one wins. If none match, static_data is left as it was.
        /// </summary>
        public static void load_Versand_Daten(String TestPersonId)
        {
            ZarekiR.Singleton Zarekisingelton = ZarekiR.Singleton.Instance;

            System.Collections.ArrayList Dataset = Zarekisingelton._ReadFile(Zarekisingelton.m_sDBLocation);
            
                string sSuchString = "[testperson]" + TestPersonId;

                foreach (string TestPerson in Dataset)
                {
                    if (TestPerson.IndexOf(sSuchString) > -1)
                    {
                        String[] words = System.Text.RegularExpressions.Regex.Split(TestPerson, ";");
                        int iCnt = 0;

                        foreach (string part in words)
                        {
                            if (iCnt == 7)
                                static_data.Tp_Muttersprache = part;

                            if (iCnt == 8)
                                static_data.Anschrift_Anrede = part;
                            if (iCnt == 9)
                                static_data.Anschrift_Titel = part;
                            if (iCnt == 10)
                                static_data.Anschrift_Name = part;
                            if (iCnt == 11)
                                static_data.Anschrift_Vorname = part;
                            if (iCnt == 12)
                                static_data.Anschrift_Straße = part;
                            if (iCnt == 13)
                                static_data.Anschrift_Ort = part;

                            iCnt++;
                        }
                    }
                }
        }
    }
}
