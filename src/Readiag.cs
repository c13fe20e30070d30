using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Windows.Forms;


namespace ZarekiR
{
    /// <summary>
    /// liest eine diagnose aus tb ein
    /// </summary>
    internal sealed class Readiag
    {
        #region Singleton

        /// <summary>
        /// The single shared instance.
        /// </summary>
        public static readonly Readiag Instance = new Readiag();

        #endregion

        public String m_sTBPath = Application.StartupPath + "\\tb\\";
        /// <summary>
        /// Returns the lines of a text file in the tb folder below the program folder.
        /// </summary>
        public ArrayList _ReadDiag(String sDiagname)
        {
           string sReadFile = m_sTBPath + sDiagname;
            ArrayList alDia = new ArrayList();

            bool file_exist = File.Exists(sReadFile);

            if (!file_exist)
            {
                // spezialbehandlung if vorhandene Diagnose Verteilung von Kontrollaufgabe
                // auf verschiedene Ergebnis Texte "*_X+n.txt"
                string dir_name = m_sTBPath;
                // If the exact file is missing, a file whose name starts with the name before
                // ".txt" is used, skipping names that go on with '.'. A '/' becomes '_', and a
                // part before '\' is taken as a subfolder.
                sReadFile = sDiagname.Replace('/', '_');
                int pos = sReadFile.IndexOf('\\');

                if (pos > -1)
                {
                    dir_name = dir_name + sReadFile.Substring(0, pos+1);
                    sReadFile = sReadFile.Substring(pos + 1);
                }
              
                pos = sReadFile.IndexOf(".txt");
                sReadFile = sReadFile.Substring(0, pos)+"*.txt";
                string[] dateien = Directory.GetFiles(dir_name,sReadFile);
                file_exist = dateien.Length > 0;
                if (file_exist)
                {
                    int ptr = 0;
                    while (ptr < dateien.Length && Path.GetFileName(dateien[ptr]).Substring(pos, 1) == ".")
                    {
                        ptr++;
                    }
                    file_exist = ptr < dateien.Length;
                    if (file_exist)
                    {
                        sReadFile = dateien[ptr];
                    }
                }
                else
                {
                    // Restores the full path so the error line names the requested file.
                    sReadFile = m_sTBPath + sDiagname;
                }

            }
            if (file_exist)
            {

                // Encoding.Default reads with the system's ANSI code page.
                using (StreamReader sr = new StreamReader((sReadFile), System.Text.Encoding.Default))
                {
                    while (!sr.EndOfStream)
                    {
                        alDia.Add(sr.ReadLine());
                    }
                    sr.Close();    //Das sr.Close() weiter unten kann entfallen,
                    //da die using-Anweisung die Stream schließt;
                }
            }
            else
            {
                // A missing file yields one error line instead of an exception, so callers always
                // get at least one line.
                alDia.Add("Fehler 100: " + sReadFile + " Datei nicht gefunden");
            }
            return alDia;

        }
      
    }
}
