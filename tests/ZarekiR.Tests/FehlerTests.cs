using System;
using System.Collections;
using System.IO;
using Xunit;
using ZarekiR;

namespace ZarekiR.Tests
{
	/// <summary>
	/// Slips mended in the engine, the subtraction table and the module lookup.
	/// </summary>
	public class FehlerTests
	{
		static readonly int[] Gut = { 5, 4, 7, 7, 6, 5, 7, 5, 10, 9, 9, 7, 4, 5, 5, 7, 3, 2, 5, 5 };
		static readonly int[] Schwach = { 2, 1, 3, 2, 2, 1, 3, 1, 3, 3, 2, 2, 2, 2, 1, 2, 1, 1, 2, 2 };

		static FormMain Beispiele()
		{
			Hilfe.NeueDatenbank(Hilfe.Testperson("T20001"), Hilfe.Testperson("T20002", "w"),
				Hilfe.Test("ZT20001-001", "T20001", 2, Gut, 0xFFFFF, Hilfe.AddRichtig, Hilfe.SubRichtig, "105"),
				Hilfe.Test("ZT20002-001", "T20002", 3, Schwach, 0x0F0F3, new[] { 16, 15, 23, 20, 1023, 24, 33, 18 },
					new[] { 11, 9, 6, 12, 1030, 24, 14, 8 }, "95"));
			return Hilfe.Hauptfenster();
		}

		static string Ergebnis(FormMain f)
		{
			return f.rtbEngineView.Text + f.rtbDiagnose.Text + f.richTextBox1.Text + f.rtb_generell.Text + f.rtb_Arithmetik.Text;
		}

		[Fact]
		public void T_Wert_aus_dem_Prozentrang_dieses_Tests()
		{
			FormMain formMain = Beispiele();
			formMain._TestAuswerten("ZT20002-001");

			formMain._TestAuswerten("ZT20001-001");

			// PR 99: z = (99 - 50) / 25 = 1.96, T = 69.6
			Assert.Contains("T-Wert vom Prozentrang des Gesamtergebnisses = " + 69.6m.ToString("F1"), formMain.rtbEngineView.Text);
		}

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
			Assert.Contains("Arithmetik-Therapieempfehlung-Addition: AA1", sB);
		}

		[Fact]
		public void Subtraktion_Plus11_und_Klappfehler_Gesamtoperation()
		{
			FormSubtraction.restore_Ergebnisse_Subtraction(new ArrayList { "12", "8", "7", "24", "6", "37", "15", "7" });

			Assert.Equal(1, FormSubtraction.sub_histo[6]);
			Assert.Equal(1, FormSubtraction.sub_histo[17]);
			Assert.Equal("Plus-11-Fehler", FormSubtraction.subtractions_fehler[6]);
			Assert.Equal("Klappfehler Gesamtoperation", FormSubtraction.subtractions_fehler[17]);
		}

		[Fact]
		public void Ersatzbaustein_ohne_Punkt_nach_dem_Namen()
		{
			// The folder's name puts a '.' at the bare name's length in the full path.
			string sOrdner = "/tmp/.tb" + Guid.NewGuid().ToString("N") + "/";
			Directory.CreateDirectory(sOrdner);
			File.WriteAllText(sOrdner + "1.2.3.4c.txt", "falsch");
			File.WriteAllText(sOrdner + "1.2.3_X+1.txt", "richtig");
			string sAlt = Readiag.Instance.m_sTBPath;
			Readiag.Instance.m_sTBPath = sOrdner;
			try
			{
				Assert.Equal(new ArrayList { "richtig" }, Readiag.Instance._ReadDiag("1.2.3.txt"));
			}
			finally
			{
				Readiag.Instance.m_sTBPath = sAlt;
			}
		}
	}
}
