/*
 * Turns one stored test record, a flat ArrayList, into the rows of the result list and into the
 * report texts shown on FormMain. Raw subtest scores become percentiles, critical flags, factor
 * totals and subtype, module, input, output and transcoding quotients, and these in turn pick
 * text-block numbers. Textbaustein fetches the blocks, and their [cstring …] placeholders are
 * expanded in several passes. Therapy placeholders stay in the text until the addition and
 * subtraction analysis, which reads the static data of FormAddition and FormSubtraction, has
 * chosen its codes. Nearly every result is also kept in static fields and in Drawdiag, and each
 * step is echoed into rtbEngineView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZarekiR
{
	internal partial class CTestauswertung
	{
		/// <summary>
		/// Evaluates one stored test and returns the result rows: 16 subtest rows, a separator and
		/// the total-score row. It also writes a step-by-step trace to rtbEngineView, fills the
		/// diagnosis, report and recommendation boxes and the header labels, and sets many static
		/// fields that other classes read. Counters that collect across the run are reset further
		/// down, so the method can be called again for another test.
		/// </summary>
		public static List<ListViewItem> _TestAuswertung(ArrayList arrZarekiTest) {
			// OpenForms returns null when no open form has this name. The first member access then
			// throws, so FormMain must be open before this is called.
			FormMain formMain = (FormMain)Application.OpenForms["FormMain"];
			// Rows are added in a fixed order: the 16 subtest rows in test order, then a dashed
			// separator row, then the total-score row. The caller gets exactly these 18 items, and
			// nothing is added to the list view here.
			List<ListViewItem> list = new List<ListViewItem>();
			// The result list view is switched to non-scrolling here. Nothing in this method
			// switches it back.
			formMain.listViewAuswertung.Scrollable = false;
			// The flat test list is cut into adjacent slices, each starting where the previous one
			// ends: person data 0–7, raw subtest scores 8–27 (20 values), subtest 1 selection
			// 28–47, behaviour observations 48–64 (17 flags), addition 65–72, subtraction 73–80,
			// and the rest. All later indexing assumes exactly this layout.
			m_arrTestpersonDaten = _ExtractDataFromArrayList(arrZarekiTest, 0, 8);
			m_arrRohwerteSubtests = _ExtractDataFromArrayList(arrZarekiTest, 8, 28);
			m_arrSubtest1Selection = _ExtractDataFromArrayList(arrZarekiTest, 28, 48);
			m_arrVerhaltensbeobachtungen = _ExtractDataFromArrayList(arrZarekiTest, 48, 65);
			m_arrRechnenAddition = _ExtractDataFromArrayList(arrZarekiTest, 65, 73);
			m_arrRechnenSubtraction = _ExtractDataFromArrayList(arrZarekiTest, 73, 81);
			// Using Count as the end gives an empty slice when the record has exactly 81 entries.
			// The index-0 read on this slice a few steps down needs at least 82 entries.
			m_arrTestpersonDyskalk = _ExtractDataFromArrayList(arrZarekiTest, 81, arrZarekiTest.Count);
			// m_arrPersonenDaten is a shared list. It is cleared first so that the key from an
			// earlier evaluation does not stay in front of the new one, and it holds only person
			// data index 2 as a string when passed on.
			m_arrPersonenDaten.Clear();
			m_arrPersonenDaten.Add(m_arrTestpersonDaten[2].ToString());
			Load_Testpersonen_Data(m_arrPersonenDaten);
			m_arrTestpersonDyskalk[0].ToString();
			Extract_Testpersonen_Daten(m_arrTestpersonDaten);
			// This call also runs a second time after the arithmetic section, just before the
			// counting values are printed in trace section 13.
			_CalculateSubtest1Matrix();
			// The addition and subtraction slices are handed over here. The arithmetic section
			// near the end reads the static arrays and counters of FormAddition and
			// FormSubtraction, so these calls must come before it.
			FormAddition.restore_Ergebnisse_Addition(m_arrRechnenAddition);
			FormSubtraction.restore_Ergebnisse_Subtraction(m_arrRechnenSubtraction);
			// These counters are static and are only ever incremented below. Without this reset
			// they would add up across evaluations.
			Anzahl_kritische_Faktoren = 0;
			Anzahl_kritische_Subtest_I = 0;
			Anzahl_kritische_Subtest_II = 0;
			Anzahl_kritische_Subtest_III = 0;
			Anzahl_kritische_Subtest_IV = 0;
			Anzahl_kritische_Faktoren = 0;
			item_aus_3_count = 0;
			// These strings are the values the trace and the text expansion show when no later
			// condition replaces them. Each one is overwritten further down only when its own rule
			// applies.
			TB_Hauptwert = "Bedingung nicht erfüllt";
			Arithmetik_Klasse_subtraktion = "";
			tb_arithmetik_4a = "nicht zutreffend";
			tb_arithmetik_4a2 = "nicht zutreffend";
			tb_arithmetik_4b = "nicht zutreffend";
			tb_arithmetik_4b2 = "nicht zutreffend";
			text_Zählfertigkeiten_Kurzversion = "keine Werte unter 1";
			TB_Subtest_gruppe = "Bedingung nicht erfüllt";
			b_Faktor = 0;
			SubText1 = "Kein schwacher Item";
			TextbausteinNr = "nicht zutreffend";
			// Percentile state is prepared before any percentile is calculated below.
			_InitProzentrangValues();
			decimal iqWert = 0;
			// An empty IQ entry leaves iqWert at 0. Every later IQ branch tests iqWert > 0, so 0
			// means "no IQ given". A non-numeric entry makes decimal.Parse throw.
			if (m_arrTestpersonDaten[5].ToString() != "") {
				iqWert = decimal.Parse(m_arrTestpersonDaten[5].ToString());
			}
			// Constants for the IQ-to-T rescaling: IQ scale mean 100 and SD 15, T scale mean 50
			// and SD 10.
			int iqMittelwert = 100;
			int iqStreuung = 15;
			int tMittelwert = 50;
			int tStreuung = 10;
			// The total is computed from the whole raw-score slice and is shown later in the
			// summary row against a maximum of 122.
			iGesamtpunktwert = _BerechneGesamtpunktwert(m_arrRohwerteSubtests);
			// Plain assignment, not +=, so the trace of an earlier evaluation is replaced. Every
			// later trace line is appended to this text.
			formMain.rtbEngineView.Text = "1. Gesamtpunktwert = " + iGesamtpunktwert.ToString();
			formMain.rtbEngineView.Text += "\nIQ-Wert-Eingabe erfolgte = ";
			// Only the trace depends on the IQ thresholds 100 and 80 here. The same thresholds
			// decide the D text numbers further down.
			if (iqWert > 0) {
				formMain.rtbEngineView.Text += "ja\nIQ-Wert = " + iqWert;
				formMain.rtbEngineView.Text += "\nIQ-Wert < 100 = ";
				if (iqWert < 100) {
					formMain.rtbEngineView.Text += "ja\nIQ-Wert < 80 = ";
					if (iqWert < 80) {
						formMain.rtbEngineView.Text += "ja";
					}
					else {
						formMain.rtbEngineView.Text += "nein";
					}
				}
				else {
					formMain.rtbEngineView.Text += "nein";
				}
				// Rescales the IQ (mean 100, SD 15) to a T value (mean 50, SD 10). IQ 85 gives (85
				// − 100) · 10 / 15 + 50 = 40, and IQ 130 gives 70.
				t_wert = (iqWert - iqMittelwert) * tStreuung / iqStreuung + tMittelwert;
				formMain.rtbEngineView.Text += "\nT-Wert vom IQ-Wert = " + t_wert.ToString("F1");
			}
			else {
				formMain.rtbEngineView.Text += "nein\nIQ-Wert = keine Angabe";
				formMain.rtbEngineView.Text += "\nT-Wert vom IQ-Wert = keine Angabe";
			}
			// Person data index 4 is passed along as the norm key. It must parse as an int, or
			// this throws.
			decProzentrangGesamtpunktwert = _BerechneProzentrangGesamtpunktwert(iGesamtpunktwert, int.Parse(m_arrTestpersonDaten[4].ToString()));
			// Linear mapping from percentile to z: 25 percentile points count as one unit. PR 10
			// gives z = −1.6 and T = 34, and PR 75 gives z = 1 and T = 60.
			decimal zWertProzentrang = (decProzentrangGesamtpunktwert - 50) / 25;
			// F1 prints one decimal place, so a z value of −1.6 shows as "-1.6" (or with a comma,
			// depending on the current culture).
			formMain.rtbEngineView.Text += "\nUmrechnung vom Prozentrang in Z-Wert : " + zWertProzentrang.ToString("F1");
			// T_Wert_vom_Pr is static and is compared with the IQ-based T value twice: once for
			// the trace and once for the D text numbers.
			T_Wert_vom_Pr = zWertProzentrang * 10 + 50;
			formMain.rtbEngineView.Text += "\nT-Wert vom Prozentrang des Gesamtergebnisses = " + T_Wert_vom_Pr.ToString("F1");
			// The label names the test "< 12". The trace prints true when the gap is below 12,
			// that is, when the discrepancy is not met.
			formMain.rtbEngineView.Text += "\nT-Wert-Differenz : T-Wert vom IQ-Wert - T-Wert vom Prozentrang < 12 : ";
			if (iqWert > 0) {
				// The discrepancy counts as met only when the IQ-based T exceeds the performance T
				// by 12 or more. Example: IQ 100 gives T 50, and a performance T of 34 gives a
				// difference of 16, so the trace prints false here.
				if (t_wert - T_Wert_vom_Pr < 12) {
					formMain.rtbEngineView.Text += "true";
				}
				else {
					formMain.rtbEngineView.Text += "false";
				}
			}
			else {
				formMain.rtbEngineView.Text += "keine Angabe";
			}
			// bGesamtKritisch feeds the dyscalculia decision, the introduction number and
			// sub_krit[16] for the summary row.
			bool bGesamtKritisch;
			// PR 10 itself already counts as critical.
			if (decProzentrangGesamtpunktwert <= 10) {
				bGesamtKritisch = true;
			}
			else {
				bGesamtKritisch = false;
			}
			// The trace jumps from section 2 to section 4. Section 3 has no heading.
			formMain.rtbEngineView.Text += "\n\n2. Prozentrang Gesamtpunktwert = " + decProzentrangGesamtpunktwert.ToString() + "; kritisch=" + bGesamtKritisch.ToString();
			// These two thresholds only add trace lines. The same cut at 35 decides later whether
			// the triple-code text is appended.
			if (decProzentrangGesamtpunktwert < 50) {
				formMain.rtbEngineView.Text += "\n Prozentrang unter 50 = true";
				if (decProzentrangGesamtpunktwert < 35) {
					formMain.rtbEngineView.Text += "\n und Prozentrang unter 35 = true";
				}
			}
			else {
				formMain.rtbEngineView.Text += "\n Prozentrang über 49";
			}
			// arrProzentrangSubtest is static and is filled with Add in the loop below. Without
			// this Clear the new percentiles would land after the old ones, and every index-based
			// read, such as [12] for subtest 9, would hit stale values.
			arrProzentrangSubtest.Clear();
			// arrSubtestKritisch stores boxed bool values, one for each subtest row. Later code
			// reads them back through ToString or bool.Parse.
			ArrayList arrSubtestKritisch = new ArrayList();
			// SubtestKritischZaehler is static and is reset here, because the loop only increments
			// it.
			SubtestKritischZaehler = 0;
			// bitWert starts at 1 and doubles on each pass, so pass i uses 2^i. Pass 15 uses
			// 32768.
			int bitWert = 1;
			int kritischeSubtestMaske = 0;
			// Count − 4 limits the loop to the 16 scored subtests (indices 0–15). Indices 16–19
			// are extra scores used only in the module and route quotients below. Bit i of
			// kritischeSubtestMaske marks subtest row i as critical, so bit 0 is subtest 1 and bit
			// 15 is subtest 12. The switch on this mask further down depends on that order.
			for (int i = 0; i < m_arrRohwerteSubtests.Count - 4; i++) {
				// Every raw score and the norm key must parse as int. A blank or non-numeric entry
				// throws here.
				decimal prozentrangSubtest = _BerechneProzentrangSubtest(i, int.Parse(m_arrRohwerteSubtests[i].ToString()), int.Parse(m_arrTestpersonDaten[4].ToString()));
				bool bSubtestKritisch = false;
				// A subtest uses the same cut as the total score: a percentile of 10 or less is
				// critical.
				if (prozentrangSubtest <= 10) {
					bSubtestKritisch = true;
					SubtestKritischZaehler++;
					kritischeSubtestMaske |= bitWert;
				}
				else {
					bSubtestKritisch = false;
				}
				// Both lists grow by one entry per pass, so index i in each one always refers to
				// subtest row i.
				arrProzentrangSubtest.Add(prozentrangSubtest);
				arrSubtestKritisch.Add(bSubtestKritisch);
				bitWert <<= 1;
			}
			// The count printed here also decides, further down, whether a single critical subtest
			// gets its own text number.
			formMain.rtbEngineView.Text += "\nAnzahl kritische Subtests " + SubtestKritischZaehler;
			// Index 12 is subtest 9 (Perzeptive Mengenbeurteilung). Its percentile string must be
			// a whole number for int.Parse. Below 20 enables the 0.10 block.
			bProzentrangSubtest = int.Parse(arrProzentrangSubtest[12].ToString()) < 20;
			// The four factor totals are plain sums from the raw scores. Their maxima of 49, 44, 5
			// and 24 are used below for shares and label percentages.
			decimal gesamtFaktorI = _BerechneGesamtpunktwertFaktorI(m_arrRohwerteSubtests);
			decimal gesamtFaktorII = _BerechneGesamtpunktwertFaktorII(m_arrRohwerteSubtests);
			decimal gesamtFaktorIII = _BerechneGesamtpunktwertFaktorIII(m_arrRohwerteSubtests);
			decimal gesamtFaktorIV = _BerechneGesamtpunktwertFaktorIV(m_arrRohwerteSubtests);
			// Factors I, II and IV are judged from the per-subtest critical flags, but factor III
			// from the percentiles themselves.
			bool bFaktorIKritisch = _IsKritischFaktorI(arrSubtestKritisch);
			bool bFaktorIIKritisch = _IsKritischFaktorII(arrSubtestKritisch);
			bool bFaktorIIIKritisch = _IsKritischFaktorIII(arrProzentrangSubtest);
			bool bFaktorIVKritisch = _IsKritischFaktorIV(arrSubtestKritisch);
			// The factor II and III and IV flags are copied to static fields so that other classes
			// can read them after this call.
			bKritischFaktorII = bFaktorIIKritisch;
			static_data.Faktor_III_kritisch = bFaktorIIIKritisch;
			static_data.Faktor_IV_kritisch = bFaktorIVKritisch;
			formMain.rtbEngineView.Text += "\n\n4. Gesamtpunktwert Faktor I, II, III, IV";
			formMain.rtbEngineView.Text += "\nGesamtpunktwertFaktorI=" + gesamtFaktorI.ToString() + "; kritisch=" + bFaktorIKritisch;
			formMain.rtbEngineView.Text += "\nGesamtpunktwertFaktorII=" + gesamtFaktorII.ToString() + "; kritisch=" + bFaktorIIKritisch;
			formMain.rtbEngineView.Text += "\nGesamtpunktwertFaktorIII=" + gesamtFaktorIII.ToString() + "; kritisch=" + bFaktorIIIKritisch;
			formMain.rtbEngineView.Text += "\nGesamtpunktwertFaktorIV=" + gesamtFaktorIV.ToString() + "; kritisch=" + bFaktorIVKritisch;
			// The dyscalculia flag depends only on the total's critical flag and the four factor
			// flags. It decides which text-number scheme is used further down.
			bDyskalkulie = _IsDyskalkulie(bGesamtKritisch, bFaktorIKritisch, bFaktorIIKritisch, bFaktorIIIKritisch, bFaktorIVKritisch);
			// quotientSubtest keeps the 16 shares by row index. The factor quotients and the
			// analog-semantic and arithmetic quotients are built from it later.
			double[] quotientSubtest = new double[16];
			formMain.rtbEngineView.Text += "\n\n5. Dyskalkulie = " + bDyskalkulie.ToString();
			// Each quotient is the raw score as a share of that subtest's maximum. The divisors
			// are the same maxima shown in the result rows, and together they add up to 122, the
			// maximum total shown in the summary row. Example: 3 of 4 points in subtest 2 gives
			// 0.75.
			quotientSubtest[0] = double.Parse(m_arrRohwerteSubtests[0].ToString()) / 5.0;
			// Each share is printed right after it is computed. The trace therefore lists the 16
			// subtest quotients in row order.
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 1 = " + quotientSubtest[0].ToString();
			quotientSubtest[1] = double.Parse(m_arrRohwerteSubtests[1].ToString()) / 4.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 2 = " + quotientSubtest[1].ToString();
			quotientSubtest[2] = double.Parse(m_arrRohwerteSubtests[2].ToString()) / 8.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 3 = " + quotientSubtest[2].ToString();
			quotientSubtest[3] = double.Parse(m_arrRohwerteSubtests[3].ToString()) / 8.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 4a = " + quotientSubtest[3].ToString();
			quotientSubtest[4] = double.Parse(m_arrRohwerteSubtests[4].ToString()) / 8.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 4b = " + quotientSubtest[4].ToString();
			quotientSubtest[5] = double.Parse(m_arrRohwerteSubtests[5].ToString()) / 6.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 4c = " + quotientSubtest[5].ToString();
			quotientSubtest[6] = double.Parse(m_arrRohwerteSubtests[6].ToString()) / 8.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 5 = " + quotientSubtest[6].ToString();
			quotientSubtest[7] = double.Parse(m_arrRohwerteSubtests[7].ToString()) / 6.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 6a = " + quotientSubtest[7].ToString();
			quotientSubtest[8] = double.Parse(m_arrRohwerteSubtests[8].ToString()) / 12.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 6b = " + quotientSubtest[8].ToString();
			quotientSubtest[9] = double.Parse(m_arrRohwerteSubtests[9].ToString()) / 12.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 7a = " + quotientSubtest[9].ToString();
			quotientSubtest[10] = double.Parse(m_arrRohwerteSubtests[10].ToString()) / 12.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 7b = " + quotientSubtest[10].ToString();
			quotientSubtest[11] = double.Parse(m_arrRohwerteSubtests[11].ToString()) / 8.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 8 = " + quotientSubtest[11].ToString();
			quotientSubtest[12] = double.Parse(m_arrRohwerteSubtests[12].ToString()) / 5.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 9 = " + quotientSubtest[12].ToString();
			quotientSubtest[13] = double.Parse(m_arrRohwerteSubtests[13].ToString()) / 6.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 10 = " + quotientSubtest[13].ToString();
			quotientSubtest[14] = double.Parse(m_arrRohwerteSubtests[14].ToString()) / 6.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 11 = " + quotientSubtest[14].ToString();
			quotientSubtest[15] = double.Parse(m_arrRohwerteSubtests[15].ToString()) / 8.0;
			formMain.rtbEngineView.Text += "\nQuotient von Subtest 12 = " + quotientSubtest[15].ToString();
			// The pervasive subtype quotient is the plain mean of all 16 subtest shares.
			double quotientTiefgreifend = double.Parse(m_arrRohwerteSubtests[0].ToString()) / 5.0 + double.Parse(m_arrRohwerteSubtests[1].ToString()) / 4.0 + double.Parse(m_arrRohwerteSubtests[2].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[3].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[4].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[5].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[6].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[7].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[8].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[9].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[10].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[11].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[12].ToString()) / 5.0 + double.Parse(m_arrRohwerteSubtests[13].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[14].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[15].ToString()) / 8.0;
			// Dividing the sum of 16 shares by 16 keeps the pervasive quotient between 0 and 1
			// when every raw score stays within its maximum.
			quotientTiefgreifend /= 16.0;
			// minWert and zweitMinWert are reused for several different sorts below. Each use
			// resets them first.
			double minWert = 0.0;
			double zweitMinWert = 0.0;
			// Only the verbal counting sequence and pointing correspondence are compared here. The
			// pointing sequence joins in the later three-value sorts.
			double[] sortiert = new double[2]
			{
				m_dVerbaleZahlSequenz,
				m_dKorrespondenzZeigen
			};
			// Element 0 after sorting is used as the minimum, here and in every later sort with
			// MyComparer. The subtype, module, input and output choices all depend on that order.
			Array.Sort(sortiert, new MyComparer());
			minWert = sortiert[0];
			// The verbal subtype averages nine terms: the weaker of the two counting values plus
			// eight subtest shares. The arabic subtype averages four terms: the written-number
			// value plus three shares.
			double quotientSprachlich = (minWert / 1.0 + double.Parse(m_arrRohwerteSubtests[1].ToString()) / 4.0 + double.Parse(m_arrRohwerteSubtests[3].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[4].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[5].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[9].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[10].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[12].ToString()) / 5.0 + double.Parse(m_arrRohwerteSubtests[14].ToString()) / 6.0) / 9.0;
			// The written-number value enters the arabic subtype as it stands, with weight 1 like
			// a share. Subtests 3, 5 and 12 add their shares out of 8 each.
			double quotientArabisch = (m_dGeschriebeneZahl / 1.0 + double.Parse(m_arrRohwerteSubtests[2].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[6].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[15].ToString()) / 8.0) / 4.0;
			minWert = 0.0;
			sortiert = new double[3]
			{
				quotientTiefgreifend,
				quotientSprachlich,
				quotientArabisch
			};
			Array.Sort(sortiert, new MyComparer());
			// After the sort, sortiert[0] is the weakest subtype value and sortiert[1] the second
			// weakest. Both are kept for the mixed-type and short-version checks.
			minWert = sortiert[0];
			string subtyp = "k.A.";
			double schwaechsterSubtypWert = minWert;
			// zweitSubtypWert is never below minWert, so the gap computed below is zero or
			// positive.
			double zweitSubtypWert = sortiert[1];
			// minWert is a copy of one of the three quotients, so == is an exact match. On exact
			// ties the first of pervasive, verbal and arabic wins. Sub_type is 0, 1 or 2 in that
			// order.
			if (minWert == quotientTiefgreifend) {
				subtyp = "Tiefgreifender Subtyp";
				Sub_type = 0;
			}
			else if (minWert == quotientSprachlich) {
				subtyp = "Sprachlicher Subtyp";
				Sub_type = 1;
			}
			else if (minWert == quotientArabisch) {
				subtyp = "Arabischer Subtyp";
				Sub_type = 2;
			}
			// The trace shows the chosen subtype together with its quotient, and then all three
			// quotients for comparison.
			formMain.rtbEngineView.Text += "\n\n6. Betroffener Subtyp = " + subtyp + " (" + minWert + ")";
			formMain.rtbEngineView.Text += "\nQuotientTiefgreifenderSubtyp=" + quotientTiefgreifend;
			formMain.rtbEngineView.Text += "\nQuotientSprachlicherSubtyp=" + quotientSprachlich;
			formMain.rtbEngineView.Text += "\nQuotientArabischerSubtyp =" + quotientArabisch;
			// A mixed type is reported when the second-lowest subtype lies within 0.01 of the
			// lowest. The code is Sub_type · 10 plus the second type's number. Example: verbal
			// weakest with arabic second gives 12, "Sprachlich-Arabischer". Exact ties make the
			// second value match the weakest type's own quotient first, giving 0 or 11, which have
			// no name and keep "kein Mischtyp".
			double subtypAbstand = zweitSubtypWert - minWert;
			// mischtypCode stays 0 when the gap is above 0.01. Further down, codes 1 and 10 and
			// codes 2 and 20 set the pervasive-verbal and pervasive-arabic flags.
			string mischtyp = "kein Mischtyp";
			int mischtypCode = 0;
			if (subtypAbstand <= 0.01) {
				mischtypCode = Sub_type * 10;
				// The second type is matched by exact equality in the order pervasive, verbal,
				// arabic. A pervasive match adds nothing, so pervasive as the second type leaves
				// the units digit at 0.
				if (zweitSubtypWert != quotientTiefgreifend) {
					if (zweitSubtypWert == quotientSprachlich) {
						mischtypCode += 1;
					}
					else if (zweitSubtypWert == quotientArabisch) {
						mischtypCode += 2;
					}
				}
				switch (mischtypCode) {
				case 11:
					break;
				case 1:
					mischtyp = "Tiefgreifend-Sprachlicher";
					break;
				case 2:
					mischtyp = "Tiefgreifend-Arabischer";
					break;
				case 10:
					mischtyp = "Sprachlich-Tiefgreifender";
					break;
				case 12:
					mischtyp = "Sprachlich-Arabischer";
					break;
				case 20:
					mischtyp = "Arabisch-Tiefgreifender";
					break;
				case 21:
					mischtyp = "Arabisch-Sprachlicher";
					break;
				}
			}
			formMain.rtbEngineView.Text += "\nMischtypen = " + mischtyp;
			// The weakest of the three counting values is taken here, now including the pointing
			// sequence. It enters the number-word and analog-quantity modules.
			minWert = 0.0;
			sortiert = new double[3]
			{
				m_dVerbaleZahlSequenz,
				m_dKorrespondenzZeigen,
				m_dZeigeSequenz
			};
			Array.Sort(sortiert, new MyComparer());
			minWert = sortiert[0];
			// The number-word module averages 15 terms and the arabic-number module 6. Extra
			// scores 16/17 are out of 3 and 18/19 out of 6. Each divisor equals the number of
			// terms added, so each module value stays a share between 0 and 1 when the raw scores
			// stay within their maxima.
			double quotientZahlwort = (minWert / 1.0 + double.Parse(m_arrRohwerteSubtests[1].ToString()) / 4.0 + double.Parse(m_arrRohwerteSubtests[2].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[3].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[4].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[5].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[6].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[16].ToString()) / 3.0 + double.Parse(m_arrRohwerteSubtests[18].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[9].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[10].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[11].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[12].ToString()) / 5.0 + double.Parse(m_arrRohwerteSubtests[13].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[14].ToString()) / 6.0) / 15.0;
			double quotientArabischeZahl = (m_dGeschriebeneZahl / 1.0 + double.Parse(m_arrRohwerteSubtests[2].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[6].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[17].ToString()) / 3.0 + double.Parse(m_arrRohwerteSubtests[19].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[15].ToString()) / 8.0) / 6.0;
			// The analog-quantity module averages two terms: the weakest counting value and the
			// subtest 9 share out of 5. Example: 0.6 and 4 of 5 give (0.6 + 0.8) / 2 = 0.7.
			double quotientAnalogeGroesse = (minWert / 1.0 + double.Parse(m_arrRohwerteSubtests[12].ToString()) / 5.0) / 2.0;
			// Each pair of extra scores is averaged first (0.5 · (a + b)), so each pair counts as
			// one of the four terms. Example: 2/3 and 3/3 give 0.833 for that term.
			double quotientZahlraum = (0.5 * (double.Parse(m_arrRohwerteSubtests[16].ToString()) / 3.0 + double.Parse(m_arrRohwerteSubtests[17].ToString()) / 3.0) + 0.5 * (double.Parse(m_arrRohwerteSubtests[18].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[19].ToString()) / 6.0) + double.Parse(m_arrRohwerteSubtests[11].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[15].ToString()) / 8.0) / 4.0;
			minWert = 0.0;
			zweitMinWert = 0.0;
			sortiert = new double[4]
			{
				quotientZahlwort,
				quotientArabischeZahl,
				quotientAnalogeGroesse,
				quotientZahlraum
			};
			// All four modules are ranked, including Zahlraum. sortiert[1] is kept so that the
			// diagram also gets a second-weakest module.
			Array.Sort(sortiert, new MyComparer());
			minWert = sortiert[0];
			zweitMinWert = sortiert[1];
			string modul = "k.A.";
			// These are separate ifs, not an else-if chain. On exact ties a later module
			// overwrites modul and weakest_modul. The codes read by Drawdiag are 3 number word, 2
			// arabic, 1 analog, 4 number range.
			Drawdiag.weakest_modul = 0;
			// Each module check is an else-if pair. A module that is the weakest is never also
			// recorded as the second weakest.
			if (minWert == quotientZahlwort) {
				modul = "Zahlwort";
				Drawdiag.weakest_modul = 3;
			}
			else if (zweitMinWert == quotientZahlwort) {
				Drawdiag.second_modul = 3;
			}
			if (minWert == quotientArabischeZahl) {
				modul = "Arabische Zahl";
				Drawdiag.weakest_modul = 2;
			}
			else if (zweitMinWert == quotientArabischeZahl) {
				Drawdiag.second_modul = 2;
			}
			if (minWert == quotientAnalogeGroesse) {
				modul = "Analoge Groesse";
				Drawdiag.weakest_modul = 1;
			}
			else if (zweitMinWert == quotientAnalogeGroesse) {
				Drawdiag.second_modul = 1;
			}
			// Zahlraum becomes the weakest module for the diagram only when factor II is critical
			// or dyscalculia is found. Otherwise weakest_modul keeps what the earlier checks set,
			// while the trace text still names Zahlraum.
			if (minWert == quotientZahlraum) {
				modul = "Zahlraum";
				if (bFaktorIIKritisch || bDyskalkulie) {
					Drawdiag.weakest_modul = 4;
				}
			}
			else if (zweitMinWert == quotientZahlraum) {
				Drawdiag.second_modul = 4;
			}
			// The trace names the last matching weakest module and its quotient.
			formMain.rtbEngineView.Text += "\n\n7. Betroffenes Modul = " + modul + " (" + minWert + ")";
			string schwaechstesModul = "k.A.";
			string zweitschwaechstesModul = "k.A.";
			minWert = 0.0;
			sortiert = new double[3]
			{
				quotientZahlwort,
				quotientArabischeZahl,
				quotientAnalogeGroesse
			};
			// This second ranking leaves Zahlraum out. Its weakest and second-weakest modules
			// drive the KASF code, the text-number prefix and the module block 0.4.
			Array.Sort(sortiert, new MyComparer());
			minWert = sortiert[0];
			// The KASF choice considers only the three code modules and leaves Zahlraum out. The
			// last matching module wins on ties. str_KASF is used again in the arithmetic section.
			str_KASF = "keiner";
			if (minWert == quotientZahlwort) {
				schwaechstesModul = "Zahlwort";
				str_KASF = "ZW-KASF";
			}
			if (minWert == quotientArabischeZahl) {
				schwaechstesModul = "Arabische Zahl";
				str_KASF = "AZ-KASF";
			}
			if (minWert == quotientAnalogeGroesse) {
				schwaechstesModul = "Analoge Groesse";
				str_KASF = "AG-KASF";
			}
			formMain.rtbEngineView.Text += "\nQuotientModulZahlwort=" + quotientZahlwort;
			formMain.rtbEngineView.Text += "\nQuotientModulArabischeZahl=" + quotientArabischeZahl;
			formMain.rtbEngineView.Text += "\nQuotientModulAnalogeGroesse =" + quotientAnalogeGroesse;
			formMain.rtbEngineView.Text += "\nQuotientModulZahlraum =" + quotientZahlraum;
			formMain.rtbEngineView.Text += "\nSchwächstes Modul aus Zahlwort, Arabische Zahl und Analoge Groesse = " + schwaechstesModul;
			// The second element of the same three-module sort names the second-weakest module. It
			// is only printed in the trace.
			minWert = sortiert[1];
			if (minWert == quotientZahlwort) {
				zweitschwaechstesModul = "Zahlwort";
			}
			if (minWert == quotientArabischeZahl) {
				zweitschwaechstesModul = "Arabische Zahl";
			}
			if (minWert == quotientAnalogeGroesse) {
				zweitschwaechstesModul = "Analoge Groesse";
			}
			string schwaechsteKritischeFaktoren = string.Empty;
			// Bit layout: 1 = factor I, 2 = factor II, 4 = factor III, 8 = factor IV. Both
			// therapy-text switches further down are keyed on this mask.
			int kritischeFaktorMaske = 0;
			if (bFaktorIKritisch) {
				Anzahl_kritische_Faktoren++;
				kritischeFaktorMaske |= 1;
			}
			if (bFaktorIIKritisch) {
				Anzahl_kritische_Faktoren++;
				kritischeFaktorMaske |= 2;
			}
			if (bFaktorIIIKritisch) {
				Anzahl_kritische_Faktoren++;
				kritischeFaktorMaske |= 4;
			}
			if (bFaktorIVKritisch) {
				Anzahl_kritische_Faktoren++;
				kritischeFaktorMaske |= 8;
			}
			formMain.rtbEngineView.Text += "\n\n8. Schwächste(r) kritische Faktor(en) = " + schwaechsteKritischeFaktoren;
			// Each name ends with a blank so that tied factor names can be appended one after
			// another in the trace.
			string[] faktorNamen = new string[4]
			{
				"Faktor I ",
				"Faktor II ",
				"Faktor III ",
				"Faktor IV "
			};
			// Each factor total as a share of its maximum: 49, 44, 5 and 24 points, which add up
			// to the 122 total. Example: 24.5 of 49 gives 0.5.
			decimal anteilFaktorI = gesamtFaktorI / 49;
			decimal anteilFaktorII = gesamtFaktorII / 44;
			decimal anteilFaktorIII = gesamtFaktorIII / 5;
			decimal anteilFaktorIV = gesamtFaktorIV / 24;
			decimal[] anteile = new decimal[4]
			{
				anteilFaktorI,
				anteilFaktorII,
				anteilFaktorIII,
				anteilFaktorIV
			};
			int[] faktorIndex = new int[4]
			{
				0,
				1,
				2,
				3
			};
			// Only the index array is read in sorted order afterwards (anteile[faktorIndex[k]]).
			// The code therefore relies on the values staying in place and faktorIndex giving the
			// weakest factor first.
			decimal_sortieren(anteile, faktorIndex, 4);
			// schwaechsterAnteil is the smallest factor share. The tie count below compares
			// against it exactly, so only identical decimal shares count as tied.
			decimal schwaechsterAnteil = anteile[faktorIndex[0]];
			formMain.rtbEngineView.Text += "\nSchwächste(r) Faktor(en) = " + faktorNamen[faktorIndex[0]];
			int faktorZaehler = 1;
			// anzahlSchwaechsteFaktoren starts at 1 for the weakest factor itself. It picks the
			// "1–4", pair and triple suffixes when no factor is critical.
			int anzahlSchwaechsteFaktoren = 1;
			// Counts how many factors share the weakest share, from 1 to 4. Setting the counter to
			// 3 makes the loop end at the first different value.
			for (; faktorZaehler < 4; faktorZaehler++) {
				if (schwaechsterAnteil == anteile[faktorIndex[faktorZaehler]]) {
					anzahlSchwaechsteFaktoren++;
					formMain.rtbEngineView.Text += faktorNamen[faktorIndex[faktorZaehler]];
				}
				else {
					faktorZaehler = 3;
				}
			}
			// Anzahl_kritische_Faktoren was reset at the start of the method and then raised once
			// for each critical factor above, so it is a value from 0 to 4.
			formMain.rtbEngineView.Text += "\nAnzahl der kritischen Faktoren = " + Anzahl_kritische_Faktoren;
			// The spoken input averages 12 shares, the visual-arabic input 4 and the
			// visual-quantity input 2. The last of these uses the weakest of the three counting
			// values.
			double quotientInputGesprochen = (double.Parse(m_arrRohwerteSubtests[1].ToString()) / 4.0 + double.Parse(m_arrRohwerteSubtests[2].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[3].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[4].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[5].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[16].ToString()) / 3.0 + double.Parse(m_arrRohwerteSubtests[18].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[9].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[10].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[11].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[13].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[14].ToString()) / 6.0) / 12.0;
			// The visual-arabic input averages four shares: subtests 5 and 12 out of 8 each, and
			// the two arabic extra scores out of 3 and 6.
			double quotientInputVisuellArabisch = (double.Parse(m_arrRohwerteSubtests[6].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[17].ToString()) / 3.0 + double.Parse(m_arrRohwerteSubtests[19].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[15].ToString()) / 8.0) / 4.0;
			minWert = 0.0;
			sortiert = new double[3]
			{
				m_dVerbaleZahlSequenz,
				m_dKorrespondenzZeigen,
				m_dZeigeSequenz
			};
			Array.Sort(sortiert, new MyComparer());
			minWert = sortiert[0];
			// The visual-quantity input uses the same two terms as the analog-quantity module, so
			// the two values are always equal.
			double quotientInputVisuelleMenge = (minWert / 1.0 + double.Parse(m_arrRohwerteSubtests[12].ToString()) / 5.0) / 2.0;
			double schwaechsterInputWert = 0.0;
			sortiert = new double[3]
			{
				quotientInputGesprochen,
				quotientInputVisuellArabisch,
				quotientInputVisuelleMenge
			};
			Array.Sort(sortiert, new MyComparer());
			// schwaechsterInputWert is the smallest of the three input quotients. The checks below
			// match it back to its input by exact equality.
			schwaechsterInputWert = sortiert[0];
			string schwaechsterInput = "k.A.";
			string weitererInput = "k.A.";
			// The first matching input is the weakest one. A further exact tie goes to
			// weitererInput, and a third tie overwrites the second. weakest_Input codes: 1 spoken,
			// 2 visual arabic, 3 visual quantity.
			if (schwaechsterInputWert == quotientInputGesprochen) {
				schwaechsterInput = "Input Gesprochen";
				Drawdiag.weakest_Input = 1;
			}
			if (schwaechsterInputWert == quotientInputVisuellArabisch) {
				if (schwaechsterInput == "k.A.") {
					schwaechsterInput = "Input Visuell Arabisch";
					Drawdiag.weakest_Input = 2;
				}
				else {
					weitererInput = "Input Visuell Arabisch";
				}
			}
			if (schwaechsterInputWert == quotientInputVisuelleMenge) {
				if (schwaechsterInput == "k.A.") {
					schwaechsterInput = "Input Visuelle Menge";
					Drawdiag.weakest_Input = 3;
				}
				else {
					weitererInput = "Input Visuelle Menge";
				}
			}
			// Transcoding routes: number word → arabic uses subtest 3 alone, and arabic → number
			// word uses subtest 5 alone. Analog → arabic is the written-number value as it stands.
			double qZahlwortArabisch = double.Parse(m_arrRohwerteSubtests[2].ToString()) / 8.0 / 1.0;
			double qArabischZahlwort = double.Parse(m_arrRohwerteSubtests[6].ToString()) / 8.0 / 1.0;
			// Arabic → analog averages three shares: extra scores 17 (out of 3) and 19 (out of 6),
			// and subtest 12 (out of 8). Number word → analog uses extra scores 16 and 18 and
			// subtest 8 in the same way.
			double qArabischAnalog = (double.Parse(m_arrRohwerteSubtests[17].ToString()) / 3.0 + double.Parse(m_arrRohwerteSubtests[19].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[15].ToString()) / 8.0) / 3.0;
			double qZahlwortAnalog = (double.Parse(m_arrRohwerteSubtests[16].ToString()) / 3.0 + double.Parse(m_arrRohwerteSubtests[18].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[11].ToString()) / 8.0) / 3.0;
			minWert = 0.0;
			sortiert = new double[3]
			{
				m_dVerbaleZahlSequenz,
				m_dKorrespondenzZeigen,
				m_dZeigeSequenz
			};
			Array.Sort(sortiert, new MyComparer());
			minWert = sortiert[0];
			double qAnalogZahlwort = (minWert / 1.0 + double.Parse(m_arrRohwerteSubtests[12].ToString()) / 5.0) / 2.0;
			// Analog → arabic uses the written-number value without any further weighting.
			double qAnalogArabisch = m_dGeschriebeneZahl;
			string bausteinNr = "";
			string einleitungNr = "";
			double schwaechsteTranskodierung = 0.0;
			// 2.0 acts as a placeholder value above any share between 0 and 1. Routes of
			// non-critical factors keep it, so they never rank as weakest. If no factor I–III is
			// critical, the minimum stays 2.0 and the text number becomes "keine". Factor IV has
			// no route here.
			double[] transkodWerte = new double[6]
			{
				2.0,
				2.0,
				2.0,
				2.0,
				2.0,
				2.0
			};
			int[] transkodIndex = new int[6]
			{
				0,
				1,
				2,
				3,
				4,
				5
			};
			// The names follow the same positions as transkodWerte. Positions 0–1 belong to factor
			// I, 2–3 to factor II and 4–5 to factor III.
			string[] transkodNamen = new string[6]
			{
				"Zahlwort - Arabische Zahl",
				"Arabische Zahl - Zahlwort",
				"Arabische Zahl - Analoge Groesse",
				"Zahlwort - Analoge Groesse",
				"Analoge Groesse - Zahlwort",
				"Analoge Groesse - Arabische Zahl"
			};
			// Only routes of critical factors replace their 2.0 placeholders, so the ranking below
			// looks only at critical factors.
			if (bFaktorIKritisch) {
				transkodWerte[0] = qZahlwortArabisch;
				transkodWerte[1] = qArabischZahlwort;
			}
			if (bFaktorIIKritisch) {
				transkodWerte[2] = qArabischAnalog;
				transkodWerte[3] = qZahlwortAnalog;
			}
			if (bFaktorIIIKritisch) {
				transkodWerte[4] = qAnalogZahlwort;
				transkodWerte[5] = qAnalogArabisch;
			}
			// As with the factor shares, the values stay in place and transkodIndex gives the
			// order. Position 0 is the weakest route.
			double_sortieren(transkodWerte, transkodIndex, transkodWerte.Length);
			// transkodPosition is the original route number (0–5) of the weakest value, taken from
			// the index array.
			int transkodPosition = transkodIndex[0];
			double minTranskodWert = transkodWerte[transkodPosition];
			kritischer_FaktorI_Arithmetik = false;
			transkod_prop = 0;
			// faktorIArithmetik collects bit 1 for route 0 and bit 2 for route 1. Its value 0–3
			// indexes faktorIArithmetikTexte in the arithmetic section, so it must stay within
			// those two bits. transkod_prop likewise indexes taritTexte (0–3).
			int faktorIArithmetik = 0;
			if (minTranskodWert < 2.0) {
				bausteinNr = transkodNamen[transkodPosition];
				if (transkodPosition == 0) {
					faktorIArithmetik = 1;
				}
				if (transkodPosition == 1) {
					faktorIArithmetik = 2;
				}
				// Routes 2 and 3 set the two bits of transkod_prop. Routes 4 and 5 (factor III)
				// set no bits, so they leave both arithmetic indices at 0.
				if (transkodPosition == 2) {
					transkod_prop |= 1;
				}
				if (transkodPosition == 3) {
					transkod_prop |= 2;
				}
				int transkodZaehler = 1;
				bool bTranskodEnde = false;
				// Walks the sorted routes while they equal the minimum and joins their names with
				// commas. It stops at the first larger value.
				while (transkodZaehler < transkodWerte.Length && !bTranskodEnde) {
					transkodPosition = transkodIndex[transkodZaehler];
					if (minTranskodWert == transkodWerte[transkodPosition]) {
						bausteinNr = bausteinNr + ", " + transkodNamen[transkodPosition];
						if (transkodPosition == 0) {
							faktorIArithmetik |= 1;
						}
						if (transkodPosition == 1) {
							faktorIArithmetik |= 2;
						}
						if (transkodPosition == 2) {
							transkod_prop |= 1;
						}
						if (transkodPosition == 3) {
							transkod_prop |= 2;
						}
					}
					else {
						bTranskodEnde = true;
					}
					transkodZaehler++;
				}
			}
			else {
				// "keine" is only trace text. With dyscalculia, bausteinNr is overwritten by the
				// subtype prefix further down.
				bausteinNr = "keine";
			}
			// The minimum is kept so that the trace can print its value, but only when it is below
			// the 2.0 placeholder.
			schwaechsteTranskodierung = minTranskodWert;
			minWert = 0.0;
			sortiert = new double[3]
			{
				m_dVerbaleZahlSequenz,
				m_dKorrespondenzZeigen,
				m_dZeigeSequenz
			};
			Array.Sort(sortiert, new MyComparer());
			minWert = sortiert[0];
			// The spoken output averages 11 terms: the weakest counting value plus ten subtest
			// shares. Subtest 5 counts here, while it is left out of the verbal subtype.
			double quotientOutputGesprochen = (minWert / 1.0 + double.Parse(m_arrRohwerteSubtests[1].ToString()) / 4.0 + double.Parse(m_arrRohwerteSubtests[3].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[4].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[5].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[6].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[9].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[10].ToString()) / 12.0 + double.Parse(m_arrRohwerteSubtests[12].ToString()) / 5.0 + double.Parse(m_arrRohwerteSubtests[13].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[14].ToString()) / 6.0) / 11.0;
			// The written-arabic output averages two terms: the written-number value and the
			// subtest 3 share out of 8.
			double quotientOutputArabisch = (m_dGeschriebeneZahl / 1.0 + double.Parse(m_arrRohwerteSubtests[2].ToString()) / 8.0) / 2.0;
			// The motor output averages the four extra scores (out of 3, 3, 6 and 6) and subtests
			// 8 and 12 (out of 8 each).
			double quotientOutputMotorisch = (double.Parse(m_arrRohwerteSubtests[16].ToString()) / 3.0 + double.Parse(m_arrRohwerteSubtests[17].ToString()) / 3.0 + double.Parse(m_arrRohwerteSubtests[18].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[19].ToString()) / 6.0 + double.Parse(m_arrRohwerteSubtests[11].ToString()) / 8.0 + double.Parse(m_arrRohwerteSubtests[15].ToString()) / 8.0) / 6.0;
			double schwaechsterOutputWert = 0.0;
			sortiert = new double[3]
			{
				quotientOutputGesprochen,
				quotientOutputArabisch,
				quotientOutputMotorisch
			};
			Array.Sort(sortiert, new MyComparer());
			schwaechsterOutputWert = sortiert[0];
			string schwaechsterOutput = "k.A.";
			// Separate ifs: on exact ties the last of spoken, written arabic and motor wins.
			// weakest_Output codes are 1, 2 and 3 in that order.
			if (schwaechsterOutputWert == quotientOutputGesprochen) {
				schwaechsterOutput = "Gesprochen";
				Drawdiag.weakest_Output = 1;
			}
			if (schwaechsterOutputWert == quotientOutputArabisch) {
				schwaechsterOutput = "Arabisch Geschrieben";
				Drawdiag.weakest_Output = 2;
			}
			if (schwaechsterOutputWert == quotientOutputMotorisch) {
				schwaechsterOutput = "Motorische Antwort";
				Drawdiag.weakest_Output = 3;
			}
			// Each weak_faktor code is 0 when the factor is not critical. For a critical factor it
			// is 1 when the first route is weaker, 2 when the second is weaker and 3 on an exact
			// tie. Example: number word → arabic 0.5 against arabic → number word 0.75 gives 1.
			Drawdiag.weak_faktor_I = 0;
			if (bFaktorIKritisch) {
				if (qZahlwortArabisch > qArabischZahlwort) {
					Drawdiag.weak_faktor_I = 2;
				}
				else if (qZahlwortArabisch < qArabischZahlwort) {
					Drawdiag.weak_faktor_I = 1;
				}
				else {
					Drawdiag.weak_faktor_I = 3;
				}
			}
			// For factor II, the first route is arabic → analog and the second number word →
			// analog, and the codes work the same way.
			Drawdiag.weak_faktor_II = 0;
			if (bFaktorIIKritisch) {
				if (qArabischAnalog > qZahlwortAnalog) {
					Drawdiag.weak_faktor_II = 2;
				}
				else if (qArabischAnalog < qZahlwortAnalog) {
					Drawdiag.weak_faktor_II = 1;
				}
				else {
					Drawdiag.weak_faktor_II = 3;
				}
			}
			// For factor III, the first route is analog → number word and the second analog →
			// arabic (the written-number value).
			Drawdiag.weak_faktor_III = 0;
			if (bFaktorIIIKritisch) {
				if (qAnalogZahlwort > qAnalogArabisch) {
					Drawdiag.weak_faktor_III = 2;
				}
				else if (qAnalogZahlwort < qAnalogArabisch) {
					Drawdiag.weak_faktor_III = 1;
				}
				else {
					Drawdiag.weak_faktor_III = 3;
				}
			}
			// Analog-semantic is the mean of subtests 2, 6a and 6b, and arithmetic is the mean of
			// 4a, 4b and 11. Their comparison drives the factor II suffix, the fourth text number
			// and the KASF conditions.
			double quotientAnalogSemantisch = (quotientSubtest[1] + quotientSubtest[7] + quotientSubtest[8]) / 3.0;
			formMain.rtbEngineView.Text += "\nQuotient Analog-Semantische Fähigkeiten = " + quotientAnalogSemantisch;
			// The arithmetic quotient is the mean of the 4a, 4b and 11 shares. Example: 6/8, 4/8
			// and 3/6 give (0.75 + 0.5 + 0.5) / 3 ≈ 0.583.
			double quotientArithmetisch = (quotientSubtest[3] + quotientSubtest[4] + quotientSubtest[14]) / 3.0;
			formMain.rtbEngineView.Text += "\nQuotient arithmetische Fähigkeiten = " + quotientArithmetisch;
			double minZaehlWert = 0.0;
			int subtest1Code = 0;
			int anzahlNiedrigste = 0;
			int niedrigsteMaske = 0;
			// All four counting values are ranked here, including the written number, to find
			// which of them are the lowest.
			sortiert = new double[4]
			{
				m_dVerbaleZahlSequenz,
				m_dKorrespondenzZeigen,
				m_dZeigeSequenz,
				m_dGeschriebeneZahl
			};
			Array.Sort(sortiert, new MyComparer());
			// minZaehlWert is always a copy of one of the four values, so at least one of the
			// equality tests below matches.
			minZaehlWert = sortiert[0];
			string textNr = "";
			string niedrigsterZaehlwert = "k.A.";
			// Separate ifs: every counting value equal to the minimum sets its bit (1 verbal
			// sequence, 2 correspondence, 4 pointing sequence, 8 written number), and
			// niedrigsterZaehlwert ends up naming the last match.
			if (minZaehlWert == m_dVerbaleZahlSequenz) {
				niedrigsterZaehlwert = "Verbale Zählsequenz";
				anzahlNiedrigste++;
				niedrigsteMaske |= 1;
			}
			if (minZaehlWert == m_dKorrespondenzZeigen) {
				niedrigsterZaehlwert = "Korrespondenz Zeigen";
				anzahlNiedrigste++;
				niedrigsteMaske |= 2;
			}
			if (minZaehlWert == m_dZeigeSequenz) {
				niedrigsterZaehlwert = "Zeige Sequenz";
				anzahlNiedrigste++;
				niedrigsteMaske |= 4;
			}
			if (minZaehlWert == m_dGeschriebeneZahl) {
				niedrigsterZaehlwert = "Geschriebene Zahl";
				anzahlNiedrigste++;
				niedrigsteMaske |= 8;
			}
			// Masks are numbered by how many bits are set, then by mask value: single values 1–4,
			// pairs 5–10 (masks 3, 5, 6, 9, 10, 12), triples 11–14, all four 15. A mask of 0
			// cannot occur, because the minimum is always one of the four values.
			switch (niedrigsteMaske) {
			case 0:
				subtest1Code = 0;
				break;
			case 1:
				subtest1Code = 1;
				break;
			case 2:
				subtest1Code = 2;
				break;
			case 4:
				subtest1Code = 3;
				break;
			case 8:
				subtest1Code = 4;
				break;
			case 3:
				subtest1Code = 5;
				break;
			case 5:
				subtest1Code = 6;
				break;
			case 9:
				subtest1Code = 8;
				break;
			case 6:
				subtest1Code = 7;
				break;
			case 10:
				subtest1Code = 9;
				break;
			case 12:
				subtest1Code = 10;
				break;
			case 7:
				subtest1Code = 11;
				break;
			case 11:
				subtest1Code = 12;
				break;
			case 13:
				subtest1Code = 13;
				break;
			case 14:
				subtest1Code = 14;
				break;
			case 15:
				subtest1Code = 15;
				break;
			}
			// The code is appended to the end of the last trace line, right after the critical
			// factor count, with only a dot in front.
			formMain.rtbEngineView.Text += "." + subtest1Code;
			textNr = textNr + "." + subtest1Code;
			// Section 9 prints each input, transcoding and output quotient with three decimals.
			// Values below 0.2 get an extra marker, which appears only in the trace.
			formMain.rtbEngineView.Text += "\n\n9. Triple Code Modell";
			formMain.rtbEngineView.Text += "\nSchwächster Input = " + schwaechsterInput + " (" + schwaechsterInputWert.ToString("F3") + ")";
			formMain.rtbEngineView.Text += "\nQuotientInputGesprochen=" + quotientInputGesprochen.ToString("F3");
			if (quotientInputGesprochen < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\nQuotientInputVisuellArabisch=" + quotientInputVisuellArabisch.ToString("F3");
			if (quotientInputVisuellArabisch < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\nQuotientInputVisuelleMenge=" + quotientInputVisuelleMenge.ToString("F3");
			if (quotientInputVisuelleMenge < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\n\nSchwächste kritische Transkodierung = " + bausteinNr;
			// The value is printed only when a critical route was found. With the 2.0 placeholder
			// still in place, the trace shows just "keine".
			if (schwaechsteTranskodierung < 2.0) {
				formMain.rtbEngineView.Text += " (" + schwaechsteTranskodierung.ToString("F3") + ")";
			}
			formMain.rtbEngineView.Text += "\nQuotientTranskodierungZahlwortArabischeZahl=" + qZahlwortArabisch.ToString("F3");
			if (qZahlwortArabisch < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\nQuotientTranskodierungArabischeZahlZahlwort=" + qArabischZahlwort.ToString("F3");
			if (qArabischZahlwort < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\nQuotientArabischeZahlAnalogeGroesse=" + qArabischAnalog.ToString("F3");
			if (qArabischAnalog < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\nQuotientTranskodierungZahlwortAnalogeGroesse=" + qZahlwortAnalog.ToString("F3");
			if (qZahlwortAnalog < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\nQuotientTranskodierungAnalogeGroesseZahlwort=" + qAnalogZahlwort.ToString("F3");
			if (qAnalogZahlwort < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\nQuotientTranskodierungAnalogeGroesseArabischeZahl=" + qAnalogArabisch.ToString("F3");
			if (qAnalogArabisch < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\n\nSchwächster Output = " + schwaechsterOutput + " (" + schwaechsterOutputWert.ToString("F3") + ")";
			formMain.rtbEngineView.Text += "\nQuotientOutputGesprochen=" + quotientOutputGesprochen.ToString("F3");
			if (quotientOutputGesprochen < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\nQuotientOutputArabischGeschrieben=" + quotientOutputArabisch.ToString("F3");
			if (quotientOutputArabisch < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\nQuotientOutputMotorischeAntwort=" + quotientOutputMotorisch.ToString("F3");
			if (quotientOutputMotorisch < 0.2) {
				formMain.rtbEngineView.Text += "    ( Wert < 0.2 )";
			}
			formMain.rtbEngineView.Text += "\n\nWeder Faktor I noch Faktor II kritisch = ";
			// This and the four 50 % checks below only add trace lines. No variable is set by
			// them.
			if (!bFaktorIKritisch && !bFaktorIIKritisch) {
				formMain.rtbEngineView.Text += "ja";
			}
			else {
				formMain.rtbEngineView.Text += "nein";
			}
			formMain.rtbEngineView.Text += "\nTranskodierungZahlwortArabischeZahl < 50% : ";
			if (qZahlwortArabisch < 0.5) {
				formMain.rtbEngineView.Text += "ja";
			}
			else {
				formMain.rtbEngineView.Text += "nein";
			}
			formMain.rtbEngineView.Text += "\nTranskodierungArabischeZahlZahlwort < 50% : ";
			if (qArabischZahlwort < 0.5) {
				formMain.rtbEngineView.Text += "ja";
			}
			else {
				formMain.rtbEngineView.Text += "nein";
			}
			formMain.rtbEngineView.Text += "\nTranskodierungArabischeZahlAnalogeGroesse < 50% : ";
			if (qArabischAnalog < 0.5) {
				formMain.rtbEngineView.Text += "ja";
			}
			else {
				formMain.rtbEngineView.Text += "nein";
			}
			formMain.rtbEngineView.Text += "\nTranskodierungZahlwortAnalogeGroesse < 50% : ";
			if (qZahlwortAnalog < 0.5) {
				formMain.rtbEngineView.Text += "ja";
			}
			else {
				formMain.rtbEngineView.Text += "nein";
			}
			// These trace lines repeat the weakest and second-weakest code modules and the two
			// weakest inputs found earlier.
			formMain.rtbEngineView.Text += "\nSchwächstes Modul aus Zahlwort, Arabische Zahl und Analoge Groesse = " + schwaechstesModul;
			formMain.rtbEngineView.Text += "\nZweitschwächstes Modul aus Zahlwort, Arabische Zahl und Analoge Groesse = " + zweitschwaechstesModul;
			formMain.rtbEngineView.Text += "\nTranskodierung zwischen schwächstem und zweitschwächstem Modul aus Zahlwort, Arabische Zahl und Analoge Groesse : ";
			formMain.rtbEngineView.Text += "\nSchwächster Input aus Gesprochen, Visuell Arabisch und Visuelle Menge = " + schwaechsterInput;
			formMain.rtbEngineView.Text += "\nWeiterer schwächster Input aus Gesprochen, Visuell Arabisch und Visuelle Menge = " + weitererInput;
			double quotientFaktorI = (quotientSubtest[2] + quotientSubtest[5] + quotientSubtest[6] + quotientSubtest[11] + quotientSubtest[13] + quotientSubtest[15]) / 6.0;
			double quotientFaktorII = (quotientSubtest[1] + quotientSubtest[3] + quotientSubtest[4] + quotientSubtest[7] + quotientSubtest[8] + quotientSubtest[14]) / 6.0;
			double quotientFaktorIII = quotientSubtest[0];
			double quotientFaktorIV = (quotientSubtest[9] + quotientSubtest[10]) / 2.0;
			// Faktor_less_40 is a static string. It is reset to "true" on every run and flipped
			// below when any factor share exceeds 0.4.
			Faktor_less_40 = "true";
			// "true" only when none of the four factor shares exceeds 0.4. It is kept as a string
			// and compared as one when choosing the text number.
			if (quotientFaktorI > 0.4 || quotientFaktorII > 0.4 || quotientFaktorIII > 0.4 || quotientFaktorIV > 0.4) {
				Faktor_less_40 = "false";
			}
			formMain.rtbEngineView.Text += "\nkeiner der vier Faktoren größer als 40 Prozent: " + Faktor_less_40;
			// The module, route, input and output quotients are handed to Drawdiag as float. The
			// triple-code number further down is computed after all of them are set.
			Drawdiag.result_Analoge_Groesse = (float)quotientAnalogeGroesse;
			Drawdiag.result_Zahlenraum = (float)quotientZahlraum;
			Drawdiag.result_Arabische_Zahl = (float)quotientArabischeZahl;
			Drawdiag.result_Zahlwort = (float)quotientZahlwort;
			Drawdiag.result_motorische_Antwort = (float)quotientOutputMotorisch;
			Drawdiag.result_visuelle_Menge = (float)quotientInputVisuelleMenge;
			Drawdiag.result_Arabische_Zahl_Zahlwort = (float)qArabischZahlwort;
			Drawdiag.result_Zahlwort_Arabische_Zahl = (float)qZahlwortArabisch;
			Drawdiag.result_Arabische_Zahl_Analoge_Groesse = (float)qArabischAnalog;
			Drawdiag.result_Analoge_Groesse_Arabische_Zahl = (float)qAnalogArabisch;
			Drawdiag.result_Zahlwort_Analoge_Groesse = (float)qZahlwortAnalog;
			Drawdiag.result_Analoge_Groesse_Zahlwort = (float)qAnalogZahlwort;
			Drawdiag.result_visuell_arabisch = (float)quotientInputVisuellArabisch;
			Drawdiag.result_arabisch_geschrieben = (float)quotientOutputArabisch;
			Drawdiag.result_Input_gesprochen = (float)quotientInputGesprochen;
			Drawdiag.result_Output_gesprochen = (float)quotientOutputGesprochen;
			string strSubtyp = string.Empty;
			// With dyscalculia, bausteinNr gets a prefix "3." to "11.", chosen by subtype and
			// weakest code module: pervasive 3–5, verbal 6–8, arabic 9–11, each in the order
			// number word, arabic, analog. A suffix from the factors is added below, for example
			// "7." + "16.4" gives "7.16.4".
			if (bDyskalkulie) {
				if (subtyp == "Tiefgreifender Subtyp") {
					strSubtyp = strSubtyp.Replace("[cstring Subtyp-Kurzversion]", "tiefgreifenden Subtyps");
					if (schwaechstesModul == "Zahlwort") {
						bausteinNr = "3.";
					}
					if (schwaechstesModul == "Arabische Zahl") {
						bausteinNr = "4.";
					}
					if (schwaechstesModul == "Analoge Groesse") {
						bausteinNr = "5.";
					}
				}
				if (subtyp == "Sprachlicher Subtyp") {
					strSubtyp = strSubtyp.Replace("[cstring Subtyp-Kurzversion]", "sprachlichen Subtyps");
					if (schwaechstesModul == "Zahlwort") {
						bausteinNr = "6.";
					}
					if (schwaechstesModul == "Arabische Zahl") {
						bausteinNr = "7.";
					}
					if (schwaechstesModul == "Analoge Groesse") {
						bausteinNr = "8.";
					}
				}
				if (subtyp == "Arabischer Subtyp") {
					strSubtyp = strSubtyp.Replace("[cstring Subtyp-Kurzversion]", "arabischen Subtyps");
					if (schwaechstesModul == "Zahlwort") {
						bausteinNr = "9.";
					}
					if (schwaechstesModul == "Arabische Zahl") {
						bausteinNr = "10.";
					}
					if (schwaechstesModul == "Analoge Groesse") {
						bausteinNr = "11.";
					}
				}
				// anteileSortiert is a separate copy. Index_sortieren reorders it in place, while
				// the anteile array of the first sort stays untouched.
				decimal minAnteil = new decimal(0);
				decimal[] anteileSortiert = new decimal[4];
				anteileSortiert[0] = anteilFaktorI;
				anteileSortiert[1] = anteilFaktorII;
				anteileSortiert[2] = anteilFaktorIII;
				anteileSortiert[3] = anteilFaktorIV;
				int[] anteilIndex = new int[4]
				{
					1,
					2,
					3,
					4
				};
				// Unlike the other sort helpers, the values array is read directly at position 0
				// as the minimum. anteilIndex holds the 1-based factor numbers 1–4, which the pair
				// tests below compare against.
				Index_sortieren(anteileSortiert, anteilIndex, 4);
				minAnteil = anteileSortiert[0];
				// faktorIIEbene stays empty unless one of the three branches below matches, so
				// with NaN nothing is appended to the text number.
				string faktorIIEbene = "";
				// The difference is made positive before it is compared with the mean, so the
				// order of the two quotients does not matter for the ".1" test.
				double differenz = quotientAnalogSemantisch - quotientArithmetisch;
				if (differenz < 0.0) {
					differenz = 0.0 - differenz;
				}
				double mittelwert = (quotientAnalogSemantisch + quotientArithmetisch) / 2.0;
				// Factor II level: ".1" when the two abilities differ by less than 1 % of their
				// mean, ".2" when analog-semantic is weaker, ".3" when arithmetic is weaker.
				// Example: 0.50 and 0.502 give 0.002 / 0.501 ≈ 0.004, so ".1". When both are 0,
				// the ratio is NaN, no branch matches and the suffix stays empty.
				if (differenz / mittelwert < 0.01) {
					faktorIIEbene = ".1";
				}
				else if (quotientAnalogSemantisch < quotientArithmetisch) {
					faktorIIEbene = ".2";
				}
				else if (quotientAnalogSemantisch > quotientArithmetisch) {
					faktorIIEbene = ".3";
				}
				// FaktorIII_Ebene3 follows niedrigsterZaehlwert. On ties that is the last equal
				// counting value in the order verbal, correspondence, pointing, written.
				FaktorIII_Ebene3 = "";
				if (niedrigsterZaehlwert == "Verbale Zählsequenz") {
					FaktorIII_Ebene3 = ".1";
				}
				else if (niedrigsterZaehlwert == "Korrespondenz Zeigen") {
					FaktorIII_Ebene3 = ".2";
				}
				else if (niedrigsterZaehlwert == "Zeige Sequenz") {
					FaktorIII_Ebene3 = ".3";
				}
				else if (niedrigsterZaehlwert == "Geschriebene Zahl") {
					FaktorIII_Ebene3 = ".4";
				}
				// b_Faktor mirrors the factor III level for the three counting values only.
				// Written number (".4") leaves it 0. It is used later to suppress S blocks for the
				// same counting value.
				b_Faktor = 0;
				if (FaktorIII_Ebene3 == ".1") {
					b_Faktor = 1;
				}
				else if (FaktorIII_Ebene3 == ".2") {
					b_Faktor = 2;
				}
				else if (FaktorIII_Ebene3 == ".3") {
					b_Faktor = 3;
				}
				// With no critical factor, the suffix comes from the weakest shares: "0" when no
				// factor exceeds 40 %, 1–4 for one weakest factor, 5–10 for a pair in the order
				// I+II, I+III, I+IV, II+III, II+IV, III+IV. The factor II and III levels are
				// appended only where those factors are involved.
				if (Anzahl_kritische_Faktoren == 0) {
					if (Faktor_less_40 == "true") {
						bausteinNr += "0";
					}
					else if (anzahlSchwaechsteFaktoren == 1) {
						if (minAnteil == anteilFaktorI) {
							bausteinNr += "1";
						}
						else if (minAnteil == anteilFaktorII) {
							bausteinNr = bausteinNr + "2" + faktorIIEbene;
						}
						else if (minAnteil == anteilFaktorIII) {
							bausteinNr = bausteinNr + "3" + FaktorIII_Ebene3;
						}
						else if (minAnteil == anteilFaktorIV) {
							bausteinNr += "4";
						}
					}
					else if (anzahlSchwaechsteFaktoren == 2) {
						if (anteilIndex[0] == 1 && anteilIndex[1] == 2 || anteilIndex[0] == 2 && anteilIndex[1] == 1) {
							bausteinNr += "5";
						}
						else if (anteilIndex[0] == 3 && anteilIndex[1] == 1 || anteilIndex[0] == 1 && anteilIndex[1] == 3) {
							bausteinNr += "6";
						}
						else if (anteilIndex[0] == 1 && anteilIndex[1] == 4 || anteilIndex[0] == 4 && anteilIndex[1] == 1) {
							bausteinNr += "7";
						}
						else if (anteilIndex[0] == 2 && anteilIndex[1] == 3 || anteilIndex[0] == 3 && anteilIndex[1] == 2) {
							bausteinNr = bausteinNr + "8" + faktorIIEbene + FaktorIII_Ebene3;
						}
						else if (anteilIndex[0] == 2 && anteilIndex[1] == 4 || anteilIndex[0] == 4 && anteilIndex[1] == 2) {
							bausteinNr += "9";
						}
						else if (anteilIndex[0] == 3 && anteilIndex[1] == 4 || anteilIndex[0] == 4 && anteilIndex[1] == 3) {
							bausteinNr += "10";
						}
					}
					else if (anzahlSchwaechsteFaktoren == 3) {
						if (anteilIndex[3] == 3 || anteilIndex[3] == 4) {
							bausteinNr += "5";
						}
						else if (anteilIndex[3] == 2) {
							bausteinNr += "6";
						}
						else if (anteilIndex[3] == 1) {
							bausteinNr = bausteinNr + "8" + faktorIIEbene + FaktorIII_Ebene3;
						}
					}
					else if (anzahlSchwaechsteFaktoren == 4) {
						bausteinNr += "5";
					}
				}
				// With critical factors the suffix is 11–14 for one factor, 15–20 for pairs and
				// 21–24 for triples, in the same pair and triple order as above, and 25 for all
				// four.
				if (Anzahl_kritische_Faktoren == 1) {
					if (bFaktorIKritisch) {
						bausteinNr += "11";
					}
					else if (bFaktorIIKritisch) {
						bausteinNr = bausteinNr + "12" + faktorIIEbene;
					}
					else if (bFaktorIIIKritisch) {
						bausteinNr = bausteinNr + "13" + FaktorIII_Ebene3;
					}
					else if (bFaktorIVKritisch) {
						bausteinNr += "14";
					}
				}
				// Pairs are tested in the order I+II, I+III, I+IV, II+III, II+IV, III+IV, giving
				// 15 to 20. Only pairs with factor II or III get the matching level suffix.
				if (Anzahl_kritische_Faktoren == 2) {
					if (bFaktorIKritisch && bFaktorIIKritisch) {
						bausteinNr = bausteinNr + "15" + faktorIIEbene;
					}
					else if (bFaktorIKritisch && bFaktorIIIKritisch) {
						bausteinNr = bausteinNr + "16" + FaktorIII_Ebene3;
					}
					else if (bFaktorIKritisch && bFaktorIVKritisch) {
						bausteinNr += "17";
					}
					else if (bFaktorIIKritisch && bFaktorIIIKritisch) {
						bausteinNr = bausteinNr + "18" + faktorIIEbene + FaktorIII_Ebene3;
					}
					else if (bFaktorIIKritisch && bFaktorIVKritisch) {
						bausteinNr = bausteinNr + "19" + faktorIIEbene;
					}
					else if (bFaktorIIIKritisch && bFaktorIVKritisch) {
						bausteinNr = bausteinNr + "20" + FaktorIII_Ebene3;
					}
				}
				if (Anzahl_kritische_Faktoren == 3) {
					if (bFaktorIKritisch && bFaktorIIKritisch && bFaktorIIIKritisch) {
						bausteinNr = bausteinNr + "21" + faktorIIEbene + FaktorIII_Ebene3;
					}
					else if (bFaktorIKritisch && bFaktorIIKritisch && bFaktorIVKritisch) {
						bausteinNr = bausteinNr + "22" + faktorIIEbene;
					}
					else if (bFaktorIKritisch && bFaktorIIIKritisch && bFaktorIVKritisch) {
						bausteinNr = bausteinNr + "23" + FaktorIII_Ebene3;
					}
					else if (bFaktorIIKritisch && bFaktorIIIKritisch && bFaktorIVKritisch) {
						bausteinNr = bausteinNr + "24" + faktorIIEbene + FaktorIII_Ebene3;
					}
				}
				if (Anzahl_kritische_Faktoren == 4) {
					bausteinNr = bausteinNr + "25" + faktorIIEbene + FaktorIII_Ebene3;
				}
			}
			else {
				// Without dyscalculia the text number is a percentile band. A percentile below 11
				// matches no band here.
				if (decProzentrangGesamtpunktwert >= 11 && decProzentrangGesamtpunktwert <= 19) {
					bausteinNr = "1.4";
				}
				if (decProzentrangGesamtpunktwert >= 20 && decProzentrangGesamtpunktwert <= 34) {
					bausteinNr = "1.3.B";
				}
				if (decProzentrangGesamtpunktwert >= 35 && decProzentrangGesamtpunktwert <= 44) {
					bausteinNr = "1.3.A";
				}
				if (decProzentrangGesamtpunktwert >= 45 && decProzentrangGesamtpunktwert <= 49) {
					bausteinNr = "1.2.C";
				}
				if (decProzentrangGesamtpunktwert == 50) {
					bausteinNr = "1.2.B";
				}
				if (decProzentrangGesamtpunktwert >= 51 && decProzentrangGesamtpunktwert <= 54) {
					bausteinNr = "1.2.A";
				}
				if (decProzentrangGesamtpunktwert >= 55 && decProzentrangGesamtpunktwert <= 74) {
					bausteinNr = "1.1.C";
				}
				if (decProzentrangGesamtpunktwert >= 75 && decProzentrangGesamtpunktwert <= 89) {
					bausteinNr = "1.1.B";
				}
				if (decProzentrangGesamtpunktwert >= 90 && decProzentrangGesamtpunktwert <= 100) {
					bausteinNr = "1.1.A";
				}
			}
			if (bDyskalkulie) {
				if (bGesamtKritisch) {
					if (bFaktorIKritisch && bFaktorIIKritisch) {
						einleitungNr = "2.6";
					}
					else if (bFaktorIKritisch) {
						einleitungNr = "2.4";
					}
					else if (bFaktorIIKritisch) {
						einleitungNr = "2.5";
					}
					else {
						einleitungNr = "2.1";
					}
				}
				else if (bFaktorIKritisch && bFaktorIIKritisch) {
					einleitungNr = "2.7";
				}
				else if (bFaktorIKritisch) {
					einleitungNr = "2.2";
				}
				else if (bFaktorIIKritisch) {
					einleitungNr = "2.3";
				}
				else {
					einleitungNr = "2.8";
				}
			}
			// A non-empty Base_text replaces the computed text number.
			if (Base_text != "") {
				bausteinNr = Base_text;
			}
			formMain.rtbEngineView.Text += "\n\nTextbaustein-Nummer = " + bausteinNr;
			formMain.rtbEngineView.Text += "\nEinleitungs-TextbausteinNr = " + einleitungNr;
			// Calculate_Triple_Code runs only after every Drawdiag field for this test has been
			// set above. Its number is prefixed with "T " and is also used as a "Triple\\" text
			// key.
			string tripleCode = "T " + Convert.ToString(Drawdiag.Calculate_Triple_Code());
			formMain.rtbEngineView.Text += "\nTriple-Code Textbaustein-Nummer = " + tripleCode;
			formMain.rtbEngineView.Text += "\n";
			// Bits 1, 2 and 4 mark the three counting values below 0.8. Single values map to
			// S1–S3, the pairs 1+2, 1+4 and 2+4 to S4–S6, and all three to S7. A mask of 0 assigns
			// nothing, so SubText1 keeps "Kein schwacher Item" from the start of the evaluation.
			int schwacheZaehlMaske = 0;
			if (m_dVerbaleZahlSequenz < 0.8) {
				schwacheZaehlMaske++;
			}
			if (m_dKorrespondenzZeigen < 0.8) {
				schwacheZaehlMaske += 2;
			}
			if (m_dZeigeSequenz < 0.8) {
				schwacheZaehlMaske += 4;
			}
			if (schwacheZaehlMaske == 7) {
				SubText1 = "S7";
			}
			else if (schwacheZaehlMaske == 3) {
				SubText1 = "S4";
			}
			else if (schwacheZaehlMaske == 5) {
				SubText1 = "S5";
			}
			else if (schwacheZaehlMaske == 6) {
				SubText1 = "S6";
			}
			else if (schwacheZaehlMaske == 1) {
				SubText1 = "S1";
			}
			else if (schwacheZaehlMaske == 2) {
				SubText1 = "S2";
			}
			else if (schwacheZaehlMaske == 4) {
				SubText1 = "S3";
			}
			formMain.rtbEngineView.Text += "\nSubtest1 schwacher Item Textbausteinnummer Variante 2012 = " + SubText1;
			formMain.rtbEngineView.Text += "\nDiskrepanzdefinition : ";
			// D1 means no IQ given, D2 means a discrepancy of 12 T points or more, D3 an IQ of
			// 81–99, D4 an IQ of 80 or below, D5 an IQ of 100 or above. Without dyscalculia, D6
			// needs an IQ of at least 100 and a difference strictly above 12. A difference of
			// exactly 12 therefore counts as met only in the dyscalculia branch.
			if (bDyskalkulie) {
				if (iqWert > 0) {
					if (t_wert - T_Wert_vom_Pr < 12) {
						formMain.rtbEngineView.Text += "nicht erfüllt";
						if (iqWert < 100) {
							if (iqWert > 80) {
								TextbausteinNr = "D3";
							}
							else {
								TextbausteinNr = "D4";
							}
						}
						else {
							TextbausteinNr = "D5";
						}
					}
					else {
						formMain.rtbEngineView.Text += "erfüllt";
						TextbausteinNr = "D2";
					}
				}
				else {
					TextbausteinNr = "D1";
				}
			}
			else if (iqWert > 0 && t_wert - T_Wert_vom_Pr > 12 && iqWert > 99) {
				TextbausteinNr = "D6";
			}
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für Diskrepanzdefinition : " + TextbausteinNr;
			formMain.rtbEngineView.Text += "\n\nTextbausteine im Fall keine Dyskalkulie";
			formMain.rtbEngineView.Text += "\nEinleitungstextbausteinnummer im Fall keine Dyskalkulie : ";
			// textNr is reused for the no-dyscalculia band, so its earlier subtest 1 code is
			// discarded here.
			textNr = "";
			// Same bands as above but as an else-if chain from the top. The lowest band here is
			// "1.4.A".
			if (decProzentrangGesamtpunktwert >= 90) {
				textNr = "1.1.A";
			}
			else if (decProzentrangGesamtpunktwert >= 75) {
				textNr = "1.1.B";
			}
			else if (decProzentrangGesamtpunktwert >= 55) {
				textNr = "1.1.C";
			}
			else if (decProzentrangGesamtpunktwert >= 51) {
				textNr = "1.2.A";
			}
			else if (decProzentrangGesamtpunktwert == 50) {
				textNr = "1.2.B";
			}
			else if (decProzentrangGesamtpunktwert >= 45) {
				textNr = "1.2.C";
			}
			else if (decProzentrangGesamtpunktwert >= 35) {
				textNr = "1.3.A";
			}
			else if (decProzentrangGesamtpunktwert >= 20) {
				textNr = "1.3.B";
			}
			else if (decProzentrangGesamtpunktwert >= 11) {
				textNr = "1.4.A";
			}
			// With dyscalculia the trace prints a fixed sentence instead of the band number.
			if (bDyskalkulie) {
				formMain.rtbEngineView.Text += "Es liegt eine Dyskalkulie vor";
			}
			else {
				formMain.rtbEngineView.Text += textNr;
			}
			formMain.rtbEngineView.Text += "\nZusätzlicher Textbaustein Triple-Code-Modell bei Prozentrang unter 35 : ";
			// The triple-code block is offered only without dyscalculia and with a percentile
			// below 35. The same condition appends the triple text to the report later.
			if (!bDyskalkulie && decProzentrangGesamtpunktwert < 35) {
				formMain.rtbEngineView.Text += tripleCode;
			}
			else {
				formMain.rtbEngineView.Text += "Kriterien nicht erfüllt";
			}
			formMain.rtbEngineView.Text += "\nMeldung über schächste Faktoren bei Prozentrang < 35 : ";
			formMain.rtbEngineView.Text += "Die Regel dafür wird noch definiert.";
			formMain.rtbEngineView.Text += "\nNur ein auffälliger Subtest : ";
			// This is exactly 1 only when a single subtest row had a percentile of 10 or less.
			if (SubtestKritischZaehler == 1) {
				formMain.rtbEngineView.Text += "true";
			}
			else {
				formMain.rtbEngineView.Text += "false";
			}
			formMain.rtbEngineView.Text += "\nAnfang des Textbausteins im Bezug auf die Schulklasse : ";
			formMain.rtbEngineView.Text += testperson_klasse + ".1";
			textNr = testperson_klasse + ".1";
			formMain.rtbEngineView.Text += "\nDritte Zahl der Textbausteinnummer : ";
			int subtestPosition = 0;
			bool bVierteZahl = false;
			// Only with at most one critical subtest is its position added as the third number.
			// The counter is incremented after the match, so it ends 1-based. Example: only 6a
			// (row index 7) critical gives ".8".
			if (SubtestKritischZaehler < 2) {
				bool bGefunden = false;
				while (subtestPosition < arrSubtestKritisch.Count && !bGefunden) {
					// The flags are boxed bools, and bool.ToString gives "True" or "False", so
					// comparing with "True" picks the critical rows.
					bGefunden = (arrSubtestKritisch[subtestPosition].ToString() == "True");
					subtestPosition++;
				}
				if (!bGefunden) {
					// With no critical subtest this message replaces textNr. The report later
					// skips exactly this string, so no single-subtest text is added.
					textNr = "Anzahl kritischer Subtests ist 0";
				}
				else {
					formMain.rtbEngineView.Text += "." + subtestPosition;
					textNr = textNr + "." + subtestPosition;
					formMain.rtbEngineView.Text += "\nVierte Zahl der Textbausteinnummer ( im Fall Subtest 1, 6a oder 6b benötigt ): ";
					// Positions 1, 8 and 9 are subtests 1, 6a and 6b. Only these get a fourth
					// number.
					bVierteZahl = (subtestPosition == 1 || subtestPosition == 8 || subtestPosition == 9);
					if (bVierteZahl) {
						formMain.rtbEngineView.Text += "true";
					}
					else {
						formMain.rtbEngineView.Text += "false";
					}
				}
			}
			else {
				// An empty textNr marks "more than one critical subtest". It is copied to
				// textNrEinSubtest before the message is put back for the trace.
				textNr = "";
				formMain.rtbEngineView.Text += "Anzahl kritischer Subtests ist > 1";
			}
			// The trace prints the raw bit mask of lowest counting values as the "fourth number",
			// not the code from the switch further up.
			formMain.rtbEngineView.Text += "\nAnzahl der niedrigsten Werte aus Subtest 1 : " + anzahlNiedrigste;
			formMain.rtbEngineView.Text += "\nVierte Zahl für Subtest 1 : " + niedrigsteMaske;
			if (anzahlNiedrigste > 1) {
				formMain.rtbEngineView.Text += " Subtest 1 hat mehr als einen niedrigsten Wert";
			}
			// Fourth number: 1 when equal, 2 when analog-semantic is weaker, 3 when arithmetic is
			// weaker. Equality here is exact, unlike the 1 % tolerance used for the factor II
			// level.
			int vierteZahl = 1;
			if (quotientAnalogSemantisch < quotientArithmetisch) {
				vierteZahl = 2;
			}
			else if (quotientAnalogSemantisch > quotientArithmetisch) {
				vierteZahl = 3;
			}
			// The same fourth number is printed for 6a and 6b. It is appended to textNr only for
			// subtests 1, 6a and 6b.
			string vierteZahlText = vierteZahl.ToString();
			formMain.rtbEngineView.Text += "\nVierte Zahl für Subtest 6a : " + vierteZahlText;
			formMain.rtbEngineView.Text += "\nVierte Zahl für Subtest 6b : " + vierteZahlText + "?";
			if (bVierteZahl) {
				textNr = textNr + "." + vierteZahlText;
			}
			// textNrEinSubtest keeps the empty string for several critical subtests. That value,
			// or the "0" message, keeps the single-subtest text out of the report.
			string textNrEinSubtest = textNr;
			if (textNr == "") {
				textNr = "Anzahl kritischer Subtests ist > 1";
			}
			formMain.rtbEngineView.Text += "\nTextbausteinnummer bei nur einem auffälligen Subtest : " + textNr;
			formMain.rtbEngineView.Text += "\n\n10. Kurzversion";
			formMain.rtbEngineView.Text += "\n\nTextbaustein Dyskalkulie (0.1) = ";
			if (bDyskalkulie) {
				formMain.rtbEngineView.Text += "0.1 (true)";
			}
			else {
				formMain.rtbEngineView.Text += "false";
			}
			string subtypBaustein = "";
			int subtypMaske = 0;
			// Both values come from the same sorted subtype array, so the difference is never
			// negative.
			double subtypDifferenz = zweitSubtypWert - schwaechsterSubtypWert;
			// A gap above 0.01 or an exact tie gives one subtype block, 0.2.1–0.2.3, for the
			// reported subtype (on a tie the first of pervasive, verbal and arabic). Otherwise the
			// weakest and second types form a mask: 3 pervasive+verbal → 0.2.4, 5 pervasive+arabic
			// → 0.2.5, 6 verbal+arabic → 0.2.6.
			if (subtypDifferenz > 0.01 || subtypDifferenz == 0.0) {
				if (subtyp == "Tiefgreifender Subtyp") {
					subtypBaustein = "0.2.1";
				}
				else if (subtyp == "Sprachlicher Subtyp") {
					subtypBaustein = "0.2.2";
				}
				else if (subtyp == "Arabischer Subtyp") {
					subtypBaustein = "0.2.3";
				}
			}
			else {
				// Here the gap is above 0 and at most 0.01, so the weakest and second values
				// differ. The two bits always name two different subtypes.
				if (schwaechsterSubtypWert == quotientTiefgreifend) {
					subtypMaske = 1;
				}
				else if (schwaechsterSubtypWert == quotientSprachlich) {
					subtypMaske = 2;
				}
				else if (schwaechsterSubtypWert == quotientArabisch) {
					subtypMaske = 4;
				}
				if (zweitSubtypWert == quotientTiefgreifend) {
					subtypMaske |= 1;
				}
				else if (zweitSubtypWert == quotientSprachlich) {
					subtypMaske |= 2;
				}
				else if (zweitSubtypWert == quotientArabisch) {
					subtypMaske |= 4;
				}
				switch (subtypMaske) {
				case 3:
					subtypBaustein = "0.2.4";
					break;
				case 5:
					subtypBaustein = "0.2.5";
					break;
				case 6:
					subtypBaustein = "0.2.6";
					break;
				}
			}
			// Keeps everything from index 3 on: "0.2.1" becomes "0.8.1".
			Therapie_empfehlung_Subtyp = "0.8" + subtypBaustein.Substring(3);
			if (!bDyskalkulie) {
				subtypBaustein = "keine Dyskalkulie";
			}
			// Without dyscalculia only the trace shows "keine Dyskalkulie". The subtype block
			// computed above is still used for the 0.8 recommendation.
			formMain.rtbEngineView.Text += "\nTextbaustein Subtypen (0.2) = " + subtypBaustein;
			string faktorBaustein = "";
			// Takes the text between the first and second dot. Example: "7.16.4" gives "16", so
			// 0.3.2.2. With dyscalculia a number without a second dot is read to its end, so
			// "7.14" gives 0.3.1.4; without it the else branch applies. "1.3.B" gives "3", so 0.3.0.
			int punkt1 = bausteinNr.IndexOf('.') + 1;
			int punkt2 = bausteinNr.IndexOf('.', punkt1);
			if (punkt2 < 0 && bDyskalkulie) {
				punkt2 = bausteinNr.Length;
			}
			string faktorNummer = "";
			// When bausteinNr has no dot at all, punkt1 is 0, and an empty string or "keine" gives
			// punkt2 = −1, so the else branch applies. Example: "" when the percentile is below 11
			// without dyscalculia.
			if (punkt2 > punkt1) {
				faktorNummer = bausteinNr.Substring(punkt1, punkt2 - punkt1);
				// "0" to "10" are the no-critical-factor suffixes and share 0.3.0. 11–25 map to
				// 0.3.k.n, where k is the number of critical factors. Anything else, such as a
				// text from Base_text, gives "falsch".
				switch (faktorNummer) {
				case "0":
				case "1":
				case "2":
				case "3":
				case "4":
				case "5":
				case "6":
				case "7":
				case "8":
				case "9":
				case "10":
					faktorBaustein = "0.3.0";
					break;
				case "11":
					faktorBaustein = "0.3.1.1";
					break;
				case "12":
					faktorBaustein = "0.3.1.2";
					break;
				case "13":
					faktorBaustein = "0.3.1.3";
					break;
				case "14":
					faktorBaustein = "0.3.1.4";
					break;
				case "15":
					faktorBaustein = "0.3.2.1";
					break;
				case "16":
					faktorBaustein = "0.3.2.2";
					break;
				case "17":
					faktorBaustein = "0.3.2.3";
					break;
				case "18":
					faktorBaustein = "0.3.2.4";
					break;
				case "19":
					faktorBaustein = "0.3.2.5";
					break;
				case "20":
					faktorBaustein = "0.3.2.6";
					break;
				case "21":
					faktorBaustein = "0.3.3.1";
					break;
				case "22":
					faktorBaustein = "0.3.3.2";
					break;
				case "23":
					faktorBaustein = "0.3.3.3";
					break;
				case "24":
					faktorBaustein = "0.3.3.4";
					break;
				case "25":
					faktorBaustein = "0.3.4.1";
					break;
				default:
					faktorBaustein = "falsch";
					break;
				}
			}
			else {
				faktorBaustein = "keine Dyskalkulie";
			}
			formMain.rtbEngineView.Text += "\nTextbaustein Faktoren (0.3) = " + faktorBaustein;
			// The module block follows the weakest of the three code modules: analog 0.4.1, number
			// word 0.4.2, arabic 0.4.3. Without dyscalculia it stays "keine Dyskalkulie".
			string modulBaustein = "keine Dyskalkulie";
			if (bDyskalkulie) {
				if (schwaechstesModul == "Zahlwort") {
					modulBaustein = "0.4.2";
				}
				if (schwaechstesModul == "Arabische Zahl") {
					modulBaustein = "0.4.3";
				}
				if (schwaechstesModul == "Analoge Groesse") {
					modulBaustein = "0.4.1";
				}
			}
			formMain.rtbEngineView.Text += "\nTextbaustein Module (0.4) = " + modulBaustein;
			formMain.rtbEngineView.Text += "\nTextbaustein Transkodierung (0.5) = ";
			string transkodBaustein = "keine Dyskalkulie";
			if (bDyskalkulie && faktorBaustein.Length > 4) {
				transkodBaustein = "0.5." + faktorBaustein.Substring(4);
			}
			formMain.rtbEngineView.Text += transkodBaustein;
			// Count_weak_Faktor is called after the weak_faktor codes were set above. Its result
			// is used only in the trace.
			int anzahlKritTranskod = Drawdiag.Count_weak_Faktor();
			formMain.rtbEngineView.Text += "\n      Anzahl der kritischen Trankodierungen = " + anzahlKritTranskod;
			formMain.rtbEngineView.Text += "\n      Anzahl der kritischen Faktoren = " + Anzahl_kritische_Faktoren;
			Kurzversion_Transkodierung = "keine Dyskalkulie";
			if (bDyskalkulie) {
				// Keyed on the critical-factor mask. Single factors compare the two routes of a
				// pair, and masks 7 and 11 compare sums of two routes each. Without dyscalculia
				// the value stays "keine Dyskalkulie".
				switch (kritischeFaktorMaske) {
				case 1:
					if (qZahlwortArabisch > qArabischZahlwort) {
						Kurzversion_Transkodierung = "0.6.1.3";
					}
					else {
						Kurzversion_Transkodierung = "0.6.1.4";
					}
					break;
				case 2:
					if (qArabischAnalog > qZahlwortAnalog) {
						Kurzversion_Transkodierung = "0.6.1.6";
					}
					else {
						Kurzversion_Transkodierung = "0.6.1.5";
					}
					break;
				case 3:
					Kurzversion_Transkodierung = "FaktorI + FaktorII";
					break;
				case 4:
					if (qArabischAnalog > qZahlwortAnalog) {
						Kurzversion_Transkodierung = "0.6.1.6";
					}
					else {
						Kurzversion_Transkodierung = "0.6.1.5";
					}
					break;
				case 5:
					Kurzversion_Transkodierung = "FaktorI + FaktorIII";
					break;
				case 6:
					Kurzversion_Transkodierung = "FaktorII + FaktorIII";
					break;
				case 7: {
					double ersteSumme = qAnalogZahlwort + qZahlwortAnalog;
					double zweiteSumme = qArabischAnalog + qAnalogArabisch;
					if (ersteSumme > zweiteSumme) {
						Kurzversion_Transkodierung = "0.6.2.1";
					}
					else {
						Kurzversion_Transkodierung = "0.6.2.2";
					}
					break;
				}
				case 8:
					if (qArabischAnalog > qZahlwortAnalog) {
						Kurzversion_Transkodierung = "0.6.1.6";
					}
					else {
						Kurzversion_Transkodierung = "0.6.1.5";
					}
					break;
				case 9:
					Kurzversion_Transkodierung = "FaktorI + FaktorIV";
					break;
				case 10:
					Kurzversion_Transkodierung = "FaktorII + FaktorIV";
					break;
				case 11: {
					double ersteSumme = qZahlwortArabisch + qArabischAnalog;
					double zweiteSumme = qArabischZahlwort + qZahlwortAnalog;
					if (ersteSumme > zweiteSumme) {
						Kurzversion_Transkodierung = "0.6.2.3";
					}
					else {
						Kurzversion_Transkodierung = "0.6.2.4";
					}
					break;
				}
				case 12:
					Kurzversion_Transkodierung = "FaktorIII + FaktorIV";
					break;
				case 13:
					Kurzversion_Transkodierung = "FaktorI + FaktorIII + FaktorIV";
					break;
				case 14:
					Kurzversion_Transkodierung = "FaktorII + FaktorIII + FaktorIV";
					break;
				case 15:
					Kurzversion_Transkodierung = "FaktorI + FaktorII + FaktorIII + FaktorIV";
					break;
				}
			}
			// The trace always adds a fixed note after the value.
			formMain.rtbEngineView.Text += "\nTextbaustein Transkodierung - Therapieempfehlung (0.6) = " + Kurzversion_Transkodierung + "( Berechnung wird noch vervollständigt )";
			if (bDyskalkulie) {
				// From index 4 on, "0.2.1" gives "0.7.1". This runs only under dyscalculia, where
				// subtypBaustein still holds a 0.2 number.
				formMain.rtbEngineView.Text += "\nTextbaustein Zählfertigkeiten-Therapieempfehlung (0.7) = 0.7." + subtypBaustein.Substring(4);
			}
			else {
				formMain.rtbEngineView.Text += "\nTextbaustein Zählfertigkeiten-Therapieempfehlung (0.7) = keine Dyskalkulie";
			}
			formMain.rtbEngineView.Text += " ( Berechnung wird noch geändert )";
			// This value replaces the one assigned further up, so without dyscalculia the 0.8
			// block is "keine Dyskalkulie".
			Therapie_empfehlung_Subtyp = "keine Dyskalkulie";
			if (bDyskalkulie) {
				Therapie_empfehlung_Subtyp = "0.8" + subtypBaustein.Substring(3);
			}
			formMain.rtbEngineView.Text += "\nTextbaustein Therapieempfehlung-Subtyp (0.8) = " + Therapie_empfehlung_Subtyp;
			string faktorTherapie = "0.9." + Anzahl_kritische_Faktoren;
			switch (kritischeFaktorMaske) {
			case 0:
				faktorTherapie = "kein kritischer Faktor";
				break;
			case 1:
				faktorTherapie += ".1";
				break;
			case 2:
				faktorTherapie += ".2";
				break;
			case 4:
				faktorTherapie += ".3";
				break;
			case 8:
				faktorTherapie += ".4";
				break;
			case 3:
				faktorTherapie += ".1";
				break;
			case 5:
				faktorTherapie += ".2";
				break;
			case 9:
				faktorTherapie += ".3";
				break;
			case 6:
				faktorTherapie += ".4";
				break;
			case 10:
				faktorTherapie += ".5";
				break;
			case 12:
				faktorTherapie += ".6";
				break;
			case 7:
				faktorTherapie += ".1";
				break;
			case 11:
				faktorTherapie += ".2";
				break;
			case 13:
				faktorTherapie += ".3";
				break;
			case 14:
				faktorTherapie += ".4";
				break;
			case 15:
				faktorTherapie += ".1";
				break;
			}
			formMain.rtbEngineView.Text += "\nTextbaustein Faktoren-Therapieempfehlung (0.9) = " + faktorTherapie;
			// bProzentrangSubtest is true only for a subtest 9 percentile below 20. A percentile
			// of exactly 20 also gets the "PR über 20" text.
			string subtest9Baustein = "PR über 20";
			if (bProzentrangSubtest) {
				subtest9Baustein = "0.10";
			}
			formMain.rtbEngineView.Text += "\nTextbaustein kritischer Subtest 9 (0.10) = " + subtest9Baustein;
			formMain.rtbEngineView.Text += "\n\nKeine Dyskalkulie :";
			// Text_keine_Dyskalkulie is static. It names the no-dyscalculia introduction block, or
			// "trifft nicht zu".
			if (bDyskalkulie) {
				Text_keine_Dyskalkulie = "trifft nicht zu";
			}
			else {
				Text_keine_Dyskalkulie = "0.1.1";
			}
			formMain.rtbEngineView.Text += "\nTextbaustein Einleitung : " + Text_keine_Dyskalkulie;
			string keineKritFaktoren = "trifft nicht zu";
			// The no-critical-factor block applies only without dyscalculia, with PR below 25 and
			// with no critical factor.
			if (!bDyskalkulie && decProzentrangGesamtpunktwert < 25 && Anzahl_kritische_Faktoren == 0) {
				keineKritFaktoren = "0.3.0";
			}
			formMain.rtbEngineView.Text += "\nTextbaustein keine kritischen Faktoren : " + keineKritFaktoren;
			formMain.rtbEngineView.Text += "\n  Quotient Faktor I   : " + quotientFaktorI;
			formMain.rtbEngineView.Text += "\n  Quotient Faktor II  : " + quotientFaktorII;
			formMain.rtbEngineView.Text += "\n  Quotient Faktor III : " + quotientFaktorIII;
			formMain.rtbEngineView.Text += "\n  Quotient Faktor IV  : " + quotientFaktorIV;
			// These are the factor quotients built from row shares, not the decimal factor shares
			// used for the text number.
			double schwaechsterFaktorWert = 0.0;
			sortiert = new double[4]
			{
				quotientFaktorI,
				quotientFaktorII,
				quotientFaktorIII,
				quotientFaktorIV
			};
			// The else-if order I, II, III, IV decides exact ties for the weakest factor block.
			Array.Sort(sortiert, new MyComparer());
			schwaechsterFaktorWert = sortiert[0];
			if (schwaechsterFaktorWert == quotientFaktorI) {
				TB_schwächster_Faktor = "0.3.0.1";
			}
			else if (schwaechsterFaktorWert == quotientFaktorII) {
				TB_schwächster_Faktor = "0.3.0.2";
			}
			else if (schwaechsterFaktorWert == quotientFaktorIII) {
				TB_schwächster_Faktor = "0.3.0.3";
			}
			else if (schwaechsterFaktorWert == quotientFaktorIV) {
				TB_schwächster_Faktor = "0.3.0.4";
			}
			formMain.rtbEngineView.Text += "\nTextbaustein schwächster Faktor :" + TB_schwächster_Faktor;
			// All three subtest texts are reset on every run, so only masks handled by the switch
			// below change them.
			TB_kritischer_Subtest = "trifft nicht zu";
			TB_LV_kritischer_Subtest = "trifft nicht zu";
			TB_LV2_kritischer_Subtest = "trifft nicht zu";
			// Uses the subtest bit mask built in the percentile loop. Single bits give the 1.1.x
			// long-form blocks, with grade variants for subtests 3, 5, 8 and 12. Two-bit masks
			// give the 1.2.x blocks. Example: 384 = 128 + 256 is 6a with 6b, giving "1.2.12".
			// Masks with no case leave TB_kritischer_Subtest at "trifft nicht zu".
			switch (kritischeSubtestMaske) {
			case 1:
				TB_kritischer_Subtest = "1.1.1";
				TB_LV_kritischer_Subtest = "1.1.1.L";
				break;
			case 2:
				TB_kritischer_Subtest = "1.1.2";
				TB_LV_kritischer_Subtest = "1.1.2.L";
				break;
			case 4:
				TB_kritischer_Subtest = "1.1.3";
				// Grade variants: subtests 3, 5 and 12 use K1 for grade "1" and K2 for any other
				// value. Subtest 8 uses K1 for grades "1" and "2" and K3 otherwise.
				if (testperson_klasse == "1") {
					TB_LV_kritischer_Subtest = "1.1.3.L.K1";
				}
				else {
					TB_LV_kritischer_Subtest = "1.1.3.L.K2";
				}
				break;
			case 8:
				TB_kritischer_Subtest = "1.1.4.A";
				TB_LV_kritischer_Subtest = "1.1.4.a.L";
				break;
			case 16:
				TB_kritischer_Subtest = "1.1.4.B";
				TB_LV_kritischer_Subtest = "1.1.4.b.L";
				break;
			case 32:
				TB_kritischer_Subtest = "1.1.4.C";
				TB_LV_kritischer_Subtest = "1.1.4.c.L";
				break;
			case 64:
				TB_kritischer_Subtest = "1.1.5";
				if (testperson_klasse == "1") {
					TB_LV_kritischer_Subtest = "1.1.5.L.K1";
				}
				else {
					TB_LV_kritischer_Subtest = "1.1.5.L.K2";
				}
				break;
			case 128:
				TB_kritischer_Subtest = "1.1.6.A";
				TB_LV_kritischer_Subtest = "1.1.6.a.L";
				break;
			case 256:
				TB_kritischer_Subtest = "1.1.6.B";
				TB_LV_kritischer_Subtest = "1.1.6.b.L";
				break;
			case 512:
				TB_kritischer_Subtest = "1.1.7.A";
				TB_LV_kritischer_Subtest = "1.1.7.a.L";
				break;
			case 1024:
				TB_kritischer_Subtest = "1.1.7.B";
				TB_LV_kritischer_Subtest = "1.1.7.b.L";
				break;
			case 2048:
				TB_kritischer_Subtest = "1.1.8";
				if (testperson_klasse == "1" || testperson_klasse == "2") {
					TB_LV_kritischer_Subtest = "1.1.8.L.K1";
				}
				else {
					TB_LV_kritischer_Subtest = "1.1.8.L.K3";
				}
				break;
			case 4096:
				TB_kritischer_Subtest = "1.1.9";
				TB_LV_kritischer_Subtest = "1.1.9.L";
				break;
			case 8192:
				TB_kritischer_Subtest = "1.1.10";
				TB_LV_kritischer_Subtest = "1.1.10.L";
				break;
			case 16384:
				TB_kritischer_Subtest = "1.1.11";
				TB_LV_kritischer_Subtest = "1.1.11.L";
				break;
			case 32768:
				TB_kritischer_Subtest = "1.1.12";
				if (testperson_klasse == "1") {
					TB_LV_kritischer_Subtest = "1.1.12.L.K1";
				}
				else {
					TB_LV_kritischer_Subtest = "1.1.12.L.K2";
				}
				break;
			// Pair masks are sums of two row bits. Example: 3 = 1 + 2 is subtests 1 and 2, and 24
			// = 8 + 16 is 4a and 4b.
			case 3:
				TB_kritischer_Subtest = "1.2.3";
				break;
			case 9:
				TB_kritischer_Subtest = "1.2.5";
				TB_LV2_kritischer_Subtest = "1.2.1.4a";
				break;
			case 17:
				TB_LV2_kritischer_Subtest = "1.2.1.4b";
				break;
			case 10:
				TB_LV2_kritischer_Subtest = "1.2.2.4a";
				break;
			case 18:
				TB_kritischer_Subtest = "1.2.6";
				TB_LV2_kritischer_Subtest = "1.2.2.4b";
				break;
			case 1026:
				TB_LV2_kritischer_Subtest = "1.2.2.7b";
				break;
			case 16386:
				TB_LV2_kritischer_Subtest = "1.2.2.11";
				break;
			case 24:
				TB_kritischer_Subtest = "1.2.7";
				TB_LV2_kritischer_Subtest = "1.2.4a.4b";
				break;
			case 36:
				TB_LV2_kritischer_Subtest = "1.2.3.4c";
				break;
			case 68:
				TB_kritischer_Subtest = "1.2.8";
				TB_LV2_kritischer_Subtest = "1.2.3.5";
				break;
			case 516:
				TB_LV2_kritischer_Subtest = "1.2.3.7a";
				break;
			case 1028:
				TB_LV2_kritischer_Subtest = "1.2.3.7b";
				break;
			case 2052:
				TB_LV2_kritischer_Subtest = "1.2.3.8";
				break;
			case 4100:
				TB_LV2_kritischer_Subtest = "1.2.3.9";
				break;
			case 8196:
				TB_LV2_kritischer_Subtest = "1.2.3.10";
				break;
			case 4097:
				TB_kritischer_Subtest = "1.2.10";
				break;
			case 384:
				TB_kritischer_Subtest = "1.2.12";
				TB_LV2_kritischer_Subtest = "1.2.6a.6b";
				break;
			case 2176:
				TB_kritischer_Subtest = "1.2.14.A";
				break;
			case 2304:
				TB_kritischer_Subtest = "1.2.14.B";
				break;
			case 2112:
				TB_LV2_kritischer_Subtest = "1.2.5.8";
				break;
			case 1536:
				TB_LV2_kritischer_Subtest = "1.2.7a.7b";
				break;
			// These three masks are listed but set nothing, so their texts keep "trifft nicht zu".
			case 4098:
			case 4099:
			case 16385:
				break;
			case 32772:
				TB_kritischer_Subtest = "1.2.15";
				TB_LV2_kritischer_Subtest = "1.2.3.12";
				break;
			case 16392:
				TB_kritischer_Subtest = "1.2.16.A";
				break;
			case 16400:
				TB_kritischer_Subtest = "1.2.16.B";
				break;
			case 32832:
				TB_kritischer_Subtest = "1.2.17";
				TB_LV2_kritischer_Subtest = "1.2.5.12";
				break;
			case 32896:
				TB_kritischer_Subtest = "1.2.18.A";
				break;
			case 33024:
				TB_kritischer_Subtest = "1.2.18.B";
				break;
			case 34816:
				TB_kritischer_Subtest = "1.2.20";
				TB_LV2_kritischer_Subtest = "1.2.8.12";
				break;
			}
			formMain.rtbEngineView.Text += "\nTextbaustein bei 1 oder 2 kritischen Subtests : " + TB_kritischer_Subtest;
			formMain.rtbEngineView.Text += "\n\n11. Verhaltensbeobachtungen";
			int beobachtung = 0;
			// baust_nr is static and starts as "keine Auffälligkeiten". It changes only when one
			// or both language flags are set.
			baust_nr = "keine Auffälligkeiten";
			formMain.rtbEngineView.Text += "\n\nsprachlich und mnestische Leistungen";
			string antwort = "nein";
			// Observation flags count only when their string form is exactly "True". Indices 0–1
			// are language, 2–5 attention, 6–8 visual-spatial, 9–11 mental and 12–16
			// psycho-emotional.
			if (m_arrVerhaltensbeobachtungen[0].ToString() == "True") {
				antwort = "ja";
				beobachtung = 1;
			}
			formMain.rtbEngineView.Text += "\nSchlechtes Instruktionsverständnis : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[1].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 2;
			}
			formMain.rtbEngineView.Text += "\nhäufiges Nachfragen : " + antwort;
			// Two language flags give three codes: flag 0 alone SM-A 1.1, flag 1 alone SM-A 1.2,
			// both SM-A 2.1.
			if (beobachtung == 1) {
				baust_nr = "SM-A 1.1";
			}
			else if (beobachtung == 2) {
				baust_nr = "SM-A 1.2";
			}
			else if (beobachtung == 3) {
				baust_nr = "SM-A 2.1";
			}
			formMain.rtbEngineView.Text += "\nVerhalten sprachlich Textbaustein-Nr: " + baust_nr;
			beobachtung = 0;
			formMain.rtbEngineView.Text += "\n\nAufmerksamkeit";
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[2].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 1;
			}
			formMain.rtbEngineView.Text += "\nmotorische Unruhe : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[3].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 2;
			}
			formMain.rtbEngineView.Text += "\nVerträumtheit : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[4].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 4;
			}
			formMain.rtbEngineView.Text += "\nNachlassende Kooperationsbereitschaft : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[5].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 8;
			}
			formMain.rtbEngineView.Text += "\nHohe Ablenkbarkeit durch Außenreize : " + antwort;
			TB_Aufmerksamkeit = "keine Auffälligkeiten";
			TB_Aufmerksamkeit_speziell = "keine Auffälligkeiten";
			// The attention mask is kept in b_Aufmerksamkeit. Later, any non-zero value makes the
			// attention condition true in the trace.
			b_Aufmerksamkeit = beobachtung;
			// Four attention bits give one ASP block per combination: singles 1.1–1.4, pairs
			// 1.5–1.10, triples 1.11–1.14, all four 1.15.
			switch (beobachtung) {
			case 1:
				TB_Aufmerksamkeit_speziell = "ASP 1.1";
				break;
			case 2:
				TB_Aufmerksamkeit_speziell = "ASP 1.2";
				break;
			case 4:
				TB_Aufmerksamkeit_speziell = "ASP 1.3";
				break;
			case 8:
				TB_Aufmerksamkeit_speziell = "ASP 1.4";
				break;
			case 3:
				TB_Aufmerksamkeit_speziell = "ASP 1.5";
				break;
			case 5:
				TB_Aufmerksamkeit_speziell = "ASP 1.6";
				break;
			case 9:
				TB_Aufmerksamkeit_speziell = "ASP 1.7";
				break;
			case 6:
				TB_Aufmerksamkeit_speziell = "ASP 1.8";
				break;
			case 10:
				TB_Aufmerksamkeit_speziell = "ASP 1.9";
				break;
			case 12:
				TB_Aufmerksamkeit_speziell = "ASP 1.10";
				break;
			case 7:
				TB_Aufmerksamkeit_speziell = "ASP 1.11";
				break;
			case 11:
				TB_Aufmerksamkeit_speziell = "ASP 1.12";
				break;
			case 13:
				TB_Aufmerksamkeit_speziell = "ASP 1.14";
				break;
			case 14:
				TB_Aufmerksamkeit_speziell = "ASP 1.13";
				break;
			case 15:
				TB_Aufmerksamkeit_speziell = "ASP 1.15";
				break;
			}
			// The general attention block follows the weakest subtype quotient, but only when at
			// least one attention flag is set.
			if (beobachtung > 0) {
				// With flags set, the subtype quotients are matched in the order pervasive,
				// verbal, arabic, so on a tie the pervasive block wins.
				if (schwaechsterSubtypWert == quotientTiefgreifend) {
					TB_Aufmerksamkeit = "AAT 1.1";
				}
				else if (schwaechsterSubtypWert == quotientSprachlich) {
					TB_Aufmerksamkeit = "AAS 1.1";
				}
				else if (schwaechsterSubtypWert == quotientArabisch) {
					TB_Aufmerksamkeit = "AAA 1.1";
				}
			}
			formMain.rtbEngineView.Text += "\nVerhalten Aufmerksamkeit allgemein Textbaustein-Nr: " + TB_Aufmerksamkeit;
			// Replaces every "1." sequence: "AAT 1.1" becomes "AAT 2.1" and "ASP 1.10" becomes
			// "ASP 2.10". "keine Auffälligkeiten" stays unchanged.
			TB_Aufmerksamkeit_2 = TB_Aufmerksamkeit.Replace("1.", "2.");
			formMain.rtbEngineView.Text += "\nVerhalten Aufmerksamkeit allgemein 2: " + TB_Aufmerksamkeit_2;
			formMain.rtbEngineView.Text += "\nVerhalten Aufmerksamkeit speziell: " + TB_Aufmerksamkeit_speziell;
			TB_Aufmerksamkeit_speziell_2 = TB_Aufmerksamkeit_speziell.Replace("1.", "2.");
			formMain.rtbEngineView.Text += "\nVerhalten Aufmerksamkeit speziell 2: " + TB_Aufmerksamkeit_speziell_2;
			// visuell_räumlich is static. Any non-zero value later makes the body-schema condition
			// true.
			visuell_räumlich = 0;
			TB_Nummer = "keine Auffälligkeiten";
			formMain.rtbEngineView.Text += "\n\nvisuell-räumliche Leistungen";
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[6].ToString() == "True") {
				antwort = "ja";
				visuell_räumlich |= 1;
			}
			formMain.rtbEngineView.Text += "\nZahlendreher : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[7].ToString() == "True") {
				antwort = "ja";
				visuell_räumlich |= 2;
			}
			formMain.rtbEngineView.Text += "\nZahlenklappungen : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[8].ToString() == "True") {
				antwort = "ja";
				visuell_räumlich |= 4;
			}
			formMain.rtbEngineView.Text += "\nZehner-Einer-Vertauschung : " + antwort;
			// For VR, M and P blocks the first digit is the number of ticked observations, and the
			// second counts through the combinations of that size.
			switch (visuell_räumlich) {
			case 1:
				TB_Nummer = "VR1 1.1";
				break;
			case 2:
				TB_Nummer = "VR1 1.2";
				break;
			case 4:
				TB_Nummer = "VR1 1.3";
				break;
			case 3:
				TB_Nummer = "VR1 2.1";
				break;
			case 5:
				TB_Nummer = "VR1 2.2";
				break;
			case 6:
				TB_Nummer = "VR1 2.3";
				break;
			case 7:
				TB_Nummer = "VR1 3.1";
				break;
			}
			formMain.rtbEngineView.Text += "\nVerhalten visuell Textbaustein-Nr: " + TB_Nummer;
			// The second and third visual-spatial blocks reuse the same number with another
			// prefix. "keine Auffälligkeiten" has no "VR1" and stays unchanged.
			TB_Nummer_2 = TB_Nummer.Replace("VR1", "VR2");
			formMain.rtbEngineView.Text += "\nVerhalten visuell-räumliche Leistungen 2 Textbaustein-Nr: " + TB_Nummer_2;
			TB_Nummer_3 = TB_Nummer.Replace("VR1", "VR3");
			formMain.rtbEngineView.Text += "\nVerhalten visuell-räumliche Leistungen 3 Textbaustein-Nr: " + TB_Nummer_3;
			beobachtung = 0;
			formMain.rtbEngineView.Text += "\n\nmentale Leistungen";
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[9].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 1;
			}
			formMain.rtbEngineView.Text += "\nLange Bearbeitungszeiten beim Kopfrechnen : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[10].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 2;
			}
			formMain.rtbEngineView.Text += "\nImpulsive, schnelle Antwort beim Kopfrechnen : " + antwort;
			antwort = "nein";
			// The finger-counting flag is reset here so that only this test's observation 11 can
			// set it.
			Arithmetik_Fingerzählen = false;
			if (m_arrVerhaltensbeobachtungen[11].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 4;
				Arithmetik_Fingerzählen = true;
			}
			formMain.rtbEngineView.Text += "\nFingerzählen : " + antwort;
			TB_mentale = "keine Auffälligkeiten";
			switch (beobachtung) {
			case 1:
				TB_mentale = "M 1.1";
				break;
			case 2:
				TB_mentale = "M 1.2";
				break;
			case 4:
				TB_mentale = "M 1.3";
				break;
			case 3:
				TB_mentale = "M 2.1";
				break;
			case 5:
				TB_mentale = "M 2.2";
				break;
			case 6:
				TB_mentale = "M 2.3";
				break;
			case 7:
				TB_mentale = "M 3.1";
				break;
			}
			formMain.rtbEngineView.Text += "\nVerhalten mental Textbaustein-Nr: " + TB_mentale;
			beobachtung = 0;
			formMain.rtbEngineView.Text += "\n\npsycho-emotionales Verhalten";
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[12].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 1;
			}
			formMain.rtbEngineView.Text += "\nUnsicherheit : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[13].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 2;
			}
			formMain.rtbEngineView.Text += "\nÄngstlichkeit : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[14].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 4;
			}
			formMain.rtbEngineView.Text += "\nGeringe Frustrationstoleranz : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[15].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 8;
			}
			formMain.rtbEngineView.Text += "\nAggression : " + antwort;
			antwort = "nein";
			if (m_arrVerhaltensbeobachtungen[16].ToString() == "True") {
				antwort = "ja";
				beobachtung |= 16;
			}
			formMain.rtbEngineView.Text += "\nVermeidungsverhalten : " + antwort;
			TB_psycho_em = "keine Auffälligkeiten";
			// Five psycho-emotional flags give 31 possible masks, and every non-zero mask has a
			// case.
			switch (beobachtung) {
			case 1:
				TB_psycho_em = "P 1.1";
				break;
			case 2:
				TB_psycho_em = "P 1.2";
				break;
			case 4:
				TB_psycho_em = "P 1.3";
				break;
			case 8:
				TB_psycho_em = "P 1.4";
				break;
			case 16:
				TB_psycho_em = "P 1.5";
				break;
			case 3:
				TB_psycho_em = "P 2.1";
				break;
			case 5:
				TB_psycho_em = "P 2.2";
				break;
			case 9:
				TB_psycho_em = "P 2.3";
				break;
			case 17:
				TB_psycho_em = "P 2.4";
				break;
			case 6:
				TB_psycho_em = "P 2.5";
				break;
			case 10:
				TB_psycho_em = "P 2.6";
				break;
			case 18:
				TB_psycho_em = "P 2.7";
				break;
			case 12:
				TB_psycho_em = "P 2.8";
				break;
			case 20:
				TB_psycho_em = "P 2.9";
				break;
			case 24:
				TB_psycho_em = "P 2.10";
				break;
			case 7:
				TB_psycho_em = "P 3.1";
				break;
			case 11:
				TB_psycho_em = "P 3.2";
				break;
			case 19:
				TB_psycho_em = "P 3.3";
				break;
			case 13:
				TB_psycho_em = "P 3.4";
				break;
			case 21:
				TB_psycho_em = "P 3.5";
				break;
			case 25:
				TB_psycho_em = "P 3.6";
				break;
			case 14:
				TB_psycho_em = "P 3.7";
				break;
			case 22:
				TB_psycho_em = "P 3.8";
				break;
			case 26:
				TB_psycho_em = "P 3.9";
				break;
			case 28:
				TB_psycho_em = "P 3.10";
				break;
			case 15:
				TB_psycho_em = "P 4.1";
				break;
			case 23:
				TB_psycho_em = "P 4.2";
				break;
			case 27:
				TB_psycho_em = "P 4.3";
				break;
			case 29:
				TB_psycho_em = "P 4.4";
				break;
			case 30:
				TB_psycho_em = "P 4.5";
				break;
			case 31:
				TB_psycho_em = "P 5.1";
				break;
			}
			formMain.rtbEngineView.Text += "\nVerhalten emotional Textbaustein-Nr: " + TB_psycho_em;
			// sSubtestKritisch1 and the other sSubtestKritisch fields are static copies of the row
			// texts. They exist only for subtests 1, 2, 4a and 4b.
			string kritischText = "";
			string subtest1Kritisch = sSubtestKritisch1 = "";
			sub_krit[0] = false;
			// Factor counts per row: subtest 1 counts for III; subtests 2, 4a, 4b, 6a, 6b and 11
			// for II; 3, 4c, 5, 8, 10 and 12 for I; 7a and 7b for IV. Subtest 9 is tracked only by
			// bSubtestkritisch9. The third column repeats the maxima used as quotient divisors.
			if (bool.Parse(arrSubtestKritisch[0].ToString())) {
				subtest1Kritisch = sSubtestKritisch1 = "kritisch";
				sub_krit[0] = true;
				Anzahl_kritische_Subtest_III++;
			}
			// Columns are name, raw score, maximum, percentile and the "kritisch" text. The second
			// constructor argument is the image index, which is 0 for every row.
			ListViewItem listViewItem = new ListViewItem("1.   Abzählen", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[0].ToString());
			listViewItem.SubItems.Add("5");
			listViewItem.SubItems.Add(arrProzentrangSubtest[0].ToString());
			listViewItem.SubItems.Add(subtest1Kritisch);
			list.Add(listViewItem);
			string subtest2Kritisch = sSubtestKritisch2 = "";
			sub_krit[1] = false;
			if (bool.Parse(arrSubtestKritisch[1].ToString())) {
				subtest2Kritisch = sSubtestKritisch2 = "kritisch";
				sub_krit[1] = true;
				Anzahl_kritische_Subtest_II++;
			}
			listViewItem = new ListViewItem("2.   Zahlen rückwärts (mündlich)", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[1].ToString());
			listViewItem.SubItems.Add("4");
			listViewItem.SubItems.Add(arrProzentrangSubtest[1].ToString());
			listViewItem.SubItems.Add(subtest2Kritisch);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[2] = false;
			if (bool.Parse(arrSubtestKritisch[2].ToString())) {
				kritischText = "kritisch";
				sub_krit[2] = true;
				Anzahl_kritische_Subtest_I++;
			}
			listViewItem = new ListViewItem("3.   Zahlen schreiben", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[2].ToString());
			listViewItem.SubItems.Add("8");
			listViewItem.SubItems.Add(arrProzentrangSubtest[2].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			sub_krit[3] = false;
			string subtest4aKritisch = sSubtestKritisch4a = "";
			if (bool.Parse(arrSubtestKritisch[3].ToString())) {
				subtest4aKritisch = sSubtestKritisch4a = "kritisch";
				sub_krit[3] = true;
				Anzahl_kritische_Subtest_II++;
			}
			listViewItem = new ListViewItem("4a. Kopfrechnen Addieren", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[3].ToString());
			listViewItem.SubItems.Add("8");
			listViewItem.SubItems.Add(arrProzentrangSubtest[3].ToString());
			listViewItem.SubItems.Add(subtest4aKritisch);
			list.Add(listViewItem);
			string subtest4bKritisch = sSubtestKritisch4b = "";
			sub_krit[4] = false;
			if (bool.Parse(arrSubtestKritisch[4].ToString())) {
				subtest4bKritisch = sSubtestKritisch4b = "kritisch";
				sub_krit[4] = true;
				Anzahl_kritische_Subtest_II++;
			}
			listViewItem = new ListViewItem("4b. Kopfrechnen Subtrahieren", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[4].ToString());
			listViewItem.SubItems.Add("8");
			listViewItem.SubItems.Add(arrProzentrangSubtest[4].ToString());
			listViewItem.SubItems.Add(subtest4bKritisch);
			list.Add(listViewItem);
			string subtest4cKritisch = "";
			sub_krit[5] = false;
			if (bool.Parse(arrSubtestKritisch[5].ToString())) {
				subtest4cKritisch = "kritisch";
				sub_krit[5] = true;
				Anzahl_kritische_Subtest_I++;
			}
			listViewItem = new ListViewItem("4c. Kopfrechnen Multiplizieren", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[5].ToString());
			listViewItem.SubItems.Add("6");
			listViewItem.SubItems.Add(arrProzentrangSubtest[5].ToString());
			listViewItem.SubItems.Add(subtest4cKritisch);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[6] = false;
			if (bool.Parse(arrSubtestKritisch[6].ToString())) {
				kritischText = "kritisch";
				sub_krit[6] = true;
				Anzahl_kritische_Subtest_I++;
			}
			listViewItem = new ListViewItem("5.   Zahlen lesen", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[6].ToString());
			listViewItem.SubItems.Add("8");
			listViewItem.SubItems.Add(arrProzentrangSubtest[6].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[7] = false;
			if (bool.Parse(arrSubtestKritisch[7].ToString())) {
				kritischText = "kritisch";
				sub_krit[7] = true;
				Anzahl_kritische_Subtest_II++;
			}
			listViewItem = new ListViewItem("6a. Zahlenstrahl (mit Vorgaben)", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[7].ToString());
			listViewItem.SubItems.Add("6");
			listViewItem.SubItems.Add(arrProzentrangSubtest[7].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[8] = false;
			if (bool.Parse(arrSubtestKritisch[8].ToString())) {
				kritischText = "kritisch";
				sub_krit[8] = true;
				Anzahl_kritische_Subtest_II++;
			}
			listViewItem = new ListViewItem("6b. Zahlenstrahl (ohne Vorgaben)", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[8].ToString());
			listViewItem.SubItems.Add("12");
			listViewItem.SubItems.Add(arrProzentrangSubtest[8].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[9] = false;
			if (bool.Parse(arrSubtestKritisch[9].ToString())) {
				kritischText = "kritisch";
				sub_krit[9] = true;
				Anzahl_kritische_Subtest_IV++;
			}
			listViewItem = new ListViewItem("7a. Zahlen nachsprechen vorwärts", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[9].ToString());
			listViewItem.SubItems.Add("12");
			listViewItem.SubItems.Add(arrProzentrangSubtest[9].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[10] = false;
			if (bool.Parse(arrSubtestKritisch[10].ToString())) {
				kritischText = "kritisch";
				sub_krit[10] = true;
				Anzahl_kritische_Subtest_IV++;
			}
			listViewItem = new ListViewItem("7b. Zahlen nachsprechen rückwärts", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[10].ToString());
			listViewItem.SubItems.Add("12");
			listViewItem.SubItems.Add(arrProzentrangSubtest[10].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[11] = false;
			if (bool.Parse(arrSubtestKritisch[11].ToString())) {
				kritischText = "kritisch";
				sub_krit[11] = true;
				Anzahl_kritische_Subtest_I++;
			}
			listViewItem = new ListViewItem("8.   Zahlenvergleich (Worte)", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[11].ToString());
			listViewItem.SubItems.Add("8");
			listViewItem.SubItems.Add(arrProzentrangSubtest[11].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[12] = false;
			// Subtest 9 is not counted toward any factor. Only sub_krit[12] and bSubtestkritisch9
			// record it, and the latter controls the perceptual-quantity text in the report.
			bSubtestkritisch9 = false;
			if (bool.Parse(arrSubtestKritisch[12].ToString())) {
				kritischText = "kritisch";
				sub_krit[12] = true;
				bSubtestkritisch9 = true;
			}
			listViewItem = new ListViewItem("9.   Perzeptive Mengenbeurteilung", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[12].ToString());
			listViewItem.SubItems.Add("5");
			listViewItem.SubItems.Add(arrProzentrangSubtest[12].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[13] = false;
			if (bool.Parse(arrSubtestKritisch[13].ToString())) {
				kritischText = "kritisch";
				sub_krit[13] = true;
				Anzahl_kritische_Subtest_I++;
			}
			listViewItem = new ListViewItem("10. Kognitive Mengenbeurteilung", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[13].ToString());
			listViewItem.SubItems.Add("6");
			listViewItem.SubItems.Add(arrProzentrangSubtest[13].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[14] = false;
			if (bool.Parse(arrSubtestKritisch[14].ToString())) {
				kritischText = "kritisch";
				sub_krit[14] = true;
				Anzahl_kritische_Subtest_II++;
			}
			listViewItem = new ListViewItem("11. Textaufgaben", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[14].ToString());
			listViewItem.SubItems.Add("6");
			listViewItem.SubItems.Add(arrProzentrangSubtest[14].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			kritischText = "";
			sub_krit[15] = false;
			if (bool.Parse(arrSubtestKritisch[15].ToString())) {
				kritischText = "kritisch";
				sub_krit[15] = true;
				Anzahl_kritische_Subtest_I++;
			}
			listViewItem = new ListViewItem("12. Zahlenvergleich (Ziffern)", 0);
			listViewItem.SubItems.Add(m_arrRohwerteSubtests[15].ToString());
			listViewItem.SubItems.Add("8");
			listViewItem.SubItems.Add(arrProzentrangSubtest[15].ToString());
			listViewItem.SubItems.Add(kritischText);
			list.Add(listViewItem);
			// Sub1_gruppe starts at 3, the "nothing weak" value. The three counts cover item
			// ranges 0–4, 5–9 and 10–14 of subtest 1.
			Sub1_gruppe = 3;
			int[] subtest1Profil = new int[3];
			subtest1Profil[0] = Subtest1_profile_count(0, 4);
			subtest1Profil[1] = Subtest1_profile_count(5, 9);
			subtest1Profil[2] = Subtest1_profile_count(10, 14);
			// Sub1_gruppe picks the item range with the largest count: 1 when the middle range is
			// strictly largest, 0 when the first is at least the middle and larger than the last,
			// otherwise 2. When all three counts are 0 it stays 3. It indexes hauptwerte and
			// zaehlNamen, each with four entries.
			if (subtest1Profil[0] != 0 || subtest1Profil[1] != 0 || subtest1Profil[2] != 0) {
				if (subtest1Profil[0] < subtest1Profil[1]) {
					if (subtest1Profil[2] < subtest1Profil[1]) {
						Sub1_gruppe = 1;
					}
					else {
						Sub1_gruppe = 2;
					}
				}
				else if (subtest1Profil[2] < subtest1Profil[0]) {
					Sub1_gruppe = 0;
				}
				else {
					Sub1_gruppe = 2;
				}
			}
			string[] hauptwerte = new string[4]
			{
				"S1",
				"S2",
				"S3",
				"Bedingung nicht erfüllt"
			};
			TB_Hauptwert = hauptwerte[Sub1_gruppe];
			// hauptwert2013 keeps the S block before the b_Faktor rule can drop it. The trace
			// prints both values.
			string hauptwert2013 = TB_Hauptwert;
			// An S block is dropped when b_Faktor points to the same counting value, matching the
			// "Kein S… verwenden" rule printed further down.
			switch (TB_Hauptwert) {
			case "S1":
				if (b_Faktor == 1) {
					TB_Hauptwert = "Bedingung nicht erfüllt";
				}
				break;
			case "S2":
				if (b_Faktor == 2) {
					TB_Hauptwert = "Bedingung nicht erfüllt";
				}
				break;
			case "S3":
				if (b_Faktor == 3) {
					TB_Hauptwert = "Bedingung nicht erfüllt";
				}
				break;
			}
			string[] transkodTexte = new string[6]
			{
				"stärkster Transkodierungsprozess 1",
				"stärkster Transkodierungsprozess 2",
				"stärkster Transkodierungsprozess 3",
				"stärkster Transkodierungsprozess 4",
				"stärkster Transkodierungsprozess 5",
				"stärkster Transkodierungsprozess 6"
			};
			// transcod_values is the index array for the five per-mille values. After sorting,
			// position 0 holds the route with the largest value.
			int[] transcod_values = new int[5] {
				0,
				1,
				2,
				3,
				4
			};
			int[] transkodPromille = new int[5];
			// Shares become whole per-mille values for the integer sort, truncated: 0.8755 becomes
			// 875. Only the first five routes take part, so analog → arabic is never chosen here.
			transkodPromille[0] = (int)(qZahlwortArabisch * 1000.0);
			transkodPromille[1] = (int)(qArabischZahlwort * 1000.0);
			transkodPromille[2] = (int)(qArabischAnalog * 1000.0);
			transkodPromille[3] = (int)(qZahlwortAnalog * 1000.0);
			transkodPromille[4] = (int)(qAnalogZahlwort * 1000.0);
			TB_Transkodierung = "";
			// This default text stays in the trace only when factors I, II and III are all
			// critical.
			string staerksterFaktor = "Faktor I-III kritisch";
			string[] faktorRoemisch = new string[3]
			{
				"I",
				"II",
				"III"
			};
			int[] faktorPromille = new int[3];
			// Each factor's two routes are added before scaling. Example: 0.75 and 0.5 give 1250.
			// Factor III adds analog → number word and the written-number value.
			faktorPromille[0] = (int)((qZahlwortArabisch + qArabischZahlwort) * 1000.0);
			faktorPromille[1] = (int)((qArabischAnalog + qZahlwortAnalog) * 1000.0);
			faktorPromille[2] = (int)((qAnalogZahlwort + qAnalogArabisch) * 1000.0);
			int[] faktorReihenfolge = new int[3]
			{
				0,
				1,
				2
			};
			// Integer_sortieren is read as putting the index of the largest value first, as the
			// maxWert readings in the arithmetic section also assume. With factors I–III all
			// critical, the strongest single route is picked.
			if (bFaktorIKritisch && bFaktorIIKritisch && bFaktorIIIKritisch) {
				Integer_sortieren(transkodPromille, transcod_values, transcod_values.Length);
				Transkodier_Baustein_Nr = transcod_values[0];
				TB_Transkodierung = transkodTexte[Transkodier_Baustein_Nr];
				// Dividing the truncated per-mille value by 1000.0 gives a double. Example: 875
				// gives 0.875, which can be a little below the unrounded share.
				qTranskod = transkodPromille[transcod_values[0]] / 1000.0;
			}
			else {
				// Critical factors are set to 0, so the strongest factor chosen is a non-critical
				// one. Within it, the stronger of its two routes is named.
				if (bFaktorIKritisch) {
					faktorPromille[0] = 0;
				}
				if (bFaktorIIKritisch) {
					faktorPromille[1] = 0;
				}
				if (bFaktorIIIKritisch) {
					faktorPromille[2] = 0;
				}
				Integer_sortieren(faktorPromille, faktorReihenfolge, faktorPromille.Length);
				int staerksterFaktorIndex = faktorReihenfolge[0];
				if (staerksterFaktorIndex == 0) {
					if (qZahlwortArabisch > qArabischZahlwort) {
						TB_Transkodierung = "1";
						qTranskod = qZahlwortArabisch;
					}
					else {
						TB_Transkodierung = "2";
						qTranskod = qArabischZahlwort;
					}
				}
				else if (staerksterFaktorIndex == 1) {
					if (qArabischAnalog > qZahlwortAnalog) {
						TB_Transkodierung = "3";
						qTranskod = qArabischAnalog;
					}
					else {
						TB_Transkodierung = "4";
						qTranskod = qZahlwortAnalog;
					}
				}
				else if (staerksterFaktorIndex == 2) {
					// For factor III only analog → number word is named. The written-number route
					// is compared nowhere here.
					TB_Transkodierung = "5";
					qTranskod = qAnalogZahlwort;
				}
				TB_Transkodierung = "stärkster Transkodierungsprozess " + TB_Transkodierung;
				staerksterFaktor = faktorRoemisch[staerksterFaktorIndex];
			}
			// The main text block is fetched for the final bausteinNr, which may be Base_text. Its
			// placeholders are expanded further down, after the introduction.
			string textHaupt = Textbaustein(bausteinNr);
			formMain.rtbDiagnose.Text = "";
			// The diagnosis box is cleared on every run. Without dyscalculia it gets block 0.1.1,
			// and the dyscalculia introduction is added below.
			if (!bDyskalkulie) {
				formMain.rtbDiagnose.Text = Textbaustein("0.1.1");
			}
			// The report box and the therapy text are reset before the introduction, the headlines
			// and the main text are appended again.
			formMain.richTextBox1.Text = "";
			therapie_recommand = "";
			string text = "";
			int laenge = 0;
			int pos = 0;
			string platzhalter = "";
			string schluessel = "";
			string ersatz = "";
			if (einleitungNr != "") {
				// Block 0.1 is the dyscalculia introduction. Its placeholders are filled from the
				// subtype, the possessive pronoun and the 0.3, 0.4, 0.5, 0.6 and 0.9 block numbers
				// found above.
				text = Textbaustein("0.1");
				laenge = 0;
				// Placeholder form is "[cstring key]": the key is the text between the brackets.
				// Every "[cstring" must have a closing "]", or the length turns negative and
				// Substring throws.
				pos = text.IndexOf("[cstring", 0);
				platzhalter = "";
				schluessel = "";
				while (pos > -1) {
					// ersatz is reset for each placeholder. A key whose branch assigns nothing,
					// such as the factor block without dyscalculia, is replaced by an empty
					// string.
					ersatz = "";
					laenge = text.IndexOf(']', pos) - pos + 1;
					platzhalter = text.Substring(pos, laenge);
					schluessel = platzhalter.Substring(1, laenge - 2);
					if (schluessel == "cstring Subtyp-Kurzversion") {
						if (subtyp == "Tiefgreifender Subtyp") {
							ersatz = "tiefgreifenden Subtyps";
						}
						else if (subtyp == "Sprachlicher Subtyp") {
							ersatz = "sprachlichen Subtyps";
						}
						else if (subtyp == "Arabischer Subtyp") {
							ersatz = "arabischen Subtyps";
						}
						else {
							ersatz = "keine Angabe";
						}
					}
					else if (schluessel == "cstring Possessivpronomen-Singular") {
						ersatz = Possessivpronomen_Singular();
					}
					else if (schluessel == "cstring Therapieempfehlung-Kurzversion") {
						// Substring(1) drops the first character of each fetched block, so every
						// block used this way must be at least one character long.
						ersatz = Textbaustein(faktorTherapie).Substring(1);
					}
					else if (schluessel == "cstring Transkodierung-Kurzversion") {
						// With any value other than "unkritisch", the 0.5 block is fetched and its
						// first character dropped.
						ersatz = ((!(Kurzversion_Transkodierung == "unkritisch")) ? Textbaustein(transkodBaustein).Substring(1) : "Transkodierung unkritisch");
					}
					else if (schluessel == "cstring Transkodierung-Therapieempfehlung") {
						ersatz = Textbaustein(Kurzversion_Transkodierung).Substring(1);
					}
					else if (schluessel == "cstring Faktor-Therapieempfehlung-Kurzversion") {
						ersatz = Textbaustein(faktorTherapie).Substring(1);
					}
					else if (schluessel == "cstring Hinweis Deutschland") {
						// The hint is chosen from the D text number set in the discrepancy step.
						ersatz = Hinweis_Deutschland(TextbausteinNr);
					}
					else if (schluessel == "cstring Faktor-Kurzversion") {
						if (faktorBaustein != "keine Dyskalkulie") {
							ersatz = Textbaustein(faktorBaustein).Substring(1);
						}
					}
					else if (schluessel == "cstring Modul-Kurzversion") {
						ersatz = Textbaustein(modulBaustein).Substring(1);
					}
					else if (schluessel == "") {
						ersatz = " - nicht definiert - ";
					}
					else {
						// Any other key, still with its "cstring " prefix, is passed to
						// Textbaustein as it stands.
						ersatz = Textbaustein(schluessel).Substring(1);
					}
					text = text.Replace(platzhalter, ersatz);
					// Searching again from pos + 1 also expands placeholders inside inserted text,
					// except one starting exactly at pos. An empty value at the end leaves the text
					// ending at pos, so the search starts there at most.
					pos = text.IndexOf("[cstring", Math.Min(pos + 1, text.Length));
				}
				formMain.rtbDiagnose.Text += text;
				// The report starts with headline 2.0, followed by the headline for the
				// introduction number, for example "Headline\\2.6".
				formMain.richTextBox1.Text += Textbaustein("Headline\\2.0");
				text = Textbaustein("Headline\\" + einleitungNr);
				laenge = 0;
				pos = text.IndexOf("[cstring", 0);
				platzhalter = "";
				schluessel = "";
				ersatz = "";
				while (pos > -1) {
					laenge = text.IndexOf(']', pos) - pos + 1;
					platzhalter = text.Substring(pos, laenge);
					schluessel = platzhalter.Substring(1, laenge - 2);
					// Both total-score keys are filled with the same value. The percentile and the
					// two factor counts are filled from the static fields set above.
					if (schluessel == "cstring Gesamtscore") {
						ersatz = iGesamtpunktwert.ToString();
					}
					else if (schluessel == "cstring Gesamtwert") {
						ersatz = iGesamtpunktwert.ToString();
					}
					else if (schluessel == "cstring Prozentrang") {
						ersatz = decProzentrangGesamtpunktwert.ToString();
					}
					else if (schluessel == "cstring Anzahl der kritischen Subtests/Faktor I") {
						ersatz = Anzahl_kritische_Subtest_I.ToString();
					}
					else if (schluessel == "cstring Anzahl der kritischen Subtests/Faktor II") {
						ersatz = Anzahl_kritische_Subtest_II.ToString();
					}
					else if (schluessel == "cstring Subtest 1 - Transkodierung") {
						ersatz = Textbaustein("Subtest 1 - Transkodierung").Substring(1);
					}
					else {
						ersatz = Textbaustein(schluessel).Substring(1);
					}
					text = text.Replace(platzhalter, ersatz);
					pos = text.IndexOf("[cstring", Math.Min(pos + 1, text.Length));
				}
				formMain.richTextBox1.Text += text;
			}
			// head_size records how long the header part of the report is, before the main text is
			// appended.
			formMain.head_size = formMain.richTextBox1.Text.Length;
			// The pattern has no closing bracket, so numbered variants of this placeholder are
			// renamed as well. Only the renamed key reaches the subtest 9 branch below.
			textHaupt = textHaupt.Replace("[cstring Perzeptive Mengenbeurteilung", "[cstring kritischer Subtest Perzeptive Mengenbeurteilung");
			laenge = 0;
			pos = textHaupt.IndexOf("[cstring", 0);
			platzhalter = "";
			schluessel = "";
			ersatz = "";
			while (pos > -1) {
				laenge = textHaupt.IndexOf(']', pos) - pos + 1;
				platzhalter = textHaupt.Substring(pos, laenge);
				schluessel = platzhalter.Substring(1, laenge - 2);
				bool bErsetzen = true;
				// The triple-code key becomes "Triple\\T n" and is fetched whole. Like every other
				// value, its first character is then dropped before it is inserted.
				if (schluessel == "cstring Triple-Code-Modell") {
					schluessel = "Triple\\" + tripleCode;
					ersatz = Textbaustein(schluessel);
				}
				else if (schluessel == "cstring Possessivpronomen männlich/weiblich.txt") {
					ersatz = Possessivpronomen_Singular();
				}
				else if (schluessel == "cstring Therapieempfehlung-Addition" || schluessel == "cstring Therapieempfehlung-Subtraktion" || schluessel == "cstring Therapieempfehlung - Arithmetik") {
					// These three placeholders are left in the text. The therapy placeholders are
					// replaced near the end, once the arithmetic analysis is known.
					bErsetzen = false;
				}
				else if (schluessel.Contains("cstring motorische Antwort")) {
					ersatz = " ";
				}
				else {
					// Substring(8) strips the "cstring " prefix. Keys without a special case are
					// replaced by nothing.
					ersatz = schluessel.Substring(8);
					// The weak-item block is inserted only when some subtest 1 range had weak
					// items. Otherwise a single blank makes the placeholder vanish.
					if (ersatz == "Subtest 1 - schwaches Item") {
						if (Sub1_gruppe == 3) {
							ersatz = " ";
						}
						else {
							ersatz = Textbaustein(TB_Hauptwert);
						}
					}
					else if (ersatz.Contains("kritischer Subtest Perzeptive Mengenbeurteilung")) {
						// The perceptual-quantity text is inserted only when subtest 9 was
						// critical. The renamed key itself is used to fetch the block.
						ersatz = ((!bSubtestkritisch9) ? "" : Textbaustein(ersatz));
					}
					else {
						ersatz = "";
					}
				}
				if (bErsetzen) {
					// A single blank turns into an empty string here, because the first character
					// is always dropped. This is how " " removes a placeholder.
					if (!(ersatz == "")) {
						ersatz = ersatz.Substring(1);
					}
					textHaupt = textHaupt.Replace(platzhalter, ersatz);
				}
				// Moving past pos is what lets the loop continue over placeholders it keeps.
				pos++;
				// After a replacement the text can be shorter. pos is checked against the current
				// length before the next search, because IndexOf throws for a start beyond the
				// end.
				laenge = textHaupt.Length;
				if (pos > laenge) {
					break;
				}
				pos = textHaupt.IndexOf("[cstring", pos);
			}
			string empfehlung = "keine Empfehlung";
			// "[Empfehlung]" is 12 characters. Everything after it becomes the therapy
			// recommendation, and only the text before it stays in the report.
			pos = textHaupt.IndexOf("[Empfehlung]", 0);
			// Without an "[Empfehlung]" marker, therapie_recommand stays empty here, and the
			// fallback sentence is used at the end.
			if (pos > -1) {
				laenge = textHaupt.Length;
				if (pos + 12 <= laenge) {
					empfehlung = textHaupt.Substring(pos + 12);
				}
				textHaupt = textHaupt.Substring(0, pos);
				therapie_recommand = empfehlung;
			}
			// The main text, without the recommendation part, is appended after the headlines.
			formMain.richTextBox1.Text += textHaupt;
			// Without dyscalculia the triple-code text (for a percentile below 35) and the
			// single-subtest text are appended after the main text.
			if (!bDyskalkulie) {
				if (decProzentrangGesamtpunktwert < 35) {
					formMain.richTextBox1.Text += Textbaustein("Triple\\" + tripleCode);
				}
				if (textNrEinSubtest != "" && textNrEinSubtest != "Anzahl kritischer Subtests ist 0") {
					formMain.richTextBox1.Text += Textbaustein(textNrEinSubtest);
				}
			}
			formMain.rtbEngineView.Text += "\n\n12. Arithmetik\n";
			formMain.rtbEngineView.Text += "\n    Addition";
			// The histogram has 41 entries, and all of them are printed with their counts, zeros
			// included.
			int zaehler = 0;
			int anzahlFehlertypen = 41;
			for (; zaehler < anzahlFehlertypen; zaehler++) {
				formMain.rtbEngineView.Text += "\n      " + FormAddition.additions_fehler[zaehler] + "   " + FormAddition.add_histo[zaehler];
			}
			formMain.rtbEngineView.Text += "\n    Häufigster Fehler: ";
			int position = 0;
			int anzahlKategorien = 0;
			// maxWert first serves as the number of profile slots (8), and below it holds the
			// highest count.
			int maxWert = 8;
			int[] profil = new int[8];
			int[] kategorie = new int[8];
			// Copies only categories with a non-zero code, packed to the front, so profil and
			// kategorie stay aligned position by position.
			for (; position < maxWert; position++) {
				// A category of 0 means an empty slot. Skipped slots leave zeros at the end of
				// profil, which end the tie loop below.
				if (FormAddition.add_category[position] != 0) {
					profil[anzahlKategorien] = FormAddition.add_profil[position];
					kategorie[anzahlKategorien] = FormAddition.add_category[position];
					anzahlKategorien++;
				}
			}
			position = 0;
			int anzahlGleichStark = 0;
			// profil[0] is taken as the highest count. Every leading category with that count is
			// listed. additions_fehler is indexed by the category number itself, while
			// additionsFehlerTexte below uses the category minus one.
			maxWert = profil[0];
			// The most frequent addition errors are listed only when the top count is at least 2.
			if (maxWert > 1) {
				for (; position < profil.Length && profil[position] == maxWert; position++) {
					formMain.rtbEngineView.Text += "\n      " + FormAddition.additions_fehler[kategorie[position]] + "   " + maxWert;
					anzahlGleichStark++;
				}
			}
			// The 40 texts are indexed by category minus one, so category 40 is "sonstige Fehler".
			// That text starts with blanks and gives no therapy code.
			string[] additionsFehlerTexte = new string[40]
			{
				"AA1.1 - Minus-1-Fehler",
				"AA1.2 - Plus-1-Fehler",
				"AA2.1 - Minus-10-Fehler",
				"AA2.2 - Plus-10-Fehler",
				"AA3.1 - Minus-11-Fehler",
				"AA3.2 - Plus-11-Fehler",
				"AA4.2 - Klappfehler (1. Summand größer)",
				"AA4.3 - Klappfehler (2. Summand größer)",
				"AA4.4 - Klappfehler (1. Summand kleiner)",
				"AA4.5 - Klappfehler (2. Summand kleiner)",
				"AA4.6 - Klappfehler (2. Summand kleiner)",
				"AA4.7 - Klappfehler einzelne Stellenwerte",
				"AA4.8 - Klappfehler und Minus 1-Fehler",
				"AA4.9 - Klappfehler und Plus 1-Fehler",
				"AA4.10 - Klappfehler Rechenoperation",
				"AA4.11 - Klappfehler Gesamtoperation",
				"AA5.1 - Ziffernvertauschung Gesamtergebnisses",
				"AA5.2 - Ziffernvertauschung und -1 Fehler",
				"AA5.3 - Ziffernvertauschung und +1 Fehler",
				"AA5.4 - Ziffernvertauschung 1. Summand",
				"AA5.5 - Ziffernvertauschung 2. Summand",
				"AA5.6 - Ziffernvertauschung beiden Summanden",
				"AA5.7 - Ziffernvertauschung Rechenoperation",
				"AA5.8 - falsche Zuordnung in der Aufgabe",
				"AA5.9 - falsche Zuordnung und Inversionsfehler",
				"AA6.3 - Ziffernwerte extra und 1. Summand",
				"AA6.4 - Ziffernwerte extra und 2. Summand",
				"AA7.2 - Stellenwerte extra",
				"AA8.1 - falsches Regelverständnis",
				"AA8.2 - falsches Regelverständnis, ZE+ZE vert.",
				"AA8.3 - falsches Regelverständnis",
				"AA8.4 - falsches Regelverständnis, ZE+E vert.",
				"AA9.1 - Hörfehler",
				"AA10.1 - Arbeitsgedächtnis und Klappfehler",
				"AA10.2 - Arbeitsgedächtnis und Klappfehler",
				"AA10.3 - Arbeitsgedächtnis, 1. Summand",
				"AA10.4 - Arbeitsgedächtnis, 2. Summand ",
				"AA10.5 - Arbeitsgedächtnis Zehner vergessen",
				"AA10.6 - Arbeitsgedächtnis, 2.Summand betr. ",
				"      - sonstige Fehler"
			};
			formMain.rtbEngineView.Text += "\n\n    Fehler, die mindestens 2 Mal gemacht wurden : ";
			maxWert = 8;
			int fehlerNr = 0;
			position = 0;
			int fehlerIndex = 0;
			string fehlerText = "";
			string therapieKuerzel = "";
			string kuerzel = "";
			// Categories are read from the front while their count is at least 2. The first one
			// below 2 ends the loop.
			if (profil[0] >= 2) {
				while (position < maxWert) {
					if (profil[position] < 2) {
						break;
					}
					fehlerNr = kategorie[position];
					fehlerIndex = fehlerNr - 1;
					fehlerText = additionsFehlerTexte[fehlerIndex];
					formMain.rtbEngineView.Text += "\n      " + fehlerText + "  " + profil[position];
					// The short therapy code is the text up to its first '.', for example "AA4" from
					// "AA4.7 - …" and "AA10" from "AA10.3 - …". Texts starting with a blank are left
					// out, and Contains keeps a code from being added twice.
					kuerzel = additionsFehlerTexte[fehlerIndex].Split('.')[0];
					if (!therapieKuerzel.Contains(kuerzel) && kuerzel.IndexOf(' ') != 0) {
						if (therapieKuerzel.Length > 0) {
							therapieKuerzel += ", ";
						}
						therapieKuerzel += kuerzel;
						fehlerText = compact_filename(fehlerText);
					}
					position++;
				}
			}
			else {
				formMain.rtbEngineView.Text += "Fehlerzahl < 2";
			}
			formMain.rtbEngineView.Text += "\n\n    Fehlergruppe(n) mit den meisten Fehlerarten, die mindestens 2 Mal gemacht wurden : ";
			// Maps histogram indices 0–39 to error groups 0–9, printed as AA1–AA10. The loops
			// start at 1, and after the decrement they stop before index 40.
			int[] addGruppe = new int[]
			{
				0, 0, 0, 1, 1, 2, 2, 3, 3, 3,
				3, 3, 3, 3, 3, 3, 3, 4, 4, 4,
				4, 4, 4, 4, 4, 4, 5, 5, 6, 7,
				7, 7, 7, 8, 9, 9, 9, 9, 9, 9
			};
			// Ten counters, one for each error group AA1–AA10. gruppenIndex receives the group
			// order from Integer_sortieren.
			int[] gruppenZaehler = new int[10];
			int[] gruppenIndex = new int[10];
			position = 1;
			anzahlFehlertypen--;
			int anzahlFehlerarten = 0;
			// The first pass counts error types with at least two occurrences per group. The
			// second pass sums those occurrences per group.
			for (; position < anzahlFehlertypen; position++) {
				if (FormAddition.add_histo[position] > 1) {
					gruppenZaehler[addGruppe[position]]++;
					anzahlFehlerarten++;
				}
			}
			// The group with the most repeated error types comes first.
			Integer_sortieren(gruppenZaehler, gruppenIndex, gruppenZaehler.Length);
			int anzahlGruppen = 0;
			// maxWert now holds the number of repeated error types in the leading group. 0 means
			// no error type occurred twice.
			maxWert = gruppenZaehler[gruppenIndex[0]];
			int gleichStarkeGruppen = 0;
			if (maxWert > 0) {
				// anzahlGruppen counts every group with at least one repeated error type, not only
				// the tied leaders.
				for (position = 0; position < gruppenZaehler.Length; position++) {
					if (gruppenZaehler[position] > 0) {
						anzahlGruppen++;
					}
				}
				position = 1;
				formMain.rtbEngineView.Text += "AA" + (gruppenIndex[0] + 1);
				for (; position < gruppenZaehler.Length; position++) {
					if (gruppenZaehler[gruppenIndex[position]] != maxWert) {
						break;
					}
					formMain.rtbEngineView.Text += ", AA" + (gruppenIndex[position] + 1);
				}
				// gleichStarkeGruppen is the number of leading groups tied on error types. It is 1
				// when one group leads alone.
				gleichStarkeGruppen = position;
			}
			else {
				formMain.rtbEngineView.Text += "Fehlerzahl < 2";
			}
			formMain.rtbEngineView.Text += "\n    Fehlergruppe(n) mit den meisten Fehlern, die mindestens 2 Mal gemacht wurden : ";
			// The leading group by error types is saved before both arrays are zeroed for the
			// second pass.
			int hauptgruppeArten = gruppenIndex[0];
			clear_int_array(gruppenZaehler);
			clear_int_array(gruppenIndex);
			int gleichStarkeFehlerGruppen = 0;
			// The second pass runs only when some error type repeated. Otherwise maxWert stays 0
			// and every later step prints "Fehlerzahl < 2".
			if (maxWert > 0) {
				position = 1;
				for (; position < anzahlFehlertypen; position++) {
					if (FormAddition.add_histo[position] > 1) {
						gruppenZaehler[addGruppe[position]] += FormAddition.add_histo[position];
					}
				}
				Integer_sortieren(gruppenZaehler, gruppenIndex, gruppenZaehler.Length);
				maxWert = gruppenZaehler[gruppenIndex[0]];
			}
			// Here maxWert is the largest number of repeated errors in one group. It must be above
			// 1 for a main group.
			if (maxWert > 1) {
				position = 1;
				formMain.rtbEngineView.Text += "AA" + (gruppenIndex[0] + 1);
				for (; position < gruppenZaehler.Length; position++) {
					if (gruppenZaehler[gruppenIndex[position]] != maxWert) {
						break;
					}
					formMain.rtbEngineView.Text += ", AA" + (gruppenIndex[position] + 1);
				}
				// gleichStarkeFehlerGruppen counts the groups tied on most errors. A value above 1
				// sets bit 32 of the therapy mask.
				gleichStarkeFehlerGruppen = position;
			}
			else {
				formMain.rtbEngineView.Text += "Fehlerzahl < 2";
			}
			int hauptgruppe = 0;
			formMain.rtbEngineView.Text += "\n    Hauptfehlergruppe bei Addition : ";
			if (maxWert > 1) {
				// When one group alone has the most error types, it becomes the main group. On a
				// tie, the group with the most errors is used.
				if (gleichStarkeGruppen == 1) {
					hauptgruppe = hauptgruppeArten;
				}
				else {
					hauptgruppe = gruppenIndex[0];
				}
				formMain.rtbEngineView.Text += "AA" + (hauptgruppe + 1);
			}
			else {
				formMain.rtbEngineView.Text += "Fehlerzahl < 2";
			}
			int fehlerart = 0;
			tb_therapie_addition = "kein Fehler";
			if (maxWert > 1) {
				// add_failure_type returns an index into additionsFehlerTexte for the most
				// frequent error type of that group.
				fehlerart = add_failure_type(hauptgruppe, anzahlFehlertypen, ref addGruppe);
				tb_therapie_addition = additionsFehlerTexte[fehlerart];
			}
			formMain.rtbEngineView.Text += "\n    häufigste Fehlerart in der Hauptfehlergruppe bei Addition : " + tb_therapie_addition;
			tb2_therapie_addition = "kein zweiter stärkster Fehler";
			// A second addition error type is named only when at least two groups tie on most
			// errors. Then it comes from the second of them.
			if (gleichStarkeFehlerGruppen > 1 && maxWert > 1) {
				hauptgruppe = gruppenIndex[1];
				fehlerart = add_failure_type(hauptgruppe, anzahlFehlertypen, ref addGruppe);
				tb2_therapie_addition = additionsFehlerTexte[fehlerart];
			}
			formMain.rtbEngineView.Text += "\n    häufigste Fehlerart in der weiteren stärksten Hauptfehlergruppe bei Addition, falls vorhanden : " + tb2_therapie_addition;
			formMain.rtbEngineView.Text += "\n    Anzahl der Fehlergruppen mit Fehlern, die mindestens 2 Mal gemacht wurden bei Addition : " + anzahlGruppen;
			formMain.rtbEngineView.Text += "\n    Gleich starke stärkste Fehlergruppen bei Addition : " + gleichStarkeFehlerGruppen;
			formMain.rtbEngineView.Text += "\n    Fehler in Mischgruppen bei Addition:";
			string[] mischgruppenAddition = new string[13]
			{
				"AG1.1 - Zählendes Rechnen",
				"AG1.2 - Zählendes Rechnen und falscher Umgang mit Stellenwerten",
				"AG1.3 - Zählendes Rechnen und falscher Umgang mit Ziffernwerten",
				"AG1.4 - falscher Umgang mit Stellenwerten",
				"AG1.5  - falscher Umgang mit Stellenwerten und Ziffernwerten",
				"AG1.6  - falscher Umgang mit Stellenwerten und falsches Regelverständnis",
				"AG1.7 - falscher Umgang mit Ziffernwerten",
				"AG1.8 - falscher Umgang mit Ziffernwerten und falsches Regelverständnis",
				"AG1.9 -  falsches Regelverständnis",
				"AG1.10 - Arbeitsgedächtnis und Stellenwerte",
				"AG1.11 - Arbeitsgedächtnis und Klappfehler in der Rechenoperation",
				"AG1.12 – Arbeitsgedächtnis und Werte werden vergessen",
				"AG1.13 – Hörfehler"
			};
			// Each mixed group is a list of error numbers passed to count_mischgruppe. The same 13
			// lists are used again for subtraction.
			int[] mischgruppe1 = new int[6] { 1, 2, 3, 4, 5, 6 };
			int[] mischgruppe2 = new int[2] { 12, 13 };
			int[] mischgruppe3 = new int[2] { 17, 18 };
			int[] mischgruppe4 = new int[9] { 9, 10, 11, 12, 13, 14, 27, 28, 29 };
			int[] mischgruppe5 = new int[3] { 23, 24, 27 };
			int[] mischgruppe6 = new int[2] { 10, 14 };
			int[] mischgruppe7 = new int[9] { 16, 17, 18, 19, 20, 21, 22, 23, 24 };
			int[] mischgruppe8 = new int[2] { 29, 31 };
			int[] mischgruppe9 = new int[6] { 9, 10, 14, 15, 28, 30 };
			int[] mischgruppe10 = new int[4] { 5, 6, 25, 26 };
			int[] mischgruppe11 = new int[8] { 7, 8, 9, 10, 22, 23, 33, 34 };
			int[] mischgruppe12 = new int[8] { 35, 36, 37, 38, 3, 4, 5, 6 };
			int[] mischgruppe13 = new int[1] { 32 };
			int[] mischAddition = new int[13];
			int[] mischAdditionIndex = new int[13];
			mischAddition[0] = FormAddition.count_mischgruppe(mischgruppe1, mischgruppe1.Length);
			mischAddition[1] = FormAddition.count_mischgruppe(mischgruppe2, mischgruppe2.Length);
			mischAddition[2] = FormAddition.count_mischgruppe(mischgruppe3, mischgruppe3.Length);
			mischAddition[3] = FormAddition.count_mischgruppe(mischgruppe4, mischgruppe4.Length);
			mischAddition[4] = FormAddition.count_mischgruppe(mischgruppe5, mischgruppe5.Length);
			mischAddition[5] = FormAddition.count_mischgruppe(mischgruppe6, mischgruppe6.Length);
			mischAddition[6] = FormAddition.count_mischgruppe(mischgruppe7, mischgruppe7.Length);
			mischAddition[7] = FormAddition.count_mischgruppe(mischgruppe8, mischgruppe8.Length);
			mischAddition[8] = FormAddition.count_mischgruppe(mischgruppe9, mischgruppe9.Length);
			mischAddition[9] = FormAddition.count_mischgruppe(mischgruppe10, mischgruppe10.Length);
			mischAddition[10] = FormAddition.count_mischgruppe(mischgruppe11, mischgruppe11.Length);
			mischAddition[11] = FormAddition.count_mischgruppe(mischgruppe12, mischgruppe12.Length);
			mischAddition[12] = FormAddition.count_mischgruppe(mischgruppe13, mischgruppe13.Length);
			int mischPosition = 0;
			for (; mischPosition < mischAddition.Length; mischPosition++) {
				if (mischAddition[mischPosition] > 0) {
					formMain.rtbEngineView.Text += "\n    " + mischgruppenAddition[mischPosition] + " " + mischAddition[mischPosition];
				}
			}
			formMain.rtbEngineView.Text += "\n    Stärkste Mischgruppe bei Addition:";
			// After sorting, mischAdditionIndex[0] is the strongest mixed group. Its 1-based
			// number forms the title, for example index 3 gives "AG1.4".
			Integer_sortieren(mischAddition, mischAdditionIndex, mischAddition.Length);
			int staerksteMischAddition = mischAddition[mischAdditionIndex[0]];
			string mischTitel = "AG1." + (mischAdditionIndex[0] + 1);
			// add_grp_titel keeps only the strongest group, without a tie suffix. The combined
			// title goes to combi_grp_titel.
			add_grp_titel = mischTitel;
			mischPosition = 0;
			if (staerksteMischAddition > 0) {
				formMain.rtbEngineView.Text += "\n    " + mischgruppenAddition[mischAdditionIndex[0]] + " " + staerksteMischAddition;
				mischPosition = 1;
				// The title names the strongest mixed group plus at most one group tied with it.
				// Example: groups 4 and 7 tied gives "AG1.4.7".
				int restTitel = 1;
				for (; mischPosition < mischAddition.Length; mischPosition++) {
					if (mischAddition[mischAdditionIndex[mischPosition]] != staerksteMischAddition) {
						break;
					}
					if (restTitel > 0) {
						mischTitel = mischTitel + "." + (mischAdditionIndex[mischPosition] + 1);
						restTitel--;
					}
					formMain.rtbEngineView.Text += "\n    " + mischgruppenAddition[mischAdditionIndex[mischPosition]] + " " + mischAddition[mischAdditionIndex[mischPosition]];
				}
			}
			// anzahlMischAddition is the number of mixed groups tied at the top, or 0 when no
			// mixed group has errors.
			int anzahlMischAddition = mischPosition;
			formMain.rtbEngineView.Text += "\n    Anzahl der Fehlerarten bei Addition: " + anzahlFehlerarten;
			// The combined title is kept only when at least two groups tie and some addition error
			// type repeated.
			if (anzahlMischAddition < 2 || anzahlFehlerarten == 0) {
				mischTitel = "keine";
			}
			combi_grp_titel = mischTitel;
			formMain.rtbEngineView.Text += "\n    Kombination von zwei dominanten Mischgruppen bei Addition: " + mischTitel;
			formMain.rtbEngineView.Text += "\n\n    Motivationsverlust: " + FormAddition.motivationsverlust_count;
			formMain.rtbEngineView.Text += "\n    Nicht gelöste Aufgaben: " + FormAddition.unresolved_count;
			formMain.rtbEngineView.Text += "\n\n    Arithmetik-Therapieempfehlung-Addition: " + therapieKuerzel;
			// The arithmetic recommendation starts from the block for the comma-joined therapy
			// codes. Its placeholders are filled near the end of the method.
			arithmetik_recommand = "";
			if (therapieKuerzel != "") {
				arithmetik_recommand = Textbaustein(therapieKuerzel);
			}
			formMain.rtbEngineView.Text += "\n\n    Subtraktion";
			zaehler = 0;
			// Subtraction has 51 histogram entries. All are printed before the corrections below.
			anzahlFehlertypen = 51;
			for (; zaehler < anzahlFehlertypen; zaehler++) {
				formMain.rtbEngineView.Text += "\n      " + FormSubtraction.subtractions_fehler[zaehler] + "   " + FormSubtraction.sub_histo[zaehler];
			}
			// Eight result slots are copied with bit 8 cleared, so the rules below compare only
			// the remaining bits.
			int anzahlSubResult = 8;
			int[] subResult = new int[anzahlSubResult];
			int resultIndex = 0;
			while (resultIndex < anzahlSubResult) {
				// & −257 clears bit 8 (value 256) before comparing, so 263 compares as 7.
				subResult[resultIndex] = FormSubtraction.sub_result[resultIndex] & -257;
				resultIndex++;
			}
			string ergebnis = "false - Ausgangswert bleibt";
			// Each rule lowers one subtraction error count by one when it is below 4 and two
			// result slots match the given patterns.
			if (FormSubtraction.sub_histo[28] < 4 && subResult[2] == 7 && subResult[4] == 6) {
				ergebnis = "true - Ausgangswert - 1";
				// These decrements change FormSubtraction's shared histogram. The lowered counts
				// are the ones the profile update and both group passes read.
				FormSubtraction.sub_histo[28]--;
			}
			formMain.rtbEngineView.Text += "\n\n      Ausgangswert von AS5.11<4 & 4.11=7 & 4.13=6: " + ergebnis;
			ergebnis = "false - Ausgangswert bleibt";
			if (FormSubtraction.sub_histo[36] < 4 && subResult[5] == 13 && subResult[7] == 7) {
				ergebnis = "true - Ausgangswert - 1";
				FormSubtraction.sub_histo[36]--;
			}
			formMain.rtbEngineView.Text += "\n      Ausgangswert von AS7.1<4 & 4.14 = 13 & 4.16 = 7: " + ergebnis;
			ergebnis = "false - Ausgangswert bleibt";
			if (FormSubtraction.sub_histo[48] < 4 && subResult[6] == 15 && subResult[7] == 7) {
				ergebnis = "true - Ausgangswert - 1";
				FormSubtraction.sub_histo[48]--;
			}
			formMain.rtbEngineView.Text += "\n      Ausgangswert von AS10.5<4 & 4.15 = 15 & 4.16 = 7: " + ergebnis;
			formMain.rtbEngineView.Text += "\n\n    Häufigster Fehler: ";
			// The adjustments above come first, so update_sub_profile sees the lowered counts.
			FormSubtraction.update_sub_profile();
			clear_int_array(profil);
			clear_int_array(kategorie);
			position = 0;
			anzahlKategorien = 0;
			maxWert = 8;
			for (; position < maxWert; position++) {
				if (FormSubtraction.sub_category[position] != 0) {
					profil[anzahlKategorien] = FormSubtraction.sub_profil[position];
					kategorie[anzahlKategorien] = FormSubtraction.sub_category[position];
					anzahlKategorien++;
				}
			}
			position = 0;
			// Unlike addition, the most frequent subtraction errors are listed for any count above
			// 0.
			maxWert = profil[0];
			if (maxWert > 0) {
				for (; position < profil.Length && profil[position] == maxWert; position++) {
					formMain.rtbEngineView.Text += "\n      " + FormSubtraction.subtractions_fehler[kategorie[position]] + "   " + maxWert;
				}
			}
			// Texts are indexed by category minus one, as for addition. The last of the 50 starts
			// with blanks, so it gives no therapy code.
			string[] subtraktionsFehlerTexte = new string[50]
			{
				"AS1.1 - Minus-1-Fehler",
				"AS2.1 - Plus-1-Fehler",
				"AS2.1 - Minus-10-Fehler",
				"AS2.2 - Plus-10-Fehler",
				"AS3.1 - Minus-11-Fehler",
				"AS1.2 - Plus-11-Fehler",
				"AS4.1 - Klappfehler Minuend kleiner",
				"AS4.2 - Klappfehler Subtrahend größer",
				"AS4.3 - Klappfehler Subtrahend größer",
				"AS4.4 - Klappfehler Subtrahend kleiner",
				"AS4.5 - Klappfehler Minuend größer",
				"AS4.6 - Klappfehler Subtrahend kleiner",
				"AS4.7 - Klappfehler einzelne Stellenwerte",
				"AS4.8 - Klappfehler und Minus 1-Fehler",
				"AS4.9 - Klappfehler und Plus 1-Fehler",
				"AS4.10 - Klappfehler Rechenoperation",
				"AS4.11 - Klappfehler Gesamtoperation",
				"AS5.1 - Ziffernvertauschung Visualisierung",
				"AS5.2 - Ziffernvertauschung und -1 Fehler",
				"AS5.3 - Ziffernvertauschung und +1 Fehler",
				"AS5.4 - Zahlendreher beim Minuenden",
				"AS5.5 - Zahlendreher beim Subtrahenden",
				"AS5.6 - Zahlendreher bei Minuend Subtrahend",
				"AS5.7 - Zahlendreher und Kippfehler",
				"AS5.8 - falsche Zuordnung Rechenoperation",
				"AS5.9 - falsche Zuordnung des Stellenwertes",
				"AS5.10 - falsche Zuordnung und -1-Fehler",
				"AS5.11 - falsche Zuordnung und +1-Fehler",
				"AS5.12 - falsche Zuordnung des Stellenwertes",
				"AS6.1 - Ziffernwerte extra und Addition",
				"AS6.2 - Ziffernwerte extra und Subtraktion",
				"AS6.3 - Ziffernwerte extra, Minuend betr.",
				"AS6.4 - Ziffernwerte extra Subtrahend betr.",
				"AS6.5 - Ziffernwerte extra Subtrahend addi.",
				"AS6.6 - Ziffernwerte extra Minuend addiert",
				"AS7.1 - Stellenwerte extra + Klappf. ZE-ZE",
				"AS7.2 - Stellenwerte extra + Klappf. ZE-ZE",
				"AS7.3 - Stellenwerte extra + Klappf. ZE-E",
				"AS7.4 - Stellenwerte extra + Klappf. ZE-E",
				"AS8.1 - falsches Regelverständnis ZE-ZE",
				"AS8.3 - falsches Regelverständnis ZE-E",
				"AS8.4 - falsches Regelverständnis ZE-E",
				"AS9.1 - Hörfehler",
				"AS10.1 - Arbeitsgedächtnis - Klappfehler",
				"AS10.2 - Arbeitsgedächtnis",
				"AS10.3 - Arbeitsgedächtnis Einer Minuenden",
				"AS10.4 - Arbeitsgedächtnis Einer Subtrahend",
				"AS10.5 - Arbeitsgedächtnis Minuend betroffen",
				"AS10.6 - Arbeitsgedächtnis Zehner Subtrahend",
				"         sonstige Fehler"
			};
			formMain.rtbEngineView.Text += "\n\n    Fehler, die mindestens 2 Mal gemacht wurden : ";
			maxWert = 8;
			int subFehlerNr = 0;
			position = 0;
			fehlerText = "";
			therapieKuerzel = "";
			kuerzel = "";
			if (profil[0] >= 2) {
				while (position < maxWert) {
					if (profil[position] < 2) {
						break;
					}
					subFehlerNr = kategorie[position];
					fehlerIndex = subFehlerNr - 1;
					fehlerText = subtraktionsFehlerTexte[fehlerIndex];
					formMain.rtbEngineView.Text += "\n      " + fehlerText + "  " + profil[position];
					kuerzel = subtraktionsFehlerTexte[fehlerIndex].Split('.')[0];
					if (!therapieKuerzel.Contains(kuerzel) && kuerzel.IndexOf(' ') != 0) {
						if (therapieKuerzel.Length > 0) {
							therapieKuerzel += ", ";
						}
						therapieKuerzel += kuerzel;
						fehlerText = compact_filename(fehlerText);
					}
					position++;
				}
			}
			else {
				formMain.rtbEngineView.Text += "Fehlerzahl < 2";
			}
			formMain.rtbEngineView.Text += "\n\n    Fehlergruppe(n) mit den meisten Fehlerarten, die mindestens 2 Mal gemacht wurden : ";
			// Maps histogram indices 0–50 to groups 0–9, printed as AS1–AS10. The passes start at
			// 1 and stop before index 50.
			int[] subGruppe = new int[]
			{
				0, 0, 1, 1, 1, 2, 2, 3, 3, 3,
				3, 3, 3, 3, 3, 3, 3, 3, 4, 4,
				4, 4, 4, 4, 4, 4, 4, 4, 4, 4,
				5, 5, 5, 5, 5, 5, 6, 6, 6, 6,
				7, 7, 7, 8, 9, 9, 9, 9, 9, 9,
				9
			};
			clear_int_array(gruppenZaehler);
			clear_int_array(gruppenIndex);
			position = 1;
			// anzahlFehlertypen goes from 51 to 50 and bounds both group passes.
			anzahlFehlertypen--;
			int anzahlSubFehlerarten = 0;
			for (; position < anzahlFehlertypen; position++) {
				if (FormSubtraction.sub_histo[position] > 1) {
					gruppenZaehler[subGruppe[position]]++;
					anzahlSubFehlerarten++;
				}
			}
			Integer_sortieren(gruppenZaehler, gruppenIndex, gruppenZaehler.Length);
			// maxWert is the number of repeated error types in the leading subtraction group.
			maxWert = gruppenZaehler[gruppenIndex[0]];
			int anzahlSubGruppen = 0;
			int gleichStarkeSubGruppen = 0;
			if (maxWert > 0) {
				for (position = 0; position < gruppenZaehler.Length; position++) {
					if (gruppenZaehler[position] > 0) {
						anzahlSubGruppen++;
					}
				}
				position = 1;
				formMain.rtbEngineView.Text += "AS" + (gruppenIndex[0] + 1);
				// Unlike addition, this lists every group with any repeated error type, not only
				// the tied ones. gleichStarkeSubGruppen becomes the number listed.
				while (position < gruppenZaehler.Length && gruppenZaehler[gruppenIndex[position]] > 0) {
					formMain.rtbEngineView.Text += ", AS" + (gruppenIndex[position] + 1);
					position++;
					gleichStarkeSubGruppen = position;
				}
			}
			else {
				formMain.rtbEngineView.Text += "Fehlerzahl < 2";
			}
			formMain.rtbEngineView.Text += "\n    Fehlergruppe(n) mit den meisten Fehlern, die mindestens 2 Mal gemacht wurden : ";
			// The leading group by types is only saved here. For subtraction the main group is
			// always taken from the error-count pass.
			hauptgruppeArten = gruppenIndex[0];
			clear_int_array(gruppenZaehler);
			clear_int_array(gruppenIndex);
			for (position = 1; position < anzahlFehlertypen; position++) {
				if (FormSubtraction.sub_histo[position] > 1) {
					gruppenZaehler[subGruppe[position]] += FormSubtraction.sub_histo[position];
				}
			}
			Integer_sortieren(gruppenZaehler, gruppenIndex, gruppenZaehler.Length);
			maxWert = gruppenZaehler[gruppenIndex[0]];
			gleichStarkeGruppen = 0;
			if (maxWert > 1) {
				position = 1;
				formMain.rtbEngineView.Text += "AS" + (gruppenIndex[0] + 1);
				for (; position < gruppenZaehler.Length; position++) {
					if (gruppenZaehler[gruppenIndex[position]] != maxWert) {
						break;
					}
					formMain.rtbEngineView.Text += ", AS" + (gruppenIndex[position] + 1);
				}
				gleichStarkeGruppen = position;
			}
			else {
				formMain.rtbEngineView.Text += "Fehlerzahl < 2";
			}
			hauptgruppe = 0;
			formMain.rtbEngineView.Text += "\n    Hauptfehlergruppe bei Subtraktion : ";
			if (maxWert > 1) {
				// The main subtraction group is the one with the most repeated errors. There is no
				// tie rule on error types as there is for addition.
				hauptgruppe = gruppenIndex[0];
				formMain.rtbEngineView.Text += "AS" + (hauptgruppe + 1);
			}
			tb_therapie_subtraktion = "kein Fehler";
			if (maxWert > 1) {
				// anzahlFehlertypen is already 50 after the decrement, so 49 is passed here.
				fehlerart = sub_failure_type(hauptgruppe, anzahlFehlertypen - 1, ref subGruppe);
				tb_therapie_subtraktion = subtraktionsFehlerTexte[fehlerart];
			}
			formMain.rtbEngineView.Text += "\n    häufigste Fehlerart in der Hauptfehlergruppe bei Subtraktion : " + tb_therapie_subtraktion;
			tb2_therapie_subtraktion = "kein zweiter stärkster Fehler";
			// A second subtraction error type needs at least two groups tied on most errors.
			if (gleichStarkeGruppen > 1 && maxWert > 1) {
				hauptgruppe = gruppenIndex[1];
				fehlerart = sub_failure_type(hauptgruppe, anzahlFehlertypen - 1, ref subGruppe);
				tb2_therapie_subtraktion = subtraktionsFehlerTexte[fehlerart];
			}
			formMain.rtbEngineView.Text += "\n    häufigste Fehlerart in der weiteren stärksten Hauptfehlergruppe bei Subtraktion, falls vorhanden : " + tb2_therapie_subtraktion;
			formMain.rtbEngineView.Text += "\n    Anzahl der Fehlergruppen mit Fehlern, die mindestens 2 Mal gemacht wurden bei Subtraktion : " + anzahlSubGruppen;
			formMain.rtbEngineView.Text += "\n    Gleich starke stärkste Fehlergruppen bei Subtraktion : " + gleichStarkeGruppen;
			formMain.rtbEngineView.Text += "\n    Fehler in Mischgruppen bei Subtraktion: ";
			string[] mischgruppenSubtraktion = new string[13]
			{
				"SG1.1 - Zählendes Rechnen",
				"SG1.2 - Zählendes Rechnen und falscher Umgang mit Stellenwerten",
				"SG1.3 - Zählendes Rechnen und falscher Umgang mit Ziffernwerten",
				"SG1.4 - falscher Umgang mit Stellenwerten",
				"SG1.5 - falscher Umgang mit Stellenwerten und Ziffernwerten",
				"SG1.6  - falscher Umgang mit Stellenwerten und falsches Regelverständnis",
				"SG1.7 - falscher Umgang mit Ziffernwerten",
				"SG1.8 - falscher Umgang mit Ziffernwerten und falsches Regelverständnis",
				"SG1.9 - falsches Regelverständnis",
				"SG1.10 - Arbeitsgedächtnis und Stellenwerte",
				"SG1.11 - Arbeitsgedächtnis und Klappfehler in der Rechenoperation",
				"SG1.12 – Arbeitsgedächtnis und Werte werden vergessen",
				"SG1.13 - Hörfehler"
			};
			int[] mischSubtraktion = new int[13];
			int[] mischSubtraktionIndex = new int[13];
			mischSubtraktion[0] = FormSubtraction.count_mischgruppe(mischgruppe1, mischgruppe1.Length);
			mischSubtraktion[1] = FormSubtraction.count_mischgruppe(mischgruppe2, mischgruppe2.Length);
			mischSubtraktion[2] = FormSubtraction.count_mischgruppe(mischgruppe3, mischgruppe3.Length);
			mischSubtraktion[3] = FormSubtraction.count_mischgruppe(mischgruppe4, mischgruppe4.Length);
			mischSubtraktion[4] = FormSubtraction.count_mischgruppe(mischgruppe5, mischgruppe5.Length);
			mischSubtraktion[5] = FormSubtraction.count_mischgruppe(mischgruppe6, mischgruppe6.Length);
			mischSubtraktion[6] = FormSubtraction.count_mischgruppe(mischgruppe7, mischgruppe7.Length);
			mischSubtraktion[7] = FormSubtraction.count_mischgruppe(mischgruppe8, mischgruppe8.Length);
			mischSubtraktion[8] = FormSubtraction.count_mischgruppe(mischgruppe9, mischgruppe9.Length);
			mischSubtraktion[9] = FormSubtraction.count_mischgruppe(mischgruppe10, mischgruppe10.Length);
			mischSubtraktion[10] = FormSubtraction.count_mischgruppe(mischgruppe11, mischgruppe11.Length);
			mischSubtraktion[11] = FormSubtraction.count_mischgruppe(mischgruppe12, mischgruppe12.Length);
			mischSubtraktion[12] = FormSubtraction.count_mischgruppe(mischgruppe13, mischgruppe13.Length);
			for (mischPosition = 0; mischPosition < mischSubtraktion.Length; mischPosition++) {
				if (mischSubtraktion[mischPosition] > 0) {
					formMain.rtbEngineView.Text += "\n    " + mischgruppenSubtraktion[mischPosition] + " " + mischSubtraktion[mischPosition];
				}
			}
			formMain.rtbEngineView.Text += "\n    Stärkste Mischgruppe bei Subtraktion: ";
			Integer_sortieren(mischSubtraktion, mischSubtraktionIndex, mischSubtraktion.Length);
			int staerksteMischSubtraktion = mischSubtraktion[mischSubtraktionIndex[0]];
			// top_mixed_group gets the strongest group alone. topx_mixed_group and sub_grp_titel
			// get the title with at most one tied group.
			string subMischTitel = "SG1." + (mischSubtraktionIndex[0] + 1);
			top_mixed_group = subMischTitel;
			mischPosition = 0;
			if (staerksteMischSubtraktion > 0) {
				formMain.rtbEngineView.Text += "\n    " + mischgruppenSubtraktion[mischSubtraktionIndex[0]] + " " + staerksteMischSubtraktion;
				mischPosition = 1;
				int restSubTitel = 1;
				for (; mischPosition < mischSubtraktion.Length; mischPosition++) {
					if (mischSubtraktion[mischSubtraktionIndex[mischPosition]] != staerksteMischSubtraktion) {
						break;
					}
					if (restSubTitel > 0) {
						subMischTitel = subMischTitel + "." + (mischSubtraktionIndex[mischPosition] + 1);
						restSubTitel--;
					}
					formMain.rtbEngineView.Text += "\n    " + mischgruppenSubtraktion[mischSubtraktionIndex[mischPosition]] + " " + mischSubtraktion[mischSubtraktionIndex[mischPosition]];
				}
			}
			topx_mixed_group = subMischTitel;
			sub_grp_titel = subMischTitel;
			formMain.rtbEngineView.Text += "\n    Anzahl der Fehlerarten bei Subtraktion: " + anzahlSubFehlerarten;
			int anzahlMischSubtraktion = mischPosition;
			// Unlike addition, only the number of tied groups decides "keine". The count of
			// repeated error types is not checked here.
			if (anzahlMischSubtraktion < 2) {
				subMischTitel = "keine";
			}
			formMain.rtbEngineView.Text += "\n    Kombination von zwei dominanten Mischgruppen bei Subtraktion: " + subMischTitel;
			formMain.rtbEngineView.Text += "\n\n    Motivationsverlust: " + FormSubtraction.motivationsverlust_count;
			formMain.rtbEngineView.Text += "\n    Nicht gelöste Aufgaben: " + FormSubtraction.unresolved_count;
			formMain.rtbEngineView.Text += "\n\n    Arithmetik-Therapieempfehlung-Subtraktion: " + therapieKuerzel;
			// subtestMaske starts with bit 1 for 4a and bit 2 for 4b. Bit 8 for subtest 2 is added
			// further down, after subtest_4ab has been saved.
			int subtestMaske = 0;
			string arithmetikCstring = "keine Auffälligkeiten";
			string antwortKritisch = "nein";
			if (subtest4aKritisch == "kritisch") {
				antwortKritisch = "ja";
				subtestMaske |= 1;
			}
			formMain.rtbEngineView.Text += "\n\n    Subtest 4a (Addition) kritisch: " + antwortKritisch;
			antwortKritisch = "nein";
			if (subtest4bKritisch == "kritisch") {
				antwortKritisch = "ja";
				subtestMaske |= 2;
			}
			formMain.rtbEngineView.Text += "\n    Subtest 4b (Subtraktion) kritisch: " + antwortKritisch;
			// Bits: 1 = 4a critical, 2 = 4b critical, 8 = addition has a repeated-error group, 16
			// = subtraction has one, 32 = several addition groups tie on most errors, 64 = several
			// subtraction groups are listed. Example: 1 + 2 + 8 + 16 = 27 gives "AUS1". Masks with
			// no case leave therapie2013 empty.
			int therapieMaske = subtestMaske;
			if (anzahlGruppen > 0) {
				therapieMaske |= 8;
			}
			if (anzahlSubGruppen > 0) {
				therapieMaske |= 0x10;
			}
			if (gleichStarkeFehlerGruppen > 1) {
				therapieMaske |= 0x20;
			}
			if (gleichStarkeSubGruppen > 1) {
				therapieMaske |= 0x40;
			}
			string therapie2013 = "";
			switch (therapieMaske) {
			case 1:
				therapie2013 = "AA0";
				break;
			case 2:
				therapie2013 = "AS0";
				break;
			case 3:
				therapie2013 = "AAS0";
				break;
			case 9:
				therapie2013 = "AA1.0";
				break;
			case 10:
				therapie2013 = "AS0";
				break;
			case 11:
				therapie2013 = "AA1.0";
				break;
			case 17:
				therapie2013 = "AA0";
				break;
			case 18:
				therapie2013 = "AS1.0";
				break;
			case 19:
				therapie2013 = "AS1.0";
				break;
			case 25:
				therapie2013 = "AA1.0";
				break;
			case 26:
				therapie2013 = "AA1.0";
				break;
			case 27:
				therapie2013 = "AUS1";
				break;
			case 33:
				therapie2013 = "AG2.0";
				break;
			case 34:
				therapie2013 = "AS0";
				break;
			case 35:
				therapie2013 = "AG2S0";
				break;
			case 41:
				therapie2013 = "AG2.0";
				break;
			case 42:
				therapie2013 = "AS0";
				break;
			case 43:
				therapie2013 = "AG2S0";
				break;
			case 49:
				therapie2013 = "AG2S1";
				break;
			case 50:
				therapie2013 = "AS1.0";
				break;
			case 51:
				therapie2013 = "AG2S1";
				break;
			case 57:
				therapie2013 = "AG2S";
				break;
			case 58:
				therapie2013 = "AS1.0";
				break;
			case 59:
				therapie2013 = "AG2S1";
				break;
			case 65:
				therapie2013 = "AA0";
				break;
			case 66:
				therapie2013 = "SG2";
				break;
			case 67:
				therapie2013 = "SG2A0";
				break;
			case 73:
				therapie2013 = "AA1.0";
				break;
			case 74:
				therapie2013 = "SG2";
				break;
			case 75:
				therapie2013 = "SG2A1";
				break;
			case 81:
				therapie2013 = "AA0";
				break;
			case 82:
				therapie2013 = "SG2";
				break;
			case 83:
				therapie2013 = "SG2A0";
				break;
			case 89:
				therapie2013 = "AA1.0";
				break;
			case 90:
				therapie2013 = "SG2";
				break;
			case 91:
				therapie2013 = "SG2A1";
				break;
			case 97:
				therapie2013 = "AG2";
				break;
			case 98:
				therapie2013 = "SG2";
				break;
			case 99:
				therapie2013 = "AG2SG2";
				break;
			case 105:
				therapie2013 = "AG2";
				break;
			case 106:
				therapie2013 = "SG2";
				break;
			case 107:
				therapie2013 = "AG2SG2";
				break;
			case 113:
				therapie2013 = "AG2";
				break;
			case 114:
				therapie2013 = "SG2";
				break;
			case 115:
				therapie2013 = "AG2SG2";
				break;
			case 121:
				therapie2013 = "AG2";
				break;
			case 122:
				therapie2013 = "SG2";
				break;
			case 123:
				therapie2013 = "AG2SG2";
				break;
			}
			formMain.rtbEngineView.Text += "\n    cstring Therapieempfehlung - Arithmetik, 2013:";
			formMain.rtbEngineView.Text += "        " + therapie2013;
			tb_therapie_combi = "ungleich";
			// Both parts must be at least two characters long for Substring(2). A combined code is
			// built only when the parts match and are not "in", for example "AA" + part + "AS" +
			// part.
			string addTeil = Blank_Substring(tb_therapie_addition).Substring(2);
			string subTeil = Blank_Substring(tb_therapie_subtraktion).Substring(2);
			if (addTeil == subTeil && addTeil != "in") {
				tb_therapie_combi = "AA" + addTeil + "AS" + subTeil;
			}
			formMain.rtbEngineView.Text += "\n    Textbausteinnummer für cstring staerkste_1_Fehlerart-Addition-Subtraktion = " + tb_therapie_combi;
			tb_therapie_misch = "ungleich";
			// Same rule for the mixed-group titles, with "ine" as the excluded value. On a match
			// the two titles are simply joined.
			addTeil = Blank_Substring(add_grp_titel).Substring(2);
			subTeil = Blank_Substring(sub_grp_titel).Substring(2);
			if (addTeil == subTeil && addTeil != "ine") {
				tb_therapie_misch = add_grp_titel + sub_grp_titel;
			}
			formMain.rtbEngineView.Text += "\n    Textbausteinnummer für cstring staerkste_1_Mischgruppe-Addition_Subtraktion = " + tb_therapie_misch;
			formMain.rtbEngineView.Text += "\n    cstring Therapieempfehlung – Arithmetik, Auswahl nach Fehlerarten und Mischgruppen, 2014: ";
			string addTherapie = "";
			// The 2014 choice depends on how many addition error types repeat: none gives AA0, one
			// gives AA1. With more, it depends on how many mixed groups tie for the top: one gives
			// AG1, more give AG2.
			if ((therapieMaske & 1) > 0) {
				if (anzahlFehlerarten == 0) {
					addTherapie = "AA0";
				}
				else if (anzahlFehlerarten == 1) {
					addTherapie = "AA1";
				}
				else if (anzahlFehlerarten > 1) {
					if (anzahlMischAddition == 1) {
						addTherapie = "AG1";
					}
					else if (anzahlMischAddition > 1) {
						addTherapie = "AG2";
					}
				}
			}
			// addTherapie and subTherapie are written with no separator. Their concatenation, such
			// as "AA1SG2", later selects the arithmetic text block.
			formMain.rtbEngineView.Text += addTherapie;
			string subTherapie = "";
			if ((therapieMaske & 2) > 0) {
				if (anzahlSubFehlerarten == 0) {
					subTherapie = "AS0";
				}
				else if (anzahlSubFehlerarten == 1) {
					// The "G" variants are chosen when a combined addition/subtraction block was
					// found above.
					subTherapie = ((tb_therapie_combi == "ungleich") ? "AS1" : "AS1G");
				}
				else if (anzahlSubFehlerarten > 1) {
					if (anzahlMischSubtraktion == 1) {
						subTherapie = ((tb_therapie_combi == "ungleich") ? "SG1" : "SG1G");
					}
					else if (anzahlMischSubtraktion > 1) {
						subTherapie = "SG2";
					}
				}
			}
			formMain.rtbEngineView.Text += subTherapie;
			// The addition and subtraction therapy texts are reduced to their block numbers before
			// the class codes are read from their first five characters.
			tb_therapie_addition = extract_textbaustein(tb_therapie_addition);
			tb_therapie_subtraktion = extract_textbaustein(tb_therapie_subtraktion);
			// The arithmetic placeholder is removed from the recommendation, which then keeps only
			// the other therapy text.
			if (therapie_recommand.IndexOf("[cstring Therapieempfehlung - Arithmetik]") > -1) {
				therapie_recommand = therapie_recommand.Replace("[cstring Therapieempfehlung - Arithmetik]", "");
			}
			formMain.rtbEngineView.Text += "\n    Textbausteinnummer für cstring Arithmetik-Klasse = ";
			Arithmetik_Klasse_addition = "";
			// extract_textbaustein must return at least five characters, or Substring(0, 5)
			// throws.
			string addKuerzel = tb_therapie_addition.Substring(0, 5);
			// Class codes join the grade to the error type. Example: grade "3" with AA1.1 gives
			// "AAK3minus1", and AA1.2 gives "AAK3plus1".
			if (addKuerzel == "AA1.1") {
				Arithmetik_Klasse_addition = "AAK" + testperson_klasse + "minus1";
			}
			else if (addKuerzel == "AA1.2") {
				Arithmetik_Klasse_addition = "AAK" + testperson_klasse + "plus1";
			}
			formMain.rtbEngineView.Text += Arithmetik_Klasse_addition;
			string subKuerzel = tb_therapie_subtraktion.Substring(0, 5);
			if (subKuerzel == "AS1.1") {
				Arithmetik_Klasse_subtraktion = "ASK" + testperson_klasse + "minus1";
			}
			else if (subKuerzel == "AS1.2") {
				Arithmetik_Klasse_subtraktion = "ASK" + testperson_klasse + "plus1";
			}
			// The subtraction class is printed unless both class codes are set and at least one of
			// them is a minus-1 code. A comma is added first when either code is a 2.1 type.
			if (!(Arithmetik_Klasse_addition != "") || !(Arithmetik_Klasse_subtraktion != "") || !(addKuerzel == "AA1.1") && !(subKuerzel == "AS1.1")) {
				if (addKuerzel == "AA2.1" || subKuerzel == "AS2.1") {
					formMain.rtbEngineView.Text += ", ";
				}
				formMain.rtbEngineView.Text += Arithmetik_Klasse_subtraktion;
			}
			MV_status = "false";
			MV3_status = "false";
			// MV_status needs more than one motivation loss in addition or subtraction. MV3_status
			// also needs 4a or 4b to be critical.
			if (FormAddition.motivationsverlust_count > 1 || FormSubtraction.motivationsverlust_count > 1) {
				MV_status = "true";
				if ((therapieMaske & 3) > 0) {
					MV3_status = "true";
				}
			}
			formMain.rtbEngineView.Text += "\n    Bedingung für cstring Arithmetik-Motivation(1-2) erfüllt = " + MV_status;
			formMain.rtbEngineView.Text += "\n    Bedingung für cstring Arithmetik-Motivation 3 erfüllt = " + MV3_status;
			formMain.rtbEngineView.Text += "\n    Textbausteinnummer für cstring Arithmetik-Therapieempfehlung - zwei Hauptgruppen = ";
			formMain.rtbEngineView.Text += "\n    Bedingung erfüllt für cstring Arithmetik-Fingerzählen = " + m_arrVerhaltensbeobachtungen[11].ToString();
			ergebnis = "false";
			// The analog-semantic flag needs factor II critical and the two quotients within 1 %
			// of each other. If the arithmetic quotient is 0, the ratio is infinite or NaN and the
			// test fails.
			analog_semantische_Fähigkeiten = false;
			if (bFaktorIIKritisch) {
				double verhaeltnis = quotientAnalogSemantisch / quotientArithmetisch;
				if (verhaeltnis < 1.01 && verhaeltnis > 0.99) {
					ergebnis = "true";
					analog_semantische_Fähigkeiten = true;
				}
			}
			formMain.rtbEngineView.Text += "\n    Bedingung erfüllt für cstring kritische analog-semantische Fähigkeiten = " + ergebnis;
			formMain.rtbEngineView.Text += "\n    Textbausteinnummer für cstring Fehlergruppen-Addition = ";
			formMain.rtbEngineView.Text += "\n    Textbausteinnummer für cstring Fehlergruppen-Subtraktion = ";
			// str_Zehner_Addition starts as "keiner", and that value keeps the tens block out of
			// the recommendation below.
			str_Zehner_Addition = "keiner";
			// Bits 0, 3 and 6 of add_correct: all three give ZA3, bits 0 and 3 alone give ZA1, bit
			// 6 alone gives ZA2. Only when none of these patterns matches are bits 1, 2 and 4
			// tested for ZA4.
			int zehnerMaske = FormAddition.add_correct & 0x49;
			if (zehnerMaske == 73) {
				str_Zehner_Addition = "ZA3";
			}
			else if (zehnerMaske == 9) {
				str_Zehner_Addition = "ZA1";
			}
			else if (zehnerMaske == 64) {
				str_Zehner_Addition = "ZA2";
			}
			else {
				zehnerMaske = (FormAddition.add_correct & 0x16);
				if (zehnerMaske == 22) {
					str_Zehner_Addition = "ZA4";
				}
			}
			formMain.rtbEngineView.Text += "\n    Textbausteinnummer für cstring Zehner-Addition = " + str_Zehner_Addition;
			string zehnerSubtraktion = "keiner";
			// Checked in order: bits 1+4, then 2+6, then 0+3+5+7. The first complete pattern
			// decides.
			zehnerMaske = FormSubtraction.sub_correct & 0x12;
			if (zehnerMaske == 18) {
				zehnerSubtraktion = "ZS2";
			}
			else {
				zehnerMaske = (FormSubtraction.sub_correct & 0x44);
				if (zehnerMaske == 68) {
					zehnerSubtraktion = "ZS3";
				}
				else {
					zehnerMaske = (FormSubtraction.sub_correct & 0xA9);
					if (zehnerMaske == 169) {
						zehnerSubtraktion = "ZS2";
					}
				}
			}
			formMain.rtbEngineView.Text += "\n    Textbausteinnummer für cstring Zehner-Subtraktion = " + zehnerSubtraktion;
			// The factor IV answer needs factor IV critical and arithmetic strictly weaker than
			// analog-semantic.
			antwort_kritischer_Faktor_IV = "false";
			if (bFaktorIVKritisch && quotientArithmetisch < quotientAnalogSemantisch) {
				antwort_kritischer_Faktor_IV = "true";
			}
			ergebnis = "nicht erfüllt";
			// KASF needs the two quotients within 1 % and the factor IV answer. Since that answer
			// needs arithmetic strictly weaker, only a weaker arithmetic quotient within 1 %
			// qualifies.
			if (quotientArithmetisch * 0.99 < quotientAnalogSemantisch && quotientArithmetisch * 1.01 > quotientAnalogSemantisch) {
				if (antwort_kritischer_Faktor_IV == "true") {
					ergebnis = "erfüllt";
				}
			}
			formMain.rtbEngineView.Text += "\n    Bedingung erfüllt für cstring KASF1&2 = " + ergebnis;
			string kasfBedingung = ergebnis;
			ergebnis = "keiner";
			// The KASF therapy code is the one chosen from the weakest code module, and only when
			// the analog-semantic flag is set.
			if (analog_semantische_Fähigkeiten) {
				ergebnis = str_KASF;
			}
			formMain.rtbEngineView.Text += "\n    Textbausteinnummer für cstring KASF-Therapieempfehlung = " + ergebnis;
			string[] faktorIArithmetikTexte = new string[4]
			{
				"keiner",
				"KF2A",
				"KF1A",
				"KF3A"
			};
			// 1 selects KF2A, 2 selects KF1A, and 3 (both routes tied) selects KF3A.
			TB_kritischer_FaktorI_Arithmetik = faktorIArithmetikTexte[faktorIArithmetik];
			formMain.rtbEngineView.Text += "\n    Textbaustein für cstring kritischer Faktor I - Arithmetik = " + TB_kritischer_FaktorI_Arithmetik;
			ergebnis = "nicht erfüllt";
			if (bFaktorIVKritisch) {
				ergebnis = "erfüllt";
			}
			formMain.rtbEngineView.Text += "\n    Bedingung erfüllt für cstring AFAK1&2 = " + ergebnis;
			string afakBedingung = ergebnis;
			ergebnis = "nicht erfüllt";
			// TARIZ needs factor II critical and bit 2 of transkod_prop.
			if (bKritischFaktorII && (transkod_prop & 2) > 0) {
				ergebnis = "erfüllt";
			}
			formMain.rtbEngineView.Text += "\n    Bedingung erfüllt für cstring TARIZ = " + ergebnis;
			string[] taritTexte = new string[4]
			{
				"keiner",
				"TARIT-Faktor II - AZ-AG",
				"TARIT-Faktor II - ZW-AG",
				"TARIT-Faktor II – ZW-AG-AZ-AG"
			};
			// transkod_prop is 0 to 3 from the two route bits, so it always fits the four TARIT
			// entries.
			string taritBaustein = taritTexte[transkod_prop];
			formMain.rtbEngineView.Text += "\n    Textbausteinnummer für cstring TARIT-Faktor II = " + taritBaustein;
			ergebnis = "false";
			// Sub_type 1 is the verbal subtype, so this condition needs dyscalculia and a verbal
			// subtype.
			if (bDyskalkulie && Sub_type == 1) {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\n    Bedingung erfüllt für cstring sprachlicher Subtyp 2 = " + ergebnis;
			// This difference keeps its sign. A verbal quotient below the arabic one gives a
			// negative value, which passes the < 0.01 test.
			Subtyp_differenz_sprachlich = quotientSprachlich - quotientArabisch;
			ergebnis = "false";
			if (Subtyp_differenz_sprachlich < 0.01) {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\n    Bedingung erfüllt für cstring sprachlich-arabischer Subtyp 2 = " + ergebnis;
			// Stores the 4a/4b bits before the subtest 2 bit (8) is added. Mask 10 is therefore 4b
			// together with subtest 2.
			subtest_4ab = subtestMaske;
			antwortKritisch = "nein";
			if (subtest4cKritisch == "kritisch") {
				antwortKritisch = "ja";
			}
			formMain.rtbEngineView.Text += "\n    Subtest 4c kritisch: " + antwortKritisch;
			// The subtest 2 check sets bit 8 after subtest_4ab was stored, so only the arithmetic
			// cstring choice and tb_Arithmetik further down see it.
			antwortKritisch = "nein";
			if (subtest2Kritisch == "kritisch") {
				antwortKritisch = "ja";
				subtestMaske |= 8;
			}
			formMain.rtbEngineView.Text += "\n    Subtest 2 kritisch: " + antwortKritisch;
			// Only 4a alone, 4b alone, both, and 4b with subtest 2 have names here. Any other
			// mask, such as 4a with subtest 2, keeps "keine Auffälligkeiten".
			switch (subtestMaske) {
			case 1:
				arithmetikCstring = "cstring Addition";
				break;
			case 2:
				arithmetikCstring = "cstring Subtraktion";
				break;
			case 3:
				arithmetikCstring = "cstring Addition+Subtraktion";
				break;
			case 10:
				arithmetikCstring = "cstring Subtest 2 kritisch";
				break;
			}
			formMain.rtbEngineView.Text += "\n    cstring für Arithmetik (2012): " + arithmetikCstring;
			formMain.rtbEngineView.Text += "\n    cstring für Multiplikation: " + antwortKritisch;
			// 4a and 4b have 8 points each, so 16 is the joint maximum. Example: 6 + 4 points
			// gives 62.5 %.
			static_data.prozent_wert_arith = (float.Parse(m_arrRohwerteSubtests[3].ToString()) + float.Parse(m_arrRohwerteSubtests[4].ToString())) * 100f / 16f;
			formMain.rtbEngineView.Text += "\n    Prozentwert für Arithmetik: " + static_data.prozent_wert_arith;
			_CalculateSubtest1Matrix();
			formMain.rtbEngineView.Text += "\n\n13. Ergebnisses des Abzählen-Tests\n";
			formMain.rtbEngineView.Text += "\nVerbale Zähl-Sequenz: " + m_dVerbaleZahlSequenz;
			formMain.rtbEngineView.Text += "\nKorrespondenz mit Zeigen: " + m_dKorrespondenzZeigen;
			formMain.rtbEngineView.Text += "\nZeige-Sequenz: " + m_dZeigeSequenz;
			formMain.rtbEngineView.Text += "\nGeschriebene Zahl: " + m_dGeschriebeneZahl;
			// lowest_combi is the smallest of the three counting values without the written
			// number. It is compared with the written number at the end.
			minWert = m_dVerbaleZahlSequenz;
			if (m_dKorrespondenzZeigen < minWert) {
				minWert = m_dKorrespondenzZeigen;
			}
			if (m_dZeigeSequenz < minWert) {
				minWert = m_dZeigeSequenz;
			}
			lowest_combi = minWert;
			formMain.rtbEngineView.Text += "\nNiedrigster Wert aus Verbal, Korrespondenz und Zeige-S.: " + minWert;
			if (m_dGeschriebeneZahl < minWert) {
				minWert = m_dGeschriebeneZahl;
			}
			formMain.rtbEngineView.Text += "\nNiedrigster Wert aus Zählfertigkeiten ( 1. 2. und 3. ) und Geschriebene Zahl: " + minWert;
			formMain.rtbEngineView.Text += "\n\n14. Anzahl kritische Subtests in einzelnen Faktoren und weiteres";
			formMain.rtbEngineView.Text += "\nAnzahl kritische Subtests im Bereich von Faktor I = " + Anzahl_kritische_Subtest_I;
			formMain.rtbEngineView.Text += "\nAnzahl kritische Subtests im Bereich von Faktor II = " + Anzahl_kritische_Subtest_II;
			formMain.rtbEngineView.Text += "\nBedingung für cstring Subtest1-Transkodierung erfüllt = ";
			ergebnis = "false";
			bSubtest_1_Transkodierung = false;
			// The subtest 1 transcoding condition needs analog → number word no better than analog
			// → arabic, and the written-number value below 1.
			if (qAnalogZahlwort <= qAnalogArabisch && qAnalogArabisch < 1.0) {
				ergebnis = "true";
				bSubtest_1_Transkodierung = true;
			}
			formMain.rtbEngineView.Text += ergebnis;
			formMain.rtbEngineView.Text += "\nBedingung für cstring Subtest 1 und 2 kritisch erfüllt = ";
			ergebnis = "false";
			if (subtest1Kritisch == "kritisch" && subtest2Kritisch == "kritisch") {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += ergebnis;
			formMain.rtbEngineView.Text += "\nBedingung für cstring Subtest 2 erfüllt = ";
			ergebnis = "false";
			if (subtest2Kritisch == "kritisch") {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += ergebnis;
			formMain.rtbEngineView.Text += "\nBedingung für cstring Subtest 2 - Therapieempfehlung 1 erfüllt = ";
			ergebnis = "false";
			if (subtest2Kritisch == "kritisch") {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += ergebnis;
			formMain.rtbEngineView.Text += "\nBedingung für cstring krititsche Subtests/Arithmetik erfüllt = ";
			formMain.rtbEngineView.Text += "wird derzeit nicht benötigt";
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring stärkster Transkodierungsprozess = " + TB_Transkodierung;
			ergebnis = "false";
			if (Sub_type == 0) {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring tiefgreifender Subtyp 2 erfüllt = " + ergebnis;
			ergebnis = "false";
			misch_typ_Tiefgreifend_Arabisch = false;
			// The mixed-type flags come from the code built in the subtype step: 2 and 20 are
			// pervasive-arabic, 1 and 10 pervasive-verbal.
			if (mischtypCode == 2 || mischtypCode == 20) {
				ergebnis = "true";
				misch_typ_Tiefgreifend_Arabisch = true;
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring tiefgreifend-arabischer Subtyp 1-3 erfüllt = " + ergebnis;
			ergebnis = "false";
			misch_typ_Tiefgreifend_Sprachlich = false;
			if (mischtypCode == 1 || mischtypCode == 10) {
				ergebnis = "true";
				misch_typ_Tiefgreifend_Sprachlich = true;
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring tiefgreifend-sprachlicher Subtyp 1-3 erfüllt = " + ergebnis;
			// The pervasive-verbal answer is saved here, because ergebnis is reused at once. Both
			// therapy conditions further down print this saved value.
			string antwort_tiefgreifend_sprachlich = ergebnis;
			if (subtest4cKritisch == "kritisch") {
				ergebnis = "true";
				// bSubtestKritisch4c is static and is set either way, so it always matches this
				// test's 4c row.
				bSubtestKritisch4c = true;
			}
			else {
				ergebnis = "false";
				bSubtestKritisch4c = false;
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstrings Multiplikation (1-13)erfüllt = " + ergebnis;
			// Only the exact value "deutsch" counts as German. Any other value, including an empty
			// one, makes the bilingual condition true.
			if (static_data.Tp_Muttersprache == "deutsch") {
				ergebnis = "false";
			}
			else {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstrings Bilingualität (1-21) erfüllt = " + ergebnis;
			formMain.rtbEngineView.Text += "\nBedingung für cstring Therapieempfehlung 1-3 bzw. tiefgreifend-sprachlicher Subtyp erfüllt = ";
			Subtyp_differenz = quotientTiefgreifend - quotientSprachlich;
			ergebnis = "false";
			// The pervasive-minus-verbal difference keeps its sign. With both quotients between 0
			// and 1, only a difference of exactly 1 fails this test.
			if (Subtyp_differenz < 1.0) {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += ergebnis;
			// set_Subtest1_profile returns item bits in four 5-bit ranges. The masks below test
			// each range for any set bit.
			int subtest1Profilbits = set_Subtest1_profile();
			int profilGruppen = 0;
			int anzahlProfilItems = 0;
			// Bit ranges 0–4, 5–9 and 10–14 are the three counting parts, and 15–19 the fourth.
			// item_aus_3_count is taken before the fourth range is added.
			if ((subtest1Profilbits & 0x1F) > 0) {
				profilGruppen |= 1;
				anzahlProfilItems++;
			}
			if ((subtest1Profilbits & 0x3E0) > 0) {
				profilGruppen |= 2;
				anzahlProfilItems++;
			}
			if ((subtest1Profilbits & 0x7C00) > 0) {
				profilGruppen |= 4;
				anzahlProfilItems++;
			}
			item_aus_3_count = anzahlProfilItems;
			if ((subtest1Profilbits & 0xF8000) > 0) {
				profilGruppen |= 8;
				anzahlProfilItems++;
			}
			formMain.rtbEngineView.Text += "\n  Anzahl Items von Subtest 1 mit Wert unter 1 = " + anzahlProfilItems;
			formMain.rtbEngineView.Text += "\n  Anzahl Items aus Zahlreihe, Korrespondenz und Zeigesequenz\n  mit Wert unter 1 = " + item_aus_3_count;
			string[] zaehlNamen = new string[4]
			{
				"Zählsequenz",
				" Korrespondenz",
				" Zeigesequenz",
				"kein Wert unter 1"
			};
			// Sub1_gruppe 3 selects "kein Wert unter 1", the fourth name.
			formMain.rtbEngineView.Text += "\n  Hauptwert aus Zählsequenz, Korrespondenz und Zeigesequenz = " + zaehlNamen[Sub1_gruppe];
			int weitereMaske = 0;
			string weitereItems = "";
			// Collects the other item ranges that also have weak items. The 4-bit S-group choice
			// applies only when subtest 1 is critical, and a b_Faktor match suppresses it. A mask
			// of 7 has no case.
			if (subtest1Profil[0] > 0 && Sub1_gruppe != 0) {
				// The other weak ranges, not the main one, are joined into one string. Names 1 and
				// 2 begin with a blank, so they read apart.
				weitereItems = zaehlNamen[0];
				weitereMaske |= 1;
			}
			if (subtest1Profil[1] > 0 && Sub1_gruppe != 1) {
				weitereItems += zaehlNamen[1];
				weitereMaske |= 2;
			}
			if (subtest1Profil[2] > 0 && Sub1_gruppe != 2) {
				weitereItems += zaehlNamen[2];
				weitereMaske |= 4;
			}
			if (weitereItems == "") {
				weitereItems = "keine vorhanden";
			}
			formMain.rtbEngineView.Text += "\n  Weiter schwache items aus Zählsequenz, Korrespondenz und Zeigesequenz\n  neben dem Hauptwert = " + weitereItems;
			// The S group is chosen only when subtest 1 itself is critical. Otherwise
			// TB_Subtest_gruppe keeps its reset value.
			if (subtest1Kritisch == "kritisch") {
				switch (weitereMaske) {
				case 0:
					TB_Subtest_gruppe = "Bedingung nicht erfüllt";
					break;
				case 1:
					if (b_Faktor != 1) {
						TB_Subtest_gruppe = "S1";
					}
					break;
				case 2:
					if (b_Faktor != 2) {
						TB_Subtest_gruppe = "S2";
					}
					break;
				case 4:
					if (b_Faktor != 3) {
						TB_Subtest_gruppe = "S3";
					}
					break;
				case 3:
					if (b_Faktor != 1 && b_Faktor != 2) {
						TB_Subtest_gruppe = "S4";
					}
					break;
				case 5:
					if (b_Faktor != 1 && b_Faktor != 3) {
						TB_Subtest_gruppe = "S5";
					}
					break;
				case 6:
					if (b_Faktor != 2 && b_Faktor != 3) {
						TB_Subtest_gruppe = "S6";
					}
					break;
				}
			}
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Therapieempfehlung Subtest 1 - schwaches Item = " + TB_Subtest_gruppe;
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Subtest 1 - schwaches Item (Variante 2013) = " + hauptwert2013;
			ergebnis = "keines";
			// This only prints which S blocks the b_Faktor rule suppresses, the same rule applied
			// above to TB_Hauptwert and TB_Subtest_gruppe.
			if (b_Faktor == 1) {
				ergebnis = "Kein S1, S4, S5 oder S7 verwenden";
			}
			else if (b_Faktor == 2) {
				ergebnis = "Kein S2, S4, S6 oder S7 verwenden";
			}
			else if (b_Faktor == 3) {
				ergebnis = "Kein S3, S5, S6 oder S7 verwenden";
			}
			formMain.rtbEngineView.Text += "\nKriterium für doppelten Text aus S-Textbausteinen ( Subtest 1 - schwaches Item ) vorhanden : " + ergebnis;
			minWert = 0.0;
			sortiert = new double[4]
			{
				m_dVerbaleZahlSequenz,
				m_dKorrespondenzZeigen,
				m_dZeigeSequenz,
				m_dGeschriebeneZahl
			};
			Array.Sort(sortiert, new MyComparer());
			minWert = sortiert[0];
			// Pairs of weak counting values are checked before single minima, so verbal +
			// correspondence gives 0.7.4 even when another value is lower.
			if (minWert < 1.0) {
				if (m_dVerbaleZahlSequenz < 1.0 && m_dKorrespondenzZeigen < 1.0) {
					text_Zählfertigkeiten_Kurzversion = "0.7.4";
				}
				else if (m_dZeigeSequenz < 1.0 && m_dKorrespondenzZeigen < 1.0) {
					text_Zählfertigkeiten_Kurzversion = "0.7.5";
				}
				else if (minWert == m_dVerbaleZahlSequenz) {
					text_Zählfertigkeiten_Kurzversion = "0.7.1";
				}
				else if (minWert == m_dKorrespondenzZeigen) {
					text_Zählfertigkeiten_Kurzversion = "0.7.2";
				}
				else if (minWert == m_dZeigeSequenz) {
					text_Zählfertigkeiten_Kurzversion = "0.7.3";
				}
				else if (minWert == m_dGeschriebeneZahl) {
					text_Zählfertigkeiten_Kurzversion = "0.7.5";
				}
			}
			formMain.rtbEngineView.Text += "\nTextbaustein-Nummer für cstring Zählfertigkeiten – Kurzversion : " + text_Zählfertigkeiten_Kurzversion;
			if (subtest4aKritisch == "kritisch") {
				// Only grades "1" to "4" give a block. Any other grade leaves "nicht zutreffend"
				// even when 4a is critical.
				if (testperson_klasse == "1") {
					tb_arithmetik_4a = "AAK1-1";
				}
				if (testperson_klasse == "2") {
					tb_arithmetik_4a = "AAK2-1";
				}
				if (testperson_klasse == "3") {
					tb_arithmetik_4a = "AAK3-1";
				}
				if (testperson_klasse == "4") {
					tb_arithmetik_4a = "AAK4-1";
				}
			}
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Arithmetik-Klasse-Minus 1 = " + tb_arithmetik_4a;
			tb_subtest_arithmetik = "nicht zutreffend";
			// The subtype checks come first. The mixed-type branches apply only when subtyp still
			// holds none of the three names.
			if (subtyp == "Tiefgreifender Subtyp") {
				tb_subtest_arithmetik = "ATTS";
			}
			else if (subtyp == "Sprachlicher Subtyp") {
				tb_subtest_arithmetik = "ATSS";
			}
			else if (subtyp == "Arabischer Subtyp") {
				tb_subtest_arithmetik = "ATAS";
			}
			else if (misch_typ_Tiefgreifend_Arabisch) {
				tb_subtest_arithmetik = "ARITSAS";
			}
			else if (misch_typ_Tiefgreifend_Sprachlich) {
				tb_subtest_arithmetik = "ARITSSS";
			}
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Arithmetik Subtyp-Therapieempfehlung = " + tb_subtest_arithmetik;
			formMain.rtbEngineView.Text += "\nBedingung für cstring Therapieempfehlung tiefgreifend-sprachlicher Subtyp 3 erfüllt = " + antwort_tiefgreifend_sprachlich;
			formMain.rtbEngineView.Text += "\nBedingung für cstring Therapieempfehlung tiefgreifend-sprachlicher Subtyp 1 erfüllt = " + antwort_tiefgreifend_sprachlich;
			formMain.rtbEngineView.Text += "\nBedingung für cstring motorische Antwort 1-8 erfüllt = ";
			formMain.rtbEngineView.Text += "wird derzeit nicht benötigt";
			// The block for the joined 2014 codes is appended to the arithmetic recommendation,
			// after the addition therapy text set further up.
			arithmetik_recommand += Arithmetik_Textbaustein(addTherapie + subTherapie);
			antwort_Tiefgreifender = "false";
			// Sub_type 0 is the pervasive subtype. This answer needs dyscalculia as well.
			if (bDyskalkulie && Sub_type == 0) {
				antwort_Tiefgreifender = "true";
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring tiefgreifender Subtyp erfüllt = " + antwort_Tiefgreifender;
			ergebnis = "false";
			if (Subtyp_differenz_sprachlich < 0.01) {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring Therapieempfehlung 1/sprachlich-arabischer Subtyp erfüllt = " + ergebnis;
			Subtyp_differenz_arabisch = quotientTiefgreifend - quotientArabisch;
			// Unlike the verbal difference, this pervasive-minus-arabic difference is made
			// positive, so the 0.01 test is a real distance check.
			if (Subtyp_differenz_arabisch < 0.0) {
				Subtyp_differenz_arabisch = 0.0 - Subtyp_differenz_arabisch;
			}
			ergebnis = "false";
			if (Subtyp_differenz_arabisch < 0.01) {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring Therapieempfehlung 1/tiefgreifend-arabischer Subtyp erfüllt = " + ergebnis;
			string therapieBaustein = "AA0";
			// fehlerNr and subFehlerNr hold the last category read in the repeated-error loops.
			// They stay 0 when no error repeated, which keeps AA0 or AS0.
			if ((subtest_4ab & 1) > 0 && fehlerNr > 0 && fehlerNr < additionsFehlerTexte.Length) {
				therapieBaustein = extract_textbaustein(tb_therapie_addition);
			}
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Therapieempfehlung-Addition = " + therapieBaustein;
			// The final code replaces the text from the error analysis and fills the two therapy
			// placeholders in both report boxes below.
			tb_therapie_addition = therapieBaustein;
			therapieBaustein = "AS0";
			if ((subtest_4ab & 2) > 0 && subFehlerNr > 0 && subFehlerNr < subtraktionsFehlerTexte.Length) {
				therapieBaustein = extract_textbaustein(tb_therapie_subtraktion);
			}
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Therapieempfehlung-Subtraktion = " + therapieBaustein;
			tb_therapie_subtraktion = therapieBaustein;
			// Fills the therapy placeholders that were kept during the main text expansion.
			formMain.rtbDiagnose.Text = formMain.rtbDiagnose.Text.Replace("[cstring Therapieempfehlung-Addition]", Textbaustein(tb_therapie_addition));
			formMain.rtbDiagnose.Text = formMain.rtbDiagnose.Text.Replace("[cstring Therapieempfehlung-Subtraktion]", Textbaustein(tb_therapie_subtraktion));
			formMain.richTextBox1.Text = formMain.richTextBox1.Text.Replace("[cstring Therapieempfehlung-Addition]", Textbaustein(tb_therapie_addition));
			formMain.richTextBox1.Text = formMain.richTextBox1.Text.Replace("[cstring Therapieempfehlung-Subtraktion]", Textbaustein(tb_therapie_subtraktion));
			ersatz = "";
			// Each conditional placeholder in the arithmetic recommendation is replaced by its
			// block when its condition holds, and by an empty string otherwise.
			if (arithmetik_recommand.Contains("[cstring Zehner-Addition]")) {
				if (str_Zehner_Addition != "keiner") {
					ersatz = Textbaustein(str_Zehner_Addition);
				}
				arithmetik_recommand = arithmetik_recommand.Replace("[cstring Zehner-Addition]", ersatz);
			}
			ersatz = "";
			if (arithmetik_recommand.Contains("[cstring Zehner-Subtraktion]")) {
				if (zehnerSubtraktion != "keiner") {
					ersatz = Textbaustein(zehnerSubtraktion);
				}
				arithmetik_recommand = arithmetik_recommand.Replace("[cstring Zehner-Subtraktion]", ersatz);
			}
			ersatz = "";
			if (arithmetik_recommand.Contains("[cstring KASF 1]")) {
				if (kasfBedingung == "erfüllt") {
					ersatz = Textbaustein("KASF1");
				}
				arithmetik_recommand = arithmetik_recommand.Replace("[cstring KASF 1]", ersatz);
			}
			ersatz = "";
			if (arithmetik_recommand.Contains("[cstring KASF 2]")) {
				if (kasfBedingung == "erfüllt") {
					ersatz = Textbaustein("KASF2");
				}
				arithmetik_recommand = arithmetik_recommand.Replace("[cstring KASF 2]", ersatz);
			}
			ersatz = "";
			if (arithmetik_recommand.Contains("[cstring AFAK1]")) {
				if (afakBedingung == "erfüllt") {
					ersatz = Textbaustein("AFAK1");
				}
				arithmetik_recommand = arithmetik_recommand.Replace("[cstring AFAK1]", ersatz);
			}
			ersatz = "";
			if (arithmetik_recommand.Contains("[cstring AFAK2]")) {
				if (afakBedingung == "erfüllt") {
					ersatz = Textbaustein("AFAK2");
				}
				arithmetik_recommand = arithmetik_recommand.Replace("[cstring AFAK2]", ersatz);
			}
			ersatz = "";
			if (arithmetik_recommand.Contains("[cstring staerkste_1_Mischgruppe-Addition_Subtraktion]")) {
				if (tb_therapie_misch != "ungleich") {
					ersatz = Textbaustein(tb_therapie_misch);
				}
				arithmetik_recommand = arithmetik_recommand.Replace("[cstring staerkste_1_Mischgruppe-Addition_Subtraktion]", ersatz);
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring Arithmetik-kritischer Subtest 1 erfüllt = ";
			ergebnis = "false";
			bSubtestkritisch1 = false;
			// SubText1 is "S1" only when the verbal counting value alone is below 0.8, so this
			// condition needs that and a critical subtest 1.
			if (subtest1Kritisch == "kritisch" && SubText1 == "S1") {
				ergebnis = "true";
				bSubtestkritisch1 = true;
			}
			formMain.rtbEngineView.Text += ergebnis;
			formMain.rtbEngineView.Text += "\nBedingung für cstring Arithmetik-kritischer Subtest 2 erfüllt = ";
			ergebnis = "false";
			bSubtestkritisch2 = false;
			if (subtest2Kritisch == "kritisch") {
				ergebnis = "true";
				bSubtestkritisch2 = true;
			}
			formMain.rtbEngineView.Text += ergebnis;
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Arithmetik-Klasse-Plus 1 = ";
			if (subtest4aKritisch == "kritisch") {
				if (testperson_klasse == "1") {
					tb_arithmetik_4a2 = "AAK1+1";
				}
				if (testperson_klasse == "2") {
					tb_arithmetik_4a2 = "AAK2+1";
				}
				if (testperson_klasse == "3") {
					tb_arithmetik_4a2 = "AAK3+1";
				}
				if (testperson_klasse == "4") {
					tb_arithmetik_4a2 = "AAK4+1";
				}
			}
			formMain.rtbEngineView.Text += tb_arithmetik_4a2;
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Subtraktion-Klasse-Minus 1 = ";
			ergebnis = "false";
			// With 4b critical, both subtraction class codes are set for grades "1" to "4". The
			// printed subtest 2 condition is true only when subtest 2 is also critical.
			if (subtest4bKritisch == "kritisch") {
				if (testperson_klasse == "1") {
					tb_arithmetik_4b2 = "ASK1-1";
					tb_arithmetik_4b = "ASK1+1";
				}
				if (testperson_klasse == "2") {
					tb_arithmetik_4b2 = "ASK2-1";
					tb_arithmetik_4b = "ASK2+1";
				}
				if (testperson_klasse == "3") {
					tb_arithmetik_4b2 = "ASK3-1";
					tb_arithmetik_4b = "ASK3+1";
				}
				if (testperson_klasse == "4") {
					tb_arithmetik_4b2 = "ASK4-1";
					tb_arithmetik_4b = "ASK4+1";
				}
				if (subtest2Kritisch == "kritisch") {
					ergebnis = "true";
				}
			}
			formMain.rtbEngineView.Text += tb_arithmetik_4b2;
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Subtraktion-Klasse-Plus 1 = ";
			formMain.rtbEngineView.Text += tb_arithmetik_4b;
			formMain.rtbEngineView.Text += "\nBedingung für cstring Arithmetik-kritischer Faktor IV erfüllt = " + antwort_kritischer_Faktor_IV;
			formMain.rtbEngineView.Text += "\nBedingung für cstring Subtraktion-kritischer Subtest 2 erfüllt = " + ergebnis;
			ergebnis = "false";
			if (bProzentrangSubtest) {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring Kurzversion-kritischer Subtest 9 erfüllt = " + ergebnis;
			MV_Textbaustein = "nicht zutreffend";
			// Each motivation-loss count must be above 1. Both together give MV3, and addition or
			// subtraction alone give MV1 or MV2.
			if (FormAddition.motivationsverlust_count > 1 && FormSubtraction.motivationsverlust_count > 1) {
				MV_Textbaustein = "MV3";
			}
			else if (FormAddition.motivationsverlust_count > 1) {
				MV_Textbaustein = "MV1";
			}
			else if (FormSubtraction.motivationsverlust_count > 1) {
				MV_Textbaustein = "MV2";
			}
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für MV-Arithmetik = " + MV_Textbaustein;
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Langversion - ein kritischer Subtest = " + TB_LV_kritischer_Subtest;
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Langversion - zwei kritische Subtests = " + TB_LV2_kritischer_Subtest;
			tb_Arithmetik = "trifft nicht zu";
			// subtestMaske now may include bit 8 for subtest 2. With that bit set none of these
			// values matches, and "trifft nicht zu" remains.
			if (subtestMaske == 3) {
				tb_Arithmetik = "Arithmetik - Addition- Subtraktion";
			}
			else if (subtestMaske == 1) {
				tb_Arithmetik = "Arithmetik - Addition";
			}
			else if (subtestMaske == 2) {
				tb_Arithmetik = "Arithmetik - Subtraktion";
			}
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Arithmetik = " + tb_Arithmetik;
			ergebnis = "false";
			if (testperson_klasse == "1") {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring Klasse 1 erfüllt = " + ergebnis;
			formMain.rtbEngineView.Text += "\nBedingung für cstring kritischer Subtest Perzeptive Mengenbeurteilung 1-24 erfüllt = " + bSubtestkritisch9;
			formMain.rtbEngineView.Text += "\n  Stärkster Faktor aus Faktor I, II und III der nicht kritisch ist = Faktor " + staerksterFaktor;
			formMain.rtbEngineView.Text += "\nTextbausteinnummer für cstring Prozent-Transkodierungsprozess = " + TB_Transkodierung;
			ergebnis = "false";
			if (b_Aufmerksamkeit > 0) {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring Aufmerksamkeit-allgemein-sprachlicher Subtyp erfüllt = " + ergebnis;
			ergebnis = "false";
			if (visuell_räumlich > 0) {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring Körperschema 1-11 erfüllt = " + ergebnis;
			ergebnis = "false";
			if (m_dGeschriebeneZahl < 1.0 && lowest_combi <= m_dGeschriebeneZahl) {
				ergebnis = "true";
			}
			formMain.rtbEngineView.Text += "\nBedingung für cstring Therapieempfehlung Subtest 1 - Transkodierung/schwaches Item erfüllt = " + ergebnis;
			// The size of the database file is only printed at the end of the trace.
			long dateigroesse = Singleton.Instance.DB_Filesize();
			formMain.rtbEngineView.Text += "\n\nGröße der Datenbankdatei : " + dateigroesse;
			formMain.rtbEngineView.Text += "\n";
			// The separator row also has five columns, so it lines up with the subtest rows above
			// it.
			listViewItem = new ListViewItem("-------------------------------------------------", 0);
			listViewItem.SubItems.Add("----------");
			listViewItem.SubItems.Add("----------");
			listViewItem.SubItems.Add("");
			listViewItem.SubItems.Add("");
			list.Add(listViewItem);
			sub_krit[16] = bGesamtKritisch;
			kritischText = ((!bGesamtKritisch) ? "" : "kritisch");
			// Label color for non-critical factors. Critical factors are shown in red and make the
			// indicator visible.
			Color color = Color.FromArgb(48, 54, 102);
			listViewItem = new ListViewItem("Gesamtpunktwert", 0);
			listViewItem.SubItems.Add(iGesamtpunktwert.ToString());
			// 122 is the maximum total, the sum of the 16 subtest maxima in the rows above.
			listViewItem.SubItems.Add("122");
			listViewItem.SubItems.Add(decProzentrangGesamtpunktwert.ToString());
			listViewItem.SubItems.Add(kritischText);
			// bKritischAnzeige becomes true when any factor is critical and then shows the
			// critical indicator.
			bool bKritischAnzeige = false;
			list.Add(listViewItem);
			if (bFaktorIKritisch) {
				formMain.labFaktorIbez.ForeColor = Color.Red;
				formMain.labFaktorI.ForeColor = Color.Red;
				formMain.labFaktorIkrit.ForeColor = Color.Red;
				bKritischAnzeige = true;
			}
			else {
				formMain.labFaktorIbez.ForeColor = color;
				formMain.labFaktorI.ForeColor = color;
				formMain.labFaktorIkrit.ForeColor = color;
			}
			if (bFaktorIIKritisch) {
				formMain.labFaktorIIbez.ForeColor = Color.Red;
				formMain.labFaktorII.ForeColor = Color.Red;
				formMain.labFaktorIIkrit.ForeColor = Color.Red;
				bKritischAnzeige = true;
			}
			else {
				formMain.labFaktorIIbez.ForeColor = color;
				formMain.labFaktorII.ForeColor = color;
				formMain.labFaktorIIkrit.ForeColor = color;
			}
			if (bFaktorIIIKritisch) {
				formMain.labFaktorIIIbez.ForeColor = Color.Red;
				formMain.labFaktorIII.ForeColor = Color.Red;
				formMain.labFaktorIIIkrit.ForeColor = Color.Red;
				bKritischAnzeige = true;
			}
			else {
				formMain.labFaktorIIIbez.ForeColor = color;
				formMain.labFaktorIII.ForeColor = color;
				formMain.labFaktorIIIkrit.ForeColor = color;
			}
			if (bFaktorIVKritisch) {
				formMain.labFaktorIVbez.ForeColor = Color.Red;
				formMain.labFaktorIV.ForeColor = Color.Red;
				formMain.labFaktorIVkrit.ForeColor = Color.Red;
				bKritischAnzeige = true;
			}
			else {
				formMain.labFaktorIVbez.ForeColor = color;
				formMain.labFaktorIV.ForeColor = color;
				formMain.labFaktorIVkrit.ForeColor = color;
			}
			formMain.kritisch_indicator.Visible = bKritischAnzeige;
			sub_krit[17] = bFaktorIKritisch;
			sub_krit[18] = bFaktorIIKritisch;
			sub_krit[19] = bFaktorIIIKritisch;
			sub_krit[20] = bFaktorIVKritisch;
			// Factor percentage against the same maxima 49, 44, 5 and 24. Example: 36.75 of 49
			// gives "75%".
			Faktor_label[0] = (gesamtFaktorI * 100 / 49).ToString("F0") + "%";
			// Even slots of Faktor_label hold the factor percentages, and odd slots hold the
			// number of critical subtests counted for that factor.
			Faktor_label[1] = Anzahl_kritische_Subtest_I.ToString();
			Faktor_label[2] = (gesamtFaktorII * 100 / 44).ToString("F0") + "%";
			Faktor_label[3] = Anzahl_kritische_Subtest_II.ToString();
			Faktor_label[4] = (gesamtFaktorIII * 100 / 5).ToString("F0") + "%";
			Faktor_label[5] = Anzahl_kritische_Subtest_III.ToString();
			Faktor_label[6] = (gesamtFaktorIV * 100 / 24).ToString("F0") + "%";
			Faktor_label[7] = Anzahl_kritische_Subtest_IV.ToString();
			formMain.labFaktorI.Text = Faktor_label[0];
			formMain.labFaktorII.Text = Faktor_label[2];
			formMain.labFaktorIII.Text = Faktor_label[4];
			formMain.labFaktorIV.Text = Faktor_label[6];
			formMain.labFaktorIkrit.Text = Faktor_label[1];
			formMain.labFaktorIIkrit.Text = Faktor_label[3];
			formMain.labFaktorIIIkrit.Text = Faktor_label[5];
			formMain.labFaktorIVkrit.Text = Faktor_label[7];
			// Without dyscalculia the header diagnosis labels use normal_farbe, while the two
			// Dyskalkulie labels use the dark blue set above. With dyscalculia all of them turn
			// red.
			Diagnose_color = normal_farbe;
			Dyskalul_color = color;
			testperson_diagnose = "keine Dyskalkulie";
			if (bDyskalkulie) {
				Diagnose_color = Color.Red;
				Dyskalul_color = Color.Red;
				testperson_diagnose = "Dyskalkulie ";
				// The diagnosis names the mixed type when one was found, and the subtype
				// otherwise. Example: "Dyskalkulie Sprachlich-Arabischer".
				if (mischtyp == "kein Mischtyp") {
					testperson_diagnose += subtyp;
				}
				else {
					testperson_diagnose += mischtyp;
				}
			}
			// The same five person fields and the diagnosis are copied into four separate label
			// sets on FormMain.
			formMain.labelName.Text = testperson_name;
			formMain.labelTestdatum.Text = testperson_datum;
			formMain.labelAlter.Text = testperson_alter;
			formMain.labelSchulklasse.Text = testperson_klasse;
			formMain.labelTestleiter.Text = testperson_leiter;
			formMain.labelDyskalkulie.ForeColor = Dyskalul_color;
			formMain.labelDyskalkulie.Text = testperson_diagnose;
			formMain.labtxt_name.Text = testperson_name;
			formMain.labtxt_datum.Text = testperson_datum;
			formMain.labtxt_alter.Text = testperson_alter;
			formMain.labtxt_klasse.Text = testperson_klasse;
			formMain.labtxt_leiter.Text = testperson_leiter;
			formMain.labDyskalkulie.ForeColor = Diagnose_color;
			formMain.labDyskalkulie.Text = testperson_diagnose;
			formMain.diatxt_name.Text = testperson_name;
			formMain.diatxt_datum.Text = testperson_datum;
			formMain.diatxt_alter.Text = testperson_alter;
			formMain.diatxt_klasse.Text = testperson_klasse;
			formMain.diatxt_leiter.Text = testperson_leiter;
			formMain.Dia_Diagnose.ForeColor = Diagnose_color;
			formMain.Dia_Diagnose.Text = testperson_diagnose;
			formMain.labDiag_Name.Text = testperson_name;
			formMain.labDiag_Datum.Text = testperson_datum;
			formMain.labDiag_Alter.Text = testperson_alter;
			formMain.labDiag_Klasse.Text = testperson_klasse;
			formMain.labDiag_Leiter.Text = testperson_leiter;
			formMain.labDiag_Diagnose.ForeColor = Diagnose_color;
			formMain.labDiag_Diagnose.Text = testperson_diagnose;
			// Fallback when the main text had no "[Empfehlung]" part: "kein" only for PR above 20.
			string therapieBedarf = "ein";
			// An empty recommendation means the main text had no "[Empfehlung]" part. A percentile
			// of exactly 20 still gets "ein".
			if (therapie_recommand == "") {
				if (decProzentrangGesamtpunktwert > 20) {
					therapieBedarf = "kein";
				}
				therapie_recommand = "Das Ergebnis dieser durchgeführten neuropsychologischen Testbatterie für Zahlenverarbeitung und Rechnen bei Kindern verweist darauf, dass für diesen Bereich " + therapieBedarf + " Therapiebedarf besteht.";
			}
			// Both recommendation boxes end with two line breaks after the text.
			formMain.rtb_generell.Text = therapie_recommand + "\n\n";
			// An empty arithmetic recommendation means no code produced a text, and a fixed "no
			// need" sentence is shown instead.
			if (arithmetik_recommand == "") {
				arithmetik_recommand = "Das Ergebnis dieser durchgeführten neuropsychologischen Testbatterie für Zahlenverarbeitung und Rechnen bei Kindern verweist darauf, dass für den Bereich Arithmetik kein Therapiebedarf besteht.";
			}
			formMain.rtb_Arithmetik.Text = arithmetik_recommand + "\n\n";
			// The returned rows are the 16 subtest rows, the separator and the total-score row.
			// All text boxes and labels have already been updated.
			return list;
		}
	}
}
