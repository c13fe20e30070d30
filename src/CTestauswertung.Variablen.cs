/*
 * Holds the shared static state of the test evaluation and the helpers that turn it into report
 * text: percentile tables, critical-subtest flags and counters, text-module names, person data
 * lists and display colours. VB_Textbaustein2 loads a named text module through Readiag, joins its
 * lines and fills in the person's name. Arithmetik_Textbaustein builds arithmetic therapy text by
 * replacing placeholders with modules named by the static title fields, so those fields must be
 * set before it runs. The sorting helpers return the order of a value array through a separate
 * index array. The failure-type helpers pick the strongest error category of a group from the
 * addition or subtraction histograms.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace ZarekiR
{
	/// <summary>
	/// Zusammenfassung für Testauswertung.
	/// </summary>
	internal partial class CTestauswertung
	{
		/// <summary>
		/// The three members have the underlying values 0, 1 and 2 in declaration order.
		/// </summary>
		enum Subtypes{
			Tiefgreifender, Sprachlicher, Arabischer
		};

        #region 1.) Variablen
        // Prozentränge nach Domänen

        private static decimal[][] ProzentrangKlasseI = new decimal[16][];
        /// <summary>
        /// Like the table above, each of these jagged tables has 16 outer slots whose inner arrays
        /// are still null here, so indexing into an inner array throws until it has been assigned.
        /// </summary>
        private static decimal[][] ProzentrangKlasseII = new decimal[16][];
        private static decimal[][] ProzentrangKlasseIII = new decimal[16][];
        private static decimal[][] ProzentrangKlasseIV = new decimal[16][];
        /// <summary>
        /// Only four outer slots; the inner arrays start as null as well.
        /// </summary>
        private static decimal[][] ProzentrangGesamtpunktwert = new decimal[4][];

        /// <summary>
        /// The initializer lists 21 explicit false values, which is the same state a plain new
        /// bool[21] would give.
        /// </summary>
        public static bool[] sub_krit = new bool[21] { 
            false, false, false, false, false, 
            false, false, false, false, false, 
            false, false, false, false, false, 
            false, false, false, false, false, 
            false};

        public static bool bKritischFaktorII = false;
        public static bool Arithmetik_Fingerzählen = false;
        public static bool analog_semantische_Fähigkeiten = false;
        public static bool kritischer_FaktorI_Arithmetik = false;

        public static int transkod_prop = 0;

        /// <summary>
        /// "nicht zutreffend" is not one of the sentinel names that VB_Textbaustein2 maps to empty
        /// text, so passing this default there would look for a file of that name.
        /// </summary>
        public static String TextbausteinNr = "nicht zutreffend";

        public static String SubText1 = "Kein schwacher Item";
        // schwächste Leistung kann auch Null sein, wenn bereits im 
        // 1. Item ein Fehler ist: Deshalb wichtig!

        public static String[] Faktor_label = new String[8];

        /// <summary>
        /// new decimal() is zero, so both values start at 0.
        /// </summary>
        private static decimal t_wert = new decimal();
        private static decimal T_Wert_vom_Pr = new decimal();

        public static String Base_text = "";
        /// <summary>
        /// These defaults equal a sentinel name in VB_Textbaustein2, so a field that is never
        /// reassigned adds no text to the report.
        /// </summary>
        public static String TB_Aufmerksamkeit = "keine Auffälligkeiten";
        public static String TB_Aufmerksamkeit_2 = "keine Auffälligkeiten";
        public static String TB_Aufmerksamkeit_speziell = "keine Auffälligkeiten";
        public static String TB_Aufmerksamkeit_speziell_2 = "keine Auffälligkeiten";
        public static String baust_nr = "keine Auffälligkeiten";
        public static String TB_mentale = "keine Auffälligkeiten";
        public static String TB_psycho_em = "keine Auffälligkeiten";
        public static String TB_Nummer = "keine Auffälligkeiten";
        public static String TB_Nummer_2 = "keine Auffälligkeiten";
        public static String TB_Nummer_3 = "keine Auffälligkeiten";

        // Subtest 4 a, soweit vorgelesen
        public static int subtest_4ab = 0;

        public static int Anzahl_kritische_Subtest_I = 0;
        public static int Anzahl_kritische_Subtest_II = 0;
        public static int Anzahl_kritische_Subtest_III = 0;
        public static int Anzahl_kritische_Subtest_IV = 0;

        private static int Anzahl_kritische_Faktoren = 0;

        private static String sSubtestKritisch1 = "";
        private static String sSubtestKritisch2 = "";
        private static String Therapie_empfehlung_Subtyp = "";
        private static String Kurzversion_Transkodierung = "unkritisch";

        // Textbaustein-Titel
        private static String tb_arithmetik_4a = "nicht zutreffend";
        private static String tb_arithmetik_4a2 = "nicht zutreffend";
        private static String tb_arithmetik_4b = "nicht zutreffend";
        private static String tb_arithmetik_4b2 = "nicht zutreffend";

        private static String tb_subtest_arithmetik = "nicht zutreffend";

        private static int Transkodier_Baustein_Nr = 0;

        private static String sSubtestKritisch4a = "";
        private static String sSubtestKritisch4b = "";

        private static int Sub1_gruppe = 3;
        
        private static int SubtestKritischZaehler = 0;


        private static String antwort_kritischer_Faktor_IV = "";

        private static String Text_keine_Dyskalkulie = "";
        private static String MV_Textbaustein = "";
        private static String TB_schwächster_Faktor = "";
        /// <summary>
        /// "trifft nicht zu" and, below, "Bedingung nicht erfüllt" are also sentinels that
        /// VB_Textbaustein2 turns into an empty string.
        /// </summary>
        private static String TB_kritischer_Subtest = "trifft nicht zu";
        private static String TB_LV_kritischer_Subtest = "trifft nicht zu";
        private static String TB_LV2_kritischer_Subtest = "trifft nicht zu";
        private static String TB_Subtest_gruppe = "Bedingung nicht erfüllt";
        private static String text_Zählfertigkeiten_Kurzversion = "keine Werte unter 1";
        // Arithmetik Vorname
        private static String tb_therapie_addition = "";
        private static String tb2_therapie_addition = "";

        private static String tb_therapie_subtraktion = "";
        private static String tb2_therapie_subtraktion = "";

        private static String tb_Arithmetik = "";
        private static String TB_Hauptwert = "";
        private static String TB_Transkodierung = "";

        private static String Arithmetik_Klasse_addition = "";
        private static String Arithmetik_Klasse_subtraktion = "";
        private static String MV_status = "";
        private static String MV3_status = "";
        private static String Faktor_less_40 = "";

        /// <summary>
        /// add_grp_titel and combi_grp_titel feed the addition mixed-group placeholders in
        /// Arithmetik_Textbaustein.
        /// </summary>
        private static String add_grp_titel = "";
        private static String sub_grp_titel = "";
        private static String combi_grp_titel = "";

        private static String top_mixed_group = "";
        private static String topx_mixed_group = "";

        /// <summary>
        /// The value "ungleich" in tb_therapie_misch suppresses the error-group text in
        /// Arithmetik_Textbaustein.
        /// </summary>
        private static String tb_therapie_combi = "";
        private static String tb_therapie_misch = "";

        private static String str_Zehner_Addition = "";

        private static int visuell_räumlich = 0;
        private static int b_Aufmerksamkeit = 0;


        private static double lowest_combi = 0;
        private static int b_Faktor = 0;
        // Abzüge
        public static String therapie_recommand = "";
        public static String arithmetik_recommand = "";

        public static String TB_TARIT_FaktorII = "";
        
        //Dyskalkulie
        private static double Subtyp_differenz = 0.0;
        private static double Subtyp_differenz_sprachlich = 0.0;
        private static double Subtyp_differenz_arabisch = 0.0;

        private static double qTranskod = 0.0;

        public static String str_KASF = "keiner";

        public static String TB_kritischer_FaktorI_Arithmetik = "";
        private static String FaktorIII_Ebene3 = "";
        // Gesamtpunktwert
        public static int iGesamtpunktwert = 0;

        public static decimal decProzentrangGesamtpunktwert = new decimal();

        // Rechenplanarchiv
        // =================

        public static ArrayList arrProzentrangSubtest = new ArrayList();

        /// <summary>
        /// VB_Textbaustein2 reads index 1 of m_arrPersonenDaten as the first name and index 2 as
        /// the surname, so the list needs at least three entries once it is filled.
        /// </summary>
        public static ArrayList m_arrPersonenDaten = new ArrayList();
        public static ArrayList m_arrTestpersonDaten = new ArrayList();
        public static ArrayList m_arrRohwerteSubtests = new ArrayList();

        public static ArrayList m_arrSubtest1Selection = new ArrayList();
        public static ArrayList m_arrVerhaltensbeobachtungen = new ArrayList();

        public static ArrayList m_arrRechnenAddition = new ArrayList();
        public static ArrayList m_arrRechnenSubtraction = new ArrayList();

        public static ArrayList m_arrTestpersonDyskalk = new ArrayList();

        public static String testperson_name = "";
        public static String testperson_datum = "";
        public static String testperson_alter = "";
        public static String testperson_klasse = "";
        public static String testperson_IQ = "";
        public static String testperson_leiter = "";
        public static String testperson_diagnose = "";

        /// <summary>
        /// Static fields are initialized in textual order, so normal_farbe already holds RGB(48,
        /// 54, 108) when the three colour fields below copy it; Color is a struct, so each gets its
        /// own value.
        /// </summary>
        public static Color normal_farbe = Color.FromArgb(48, 54, 108);
        private static Color Diagnose_color  = normal_farbe;
		private static Color Dyskalul_color  = normal_farbe;
		private static Color Text_color      = normal_farbe;

        #endregion

        /// <summary>
		/// Name:		VB_Textbaustein2
		/// Funktion:	erzeugt einen Textbaustein aufgrund des Namens
		/// Parameter:	
		///				Type
		/// </summary>
		/// <param name="Textbaustein_name">Textbaustein Name String</param>
		/// <returns>Text (String)</returns>
        public static String VB_Textbaustein2(String Textbaustein_name)
        {   
            // Empty names and the three sentinel names return an empty string without reading any
            // file.
            if (Textbaustein_name == "")
                return "";

            if(Textbaustein_name == "keine Auffälligkeiten")
                return "";

			if(Textbaustein_name == "trifft nicht zu")
				return "";

			if(Textbaustein_name == "Bedingung nicht erfüllt")
				return "";
		
            // Reads the module file name + ".txt" through the Readiag singleton as a list of
            // lines.
            ArrayList Texte = Readiag.Instance._ReadDiag(Textbaustein_name + ".txt");
            
            String base_Text = String.Empty;

	        // Every ordinary line is prefixed with "\n", so the result starts with a line break
	        // when the first line is ordinary. A line containing the literal marker \nf is glued
	        // to the previous text after its first three characters are dropped: "\nfweiter"
	        // appends "weiter". If the marker is not at the start of the line, the first three
	        // characters are still cut and the marker stays in the text.
	        foreach(String strZeile in Texte)
			{
	            if (strZeile.IndexOf("\\nf") == -1)
	            {
					// Zeilenumbruch anführen
		            base_Text = base_Text + "\n" + strZeile;
	            }
	            else
	            {
		            // Markierung "\nf" nicht copieren
		            base_Text += strZeile.Substring(3);
	            }
			} 

            // Überschreibung von Prog-Variable (Arithmetik-kritischer Subtest 1) aufgrund neuer Klariffizierung
            if (base_Text.IndexOf("Fehler 100: ") == -1)
            {
                // Bei aktiven Therapie-Plans werden NameTest immer noch angezeigt
                if (m_arrPersonenDaten.Count == 0)
                {
                    // Person data is loaded only on first use, when the list is still empty:
                    // element 2 of m_arrTestpersonDaten is added and the list is handed to
                    // Load_Testpersonen_Data, which has to leave at least three entries for the
                    // replacements below.
                    m_arrPersonenDaten.Add(m_arrTestpersonDaten[2].ToString());
                    Load_Testpersonen_Data(m_arrPersonenDaten);
                }
                
                // die Prog-Variable "Arithmetik-kritischer Subtest 1" erhält keinen Wert mehr
                base_Text = base_Text.Replace("[cstring Arithmetik-kritischer Subtest 1]", "");

                // With fewer than three entries, these index accesses throw
                // ArgumentOutOfRangeException.
                base_Text = base_Text.Replace("[cstring Name]", m_arrPersonenDaten[2].ToString());
                base_Text = base_Text.Replace("[cstring Vorname]", m_arrPersonenDaten[1].ToString());
            }
            // Text that contains "Fehler 100: " is returned with its name placeholders left
            // unreplaced.
            return base_Text;
        }

        /// <summary>
		/// Name:		Arithmetik_Textbaustein
		/// Funktion:	Spezialfunktion zum Anhängen von Erläuterungstexten im C#-Code
		/// Parameter:	
		///				String
		/// </summary>
		/// <param name="Textbaustein_name">Textbaustein Name String</param>
		/// <returns>Text (String)</returns>
        private static String Arithmetik_Textbaustein(String Textbaustein_name)
        {   
            // An empty name yields empty text without loading any module.
            if (Textbaustein_name == "")
                return "";
    
            // Only the part before the first space is used as the module name, so "A12
            // Erläuterung" becomes "A12"; a name without spaces is kept whole.
            int Nr_von_Erl_Textbaust = Textbaustein_name.IndexOf(" ");
            if (Nr_von_Erl_Textbaust > -1)
            {
                Textbaustein_name = Textbaustein_name.Substring(0, Nr_von_Erl_Textbaust);
            }

            // Hauptbaustein einlesen incl. Erläuterungstext C#-Code
            String base_Text = Textbaustein("Arithmetik\\" + Textbaustein_name);

            // The therapy placeholder is filled from the module of the same name outside the
            // "Arithmetik\\" folder.
            base_Text = base_Text.Replace("[cstring Therapieempfehlung - Arithmetik]", Textbaustein(Textbaustein_name));

            // Arithmetik - Einzel
            base_Text = base_Text.Replace("[cstring staerkste_1_Fehlerart-Addition]", Textbaustein("Arithmetik\\" + tb_therapie_addition));
            // C# evaluates arguments before Replace runs, so each of these modules is loaded even
            // when its placeholder does not occur in the main text.
            base_Text = base_Text.Replace("[cstring staerkste_1_Mischgruppe-Addition]", Textbaustein("Arithmetik\\" + add_grp_titel));
            base_Text = base_Text.Replace("[cstring staerkste_2_Mischgruppen-Addition]", Textbaustein("Arithmetik\\" + combi_grp_titel));

            base_Text = base_Text.Replace("[cstring staerkste_1_Fehlerart-Subtraktion]", Textbaustein("Arithmetik\\" + tb_therapie_subtraktion));
            base_Text = base_Text.Replace("[cstring staerkste_1_Mischgruppe-Subtraktion]", Textbaustein("Arithmetik\\" + top_mixed_group));

            base_Text = base_Text.Replace("[cstring staerkste_1_Fehlerart-Addition-Subtraktion]", Textbaustein("Arithmetik\\" + tb_therapie_combi));
            base_Text = base_Text.Replace("[cstring staerkste_1_Mischgruppe-Addition-Subtraktion]", Textbaustein("Arithmetik\\" + tb_therapie_misch));

            // ..Fehlergruppen sind bereits in TB Topfehler enthalten
            String tb_fehler_grp = "";

            // Only this placeholder is checked first, so its extra module is loaded only when it
            // is actually present.
            if (base_Text.Contains("[cstring staerkste_1_Fehlergruppe-Addition-Subtraktion]"))
            {
                // "ungleich" bedeutet "Addition-Subtraktion ungleich" kein Text erzeugt
                if (tb_therapie_misch != "ungleich")
                {
                    // For "ungleich" tb_fehler_grp stays empty, so the placeholder is removed
                    // instead of filled.
                    tb_fehler_grp = Textbaustein(tb_therapie_misch);
                }
                base_Text = base_Text.Replace("[cstring staerkste_1_Fehlergruppe-Addition-Subtraktion]", tb_fehler_grp);
            }
            
            return base_Text;
        }

        /// <summary>
        /// A descending insertion sort. x_temp is only a local working copy and Sort_Array stays
        /// unchanged; the result is Index_Array[k], the original position of the k-th largest
        /// value. Example: Sort_Array {3, 7, 5} gives x_temp {7, 5, 3} and Index_Array {1, 2, 0}.
        /// arr_size must be at least 1, because x_temp[0] is written unconditionally, and
        /// Index_Array must have at least arr_size elements.
        /// </summary>
        private static void Integer_sortieren(int[] Sort_Array, int[] Index_Array, int arr_size)
		{
			// Absteigende Sortierung für Faktoren, um quasi ein Histogramm zu erstellen.
			// nach unten begrenzter Wert, Indexarray mitsortieren

			int[] x_temp = new int[arr_size];
			int Wert_1;
			x_temp[0] = Sort_Array[0];
			Index_Array[0] = 0;
			int Platz;

			for(int i_int = 1; i_int < arr_size;i_int++) // beginnt erst beim 2. Test !!!
			{
				Wert_1 = Sort_Array[i_int];
				Platz = i_int;
				while(Platz > 0) // beginnt erst beim 2. Test
				{
					// The strict comparison stops at equal values, so ties keep their original
					// order.
					if(Wert_1 > x_temp[Platz-1]) // Was wenn die kleinere Zahl im arr_temp weiter hinten steht ?
					{ // setze temporäres Array mit größtem Wert so weit nach hinten bis der kleinere Wert erreicht ist.
						x_temp[Platz] = x_temp[Platz-1];
						Index_Array[Platz] = Index_Array[Platz-1];
						Platz--;

						// Once the value has been shifted to the front, the loop ends, so it is
						// stored in slot 0 here.
						if(Platz == 0)
						{
							x_temp[0] = Wert_1;
							Index_Array[0] = i_int; // VB indizierung wird beibehalten !
						}
					}
					else
					{
						x_temp[Platz] = Wert_1;
						Index_Array[Platz] = i_int; // VB indizierung wird beibehalten !
						
						// Setting Platz to 0 ends the while loop after the value has been placed.
						Platz = 0;
					}
				}
			}
		}

		/// <summary>
		/// The same insertion sort as Integer_sortieren but ascending: Sort_Array {2.5, 1.0, 3.0}
		/// gives Index_Array {1, 0, 2}. Equal values keep their original order, and arr_size must
		/// be at least 1.
		/// </summary>
		private static void double_sortieren(double[] Sort_Array, int[] Index_Array, int arr_size)
		{
			// Aufsteigende Sortierung für Faktoren, um quasi ein Histogramm zu erstellen.
			// nach unten begrenzter Wert, Indexarray mitsortieren

			double[] x_temp = new double[arr_size];
			double Wert_1;
			x_temp[0] = Sort_Array[0];
			Index_Array[0] = 0;
			int Platz;

			for(int i_int = 1; i_int < arr_size;i_int++) // beginnt erst beim 2. Test !!!
			{
				Wert_1 = Sort_Array[i_int];
				Platz = i_int;
				while(Platz > 0) // beginnt erst beim 2. Test
				{
					if(Wert_1 < x_temp[Platz-1])
					{ // setze temporäres Array mit größerem Wert so weit nach hinten bis der kleinere Wert erreicht ist.
						x_temp[Platz] = x_temp[Platz-1];
						Index_Array[Platz] = Index_Array[Platz-1];
						Platz--;

						if(Platz == 0)
						{
							x_temp[0] = Wert_1;
							Index_Array[0] = i_int; // VB indizierung wird beibehalten !
						}
					}
					else
					{
						x_temp[Platz] = Wert_1;
						Index_Array[Platz] = i_int; // VB indizierung wird beibehalten !
						
						Platz = 0;
					}
				}
			}
		}

		/// <summary>
		/// The ascending variant for decimal values, with the same index-array result, the same tie
		/// order and the same size requirement as double_sortieren.
		/// </summary>
		private static void decimal_sortieren(decimal[] Sort_Array, int[] Index_Array, int arr_size)
		{
			// Aufsteigende Sortierung für Faktoren, um quasi ein Histogramm zu erstellen.
			// nach unten begrenzter Wert, Indexarray mitsortieren

			decimal[] x_temp = new decimal[arr_size];
			decimal Wert_1;
			x_temp[0] = Sort_Array[0];
			Index_Array[0] = 0;
			int Platz;

			for(int i_int = 1; i_int < arr_size;i_int++) // beginnt erst beim 2. Test !!!
			{
				Wert_1 = Sort_Array[i_int];
				Platz = i_int;
				while(Platz > 0) // beginnt erst beim 2. Test
				{
					if(Wert_1 < x_temp[Platz-1])
					{ // setze temporäres Array mit größerem Wert so weit nach hinten bis der kleinere Wert erreicht ist.
						x_temp[Platz] = x_temp[Platz-1];
						Index_Array[Platz] = Index_Array[Platz-1];
						Platz--;

						if(Platz == 0)
						{
							x_temp[0] = Wert_1;
							Index_Array[0] = i_int; // VB indizierung wird beibehalten !
						}
					}
					else
					{
						x_temp[Platz] = Wert_1;
						Index_Array[Platz] = i_int; // VB indizierung wird beibehalten !
						
						Platz = 0;
					}
				}
			}
		}

        /// <summary>
        /// Returns the text up to the first space, or the whole text if there is none: "Gruppe 3"
        /// becomes "Gruppe". An empty string comes back unchanged.
        /// </summary>
        private static String Blank_Substring(String such_text)
        {
            int blank_pos = such_text.IndexOf(' ');

            if (blank_pos == -1)
                return such_text;

            return such_text.Substring(0, blank_pos);
        }

        /// <summary>
        /// Scans categories 1 to f_categ - 1 whose entry in add_fehler_zuordnung equals ix_gruppe
        /// and returns the position, shifted down by one, of the highest count in
        /// FormAddition.add_histo. Element 0 is never read. The first of several equal maxima wins.
        /// If no count is above zero, the result is 0, the same value as when category 1 wins.
        /// Example: assignment {_, 2, 2, 3}, histo {_, 4, 6, 1}, ix_gruppe 2 and f_categ 4 give 1.
        /// </summary>
        private static int add_failure_type(int ix_gruppe, int f_categ, ref int[] add_fehler_zuordnung)
        {
			int i = 1;
			int akt_optimum_int = 0;
            int maxi = 0;
            int max_index = 0;

            for (i = 1; i < f_categ; ++i)
            {
                if (add_fehler_zuordnung[i] == ix_gruppe)
                {
                    akt_optimum_int = FormAddition.add_histo[i];

                    if (akt_optimum_int > maxi)
                    {
                        maxi = akt_optimum_int;
                        max_index = i - 1;
                    }
                }
                else if (maxi > 0)
                {
                    // Setting i to f_categ ends the loop after the next ++i, so once a nonzero
                    // maximum exists, only the first contiguous run of the group is considered.
                    i = f_categ; // abbrechen der FOR-Routine
                }
            }

            return max_index;
        }

        /// <summary>
        /// The same search as add_failure_type, using the subtraction assignment and
        /// FormSubtraction.sub_histo, with the same shift by one, the same early stop and the same
        /// result of 0 when nothing is found.
        /// </summary>
        private static int sub_failure_type(int ix_gruppe, int f_categ, ref int[] sub_fehler_zuordnung)
        {
			int i = 1;
			int akt_optimum_int = 0;
            int maxi = 0;
            int max_index = 0;

            for (i = 1; i < f_categ; ++i)
            {
                if (sub_fehler_zuordnung[i] == ix_gruppe)
                {
                    akt_optimum_int = FormSubtraction.sub_histo[i];

                    if (akt_optimum_int > maxi)
                    {
                        maxi = akt_optimum_int;
                        max_index = i - 1;
                    }
                }
                else if (maxi > 0)
                {
                    i = f_categ; // abbrechen der FOR-Routine
                }
            }

            return max_index;
        }
    }

    /// <summary>
    /// Delegates to the default double comparer, which orders values ascending and places NaN
    /// before every number.
    /// </summary>
    internal class MyComparer : IComparer<double>
    {
        public int Compare(double x, double y)
        {
            return Comparer<double>.Default.Compare(x, y);
        }
    }
}
