/*
 * Prints a test evaluation report with System.Drawing: a gridded five-column table of subtest
 * results, then a block of factor rows without grid lines. Init_Print_Auswertung has to run first,
 * because it sets the shared static x_matrix, which every drawing helper uses as its left edge.
 * Print_Auswertung then moves down the page by passing a running y position through
 * print_matrix_line and print_Faktor_line. Each of those draws one row and returns the y where the
 * next row begins. A row whose status text is "kritisch" is drawn entirely in red, and all values
 * are read from static members of CTestauswertung.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace ZarekiR
{
    internal class PrintAusw
    {
        /// <summary>
        /// Height of each table row in drawing units; the row text is centred vertically inside it.
        /// </summary>
        private const int lin_hight   = 30;
        private const int n_matrix    = 18;
        private const int left_marg  = 5;
        /// <summary>
        /// Height of each row in the factor block, which is smaller than a table row.
        /// </summary>
        private const int faktlin_hight = 20;

        /// <summary>
        /// Compared as ints against column_alg and lab_align entries, so 0 means left, 1 centre and
        /// 2 right.
        /// </summary>
        enum t_align {left, center, right}

        /// <summary>
        /// The five widths add up to 270+85+100+90+85 = 630, which becomes matrix_width.
        /// </summary>
        static int[]   col_width    = {270, 85, 100, 90, 85};
        /// <summary>
        /// Computed once when the type is initialised, so changing col_width later does not update
        /// it.
        /// </summary>
        static int matrix_width = col_width[0] + col_width[1] + col_width[2] + col_width[3] + col_width[4];
        /// <summary>
        /// Shared left edge for all rows and borders; it stays 20 until Init_Print_Auswertung
        /// overwrites it.
        /// </summary>
        static int x_matrix = 20;
        static string[] head_line  = {"Subtest", "Rohwert", "Max. Rohwert", "Prozentrang", "Status"};
        /// <summary>
        /// The subtest name column is left-aligned and the four value columns are centred.
        /// </summary>
        static int[]   column_alg  = {0, 1, 1, 1, 1};

        static Color black = Color.FromArgb (  0,   0,   0);
        static Color red   = Color.FromArgb (255,   0,   0);

		/// <summary>
		/// Widths of the three drawn factor columns, which sum to 320 (label_width); the factor
		/// rows start at the same x_matrix as the table.
		/// </summary>
		static int[] lab_stop = {80, 120, 120};
        static int   label_width = lab_stop[0] + lab_stop[1] + lab_stop[2];
        /// <summary>
        /// The first factor column is left-aligned and the other two are right-aligned.
        /// </summary>
        static int[] lab_align   = {0, 2, 2};


		/// <summary>
		/// Centres the table inside the page margins using Left + (margin width - 630) / 2; with
		/// Left 100 and Right 750 this gives 100 + 20/2 = 110. If the margins are narrower than
		/// 630, the offset is negative and the table starts left of the margin. The method returns
		/// 705 whatever the page size.
		/// </summary>
		public static int Init_Print_Auswertung (PrintPageEventArgs ev)
		{
			Rectangle marg_rect = ev.MarginBounds;
			x_matrix = marg_rect.Left +
				(ev.MarginBounds.Right - ev.MarginBounds.Left - matrix_width)/2;
			return 705;
		}

		/// <summary>
		/// Draws 17 table rows from gr_top: 16 subtests plus the total. Each row shows the name,
		/// raw score, fixed maximum, percentile rank and status. sub_krit is read at indices 0 to
		/// 20 (subtests 0 to 15, total 16, factors 17 to 20), so it must have at least 21 entries.
		/// </summary>
		public static void Print_Auswertung (Graphics gr_device, int gr_top)
		{
			int actual_line;
			// One buffer is reused for every row, so each field is reassigned before each call;
			// resetting lines[4] to "" keeps a red status from carrying over to the next row.
			string[] lines = new string[5];
			actual_line = print_matrix_line (gr_device, gr_top, head_line);
			lines[0] = "1.   Abzählen";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[0].ToString();
			lines[2] = "5";
			lines[3] = CTestauswertung.arrProzentrangSubtest[0].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [0]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "2.   Zahlen rückwärts (mündlich)";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[1].ToString();
			lines[2] = "4";
			lines[3] = CTestauswertung.arrProzentrangSubtest[1].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [1]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "3.   Zahlen schreiben";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[2].ToString();
			lines[2] = "8";
			lines[3] = CTestauswertung.arrProzentrangSubtest[2].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [2]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "4a. Kopfrechnen Addieren";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[3].ToString();
			lines[2] = "8";
			lines[3] = CTestauswertung.arrProzentrangSubtest[3].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [3]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "4b. Kopfrechnen Subtrahieren";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[4].ToString();
			lines[2] = "8";
			lines[3] = CTestauswertung.arrProzentrangSubtest[4].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [4]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "4c. Kopfrechnen Multiplizieren";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[5].ToString();
			lines[2] = "6";
			lines[3] = CTestauswertung.arrProzentrangSubtest[5].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [5]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "5.   Zahlen lesen";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[6].ToString();
			lines[2] = "8";
			lines[3] = CTestauswertung.arrProzentrangSubtest[6].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [6]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "6a. Zahlenstrahl (mit Vorgaben)";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[7].ToString();
			lines[2] = "6";
			lines[3] = CTestauswertung.arrProzentrangSubtest[7].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [7]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "6b. Zahlenstrahl (ohne Vorgaben)";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[8].ToString();
			lines[2] = "12";
			lines[3] = CTestauswertung.arrProzentrangSubtest[8].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [8]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "7a. Zahlen nachsprechen vorwärts";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[9].ToString();
			lines[2] = "12";
			lines[3] = CTestauswertung.arrProzentrangSubtest[9].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [9]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "7b. Zahlen nachsprechen rückwärts";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[10].ToString();
			lines[2] = "12";
			lines[3] = CTestauswertung.arrProzentrangSubtest[10].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [10]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "8.   Zahlenvergleich (Worte)";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[11].ToString();
			lines[2] = "8";
			lines[3] = CTestauswertung.arrProzentrangSubtest[11].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [11]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "9.   Perzeptive Mengenbeurteilung";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[12].ToString();
			lines[2] = "5";
			lines[3] = CTestauswertung.arrProzentrangSubtest[12].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [12]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "10. Kognitive Mengenbeurteilung";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[13].ToString();
			lines[2] = "6";
			lines[3] = CTestauswertung.arrProzentrangSubtest[13].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [13]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "11. Textaufgaben";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[14].ToString();
			lines[2] = "6";
			lines[3] = CTestauswertung.arrProzentrangSubtest[14].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [14]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			lines[0] = "12. Zahlenvergleich (Ziffern)";
			lines[1] = CTestauswertung.m_arrRohwerteSubtests[15].ToString();
			lines[2] = "8";
			lines[3] = CTestauswertung.arrProzentrangSubtest[15].ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [15]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			// The fixed maximum of 122 equals the sum of the sixteen subtest maxima above
			// (5+4+8+8+8+6+8+6+12+12+12+8+5+6+6+8).
			lines[0] = "Gesamtpunktwert";
			lines[1] = CTestauswertung.iGesamtpunktwert.ToString();
			lines[2] = "122";
			lines[3] = CTestauswertung.decProzentrangGesamtpunktwert.ToString();
			lines[4] = "";
			if (CTestauswertung.sub_krit [16]) {
				lines[4] = "kritisch";
			}
			actual_line = print_matrix_line (gr_device, actual_line, lines);
			// print_matrix_line draws only the top edge of each row, so the last row needs this
			// separate bottom line.
			print_matrix_border (gr_device, actual_line);
			// Leaves a gap of one table-row height before the factor block.
			actual_line += lin_hight;
			// In the diagnosis row only lines[0] has text; lines[3] is never drawn and only turns
			// the diagnosis red when bDyskalkulie is set.
			lines[0] = CTestauswertung.testperson_diagnose;
			lines[1] = "";
			lines[2] = "";
			lines[3] = "";
			if (CTestauswertung.bDyskalkulie) {
				lines[3] = "kritisch";
			}
			actual_line = print_Faktor_line (gr_device, actual_line, lines);
			lines[0] = "Faktor";
			lines[1] = "gelöste Aufgaben";
			lines[2] = "kritische Subtests";
			lines[3] = "";
			actual_line = print_Faktor_line (gr_device, actual_line, lines);
			// The rule sits left_marg (5) below the header row's bottom, and the next step moves
			// 10 down so the first factor row starts below it.
			print_label_border (gr_device, actual_line + left_marg);
			actual_line += 10;
			// Each factor shows one pair of labels, Faktor_label[2n] and [2n+1], and turns red
			// from sub_krit[17+n].
			lines[0] = "Faktor I";
			lines[1] = CTestauswertung.Faktor_label[0];
			lines[2] = CTestauswertung.Faktor_label[1];
			lines[3] = "";
			if (CTestauswertung.sub_krit [17]) {
				lines[3] = "kritisch";
			}
			actual_line = print_Faktor_line (gr_device, actual_line, lines);
			lines[0] = "Faktor II";
			lines[1] = CTestauswertung.Faktor_label[2];
			lines[2] = CTestauswertung.Faktor_label[3];
			lines[3] = "";
			if (CTestauswertung.sub_krit [18]) {
				lines[3] = "kritisch";
			}
			actual_line = print_Faktor_line (gr_device, actual_line, lines);
			lines[0] = "Faktor III";
			lines[1] = CTestauswertung.Faktor_label[4];
			lines[2] = CTestauswertung.Faktor_label[5];
			lines[3] = "";
			if (CTestauswertung.sub_krit [19]) {
				lines[3] = "kritisch";
			}
			actual_line = print_Faktor_line (gr_device, actual_line, lines);
			lines[0] = "Faktor IV";
			lines[1] = CTestauswertung.Faktor_label[6];
			lines[2] = CTestauswertung.Faktor_label[7];
			lines[3] = "";
			if (CTestauswertung.sub_krit [20]) {
				lines[3] = "kritisch";
			}
			actual_line = print_Faktor_line (gr_device, actual_line, lines);
		}

		/// <summary>
		/// Draws a top edge across the full table width and a vertical divider at each column's
		/// left edge and after the last column, then places each text. It returns verti_pos + 30 as
		/// the next row's top.
		/// </summary>
		private static int print_matrix_line (Graphics PrintPage, int verti_pos, string[] column_text)
		{
			SolidBrush blbr = new SolidBrush (black);
			if (column_text[4] == "kritisch")
			{
				blbr.Color = red;
			}
			Font  fren  = new Font  ("Arial", 10);
			Pen   blpen = new Pen   (black, 1);
			int   hpos, next_x = x_matrix, next_y = verti_pos, stop_x, stop_y;
			SizeF len;
			// Measures a fixed sample word so the vertical offset is the same on every row; for
			// example, a height of 16 gives textvpos = verti_pos + (30 - 16) / 2 = verti_pos + 7.
			len = PrintPage.MeasureString("Höhe", fren);
			int   col_l = 0;
			int   textvpos = verti_pos + (lin_hight - (int) len.Height) / 2;

			// Draws only the top border; the bottom comes from the next row's top edge or from
			// print_matrix_border.
			PrintPage.DrawLine(blpen, next_x, next_y, x_matrix + matrix_width, next_y);
			stop_y = verti_pos + lin_hight;
			for (hpos = 0; hpos < col_width.Length; hpos++)
			{
				stop_x = next_x;
				PrintPage.DrawLine(blpen, next_x, next_y, stop_x, stop_y);
				len = PrintPage.MeasureString(column_text[hpos], fren);
				if (column_alg[hpos] == (int) t_align.left)
				{
					col_l = next_x + 5;
				}
				else if (column_alg[hpos] == (int) t_align.center)
				{
					// Centring works like this: in an 85-wide column with text 25 wide, the text
					// starts 30 units from the column edge.
					col_l = next_x + (col_width[hpos] - (int) len.Width)/2;
				}
				else if (column_alg[hpos] == (int) t_align.right)
				{
					col_l = next_x + col_width[hpos] - (int) len.Width - 5;
				}
				PrintPage.DrawString(column_text[hpos], fren, blbr, col_l, textvpos);
				next_x += col_width[hpos];
			}
			stop_x = next_x;
			PrintPage.DrawLine(blpen, next_x, next_y, stop_x, stop_y);

			// The pen, brush and font are created for every row, so they are disposed here before
			// returning.
			blpen.Dispose();
            blbr.Dispose();
			fren.Dispose();
			return stop_y;
		}

		private static void print_matrix_border (Graphics PrintPage, int verti_pos)
		{
			Pen blpen = new Pen (black, 1);
			int next_x = x_matrix, next_y = verti_pos, stop_x, stop_y;
			stop_x = next_x + matrix_width;
			stop_y = next_y;
			PrintPage.DrawLine (blpen, next_x, next_y, stop_x, stop_y);
			blpen.Dispose();
		}

		/// <summary>
		/// Draws only the first three texts at the lab_stop widths, with no grid lines.
		/// column_text[3] is not drawn; it only switches the brush to red. Returns verti_pos + 20.
		/// </summary>
		private static int print_Faktor_line (Graphics PrintPage, int verti_pos, string[] column_text)
		{
			SolidBrush blbr = new SolidBrush (black);
			if (column_text[3] == "kritisch")
			{
				blbr.Color = red;
			}
			Font  fren    = new Font  ("Arial", 10);
			int   next_x  = x_matrix;
			int   next_y  = verti_pos;
			int   hpos    = 0;
			int   stop_y  = next_y;
 			SizeF len;
			int   col_l;
			len = PrintPage.MeasureString("Höhe", fren);
			int   textvpos = verti_pos + (faktlin_hight - (int) len.Height) / 2;

			stop_y = next_y + faktlin_hight;
			for (hpos = 0; hpos < lab_stop.Length; hpos++)
			{
				len = PrintPage.MeasureString(column_text[hpos], fren);
				if (lab_align[hpos] == (int) t_align.left)
				{
					col_l = next_x + left_marg;
				}
				else if (lab_align[hpos] == (int) t_align.center)
				{
					col_l = next_x + (lab_stop[hpos] - (int) len.Width) / 2;
				}
				else
				{
					// Every value other than 0 or 1 lands here and is right-aligned; in a 120-wide
					// column with text 60 wide, col_l is next_x + 55.
					col_l = next_x + lab_stop[hpos] - (int) len.Width - left_marg;
				}
				PrintPage.DrawString(column_text[hpos], fren, blbr, col_l, textvpos);
				next_x += lab_stop[hpos];
			}
			blbr.Dispose();
			fren.Dispose();
			return stop_y;
		}

		private static void print_label_border (Graphics PrintPage, int verti_pos)
		{
			Pen blpen = new Pen (black, 1);
			int next_x = x_matrix, next_y = verti_pos, stop_x, stop_y;
			stop_x = next_x + label_width;
			stop_y = next_y;
			PrintPage.DrawLine (blpen, next_x, next_y, stop_x, stop_y);
			blpen.Dispose();
		}
	}
}
