/*
 * Regression tests that build small databases, run the evaluation on the main window and check the
 * text it writes into its rich-text boxes. Each test writes a fresh database through
 * Hilfe.NeueDatenbank before Hilfe.Hauptfenster opens the window, because the window reads the
 * records that are on disk at that moment. Evaluations share state between runs, so several tests
 * evaluate one record after another and compare the results. Other tests call FormSubtraction's
 * static tables and Readiag's module lookup directly. The module lookup path m_sTBPath lives on a
 * shared singleton that the tests reassign.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZarekiR;

namespace ZarekiR.Tests
{
	/// <summary>
	/// Slips mended in the engine, the subtraction table and the module lookup.
	/// </summary>
	public class FehlerTests
	{
		/// <summary>
		/// Twenty raw scores, one per subtest in record order; the Faktoren test relies on index 2
		/// being subtest 3 and index 10 being subtest 7b.
		/// </summary>
		static readonly int[] Gut = { 5, 4, 7, 7, 6, 5, 7, 5, 10, 9, 9, 7, 4, 5, 5, 7, 3, 2, 5, 5 };
		/// <summary>
		/// Low raw scores for the second example child, giving a result that differs from the one
		/// built on Gut.
		/// </summary>
		static readonly int[] Schwach = { 2, 1, 3, 2, 2, 1, 3, 1, 3, 3, 2, 2, 2, 2, 1, 2, 1, 1, 2, 2 };

		/// <summary>
		/// Writes two persons and one test for each, then opens the window; this order is needed so
		/// the window sees these lines.
		/// </summary>
		static FormMain Beispiele()
		{
			Hilfe.NeueDatenbank(Hilfe.Testperson("T20001"), Hilfe.Testperson("T20002", "w"),
				Hilfe.Test("ZT20001-001", "T20001", 2, Gut, 0xFFFFF, Hilfe.AddRichtig, Hilfe.SubRichtig, "105"),
				Hilfe.Test("ZT20002-001", "T20002", 3, Schwach, 0x0F0F3, new[] { 16, 15, 23, 20, 1023, 24, 33, 18 },
					new[] { 11, 9, 6, 12, 1030, 24, 14, 8 }, "95"));
			return Hilfe.Hauptfenster();
		}

		/// <summary>
		/// Joins all five output boxes, so one string comparison covers every visible result of an
		/// evaluation.
		/// </summary>
		static string Ergebnis(FormMain f)
		{
			return f.rtbEngineView.Text + f.rtbDiagnose.Text + f.richTextBox1.Text + f.rtb_generell.Text + f.rtb_Arithmetik.Text;
		}

		/// <summary>
		/// The T value must come from the percentile rank of the test being evaluated, not from one
		/// computed in an earlier run.
		/// </summary>
		[Fact]
		public void T_Wert_aus_dem_Prozentrang_dieses_Tests()
		{
			FormMain formMain = Beispiele();
			// The weaker record runs first, so a value left behind from it would show up in the
			// second result.
			formMain._TestAuswerten("ZT20002-001");

			formMain._TestAuswerten("ZT20001-001");

			// PR 99: z = (99 - 50) / 25 = 1.96, T = 69.6
			Assert.Contains("T-Wert vom Prozentrang des Gesamtergebnisses = " + 69.6m.ToString("F1"), formMain.rtbEngineView.Text);
		}

		/// <summary>
		/// Evaluating A, B, A, B must give the same text for each record every time it is
		/// evaluated, which shows no state leaks from one evaluation into the next.
		/// </summary>
		[Fact]
		public void Wiederholte_Auswertung_gibt_dasselbe_Ergebnis()
		{
			FormMain formMain = Beispiele();
			formMain._TestAuswerten("ZT20001-001");
			string sErst = Ergebnis(formMain);
			formMain._TestAuswerten("ZT20002-001");
			string sB = Ergebnis(formMain);

			formMain._TestAuswerten("ZT20001-001");
			Assert.Equal(sErst, Ergebnis(formMain));
			formMain._TestAuswerten("ZT20002-001");
			Assert.Equal(sB, Ergebnis(formMain));
			// Checks only that the second record's recommendation block names AA1.
			Assert.Contains("Arithmetik-Therapieempfehlung-Addition: AA1", sB);
		}

		[Fact]
		public void Subtraktion_Plus11_und_Klappfehler_Gesamtoperation()
		{
			// The eight answers arrive as strings; the call fills the static histogram and the
			// error-name table that the assertions below read.
			FormSubtraction.restore_Ergebnisse_Subtraction(new ArrayList { "12", "8", "7", "24", "6", "37", "15", "7" });

			// Categories 6 and 17 are each counted exactly once.
			Assert.Equal(1, FormSubtraction.sub_histo[6]);
			Assert.Equal(1, FormSubtraction.sub_histo[17]);
			Assert.Equal("Plus-11-Fehler", FormSubtraction.subtractions_fehler[6]);
			Assert.Equal("Klappfehler Gesamtoperation", FormSubtraction.subtractions_fehler[17]);

			// OK with an item left open shows the warning; the stored answers stay for Cancel.
			using (FormSubtraction form = new FormSubtraction())
			{
				// work_result is private and is reached by reflection; its entries are the form's
				// working answers.
				int[] arrArbeit = Hilfe.Feld<int[]>(form, "work_result");
				arrArbeit[0] = 13;
				arrArbeit[1] = 0x03FF;
				// btnOK_Click opens a modal warning, which would block the test, so every 300 ms
				// the timer closes any modal form other than the subtraction form.
				Timer timer = new Timer { Interval = 300 };
				timer.Tick += (o, e) => { foreach (Form f in Application.OpenForms) if (f != form && f.Modal) { timer.Stop(); f.Close(); return; } };
				timer.Start();
				Hilfe.Klick(form, "btnOK_Click");
				// 12 is the value stored by the restore call, not the 13 put into the working
				// answers.
				Assert.Equal(12, FormSubtraction.sub_result[0]);
			}
		}

		// Records that ended the program: every score at its maximum, the Triple module of a child
		// without dyscalculia, a missing module with longer names beside it, eight subtraction
		// answers each wrong in its own category.
		static readonly string[] Abbrueche = {
			"ZT1-001;2025-05-20;T1;2017-03-01;2;105;Frau Test;Kind;5;4;8;8;8;6;8;6;12;12;12;8;5;6;6;8;3;3;6;6;True;True;True;True;True;True;True;True;True;True;True;True;True;True;True;True;True;True;True;True;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;17;14;24;19;15;25;32;18;12;8;7;13;6;13;15;7;False",
			"ZT1-002;2025-05-20;T1;2017-03-01;2;92;Frau Test;Kind;5;3;6;6;6;4;5;4;7;6;5;6;5;4;5;5;2;3;1;2;False;False;True;False;True;True;False;False;False;True;False;True;True;True;True;False;False;False;True;False;False;False;False;True;False;True;True;True;False;False;True;False;False;False;False;False;False;17;15;25;19;14;25;32;18;12;8;7;13;6;15;15;9;False",
			"ZT1-003;2025-05-20;T1;2017-03-01;2;;Frau Test;Kind;0;2;0;1;3;3;1;0;4;1;1;0;1;0;3;0;2;0;2;0;False;False;False;False;False;True;False;False;False;False;False;False;False;False;False;True;False;False;False;False;False;False;False;False;False;False;True;False;False;False;False;True;False;True;False;False;False;15;12;25;19;13;23;33;16;12;8;9;11;4;15;14;7;False",
			"ZT1-004;2025-05-20;T1;2017-03-01;1;108;Frau Test;Kind;0;0;0;0;2;0;3;3;3;2;1;2;1;1;3;1;1;0;2;3;False;True;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;False;True;True;False;True;19;15;22;21;16;23;33;17;10;9;9;11;4;15;14;5;False"
		};

		static FormMain Abbruchfaelle(params string[] arrWeitere)
		{
			string[] arrZeilen = new string[Abbrueche.Length + arrWeitere.Length + 1];
			arrZeilen[0] = Hilfe.Testperson("T1");
			for (int i = 0; i < Abbrueche.Length; i++) arrZeilen[i + 1] = "[zarekitest]" + Abbrueche[i];
			arrWeitere.CopyTo(arrZeilen, Abbrueche.Length + 1);
			Hilfe.NeueDatenbank(arrZeilen);
			return Hilfe.Hauptfenster();
		}

		[Fact]
		public void Gleichstand_der_Subtypen_gibt_den_Baustein_des_gemeldeten_Subtyps()
		{
			// A fifth record with every raw score at zero.
			FormMain formMain = Abbruchfaelle(Hilfe.Test("ZT1-005", "T1", 2, new int[20], 0, Hilfe.AddRichtig, Hilfe.SubRichtig));
			formMain._TestAuswerten("ZT1-001");
			Assert.Contains("6. Betroffener Subtyp = Tiefgreifender Subtyp", formMain.rtbEngineView.Text);

			// All zero: the same tie, with dyscalculia, so the block is shown.
			formMain._TestAuswerten("ZT1-005");
			Assert.Contains("6. Betroffener Subtyp = Tiefgreifender Subtyp", formMain.rtbEngineView.Text);
			// The trailing newline pins block 0.2.1 exactly, so a longer number such as 0.2.10
			// would not match.
			Assert.Contains("Textbaustein Subtypen (0.2) = 0.2.1\n", formMain.rtbEngineView.Text);
		}

		/// <summary>
		/// Record 4 has eight subtraction answers, each wrong in its own category, so all eight
		/// categories tie.
		/// </summary>
		[Fact]
		public void Haeufigster_Fehler_listet_alle_acht_gleich_starken_Kategorien()
		{
			FormMain formMain = Abbruchfaelle();
			formMain._TestAuswerten("ZT1-004");

			string sText = formMain.rtbEngineView.Text;
			int iAnfang = sText.LastIndexOf("Häufigster Fehler: ");
			// Cuts from the last heading to the next blank line, so only the most recent list is
			// counted.
			string sListe = sText.Substring(iAnfang, sText.IndexOf("\n\n", iAnfang) - iAnfang);
			// Nine pieces means eight line breaks inside the block; a list that stopped after the
			// first category would give fewer.
			Assert.Equal(9, sListe.Split('\n').Length);
		}

		[Fact]
		public void Ersatz_Textbausteine_fuer_Triple_Code_und_kuerzere_Namen()
		{
			FormMain formMain = Abbruchfaelle();
			formMain._TestAuswerten("ZT1-002");
			// Record 2 needs the Triple module for a child without dyscalculia, and a replacement
			// block must be used for it.
			Assert.Contains("Textbaustein Triple/T 2003", formMain.richTextBox1.Text);

			// Record 3 reads Arithmetik\AA1, which stands beside Arithmetik\AA1.1 as in the real set.
			formMain._TestAuswerten("ZT1-003");
			Assert.Contains("Textbaustein Arithmetik/AA1:", Ergebnis(formMain));
		}

		[Fact]
		public void Faktoren_I_und_IV_kritisch_mit_Verhalten_Addition_und_Hinweis()
		{
			// Subtests 3, 4c, 5, 7a and 7b at zero; two Minus-1 and two Plus-1 errors, both of group AA1.
			int[] arrRoh = (int[])Gut.Clone();
			// Indexes 2, 5, 6, 9 and 10 are the subtests named above.
			arrRoh[2] = arrRoh[5] = arrRoh[6] = arrRoh[9] = arrRoh[10] = 0;
			// Only the addition answers differ from the correct set, which puts the addition
			// errors into AA1.
			string[] arrFelder = Hilfe.Test("ZT1-001", "T1", 2, arrRoh, 0xFFFFF, new[] { 16, 13, 25, 20, 15, 25, 32, 18 },
				Hilfe.SubRichtig, "105").Split(';');
			// Anxiety, aggression and avoidance.
			arrFelder[61] = arrFelder[63] = arrFelder[64] = "True";
			// T12 is female and is written before T1; a lookup that matched "T1" as a prefix would
			// find T12 and report "w" instead of the "m" checked below.
			Hilfe.NeueDatenbank(Hilfe.Testperson("T12", "w"), Hilfe.Testperson("T1"), string.Join(";", arrFelder));
			// The stand-in set with a main module that holds the Germany hint, whose tag ends the text.
			string sQuelle = Readiag.Instance.m_sTBPath;
			// Copies every .txt module, with its subfolders, into a tb folder beside the database
			// so individual modules can be overwritten.
			string sOrdner = Singleton.Instance.m_sDBPath + "tb/";
			foreach (string sDatei in Directory.GetFiles(sQuelle, "*.txt", SearchOption.AllDirectories))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(sOrdner + sDatei.Substring(sQuelle.Length)));
				File.Copy(sDatei, sOrdner + sDatei.Substring(sQuelle.Length));
			}
			// The tag stands at the very end of the text, so its expansion must also work with
			// nothing after it.
			File.WriteAllText(sOrdner + "0.1.txt", "Hinweis: [cstring Hinweis Deutschland]");
			// D1 to D6 each carry their own T-Wert tag, which must be filled in once the Hinweis
			// text expands into them.
			for (int i = 1; i <= 6; i++) File.WriteAllText(sOrdner + "D" + i + ".txt", "T-Wert [cstring T-Wert ZAREKI]");
			// Points the module lookup at the copied set for the rest of this test.
			Readiag.Instance.m_sTBPath = sOrdner;
			FormMain formMain = Hilfe.Hauptfenster();

			formMain._TestAuswerten("ZT1-001");

			string sText = formMain.rtbEngineView.Text;
			// m_arrPersonenDaten is a private static field read by reflection; entry 3 holds the
			// sex of the person.
			Assert.Equal("m", ((ArrayList)Hilfe.Statisch(typeof(CTestauswertung), "m_arrPersonenDaten"))[3]);
			Assert.Contains("Textbaustein Faktoren (0.3) = 0.3.2.3\n", sText);
			// Analog-semantic 0.89 is more than 1 % above arithmetic 0.82.
			Assert.Contains("Bedingung erfüllt für cstring KASF1&2 = nicht erfüllt", sText);
			Assert.Contains("Verhalten emotional Textbaustein-Nr: P 3.9\n", sText);
			Assert.Contains("weiteren stärksten Hauptfehlergruppe bei Addition, falls vorhanden : kein zweiter stärkster Fehler", sText);
			// The regex requires a digit after "T-Wert", so an unexpanded tag in the inserted text
			// fails.
			Assert.Matches("Hinweis: \\s*T-Wert [0-9]", formMain.rtbDiagnose.Text);
		}

		[Fact]
		public void Ersatzbaustein_ohne_Punkt_nach_dem_Namen()
		{
			// The folder's name puts a '.' at the bare name's length in the full path.
			string sOrdner = "/tmp/.tb" + Guid.NewGuid().ToString("N") + "/";
			Directory.CreateDirectory(sOrdner);
			// This name goes on with '.' after "1.2.3" and must not be chosen; the '_' name must
			// be.
			File.WriteAllText(sOrdner + "1.2.3.4c.txt", "falsch");
			File.WriteAllText(sOrdner + "1.2.3_X+1.txt", "richtig");
			string sAlt = Readiag.Instance.m_sTBPath;
			Readiag.Instance.m_sTBPath = sOrdner;
			try
			{
				// _ReadDiag returns the lines of the chosen file as an ArrayList.
				Assert.Equal(new ArrayList { "richtig" }, Readiag.Instance._ReadDiag("1.2.3.txt"));
				// Every name found goes on with '.'.
				Assert.StartsWith("Fehler 100", (string)Readiag.Instance._ReadDiag("1.2.txt")[0]);
			}
			finally
			{
				// Puts the shared path back so later tests read the usual module set.
				Readiag.Instance.m_sTBPath = sAlt;
			}
		}
	}
}
