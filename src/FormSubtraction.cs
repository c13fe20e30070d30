/*
 * Lets a user enter and classify the answers to eight subtraction items in a modal grid dialog.
 * Stored results live in static arrays, with flag bits packed into each int. The constructor
 * copies them into a per-instance working array and splits the flags out. The paint handler draws
 * the grid, and mouse clicks and key presses edit the working copy. OK writes the copy back with
 * the flags packed in again, then rebuilds the error-category histogram and its sorted profile;
 * restore_Ergebnisse_Subtraction rebuilds the same statics from saved values through a temporary
 * instance.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;



namespace ZarekiR
{
	public class FormSubtraction : System.Windows.Forms.Form
	{
		// definitions  for data-encoding
		const int MV_bit = 0x0400;
		/// <summary>
		/// Bit 11 marks an item as not worked (KA), next to bit 10 (MV_bit) for loss of motivation;
		/// both lie above the 10-bit answer field, so they can be OR'd onto any answer up to 1023
		/// and masked off again.
		/// </summary>
		const int KA_bit = 0x0800;
		/// <summary>
		/// 1023 fills all ten answer bits and means "no answer yet"; typed answers have at most
		/// three digits (999), so they can never equal it.
		/// </summary>
		const int not_set = 0x03FF;

		// defintion of calculatioon test items and problem categories
		public const int n_test = 8;
		public const int f_categ = 50;

		/// <summary>
		/// Stored result per item: the plain answer or not_set, with MV_bit and KA_bit OR'd in by
		/// built_result_table or read back from saved data.
		/// </summary>
		public static int [] sub_result = {not_set, not_set, not_set, not_set, not_set, not_set, not_set, not_set};
		/// <summary>
		/// Per-item flags, static, so the toggles in the dialog write straight into them.
		/// </summary>
		public static bool [] motivations_verlust = new bool [n_test];
		public static bool [] unresolved_result = new bool [n_test];
		/// <summary>
		/// Count per error category, indexed by row of sub_result_table; fehler_statistik fills
		/// only indices 0..49, one count per matching row.
		/// </summary>
		public static int [] sub_histo = new int[f_categ + 1];
		/// <summary>
		/// sub_profil holds the nonzero histogram counts in descending order and sub_category the
		/// category index for each; readers should stop at the first zero count, since sub_category
		/// is not cleared.
		/// </summary>
		public static int [] sub_profil = new int[f_categ];
		public static int [] sub_category = new int[f_categ];

		/// <summary>
		/// Bit i is set when the saved value for item i equals its correct answer exactly, so a
		/// flagged item never counts as correct; set only in restore_Ergebnisse_Subtraction.
		/// </summary>
		public static int sub_correct = 0;

		private enum result_code { offen, richtig, falsch };

		/// <summary>
		/// X borders of the grid columns: item number ends at 50, expression at 110, answer at 150,
		/// explanation at 420, MV at 460, KA at 500.
		/// </summary>
		static int [] h_tabs = { 50, 110, 150, 420, 460, 500 };

		/// <summary>
		/// Text per error category, indexed by the row number returned by Fehler_category; entry 50
		/// is used when an answer matches no row.
		/// </summary>
		public static string [] subtractions_fehler = {
		/*0  */    "Ergebnis richtig", "Minus-1-Fehler", "Plus-1-Fehler",
		/*3  */    "Minus-10-Fehler", "Plus-10-Fehler", "Minus-11-Fehler", "Plus-11-Fehler",
		/*7  */    "Klappfehler Minuend kleiner", "Klappfehler Subtrahend größer",
		/*9  */    "Klappfehler Subtrahend größer", "Klappfehler Subtrahend kleiner",
		/*11 */    "Klappfehler Minuend größer", "Klappfehler Subtrahend kleiner",
		/*13 */    "Klappfehler einzelne Stellenwerte", "Klappfehler und Minus 1-Fehler",
		/*15 */    "Klappfehler und Plus 1-Fehler",
		/*16 */    "Klappfehler Rechenoperation", "Klappfehler Gesamtoperation",
		/*18 */    "Ziffernvertauschung Visualisierung", "Ziffernvertauschung und -1 Fehler",
		/*20 */    "Ziffernvertauschung und +1 Fehler",
		/*21 */    "Zahlendreher beim Minuenden", "Zahlendreher beim Subtrahenden",
		/*23 */    "Zahlendreher bei Minuend Subtrahend", "Zahlendreher und Kippfehler",
		/*25 */    "falsche Zuordnung Rechenoperation", "falsche Zuordnung des Stellenwertes",
		/*27 */    "falsche Zuordnung und -1-Fehler", "falsche Zuordnung und +1-Fehler",
		/*29 */    "falsche Zuordnung des Stellenwertes",
		/*30 */    "Ziffernwerte extra und Addition", "Ziffernwerte extra und Subtraktion",
		/*32 */    "Ziffernwerte extra, Minuend betr.", "Ziffernwerte extra Subtrahend betr.",
		/*34 */    "Ziffernwerte extra Subtrahend addi.", "Ziffernwerte extra Minuend addiert",
		/*36 */    "Stellenwerte extra + Klappf. ZE-ZE", "Stellenwerte extra + Klappf. ZE-ZE",
		/*38 */    "Stellenwerte extra + Klappf. ZE-E", "Stellenwerte extra + Klappf. ZE-E",
		/*40 */    "falsches Regelverständnis ZE-ZE",
		/*41 */    "falsches Regelverständnis ZE-E",
		/*42 */    "falsches Regelverständnis ZE-E",
		/*43 */    "Hörfehler",
		/*44 */    "Arbeitsgedächtnis - Klappfehler", "Arbeitsgedächtnis",
		/*46 */    "Arbeitsgedächtnis Einer Minuenden", "Arbeitsgedächtnis Einer Subtrahend",
		/*48 */    "Arbeitsgedächtnis Minuend betroffen",
		/*49 */    "Arbeitsgedächtnis Zehner Subtrahend",
		/*50 */    "sonstige Fehler"
		};

		/// <summary>
		/// Row r, column i is the answer that points to error r on item i, and -1 marks a category
		/// that has no such answer. Row 0 is the correct answers, e.g. column 0 is 17-5 = 12. The
		/// same answer can occur in several rows of one column: for item 0, the answer 2 appears in
		/// rows 3, 14, 28 and 48.
		/// </summary>
		static int [] sub_result_table = {
		// one row per error category, one column per item 4.9 ... 4.16
		/*  0 */    12,  8,  7, 13,  6, 13, 15,  7,
		/*  1 */    11,  7,  6, 12,  5, 12, 14,  6,
		/*  2 */    13,  9,  8, 14,  7, 14, 16,  8,
		/*  3 */     2, -1, -1,  3, -1,  3,  5, -1,
		/*  4 */    22, 18, 17, 23, 16, 23, 25, 17,
		/*  5 */     1, -1, -1,  2, -1,  2,  4, -1,
		/*  6 */    23, 19, 18, 24, 17, 24, 26, 18,
		/*  7 */     8,  0,  0,  7,  0,  7, 11,  7,
		/*  8 */     8,  0,  1,  5,  4,  0,  9, -1,
		/*  9 */    -1, -1, -1,  7, -1, -1, -1, -1,
		/* 10 */    -1, 12, 13, -1, 14, 27, 25, -1,
		/* 11 */    -1, 12, 13, 15, 16, 23, -1, 11,
		/* 12 */    -1, 12, 21, -1, -1, 17, -1, -1,
		/* 13 */     3,  1,  2,  4,  3,  4,  3,  7,
		/* 14 */     2,  0,  1,  3,  2,  3,  2,  6,
		/* 15 */     4,  2,  3,  5,  4,  5,  4,  8,
		/* 16 */    11,  9,  8, 14, 13,  4,  5,  7,
		/* 17 */    22, 20, 41, 25, 24, 37, 49, 29,
		/* 18 */    21, -1, -1, 31, -1, 31, 51, -1,
		/* 19 */    11, -1, -1, 21, -1, 21, 41, -1,
		/* 20 */    31, -1, -1, 41, -1, 41, 61, -1,
		/* 21 */    66, 35, 25, 85, 42, 40,  6, 70,
		/* 22 */    -1, -1, 47, -1, -1,  4, 39, -1,
		/* 23 */    -1, -1, 29, -1, -1, 31, 48, -1,
		/* 24 */    64, 33, 21, 83, 40, 36,  0, 68,
		/* 25 */    47, 54, 35, 59, 58,  4, 14,  7,
		/* 26 */    74, 45, 53, 95, 85,  4, 41,  7,
		/* 27 */     0,  2,  5,  1,  4,  0,  6,  4,
		/* 28 */     2,  4,  7,  3,  6,  1,  8,  6,
		/* 29 */     1,  3,  6,  2,  5,  0,  7,  5,
		/* 30 */     3,  1,  2,  6,  3,  4,  3,  7,
		/* 31 */     1,  3,  4,  2,  5,  2,  5,  7,
		/* 32 */    -1, -1,  3,  4,  1,  8, 13,  1,
		/* 33 */    -1, -1,  6, -1, -1,  5, 18,  8,
		/* 34 */    -1, -1, 17, -1, -1, 12, 27,  1,
		/* 35 */    -1, -1, 14, -1, -1, 15, 22,  8,
		/* 36 */    -1, -1, 13, -1, -1, 13, 25,  7,
		/* 37 */    -1, -1, 17, -1, -1,  7, 15,  0,
		/* 38 */    -1, 12, -1, -1, 14, -1, -1, -1,
		/* 39 */    -1, -1, -1, 49, 15, -1, -1, -1,
		/* 40 */     3,  1,  2,  4,  3,  4,  3,  7,
		/* 41 */    55, 44, -1, 94, 51, -1, -1, -1,
		/* 42 */    -1, -1, -1, 49, 15, -1, -1, -1,
		/* 43 */    65, 34, 46, 84, 41, -1, 48, 69,
		/* 44 */    -1, 12, 33,  0, 14, 27, 45, 13,
		/* 45 */     8,  0,  1,  5,  4,  7,  9,  0,
		/* 46 */     5,  4,  3,  4,  1,  8, 13,  0,
		/* 47 */    -1, -1, 14, -1, -1, 15, 22,  8,
		/* 48 */     2,  2, 13,  3,  4,  7, 15,  7,
		/* 49 */    -1, -1, 17, -1, -1, 23, 25, 17
		};

		/// <summary>
		/// Set only while restoring saved results.
		/// </summary>
		public static int motivationsverlust_count = 0, unresolved_count = 0;

		/// <summary>
		/// Working copy of sub_result with the flag bits stripped; every edit and all drawing use
		/// it until OK copies it back.
		/// </summary>
		private int [] work_result = new int [n_test];

		/// <summary>
		/// Pairs of item label and expression, read two at a time per grid row.
		/// </summary>
		private string [] text_matrix_sub = 
		{
			"4.9", "17-5", "4.10", "14-6", "4.11", "24-17", "4.12", "19-6", 
			"4.13", "15-9", "4.14", "25-12", "4.15", "32-17", "4.16", "18-11"
		};

		/// <summary>
		/// Row height and top of the first item row; the defaults are replaced on every paint, and
		/// click hit-testing uses the last painted values.
		/// </summary>
		private int l_dist = 40;
		private int y0_line = 40;
		private int tab_rand = 10;
		/// <summary>
		/// One header row plus one row per item.
		/// </summary>
		private int tab_lines = n_test + 1;
		private int left_off = 10;
		private int sub_len = subtractions_fehler.Length;

		Color white = Color.FromArgb(0xff, 0xff, 0xff);
		Color grid_color = SystemColors.Menu; 
		Color hilight = SystemColors.GradientActiveCaption; 
		Color text_color = SystemColors.MenuText; 

		/// <summary>
		/// 1-based row of the answer cell being edited, 0 when none is open; dig_count is how many
		/// more digits may be typed into it.
		/// </summary>
		private int result_line;
		private int dig_count;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// Builds the dialog from the current stored results.
		/// </summary>
		public FormSubtraction()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Edits go to the working copy; flags are split off next, so the order matters.
			sub_result.CopyTo(work_result, 0);

			// Also resets both static flag arrays from the stored values, discarding any flags
			// left from a dialog closed with Cancel.
			built_Motivation_table();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The completeness check reads only the working area, so sub_result stays as it was
			// while the check keeps the dialog open, and Cancel still discards the edits.
			if (examine_unchecked() > 0)
			{
				MessageBox.Show("Einträge unvollständig!",
					"Zareki-R", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// copy the results from working area to main array
			work_result.CopyTo(sub_result, 0);

			// Flags are OR'd into the plain answers just copied.
			built_result_table();

			// Uses work_result, which still holds the plain answers without flag bits.
			fehler_statistik();

			built_sub_profile();

			this.DialogResult = DialogResult.OK;
			this.Close();	
		}

		/// <summary>
		/// Packs the per-item flags into sub_result, e.g. an answer of 8 with MV set is stored as 8
		/// | 1024 = 1032.
		/// </summary>
		void built_result_table()
		{
			for (int i = 0; i < sub_result.Length; i++)
			{
				if (motivations_verlust[i])
				{
					sub_result[i] |= MV_bit;
				}
				if (unresolved_result[i])
				{
					sub_result[i] |= KA_bit;
				}
			}
		}


		/// <summary>
		/// Splits the flag bits from each working value into the static flag arrays and leaves the
		/// plain answer, e.g. 1032 becomes 8 with MV set.
		/// </summary>
		void built_Motivation_table()
		{
			for (int i = 0; i < work_result.Length; i++)
			{
				motivations_verlust[i] = false;
				if ((work_result[i] & MV_bit) == MV_bit)
				{
					work_result[i] &= ~MV_bit;
					motivations_verlust[i] = true;
				}
				unresolved_result[i] = false;
				if ((work_result[i] & KA_bit) == KA_bit)
				{
					work_result[i] &= ~KA_bit;
					unresolved_result[i] = true;
				}
			}
		}

		void insert_fehler_codes()
		{
			for (int i = 0, j = 3; i < work_result.Length; i++)
			{
				if (work_result[i] > 0)
				{
					text_matrix_sub[j] = work_result[i].ToString() ;
				}
				j += 6;
			}
		}

		
		

		/// <summary>
		/// Counts items with no answer and neither flag; an item marked KA or MV counts as complete
		/// even without an answer.
		/// </summary>
		int examine_unchecked()
		{
			int i = 0, i_count = 0;

			for ( ; i < work_result.Length; i++)
			{
				if (work_result[i] == not_set && 
					!motivations_verlust[i] && !unresolved_result[i])
				{
					i_count++;
				}
			}

			return i_count;
		}

		/// <summary>
		/// Walks down column rechnung_nr in steps of 8 and returns the first row whose value equals
		/// ergebnis. counter has already moved one row past the match, hence the -1; e.g. item 0,
		/// answer 11 matches at index 8, counter becomes 16, and 16/8-1 = 1. With no match it
		/// returns 400/8 = 50, the catch-all category.
		/// </summary>
		int Fehler_category(int rechnung_nr, int ergebnis)
		{
			bool found = false;

			int counter = rechnung_nr;
		    int vskip = work_result.Length;
			int category = sub_result_table.Length/vskip;

			while(counter < sub_result_table.Length & !found)
			{
				found = sub_result_table[counter] == ergebnis;
				counter += vskip;
			}

			if (found)
			{
				category = counter/vskip - 1;
			}

			return category;

		}


		/// <summary>
		/// Unlike Fehler_category, collects every matching row, writes the row numbers into
		/// fail_profile from index 0, and returns how many it found. A value that matches no row,
		/// such as not_set, gives 0.
		/// </summary>
		int examine_Fehler_category(int rechnung_nr, int ergebnis, ref int [] fail_profile)
		{
			int counter = rechnung_nr;
		    int vskip = work_result.Length;
			int categ_count = 0;

			while(counter < sub_result_table.Length)
			{
				if (sub_result_table[counter] == ergebnis)
				{
					int fehler_kat = counter/vskip;
					fail_profile[categ_count] = fehler_kat;
					categ_count++;
				}
				counter += vskip;
			}

			return categ_count;

		}



		/// <summary>
		/// Maps an answer to the text of its first matching category.
		/// </summary>
		string Fehler_bezeichnung(int rechnung_nr, int ergebnis)
		{
			int categ = Fehler_category(rechnung_nr, ergebnis);

			string fbez = subtractions_fehler[categ];

			return fbez;
		}

		/// <summary>
		/// Rebuilds the histogram from scratch: every category that an item's answer matches gets
		/// one count per item, so a correct answer adds to category 0 and ambiguous answers add to
		/// several categories.
		/// </summary>
		void fehler_statistik()
		{
			System.Array.Clear(sub_histo, 0, sub_histo.Length);

			// Scratch buffer reused across items; slots are zeroed after use.
			int [] fail_profile = new int[12];

			for (int i = 0; i < work_result.Length; i++)
			{
				int profil_count = examine_Fehler_category(i, 
					work_result[i], ref fail_profile);
				for (int j = 0; j < profil_count; j++)
				{
					int fehler_kat = fail_profile[j];
					sub_histo[fehler_kat]++;
					fail_profile[j] = 0;
				}
			}

		}


		/// <summary>
		/// Sums the histogram counts of the categories listed in the first arr_size entries of
		/// merge_define, skipping any category that occurred only once.
		/// </summary>
		public static int count_mischgruppe(int [] merge_define, int arr_size)
		{
			int base_pos = 0, occur_count = 0;
			for ( ; base_pos < arr_size; base_pos++)
			{
				if (sub_histo[merge_define[base_pos]] > 1)
				{
					occur_count += sub_histo[merge_define[base_pos]];
				}
			}
			return occur_count;
		}


		/// <summary>
		/// Draws one category text in the cell between h_tabs[3] and h_tabs[4].
		/// </summary>
		void Show_Fehler_text(Graphics CliWin, int n_line)
		{
			int x = h_tabs[3] + tab_rand;
			int y = y0_line + n_line * l_dist;
			int dx = h_tabs[4] - x;
			int dy = l_dist;

			int rechen_erg = work_result[n_line];

			string fehler_text = "keine Angabe"; ;

			if (rechen_erg != not_set)
			{
				fehler_text = Fehler_bezeichnung(n_line, rechen_erg);
			}

			DrawText_left(CliWin, fehler_text, x, y, dx, dy, text_color);
		}

		/// <summary>
		/// Paints the answer column: a cell is highlighted when its item is marked KA or its answer
		/// is neither missing nor correct, and a missing answer is shown as "__".
		/// </summary>
		void fill_result_column(Graphics CliWin, Color text_color)
		{
			SolidBrush form_brush = new SolidBrush(hilight);

			int i = 0;
			int x = h_tabs[1];
			int y = y0_line;
			int dx = (h_tabs[2] - x);

			Rectangle cell = new Rectangle(x + 1, y + 1,
				dx - 2, l_dist - 2);

			for ( ; i < tab_lines -1; i++)
			{
				cell.Y = y + 1;
				form_brush.Color = hilight;
				int calc_entry = work_result[i];
				// KA keeps the highlight whatever the cell holds.
				if (!unresolved_result[i])
				{
					if (calc_entry == not_set || calc_entry == sub_result_table[i])
					{
						form_brush.Color = white;
					}
				}
				CliWin.FillRectangle(form_brush, cell);

				string rechen_erg = "__";
				if (calc_entry != not_set)
				{
					rechen_erg = calc_entry.ToString();
				}
				DrawText_centered(CliWin, rechen_erg,
					x, y, dx, l_dist, text_color);
				y += l_dist;
			}
			form_brush.Dispose();
		}

		/// <summary>
		/// Paints the MV column, highlighting rows whose motivation flag is set.
		/// </summary>
		void fill_motivation_column(Graphics CliWin, Color text_color)
		{
			int i = 0;
			int x = h_tabs[3];
			int y = y0_line;
			int dx = (h_tabs[4] - x);

			for ( ; i < tab_lines -1; i++)
			{
				Color check_col = white;
				if (motivations_verlust[i])
				{
					check_col = hilight;
				}
				Rectangle cell = new Rectangle(x + 1, y + 1,
					dx - 2, l_dist - 2);

				SolidBrush form_brush = new SolidBrush(check_col); 
				CliWin.FillRectangle(form_brush, cell);
				form_brush.Dispose();
				DrawText_centered(CliWin, "MV",
					x, y, dx, l_dist, text_color);
				y += l_dist;
			}

		}


		/// <summary>
		/// Paints the KA column the same way from the unresolved flags.
		/// </summary>
		void fill_unresolved_result(Graphics CliWin, Color text_color)
		{
			int i = 0;
			int x = h_tabs[4];
			int y = y0_line;
			int dx = (h_tabs[5] - x);

			for ( ; i < tab_lines -1; i++)
			{
				Color check_col = white;
				if (unresolved_result[i])
				{
					check_col = hilight;
				}
				Rectangle cell = new Rectangle(x + 1, y + 1,
					dx - 2, l_dist - 2);

				SolidBrush form_brush = new SolidBrush(check_col);
				CliWin.FillRectangle(form_brush, cell);
				form_brush.Dispose();
				DrawText_centered(CliWin, "KA",
					x, y, dx, l_dist, text_color);
				y += l_dist;
			}

		}


		/// <summary>
		/// Writes the first matching category text for each row, or "keine Angabe" for a missing
		/// answer.
		/// </summary>
		void fill_explication_column(Graphics CliWin, Color text_color)
		{
			string fehler_text = "keine Angabe"; ;

			int i = 0, rechen_erg;

			int x = h_tabs[2] + left_off;
			int y = y0_line;
			int dx = h_tabs[3] - x;

			for ( ; i < tab_lines -1; i++)
			{
				rechen_erg = work_result[i];
				if (rechen_erg == not_set)
				{
					fehler_text = "keine Angabe";
				}
				else
				{
					fehler_text = Fehler_bezeichnung(i, rechen_erg);
				}
				DrawText_left(CliWin, fehler_text,
					x, y, dx, l_dist, text_color);
				y += l_dist;
			}
		}


		/// <summary>
		/// Paint handler; it also sets l_dist and y0_line, which the click and edit code rely on.
		/// With the fixed numbers, y_bottom = 428-8-63-10 = 347 and l_dist = (347-20)/9 = 36. The
		/// first line is at 63+4+10+36+10 = 123, and lines are drawn at 123, 159 … 411, giving
		/// eight item rows.
		/// </summary>
		private void Draw_Form_subtraction(object sender,
						System.Windows.Forms.PaintEventArgs e)
		{

			Graphics CliWin = e.Graphics;

			int x_left = 4;
			// The grid starts below the 63-pixel-high instruction label.
			int y_top = 63;
			int x_right = h_tabs[h_tabs.Length -1];
			int y_bottom = 428 - 2 * x_left - y_top - 10;

			Rectangle panel = new Rectangle(x_left, y_top + x_left,
				x_right, y_bottom);
			Pen pen = new Pen(white, 1);
			SolidBrush form_brush = new SolidBrush(white);

		    CliWin.DrawRectangle(pen, panel);
			CliWin.FillRectangle(form_brush, panel);
			form_brush.Dispose();
			pen.Dispose();

			pen = new Pen(grid_color, 2);

			l_dist = (y_bottom - 2 * tab_rand)/tab_lines;

			int help_y = y_top + x_left + tab_rand + l_dist + 10;
			y0_line = help_y;
			while (help_y < 428 - x_left)
			{
				CliWin.DrawLine(pen, tab_rand, help_y, x_right, help_y);
				help_y += l_dist;
			}
		
			// help_y has already stepped one row past the last drawn line.
			int yu_line = help_y - l_dist;

			CliWin.DrawLine(pen, tab_rand, y0_line, tab_rand, yu_line);


			for (int i = 0; i < h_tabs.Length; i++)
			{
				// Only the border at h_tabs[1] reaches up into the header row.
				if (i == 1)
				{
					CliWin.DrawLine(pen, h_tabs[i], y0_line - l_dist, h_tabs[i], yu_line);
				}
				else
				{
					CliWin.DrawLine(pen, h_tabs[i], y0_line, h_tabs[i], yu_line);
				}
			}
			pen.Dispose();

			int x = h_tabs[1];
			int y = y0_line - l_dist;
			int dx = x - tab_rand;
			int dy = l_dist;
			DrawText_right(CliWin, "Aufgabe",
				tab_rand, y, dx - tab_rand, dy, text_color);
			DrawText_left(CliWin, "Rechenergebnis",
				x + tab_rand, y, dx, dy, text_color);
			dx = h_tabs[4] - x - tab_rand;
			// The legend starts 150 pixels to the right of the answer column's left border and
			// sits above the header row.
			DrawText_left(CliWin, "MV = Motivationsverlust",
				x + tab_rand + 150, y - 20, dx - tab_rand, dy, text_color);
			DrawText_left(CliWin, "KA = Aufgabe nicht gerechnet",
				x + tab_rand + 150, y, dx - tab_rand, dy, text_color);


			for (int i = 0, j = 0; i < tab_lines - 1 ; i++)
			{
				x = tab_rand;
				y += l_dist;
				dx = h_tabs[0] - x;
				DrawText_centered(CliWin, text_matrix_sub[j],
					x, y, dx, dy, text_color);
				x += dx;
				dx = h_tabs[1] - x;
				DrawText_centered(CliWin, text_matrix_sub[j + 1],
					x, y, dx, dy, text_color);
				j += 2;
			}

			// Columns are drawn after the grid so that the cell fills, inset by one pixel, leave
			// the grid lines visible.
			fill_result_column(CliWin, text_color);

			fill_explication_column(CliWin, text_color);

			fill_motivation_column(CliWin, text_color);

			fill_unresolved_result(CliWin, text_color);

		}


		/// <summary>
		/// Centres the text in the box by its measured size; integer truncation can shift it by a
		/// pixel. A new font and brush are made and disposed on each call.
		/// </summary>
		void DrawText_centered(Graphics CliWin, string Text, 
			int x, int y, int dx, int dy, Color color)
		{
			Font form_font = new Font("Arial", 10, FontStyle.Regular,
				GraphicsUnit.Point);

			SizeF size = CliWin.MeasureString(Text, form_font);

			int form_x = x + (dx - (int) size.Width)/2;
			int form_y = y + (dy - (int) size.Height)/2;

			SolidBrush form_brush = new SolidBrush(color);

			CliWin.DrawString(Text, form_font, form_brush,
				form_x, form_y);

			form_brush.Dispose();
			form_font.Dispose();
		}


		/// <summary>
		/// Same as DrawText_centered but anchored at the box's left edge, centred only vertically.
		/// </summary>
		void DrawText_left(Graphics CliWin, string Text, 
			int x, int y, int dx, int dy, Color color)
		{
			Font form_font = new Font("Arial", 10, FontStyle.Regular,
				GraphicsUnit.Point);

			SizeF size = CliWin.MeasureString(Text, form_font);

			int form_x = x;
			int form_y = y + (dy - (int) size.Height)/2;

			SolidBrush form_brush = new SolidBrush(color);

			CliWin.DrawString(Text, form_font, form_brush,
				form_x, form_y);

			form_brush.Dispose();
			form_font.Dispose();
		}


		/// <summary>
		/// Right-aligns the text so that it ends at x + dx.
		/// </summary>
		void DrawText_right(Graphics CliWin, string Text, 
			int x, int y, int dx, int dy, Color color)
		{
			Font form_font = new Font("Arial", 10, FontStyle.Regular,
				GraphicsUnit.Point);

			SizeF size = CliWin.MeasureString(Text, form_font);

			int form_x = x + dx - (int) size.Width;
			int form_y = y + (dy - (int) size.Height)/2;

			SolidBrush form_brush = new SolidBrush(color);

			CliWin.DrawString(Text, form_font, form_brush,
				form_x, form_y);

			form_brush.Dispose();
			form_font.Dispose();
		}


		/// <summary>
		/// Flips the MV flag of one row and repaints only that cell.
		/// </summary>
		void Toggle_Motivations_Verlust(Graphics CliWin, int n_line)
		{
			Color check_col = white;
			if (motivations_verlust[n_line])
			{
				motivations_verlust[n_line] = false;
			}
			else
			{
				motivations_verlust[n_line] = true;
				check_col = hilight;
			}
			int x = h_tabs[3];
			int y = y0_line + n_line * l_dist;
			int dx = h_tabs[4] - x;

			Rectangle cell = new Rectangle(x + 1, y + 1,
				dx - 2, l_dist - 2);

			SolidBrush form_brush = new SolidBrush(check_col); 
			CliWin.FillRectangle(form_brush, cell);
			form_brush.Dispose();

			DrawText_centered(CliWin, "MV",
				x, y, dx, l_dist, text_color);
		}

		/// <summary>
		/// Flips the KA flag; setting it also clears the row's answer to not_set. The answer cell
		/// and the KA cell are both filled in the new colour, and "__" is written into the answer
		/// cell.
		/// </summary>
		void Toggle_unresolved_result(Graphics CliWin, int n_line)
		{
			Color check_col = white;
			if (unresolved_result[n_line])
			{
				unresolved_result[n_line] = false;
			}
			else
			{
				unresolved_result[n_line] = true;
				check_col = hilight;
				work_result[n_line] = not_set;
			}
			int x = h_tabs[1];
			int y = y0_line + n_line * l_dist;
			int dx = h_tabs[2] - x;

			Rectangle cell = new Rectangle(x + 1, y + 1,
				dx - 2, l_dist - 2);

			SolidBrush form_brush = new SolidBrush(check_col); 
			CliWin.FillRectangle(form_brush, cell);

			DrawText_centered(CliWin, "__",
				x, y, dx, l_dist, text_color);

			x = h_tabs[4];
			dx = h_tabs[5] - x;

			cell = new Rectangle(x + 1, y + 1,
				dx - 2, l_dist - 2);

			CliWin.FillRectangle(form_brush, cell);
			form_brush.Dispose();

			DrawText_centered(CliWin, "KA",
				x, y, dx, l_dist, text_color);

		}


		/// <summary>
		/// Opens the answer cell for editing with a thick frame. An empty cell is prefilled with
		/// the correct answer from row 0 of the table, so clicking and pressing Enter records a
		/// correct result.
		/// </summary>
		void Set_result_focus(Graphics CliWin, int n_line)
		{
			int x = h_tabs[1];
			int y = y0_line + n_line * l_dist;
			int dx = h_tabs[2] - x;

            Rectangle com_cell = new Rectangle(x + 1, y + 1,
				dx - 2, l_dist - 2);

			SolidBrush form_brush = new SolidBrush(white); 
			CliWin.FillRectangle(form_brush, com_cell);
			form_brush.Dispose();

			com_cell.X += 2;
			com_cell.Y += 2;
			com_cell.Height -= 4;
			com_cell.Width -= 4;
			
			Pen pen = new Pen(hilight, 4); 
			CliWin.DrawRectangle(pen, com_cell);
			pen.Dispose();

			int rechen_erg = work_result[n_line];

			if (rechen_erg == not_set)
			{
				rechen_erg = sub_result_table[n_line];
				work_result[n_line] = rechen_erg;
			}
			DrawText_centered(CliWin, rechen_erg.ToString(), x, y, dx, l_dist, text_color);
		}

		void show_explication_column(Graphics CliWin, int i_line)
		{
			string fehler_text = "keine Angabe"; ;

			int x = h_tabs[2] + left_off;
			int y = y0_line + i_line * l_dist;
			int dx = h_tabs[3] - x;

			Rectangle cell = new Rectangle(x + 1, y + 1,
				dx - 2, l_dist - 2);

			SolidBrush form_brush = new SolidBrush(white);

			CliWin.FillRectangle(form_brush, cell);

			form_brush.Dispose();

			int rechen_erg = work_result[i_line];

			if (rechen_erg != not_set)
			{
				fehler_text = Fehler_bezeichnung(i_line, rechen_erg);
			}

			DrawText_left(CliWin, fehler_text, x, y, dx, l_dist, text_color);
		}

		/// <summary>
		/// Closes the open edit, if any: it repaints the answer cell with the usual highlight rule,
		/// refreshes the explanation text and clears the edit state. Returns at once when no cell
		/// is open.
		/// </summary>
		void Reset_result_focus(Graphics CliWin)
		{
			if (result_line == 0) return;

			result_line--;
			Color frame_col = hilight;

			int x = h_tabs[1];
			int y = y0_line + result_line * l_dist;
			int dx = h_tabs[2] - x;

			Rectangle com_cell = new Rectangle(x + 1, y + 1,
				dx - 2, l_dist - 2);

			int rechen_erg = work_result[result_line];

			if (rechen_erg == not_set || 
				rechen_erg == sub_result_table[result_line])
			{
				frame_col = white;
			}
			SolidBrush form_brush = new SolidBrush(frame_col);

			CliWin.FillRectangle(form_brush, com_cell);

			form_brush.Dispose();

			string ergebnis = "__";

			if (rechen_erg != not_set)
			{
				ergebnis = rechen_erg.ToString();
			}

			DrawText_centered(CliWin, ergebnis, x, y, dx, l_dist, text_color);

			// update explication fiel
			show_explication_column(CliWin, result_line);

			result_line = 0;
			dig_count = 0;
		}

		/// <summary>
		/// Click handler that hit-tests rows and columns against the geometry of the last paint.
		/// The loop leaves i_cell one past the first border to the right of the click. For example,
		/// x = 130 stops at h_tabs[2] = 150, so i_cell becomes 3, the answer column; 5 is MV
		/// (420–460) and 6 is KA (460–500). Any open edit is closed first.
		/// </summary>
		private void FormSubtraction_Click(object sender, System.EventArgs e)
		{
			// The form's Click event supplies MouseEventArgs for a mouse click, which this cast
			// depends on.
			MouseEventArgs me = (MouseEventArgs) e;
			int mouse_x = me.X;
			int mouse_y = me.Y - y0_line;

			if (mouse_y < 0) return;

			int i_line = mouse_y/l_dist;

			if (i_line >= work_result.Length) return;

			int i_cell = 1;
			int i_max = h_tabs.Length;
			bool found = false;

			for ( ; i_cell < i_max && !found; i_cell++)
			{
				if (mouse_x < h_tabs[i_cell])
				{
					found = true;
				}
			}
			// outside active field
			if (!found) return;

			Graphics CliWin = this.CreateGraphics();

			Reset_result_focus(CliWin);

			if (i_cell == 3)
			{
				Set_result_focus(CliWin, i_line);
				result_line = i_line + 1;
				// The first typed digit replaces the prefilled value, and up to three digits are
				// accepted.
				dig_count = 3;
			}
			else if (i_cell == 5)
			{
				Toggle_Motivations_Verlust(CliWin, i_line);
			}
			if (i_cell == 6)
			{
				Toggle_unresolved_result(CliWin, i_line);
				// result_line was already cleared above, so the explanation is refreshed
				// explicitly.
				Reset_result_focus(CliWin);
				show_explication_column(CliWin, i_line);
			}
			
			CliWin.Dispose();
		}

		/// <summary>
		/// Edits the open answer cell: Backspace clears the answer and closes the edit, and digits
		/// are appended. Typing 1 then 2 gives 0*10+1 = 1 and then 1*10+2 = 12.
		/// </summary>
		private void FormSubtraction_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{

			char key_nr = e.KeyChar;
			
			if (result_line == 0) return;

			int r_line = result_line -1;

			Graphics CliWin = this.CreateGraphics();

			if (key_nr == 8)
			{
				work_result[r_line] = not_set;
				dig_count = 3;
				Reset_result_focus(CliWin);
			}
			else
			{
				// char is unsigned, so any key below '0' wraps to a large value and fails the
				// range check just like letters do.
				key_nr -= (char) 0x30;

				if (key_nr < 0 || key_nr > 9)
				{
					CliWin.Dispose();
					return;
				}

				if (dig_count == 0)
				{
					CliWin.Dispose();
					return;
				}

				// The first digit starts from 0 and does not append to the prefilled value.
				if (dig_count == 3) work_result[r_line] = 0;

			    int in_wert = work_result[r_line]*10 + key_nr; 

				work_result[r_line] = in_wert;
				dig_count--;
				Set_result_focus(CliWin, r_line);
			}
			CliWin.Dispose();
			e.Handled = true;

		}


		/// <summary>
		/// Clears all stored answers and their flag bits; the flag arrays are rebuilt from these
		/// values when the next dialog is constructed.
		/// </summary>
		public static void FormSubtraction_Reset()
		{
			for (int i = 0; i < sub_result.Length; i++)
			{
				sub_result[i] = not_set;
			}
		}


		/// <summary>
		/// Insertion sort of the nonzero histogram entries into descending order of count. Because
		/// the comparison is strict, equal counts keep ascending category order. For example,
		/// counts 3 at 0, 1 at 1 and 1 at 13 give profile 3,1,1 with categories 0,1,13.
		/// </summary>
		void built_sub_profile()
		{
			System.Array.Clear(sub_profil, 0, sub_profil.Length);
			int max_pos = sub_histo.Length;
			int pos = 0, profil_len = 0;
			for (int j = 0; profil_len < sub_profil.Length; j++)
			{
				while (j < max_pos && sub_histo[j] == 0) j++;

				if (j == max_pos) return;

				int fehler_freq = sub_histo[j];

				// insert the new value at postion j
				pos = profil_len;
				bool search_insert = true;
				while (pos > 0 && search_insert != false)
				{
					// go on until you find a smaller one
					// and always move the others one up
					if (fehler_freq > sub_profil[pos - 1])
					{
						sub_profil[pos] = sub_profil[pos - 1];
						sub_category[pos] = sub_category[pos - 1];
						pos--;
					}
					else
					{
						search_insert = false;
					}
				}
				// here fill in the new values at position j
				sub_profil[pos] = fehler_freq;
				sub_category[pos] = j;
				profil_len++;
			}

		}


		/// <summary>
		/// Loads saved values into sub_result and recomputes the statics. A temporary form is
		/// needed because the statistics code reads an instance's work_result. arrAddResult needs
		/// at least eight entries whose text parses as an int, or int.Parse throws.
		/// </summary>
		public static void restore_Ergebnisse_Subtraction(ArrayList arrAddResult)
		{
			FormSubtraction temp =  new FormSubtraction();
			motivationsverlust_count = 0;

			unresolved_count = 0;

			sub_correct = 0;

			int arr_len = sub_result.Length;
			for (int i = 0; i < arr_len; i++)
			{
				int wert = int.Parse(arrAddResult[i].ToString());
				sub_result[i] = wert;
				// Compares the raw value, so any flag bit makes this false.
				if (wert == sub_result_table[i])
				{
					sub_correct |= 1<<i;
				}
				motivations_verlust[i] = false;
				if ((wert & MV_bit) == MV_bit)
				{
					wert &= ~MV_bit;
					motivations_verlust[i] = true;
					motivationsverlust_count++;
				}
				unresolved_result[i] = false;
				if ((wert & KA_bit) == KA_bit)
				{
					wert &= ~KA_bit;
					unresolved_result[i] = true;
					unresolved_count++;
				}
				temp.work_result[i] = wert;
			}
			temp.fehler_statistik();
			temp.built_sub_profile();
			temp.Dispose();
		}




		/// <summary>
		/// Same sort as built_sub_profile, usable without an instance, from whatever sub_histo
		/// currently holds.
		/// </summary>
		public static void update_sub_profile()
		{
			System.Array.Clear(sub_profil, 0, sub_profil.Length);
			int max_pos = sub_histo.Length;
			int pos = 0, profil_len = 0;
			for (int j = 0; profil_len < sub_profil.Length; j++)
			{
				while (j < max_pos && sub_histo[j] == 0) j++;

				if (j == max_pos) return;

				int fehler_freq = sub_histo[j];

				// insert the new value at postion j
				pos = profil_len;
				bool search_insert = true;
				while (pos > 0 && search_insert != false)
				{
					// go on until you find a smaller one
					// and always move the others one up
					if (fehler_freq > sub_profil[pos - 1])
					{
						sub_profil[pos] = sub_profil[pos - 1];
						sub_category[pos] = sub_category[pos - 1];
						pos--;
					}
					else
					{
						search_insert = false;
					}
				}
				// here fill in the new values at position j
				sub_profil[pos] = fehler_freq;
				sub_category[pos] = j;
				profil_len++;
			}
		}


		/// <summary>
		/// Enter or Return closes the open answer edit and is consumed. Without an open edit, and
		/// for other keys, the method returns false and does nothing else.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg,
			Keys keyData)
		{
			int r_line = result_line;

			if (r_line == 0) return false;


			if (keyData == Keys.Enter || keyData == Keys.Return)
			{
				Graphics CliWin = this.CreateGraphics();
				Reset_result_focus(CliWin);
				CliWin.Dispose();
				return true;
			}


			return false;

		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// KeyPreview lets the form see the key presses that FormSubtraction_KeyPress handles. The
		/// label's 63-pixel height and the buttons placed below y 411 match the geometry used by
		/// the paint handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.label17 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label17
			// 
			this.label17.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.label17.Font = new System.Drawing.Font("Arial", 11.25F,
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
				((System.Byte)(0)));
			this.label17.ForeColor = System.Drawing.Color.DarkBlue;
			this.label17.Location = new System.Drawing.Point(0, 0);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(508, 63);
			this.label17.TabIndex = 18;
			this.label17.Text = "Geben Sie bitte die Ergebnisse ein. Der Rohwert wird automatisch berechnet.";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(320, 423);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 35);
			this.btnCancel.TabIndex = 82;
			this.btnCancel.Text = "&Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(214, 423);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 35);
			this.btnOK.TabIndex = 81;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// FormSubtraction
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Menu;
			this.ClientSize = new System.Drawing.Size(508, 464);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label17);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Name = "FormSubtraction";
			this.Text = "Auswertung Subtraktion";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Draw_Form_subtraction);
			this.Click += new System.EventHandler(this.FormSubtraction_Click);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormSubtraction_KeyPress);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
