/*
 * Gives one shared instance that holds the database, resource and folder paths under the
 * application's startup directory, and reads a text file into a list of lines.
 */
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace ZarekiR
{
    sealed class Singleton
    {
        /// <summary>
        /// The paths are built from the startup directory when the single instance is created.
        /// </summary>
        public string m_sDBPath = Application.StartupPath + "/db/";
        public string m_sDBLocation = Application.StartupPath + "/db/db.txt";
        public string m_sResPath = Application.StartupPath + "/res/";

        private Singleton() { }

        /// <summary>
        /// Returns every line in order. A missing file gives an empty list. Reading stops at the
        /// first line longer than 512 characters, and only the lines before it are returned.
        /// </summary>
        public System.Collections.ArrayList _ReadFile(string sFilename)
        {
            System.Collections.ArrayList Tempset = new System.Collections.ArrayList();
            string line = "";
            uint linesize = 0;

            if (File.Exists(sFilename))
            {
                using (StreamReader DBReader = new StreamReader(sFilename))
                {
                    while (!DBReader.EndOfStream)
                    {
                        line = DBReader.ReadLine();
                        linesize = (uint)line.Length;

                        if (linesize > 512)
                        {
                            return Tempset;
                        }

                        Tempset.Add(line);
                    }

                    DBReader.Close();
                }
            }

            return Tempset;
        }

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException if the database file does not exist yet.
        /// </summary>
        public long DB_Filesize()
        {
            FileInfo infoFiles = new FileInfo(m_sDBLocation);

            return infoFiles.Length;
        }

        /// <summary>
        /// Created once when the class is first used. The private constructor stops other
        /// instances.
        /// </summary>
        public static readonly Singleton Instance = new Singleton();
    }
}
