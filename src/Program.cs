/*
 * Starts the main form after reading the first command-line argument: "/E" only sets
 * FormMain.engine_view, while an argument starting with "/T" also hands the rest of it to
 * CTestauswertung.Base_text.
 */
using System;
using System.Windows.Forms;

namespace ZarekiR
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                if (args[0] == "/E")
                {
                    FormMain.engine_view = true;
                }
                else
                {
                    if (args[0].StartsWith("/T"))
                    {
                        // E.g. "/Tabc" sets Base_text to "abc"; other arguments are ignored.
                        CTestauswertung.Base_text = args[0].Substring(2);
                        FormMain.engine_view = true;
                    }
                }
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
