using System;
using BRADAROForschungsInstrumente.forschung.LS;

namespace ZarekiR
{
	internal partial class CTestauswertung
	{
		/// <summary>
		/// Distinct powers of two, so any mix fits in one int via OR and each is tested with AND;
		/// for example, 1 | 4 = 5 sets add1 and add2 but neither sub flag.
		/// </summary>
		private const int bit_thresult_add1 = 1;
		private const int bit_thresult_sub1 = 2;
		private const int bit_thresult_add2 = 4;
		private const int bit_thresult_sub2 = 8;

		/// <summary>
		/// Static, so every instance and thread reads and writes the same values.
		/// </summary>
		public static bool bDyskalkulie;
		private static bool bSubtestkritisch1;
		private static bool bSubtestkritisch2;
		private static bool bSubtestkritisch9;
		public static bool bSubtest_1_Transkodierung;
		public static bool bSubtestKritisch4c;
		private static bool bProzentrangSubtest;
		private static bool misch_typ_Tiefgreifend_Arabisch;
		private static bool misch_typ_Tiefgreifend_Sprachlich;
		private static int Sub_type;
		private static int item_aus_3_count;
		private static string antwort_Tiefgreifender;
		/// <summary>
		/// The four m_d values are written by _CalculateSubtest1Matrix, one per group of five
		/// items.
		/// </summary>
		public static double m_dVerbaleZahlSequenz;
		public static double m_dKorrespondenzZeigen;
		public static double m_dZeigeSequenz;
		public static double m_dGeschriebeneZahl;
		
		/// <summary>
		/// Order matters: _InitProzentrangGesamtpunktwert reads all four Klasse tables, so running
		/// it earlier would hit unfilled rows.
		/// </summary>
		private static void  _InitProzentrangValues()
        {
			_InitProzentrangKlasseI();
			_InitProzentrangKlasseII();
			_InitProzentrangKlasseIII();
			_InitProzentrangKlasseIV();
			_InitProzentrangGesamtpunktwert();
		}

        /// <summary>
        /// Returns a new list with the entries iStart to iEnd - 1 of arrDaten.
        /// </summary>
        private static System.Collections.ArrayList _ExtractDataFromArrayList(System.Collections.ArrayList arrDaten, int iStart, int iEnd)
        {
			// GetRange takes a start and a count, so iEnd is exclusive; for example, iStart 2 and
			// iEnd 5 give count 3, which is entries 2, 3 and 4. It throws
			// ArgumentOutOfRangeException when iEnd is below iStart or past the list's end.
			// Wrapping the range in a new ArrayList copies the element references, so later
			// changes to arrDaten do not show in the result.
			return new System.Collections.ArrayList(arrDaten.GetRange(iStart, iEnd - iStart));
        }

        /// <summary>
        /// Share (0 to 1) of the checked items in each group of five of the subtest 1 selection.
        /// </summary>
        private static void _CalculateSubtest1Matrix()
        {
			// Dividing by 5.0 instead of 5 keeps the fraction; a count of 3 gives 0.6, where
			// integer division would give 0.
			m_dVerbaleZahlSequenz = Subtest1_profile_count(0, 4) / 5.0;
			m_dKorrespondenzZeigen = Subtest1_profile_count(5, 9) / 5.0;
			m_dZeigeSequenz = Subtest1_profile_count(10, 14) / 5.0;
			m_dGeschriebeneZahl = Subtest1_profile_count(15, 19) / 5.0;
        }

        /// <summary>
        /// The total score's rows (0 to 122) for each grade, derived from that grade's 16 subtest
        /// rows: each cumulative row gives the probability of each raw score, the 16 distributions
        /// are convolved, and the cumulative percent of the total is rounded to whole numbers.
        /// </summary>
        private static void _InitProzentrangGesamtpunktwert()
        {
			decimal[][][] arrKlassen = { ProzentrangKlasseI, ProzentrangKlasseII, ProzentrangKlasseIII, ProzentrangKlasseIV };
			for (int iKlasse = 0; iKlasse < arrKlassen.Length; iKlasse++)
			{
				// Starts as a total of 0 with certainty; convolving with each subtest adds that
				// subtest's raw-score range.
				double[] arrVerteilung = { 1.0 };
				// Every subtest slot must be filled, or arrSubtest.Length throws
				// NullReferenceException. The order of rows does not change the result, because
				// convolution is commutative.
				foreach (decimal[] arrSubtest in arrKlassen[iKlasse])
				{
					// Possible totals grow by the subtest's maximum score. The row lengths sum to
					// 138 over 16 rows, giving 138 - 16 + 1 = 123 totals, 0 to 122.
					double[] arrNeu = new double[arrVerteilung.Length + arrSubtest.Length - 1];
					for (int r = 0; r < arrSubtest.Length; r++)
					{
						// The difference between consecutive cumulative entries is the share
						// scoring exactly r. Rows must not decrease, or this probability turns
						// negative.
						double dWahrscheinlichkeit = (double)(arrSubtest[r] - (r > 0 ? arrSubtest[r - 1] : 0)) / 100.0;
						for (int s = 0; s < arrVerteilung.Length; s++)
						{
							// Multiplying the probabilities treats the subtest scores as
							// independent. For example, {20, 100} and {50, 100} give {0.2, 0.8}
							// and {0.5, 0.5}, which convolve to {0.1, 0.5, 0.4} and cumulate to
							// 10, 60, 100.
							arrNeu[r + s] += dWahrscheinlichkeit * arrVerteilung[s];
						}
					}
					arrVerteilung = arrNeu;
				}
				// Every subtest row ends at 100, so the last cumulative value comes out at about
				// 100.
				ProzentrangGesamtpunktwert[iKlasse] = new decimal[arrVerteilung.Length];
				double dSumme = 0.0;
				for (int i = 0; i < arrVerteilung.Length; i++)
				{
					dSumme += arrVerteilung[i];
					// Math.Round on a decimal rounds midpoints to even by default, so 12.5 becomes
					// 12 and 13.5 becomes 14.
					ProzentrangGesamtpunktwert[iKlasse][i] = Math.Round((decimal)(dSumme * 100.0));
				}
			}
        }

        private static void _InitProzentrangKlasseI()
        {
			
			// Each row's entry r is read as the cumulative percent at raw score r, so the row
			// length is the maximum score plus one; for example, 6 entries means scores 0 to 5.
			// Rows are stored at the enum member's int value.
			ProzentrangKlasseI[(int) eSubTestName.SubKardinalzahlen] = new decimal[]{1, 3, 8, 24, 55, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubVerfangsfragen] = new decimal[]{20, 32, 83, 89, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubNiveauEbene] = new decimal[]{1, 24, 82, 88, 90, 92, 95, 95, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubNumerischeDistanzen] = new decimal[]{3, 7, 13, 31, 55, 66, 82, 92, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubZahlenvergleichKleinere] = new decimal[]{10, 18, 40, 52, 76, 91, 95, 98, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubZahlenvergleichGroessere] = new decimal[]{64, 72, 73, 77, 82, 91, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubPlusAufgaben1] = new decimal[]{0, 24, 58, 67, 71, 75, 83, 91, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubMinusAufgaben1] = new decimal[]{23, 29, 44, 61, 70, 88, 100};
			// Repeated values give a raw score zero probability; 47, 47 means no one scored
			// exactly 1.
			ProzentrangKlasseI[(int) eSubTestName.SubPlusAufgaben2] = new decimal[]{47, 47, 55, 60, 66, 74, 84, 87, 89, 94, 97, 99, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubMinusAufgaben2] = new decimal[]{0, 0, 1, 12, 25, 42, 52, 69, 80, 94, 97, 99, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubMalAufgaben] = new decimal[]{1, 2, 5, 25, 47, 75, 90, 95, 99, 100, 100, 100, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubDurchAufgaben] = new decimal[]{0, 0, 8, 30, 52, 78, 91, 96, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubZahlenauswahl] = new decimal[]{0, 8, 31, 67, 86, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubZahlenVergleich2Stellig] = new decimal[]{2, 26, 42, 55, 63, 81, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubZahlenVergleich3Stellig] = new decimal[]{20, 37, 47, 63, 75, 89, 100};
			ProzentrangKlasseI[(int) eSubTestName.SubMalnehmen] = new decimal[]{0, 1, 2, 7, 23, 45, 75, 91, 100};
        }

        private static void _InitProzentrangKlasseII()
        {
            // Klasse II rows keep the same lengths as Klasse I, which every table needs so each
            // total row spans 0 to 122.
            ProzentrangKlasseII[(int) eSubTestName.SubKardinalzahlen] = new decimal[]{0, 1, 2, 15, 51, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubVerfangsfragen] = new decimal[]{4, 7, 21, 41, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubNiveauEbene] = new decimal[]{0, 2, 28, 37, 43, 47, 60, 71, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubNumerischeDistanzen] = new decimal[]{1, 3, 5, 8, 14, 26, 46, 73, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubZahlenvergleichKleinere] = new decimal[]{2, 5, 8, 17, 33, 50, 67, 84, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubZahlenvergleichGroessere] = new decimal[]{8, 9, 11, 13, 20, 37, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubPlusAufgaben1] = new decimal[]{0, 2, 8, 13, 16, 23, 39, 55, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubMinusAufgaben1] = new decimal[]{1, 3, 5, 12, 23, 47, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubPlusAufgaben2] = new decimal[]{3, 4, 6, 10, 13, 19, 30, 39, 52, 66, 82, 95, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubMinusAufgaben2] = new decimal[]{0, 0, 1, 2, 6, 16, 34, 49, 67, 80, 90, 97, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubMalAufgaben] = new decimal[]{0, 1, 1, 8, 23, 48, 75, 88, 95, 98, 99, 100, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubDurchAufgaben] = new decimal[]{0, 0, 2, 7, 19, 34, 58, 82, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubZahlenauswahl] = new decimal[]{0, 4, 15, 39, 71, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubZahlenVergleich2Stellig] = new decimal[]{2, 9, 15, 23, 35, 56, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubZahlenVergleich3Stellig] = new decimal[]{4, 7, 14, 21, 39, 63, 100};
			ProzentrangKlasseII[(int) eSubTestName.SubMalnehmen] = new decimal[]{0, 0, 0, 1, 5, 10, 22, 50, 100};
        }

        private static void _InitProzentrangKlasseIII()
        {
            ProzentrangKlasseIII[(int) eSubTestName.SubKardinalzahlen] = new decimal[]{0, 0, 0, 6, 39, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubVerfangsfragen] = new decimal[]{0, 1, 9, 18, 100};
			// Leading zeros put no probability on scores 0 to 5; 86 of the 100 fall on the top
			// score 8.
			ProzentrangKlasseIII[(int) eSubTestName.SubNiveauEbene] = new decimal[]{0, 0, 0, 0, 0, 0, 6, 14, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubNumerischeDistanzen] = new decimal[]{0, 0, 0, 0, 0, 4, 9, 31, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubZahlenvergleichKleinere] = new decimal[]{0, 1, 1, 3, 6, 17, 33, 56, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubZahlenvergleichGroessere] = new decimal[]{0, 0, 0, 1, 1, 5, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubPlusAufgaben1] = new decimal[]{0, 0, 0, 0, 0, 0, 3, 11, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubMinusAufgaben1] = new decimal[]{0, 0, 0, 1, 9, 24, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubPlusAufgaben2] = new decimal[]{0, 0, 1, 3, 8, 13, 21, 31, 40, 55, 74, 91, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubMinusAufgaben2] = new decimal[]{0, 0, 0, 1, 6, 15, 25, 46, 66, 81, 91, 98, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubMalAufgaben] = new decimal[]{0, 0, 1, 4, 15, 37, 62, 81, 90, 97, 100, 100, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubDurchAufgaben] = new decimal[]{0, 0, 0, 0, 1, 11, 25, 65, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubZahlenauswahl] = new decimal[]{0, 4, 9, 35, 62, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubZahlenVergleich2Stellig] = new decimal[]{1, 3, 5, 9, 16, 28, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubZahlenVergleich3Stellig] = new decimal[]{0, 0, 1, 8, 15, 29, 100};
			ProzentrangKlasseIII[(int) eSubTestName.SubMalnehmen] = new decimal[]{0, 0, 0, 0, 0, 0, 8, 25, 100};
        }

        private static void _InitProzentrangKlasseIV()
        {
            ProzentrangKlasseIV[(int) eSubTestName.SubKardinalzahlen] = new decimal[]{0, 0, 1, 7, 20, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubVerfangsfragen] = new decimal[]{0, 0, 7, 17, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubNiveauEbene] = new decimal[]{0, 0, 0, 0, 0, 0, 1, 4, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubNumerischeDistanzen] = new decimal[]{0, 0, 0, 0, 1, 2, 8, 22, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubZahlenvergleichKleinere] = new decimal[]{0, 0, 1, 1, 1, 2, 10, 32, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubZahlenvergleichGroessere] = new decimal[]{0, 0, 0, 0, 0, 1, 100};
			// The jump from 1 to 100 at the last entry puts 99 percent on the maximum score 8.
			ProzentrangKlasseIV[(int) eSubTestName.SubPlusAufgaben1] = new decimal[]{0, 0, 0, 0, 0, 0, 0, 1, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubMinusAufgaben1] = new decimal[]{0, 0, 0, 1, 6, 21, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubPlusAufgaben2] = new decimal[]{0, 0, 0, 0, 1, 3, 8, 12, 23, 39, 68, 91, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubMinusAufgaben2] = new decimal[]{0, 0, 0, 0, 0, 2, 10, 23, 46, 62, 77, 93, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubMalAufgaben] = new decimal[]{0, 0, 0, 1, 4, 18, 33, 53, 68, 86, 93, 96, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubDurchAufgaben] = new decimal[]{0, 0, 0, 0, 0, 1, 6, 25, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubZahlenauswahl] = new decimal[]{0, 1, 8, 24, 51, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubZahlenVergleich2Stellig] = new decimal[]{0, 0, 1, 2, 4, 13, 100};
			ProzentrangKlasseIV[(int) eSubTestName.SubZahlenVergleich3Stellig] = new decimal[]{0, 0, 0, 1, 2, 11, 100};
			// A row ending 1, 4, 100 puts 96 percent on the top score, so this subtest adds little
			// spread to Klasse IV totals.
			ProzentrangKlasseIV[(int) eSubTestName.SubMalnehmen] = new decimal[]{0, 0, 0, 0, 0, 1, 1, 4, 100};
        }
	}
}
