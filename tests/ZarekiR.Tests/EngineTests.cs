/*
 * Checks the test evaluation. A stored test is loaded and turned into list rows with a total and a
 * percentile, and the percentile tables built from the subtests are checked for shape and order.
 * The subtest-1 and addition scorers are fed raw answers directly. The evaluators keep inputs and
 * results in static fields, so each test sets those fields, calls the static method, then reads
 * the statics back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using ZarekiR;

namespace ZarekiR.Tests
{
	public class EngineTests
	{
		[Fact]
		public void Auswertung_liefert_Zeilen_Gesamtwert_und_Prozentrang()
		{
			int[] arrRoh = { 4, 3, 6, 6, 5, 4, 6, 4, 8, 7, 7, 6, 4, 5, 4, 6, 2, 2, 4, 4 };
			string sDb = Hilfe.NeueDatenbank(Hilfe.Testperson("T10001"),
				Hilfe.Test("ZT10001-001", "T10001", 2, arrRoh, 0xFFFFF, Hilfe.AddRichtig, Hilfe.SubRichtig));
			FormMain formMain = Hilfe.Hauptfenster();

			// Eighteen rows come back: the first carries the first raw score, and row 17 holds the
			// total, whose percentile must equal index 85 of table row 1.
			List<ListViewItem> lst = CTestauswertung._TestAuswertung(CZarekiTestIO._LoadZarekiTest("ZT10001-001"));

			Assert.Equal(18, lst.Count);
			Assert.Equal("1.   Abzählen", lst[0].Text);
			Assert.Equal("4", lst[0].SubItems[1].Text);
			ListViewItem gesamt = lst[17];
			Assert.Equal("Gesamtpunktwert", gesamt.Text);
			Assert.Equal("85", gesamt.SubItems[1].Text);
			decimal[][] arrTabelle = (decimal[][])Hilfe.Statisch(typeof(CTestauswertung), "ProzentrangGesamtpunktwert");
			Assert.Equal(arrTabelle[1][85].ToString(), gesamt.SubItems[3].Text);
			Assert.Equal("Kind T10001", formMain.labelName.Text);
		}

		[Fact]
		public void Prozentrang_Gesamtpunktwert_aus_den_Subtests_gefaltet()
		{
			Hilfe.Aufruf(typeof(CTestauswertung), "_InitProzentrangValues");
			decimal[][] arrTabelle = (decimal[][])Hilfe.Statisch(typeof(CTestauswertung), "ProzentrangGesamtpunktwert");
			decimal[][] arrKlasseI = (decimal[][])Hilfe.Statisch(typeof(CTestauswertung), "ProzentrangKlasseI");
			// Each of the four tables covers totals 0 to 122, never decreases and ends at 100.
			for (int k = 0; k < 4; k++)
			{
				Assert.Equal(123, arrTabelle[k].Length);
				Assert.Equal(100m, arrTabelle[k][122]);
				for (int i = 1; i < 123; i++) Assert.True(arrTabelle[k][i] >= arrTabelle[k][i - 1]);
			}
			// Grade I: the expected total (sum of the subtests' mean scores) lies in the middle.
			double dMittel = 0;
			// Each grade-I table is cumulative, so the difference between neighbours gives the
			// share at each score; for example, {10, 60, 100} yields 0·0.1 + 1·0.5 + 2·0.4 = 1.3
			// as the mean.
			foreach (decimal[] arr in arrKlasseI)
				for (int r = 0; r < arr.Length; r++)
					dMittel += r * (double)(arr[r] - (r > 0 ? arr[r - 1] : 0)) / 100.0;
			decimal dPr = arrTabelle[0][(int)System.Math.Round(dMittel)];
			Assert.InRange(dPr, 35m, 65m);
			// A higher grade needs more points for the same rank.
			Assert.True(arrTabelle[3][80] < arrTabelle[0][80]);
		}

		[Fact]
		public void Subtest1_Anteile_je_Fuenfergruppe()
		{
			CTestauswertung.m_arrSubtest1Selection = new ArrayList();
			string[] arrMuster = { "True", "True", "True", "True", "True", "False", "True", "False", "False", "False",
				"False", "False", "False", "False", "False", "True", "True", "False", "True", "False" };
			CTestauswertung.m_arrSubtest1Selection.AddRange(arrMuster);

			// The twenty answers form four groups of five, and each result is the share of "True"
			// in its group: 5/5, 1/5, 0/5 and 3/5.
			Hilfe.Aufruf(typeof(CTestauswertung), "_CalculateSubtest1Matrix");

			Assert.Equal(1.0, CTestauswertung.m_dVerbaleZahlSequenz, 6);
			Assert.Equal(0.2, CTestauswertung.m_dKorrespondenzZeigen, 6);
			Assert.Equal(0.0, CTestauswertung.m_dZeigeSequenz, 6);
			Assert.Equal(0.6, CTestauswertung.m_dGeschriebeneZahl, 6);
		}

		[Fact]
		public void Addition_klassifiziert_und_zaehlt_Markierungen()
		{
			// item 1 correct, item 2 Plus-1, item 3 correct with MV, item 4 KA, item 5 sum swapped,
			// item 6 unknown, item 7 subtraction instead of addition, item 8 correct.
			ArrayList arrAntworten = new ArrayList { "17", "15", (24 | 0x400).ToString(), (0x3FF | 0x800).ToString(),
				"51", "99", "2", "18" };

			FormAddition.restore_Ergebnisse_Addition(arrAntworten);

			// Only items 1 and 8 set a bit in add_correct, while the histogram counts three
			// answers in class 0 and one each in classes 2, 16 and 17.
			Assert.Equal(1 | 128, FormAddition.add_correct);
			Assert.Equal(1, FormAddition.motivationsverlust_count);
			Assert.Equal(1, FormAddition.unresolved_count);
			Assert.Equal(3, FormAddition.add_histo[0]);
			Assert.Equal(1, FormAddition.add_histo[2]);
			Assert.Equal(1, FormAddition.add_histo[17]);
			Assert.Equal(1, FormAddition.add_histo[16]);
			Assert.Equal(3, FormAddition.add_profil[0]);
			Assert.Equal(0, FormAddition.add_category[0]);
			Assert.Equal("Plus-1-Fehler", FormAddition.additions_fehler[2]);
			Assert.Equal("sonstige Fehler", FormAddition.additions_fehler[40]);
		}
	}
}
