/*
 * Runs the main window, whose pages are all built in code: test persons, examiners and tests are
 * stored and listed through the IO classes, and a chosen test is evaluated, its flow chart drawn
 * and its result printed. Selecting a person sets static_data.Testperson_ref and keeps that row's
 * birth date and name. _SaveTest joins these with the examiner and the Test page into one flat
 * record and a Zarekitest. It also reads the static answers of the addition and subtraction
 * dialogs, then resets them. Evaluation fills the result list and sets a flag that the flow chart
 * and printing wait for, while settings travel between the settings page, static_data and
 * CAppSettings as 19 integers whose order loading and saving must share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZarekiR
{
	/// <summary>
	/// Main window: test persons and examiners, test entry, the result pages that the engine
	/// writes to, the flow chart, printing and settings.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by Program for /E and /T: only then the page "Engine" is shown.
		/// </summary>
		public static bool engine_view = false;
		/// <summary>
		/// The program is unlicensed; nothing sets another name.
		/// </summary>
		public static string User_name = "no entry";
		internal int head_size = 0;

		/// <summary>
		/// Subtests 1, 2, 3, 4a, 4b, 4c, 5, 6a, 6b, 7a, 7b, 8, 9, 10, 11, 12 and the extra scores
		/// 6a1, 6a2, 6b1, 6b2: record fields 8 to 27.
		/// </summary>
		static string [] arrRohwertNamen = {
			"1", "2", "3", "4a", "4b", "4c", "5", "6a", "6b", "7a",
			"7b", "8", "9", "10", "11", "12", "6a1", "6a2", "6b1", "6b2" };
		/// <summary>
		/// Upper limit of each raw score, index for index with arrRohwertNamen; each becomes the
		/// Maximum of its field and appears in its caption, and _Zahl clamps typed text to it.
		/// </summary>
		static int [] arrRohwertMax = { 5, 4, 8, 8, 8, 6, 8, 6, 12, 12, 12, 8, 5, 6, 6, 8, 3, 3, 6, 6 };
		/// <summary>
		/// Captions of the 20 checkboxes of subtest 1, stored as True or False in record fields 28
		/// to 47, right after the 20 raw scores.
		/// </summary>
		static string [] arrSubtest1Namen = {
			"Verbale Zählsequenz {1,...,10}", "Verbale Zählsequenz {21,...,30}", "Verbale Zählsequenz {10,...,20}",
			"Verbale Zählsequenz von 11-18", "Verbale Zählsequenz von 101 bis 107",
			"Korrespondenz Zeigen {3:3}", "Korrespondenz Zeigen {4:4}", "Korrespondenz Zeigen {5:5}",
			"Korrespondenz Zeigen {6:6}", "Korrespondenz Zeigen {7:7}",
			"Zeige-Sequenz {3}", "Zeige-Sequenz {3,4}", "Zeige-Sequenz {3,4,5}",
			"Zeige-Sequenz {3,4,5,6}", "Zeige-Sequenz {3,4,5,6,7}",
			"Geschriebene Zahl {5}", "Geschriebene Zahl {9}", "Geschriebene Zahl {13}",
			"Geschriebene Zahl {15}", "Geschriebene Zahl {27}" };
		/// <summary>
		/// Record fields 48 to 64, in the order the engine reads them. Index 8 has no field in
		/// Zarekitest.
		/// </summary>
		static string [] arrVerhaltenNamen = {
			"Schlechtes Instruktionsverständnis", "Häufiges Nachfragen", "Motorische Unruhe",
			"Verträumtheit", "Nachlassende Kooperationsbereitschaft", "Hohe Ablenkbarkeit durch Außenreize",
			"Zahlendreher", "Zahlenklappungen", "Zehner-Einer-Vertauschung",
			"Lange Bearbeitungszeiten beim Kopfrechnen", "Impulsive schnelle Antwort beim Kopfrechnen",
			"Fingerzählen", "Unsicherheit", "Ängstlichkeit", "Geringe Frustrationstoleranz",
			"Aggression", "Vermeidungsverhalten" };
		/// <summary>
		/// Captions of the print options; checkbox i sets bit i of the mask that
		/// buttonDrucken_Click passes to PrintTestResult.
		/// </summary>
		static string [] arrDruckNamen = {
			"Diagnose Kurzform", "Diagnose Standardform", "Therapieempfehlung",
			"Flussdiagramm", "Auswertung", "Brief mit Anschrift" };
		/// <summary>
		/// Names of the nine millimetre fields on the settings page, in the order of
		/// arrEinstellungen and of the arrMm arrays in _LadeEinstellungen and _SaveEinstellungen;
		/// also used in the message for a rejected value.
		/// </summary>
		static string [] arrEinstellungNamen = {
			"Abstand links", "Abstand oben", "Anschriftfeld Breite", "Anschriftfeld Höhe",
			"Anschriftfeld Textabstand", "DiaText oben 1", "DiaText rechts 1", "DiaText oben 2",
			"DiaText rechts 2" };

		/// <summary>
		/// Sorts listViewTestpersonen; its column and direction persist between header clicks, so a
		/// repeated click on one column can reverse the order.
		/// </summary>
		private ListViewColumnSorter m_lvwColumnSorter = new ListViewColumnSorter();
		/// <summary>
		/// True once a test has been evaluated; until then the flow chart paints nothing and
		/// printing is refused, and nothing in this class sets it back to false.
		/// </summary>
		private bool m_bAusgewertet = false;
		/// <summary>
		/// Birth date and name of the selected person, taken from the list row when the selection
		/// changes and written into the test record by _SaveTest.
		/// </summary>
		private string m_sGeburtsdatum = "";
		private string m_sTestperson = "";

		/// <summary>
		/// Filled by loops in InitializeComponent; their lengths fix how many fields _SaveTest
		/// writes: 20 raw scores, 20 subtest 1 checks and 17 behaviour checks.
		/// </summary>
		private NumericUpDown [] arrRohwerte = new NumericUpDown[20];
		private CheckBox [] arrSubtest1 = new CheckBox[20];
		private CheckBox [] arrVerhalten = new CheckBox[17];
		private CheckBox [] arrDruckOptionen = new CheckBox[6];
		private TextBox [] arrEinstellungen = new TextBox[9];

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ComboBox comboBoxTestleiter;
		private System.Windows.Forms.TextBox textBoxTestleiter;
		private System.Windows.Forms.TabControl tabControlMain;
		private System.Windows.Forms.TabPage tabPageTestpersonen;
		private System.Windows.Forms.TabPage tabPageTest;
		private System.Windows.Forms.TabPage tabPageAuswertung;
		private System.Windows.Forms.TabPage tabPageDiagnoseKurz;
		private System.Windows.Forms.TabPage tabPageDiagnoseLang;
		private System.Windows.Forms.TabPage tabPageTherapie;
		private System.Windows.Forms.TabPage tabPageFlussdiagramm;
		private System.Windows.Forms.TabPage tabPageDrucken;
		private System.Windows.Forms.TabPage tabPageEinstellungen;
		private System.Windows.Forms.TabPage tabPageEngine;
		private System.Windows.Forms.ListView listViewTestpersonen;
		private System.Windows.Forms.DateTimePicker dateTimePickerGeburtsdatum;
		private System.Windows.Forms.ComboBox comboBoxGeschlecht;
		private System.Windows.Forms.TextBox textBoxGemeinde;
		private System.Windows.Forms.TextBox textBoxTestperson;
		private System.Windows.Forms.TextBox textBoxMuttersprache;
		private System.Windows.Forms.TextBox textBoxAnrede;
		private System.Windows.Forms.TextBox textBoxTitel;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxVorname;
		private System.Windows.Forms.TextBox textBoxStrasse;
		private System.Windows.Forms.TextBox textBoxOrt;
		private System.Windows.Forms.DateTimePicker dateTimePickerTestdatum;
		private System.Windows.Forms.NumericUpDown numericUpDownKlasse;
		private System.Windows.Forms.NumericUpDown numericUpDownIQ;
		private System.Windows.Forms.CheckBox checkBoxTestOffen;
		private System.Windows.Forms.ListView listViewTests;
		private System.Windows.Forms.Panel panelFlussdiagramm;
		private System.Windows.Forms.TextBox textBoxAnschriftDatum;
		private System.Windows.Forms.NumericUpDown numericUpDownSchriftgroesse;
		private System.Windows.Forms.TextBox textBoxAbsender;
		/// <summary>
		/// Internal, unlike the input controls, so other classes of the assembly can reach the
		/// result pages' labels and texts; this class only creates them and reads the texts when
		/// printing.
		/// </summary>
		internal System.Windows.Forms.ListView listViewAuswertung;
		internal System.Windows.Forms.Label labelName;
		internal System.Windows.Forms.Label labelTestdatum;
		internal System.Windows.Forms.Label labelAlter;
		internal System.Windows.Forms.Label labelSchulklasse;
		internal System.Windows.Forms.Label labelTestleiter;
		internal System.Windows.Forms.Label labelDyskalkulie;
		internal System.Windows.Forms.Label labFaktorIbez;
		internal System.Windows.Forms.Label labFaktorIIbez;
		internal System.Windows.Forms.Label labFaktorIIIbez;
		internal System.Windows.Forms.Label labFaktorIVbez;
		internal System.Windows.Forms.Label labFaktorI;
		internal System.Windows.Forms.Label labFaktorII;
		internal System.Windows.Forms.Label labFaktorIII;
		internal System.Windows.Forms.Label labFaktorIV;
		internal System.Windows.Forms.Label labFaktorIkrit;
		internal System.Windows.Forms.Label labFaktorIIkrit;
		internal System.Windows.Forms.Label labFaktorIIIkrit;
		internal System.Windows.Forms.Label labFaktorIVkrit;
		internal System.Windows.Forms.Label kritisch_indicator;
		internal System.Windows.Forms.Label labtxt_name;
		internal System.Windows.Forms.Label labtxt_datum;
		internal System.Windows.Forms.Label labtxt_alter;
		internal System.Windows.Forms.Label labtxt_klasse;
		internal System.Windows.Forms.Label labtxt_leiter;
		internal System.Windows.Forms.Label labDyskalkulie;
		internal System.Windows.Forms.RichTextBox rtbDiagnose;
		internal System.Windows.Forms.Label diatxt_name;
		internal System.Windows.Forms.Label diatxt_datum;
		internal System.Windows.Forms.Label diatxt_alter;
		internal System.Windows.Forms.Label diatxt_klasse;
		internal System.Windows.Forms.Label diatxt_leiter;
		internal System.Windows.Forms.Label Dia_Diagnose;
		internal System.Windows.Forms.RichTextBox richTextBox1;
		internal System.Windows.Forms.Label labDiag_Name;
		internal System.Windows.Forms.Label labDiag_Datum;
		internal System.Windows.Forms.Label labDiag_Alter;
		internal System.Windows.Forms.Label labDiag_Klasse;
		internal System.Windows.Forms.Label labDiag_Leiter;
		internal System.Windows.Forms.Label labDiag_Diagnose;
		internal System.Windows.Forms.RichTextBox rtb_generell;
		internal System.Windows.Forms.RichTextBox rtb_Arithmetik;
		internal System.Windows.Forms.RichTextBox rtbEngineView;

		/// <summary>
		/// InitializeComponent has to run first, because _LadeEinstellungen writes into the
		/// settings text boxes and the refresh methods fill the list views it creates.
		/// </summary>
		public FormMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The data file and the tests' XML files are written to this folder.
			Directory.CreateDirectory(Singleton.Instance.m_sDBPath);

			// A missing or broken version.xml leaves the default revisions.
			try
			{
				static_data.load_revision_info();
			}
			catch (Exception)
			{
			}
			// Shows the loaded revisions, or the defaults left in place when loading failed.
			this.Text = "Zareki-R - Programm " + static_data.Program_revision + ", Textset " + static_data.Text_revision;

			// The examiner refresh selects the first examiner if there is one, so a test can be
			// saved without picking one.
			_LadeEinstellungen();
			_AktualisiereTestpersonen();
			_AktualisiereTestleiter();
		}

		/// <summary>
		/// Puts the stored settings back into static_data, in the order of _SaveEinstellungen.
		/// Without a settings line the defaults stay.
		/// </summary>
		internal void _LadeEinstellungen()
		{
			// Fewer than 19 stored values leaves every default in static_data untouched; more than
			// 19 are ignored.
			ArrayList arrWerte = CAppSettings._LoadAppSettings();
			if (arrWerte.Count >= 19)
			{
				int [] w = new int[19];
				for (int i = 0; i < w.Length; i++)
				{
					// Every stored value has to parse as a whole number, in the same order
					// _SaveEinstellungen writes them.
					w[i] = int.Parse(arrWerte[i].ToString());
				}
				static_data.mm_Abstand_links = w[0];
				static_data.mm_Abstand_oben = w[1];
				static_data.mm_Anschriftfeld_Breite = w[2];
				static_data.mm_Anschriftfeld_Höhe = w[3];
				static_data.mm_Anschriftfeld_Textabstand = w[4];
				static_data.Abstand_links = w[5];
				static_data.Abstand_oben = w[6];
				static_data.Anschriftfeld_Breite = w[7];
				static_data.Anschriftfeld_Höhe = w[8];
				static_data.Anschriftfeld_Textabstand = w[9];
				static_data.Schriftgröße = w[10];
				static_data.margin_left = w[11];
				static_data.margin_top = w[12];
				static_data.margin_right = w[13];
				static_data.margin_bottom = w[14];
				static_data.mm_DiaText_oben1 = w[15];
				static_data.mm_DiaText_rechts1 = w[16];
				static_data.mm_DiaText_oben2 = w[17];
				static_data.mm_DiaText_rechts2 = w[18];
				// The DiaText values in 1/100 inch are not part of the stored line, so they are
				// recomputed from their millimetre values, while the other inch values come back
				// as stored in fields 5 to 9.
				static_data.DiaText_oben1 = _Zoll(static_data.mm_DiaText_oben1);
				static_data.DiaText_rechts1 = _Zoll(static_data.mm_DiaText_rechts1);
				static_data.DiaText_oben2 = _Zoll(static_data.mm_DiaText_oben2);
				static_data.DiaText_rechts2 = _Zoll(static_data.mm_DiaText_rechts2);
			}
			// Shows the nine millimetre values, loaded or default, in the order of
			// arrEinstellungen.
			int [] arrMm = {
				static_data.mm_Abstand_links, static_data.mm_Abstand_oben, static_data.mm_Anschriftfeld_Breite,
				static_data.mm_Anschriftfeld_Höhe, static_data.mm_Anschriftfeld_Textabstand,
				static_data.mm_DiaText_oben1, static_data.mm_DiaText_rechts1,
				static_data.mm_DiaText_oben2, static_data.mm_DiaText_rechts2 };
			for (int i = 0; i < arrMm.Length; i++)
			{
				arrEinstellungen[i].Text = static_data.integer_to_string(arrMm[i]);
			}
			numericUpDownSchriftgroesse.Value = static_data.Schriftgröße;
			// The sender text is kept with \n line breaks, but the TextBox shows a line break only
			// for \r\n, so it is converted here and back in _SaveEinstellungen.
			textBoxAbsender.Text = static_data.Absender_Text.Replace("\n", "\r\n");
		}

		/// <summary>
		/// Takes the settings page into static_data and replaces the stored settings line. A
		/// value that string_to_integer rejects is refused and nothing is saved.
		/// </summary>
		internal void _SaveEinstellungen()
		{
			// All nine fields are checked before anything is assigned, so a rejected field leaves
			// static_data and the stored line as they were.
			int [] arrMm = new int[arrEinstellungen.Length];
			for (int i = 0; i < arrMm.Length; i++)
			{
				arrMm[i] = static_data.string_to_integer(arrEinstellungen[i].Text);
				// -1 is what string_to_integer gives for text it rejects.
				if (arrMm[i] == -1)
				{
					MessageBox.Show("Ungültiger Wert bei " + arrEinstellungNamen[i] + ": " + arrEinstellungen[i].Text,
						"Zareki-R", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			// Each millimetre setting is assigned together with its 1/100-inch value from _Zoll,
			// so the pair is always updated at the same time.
			static_data.mm_Abstand_links = arrMm[0];
			static_data.Abstand_links = _Zoll(arrMm[0]);
			static_data.mm_Abstand_oben = arrMm[1];
			static_data.Abstand_oben = _Zoll(arrMm[1]);
			static_data.mm_Anschriftfeld_Breite = arrMm[2];
			static_data.Anschriftfeld_Breite = _Zoll(arrMm[2]);
			static_data.mm_Anschriftfeld_Höhe = arrMm[3];
			static_data.Anschriftfeld_Höhe = _Zoll(arrMm[3]);
			static_data.mm_Anschriftfeld_Textabstand = arrMm[4];
			static_data.Anschriftfeld_Textabstand = _Zoll(arrMm[4]);
			static_data.mm_DiaText_oben1 = arrMm[5];
			static_data.DiaText_oben1 = _Zoll(arrMm[5]);
			static_data.mm_DiaText_rechts1 = arrMm[6];
			static_data.DiaText_rechts1 = _Zoll(arrMm[6]);
			static_data.mm_DiaText_oben2 = arrMm[7];
			static_data.DiaText_oben2 = _Zoll(arrMm[7]);
			static_data.mm_DiaText_rechts2 = arrMm[8];
			static_data.DiaText_rechts2 = _Zoll(arrMm[8]);
			// _Zahl keeps the font size within 6 to 30 even when the typed text has not yet
			// reached Value.
			static_data.Schriftgröße = (int)_Zahl(numericUpDownSchriftgroesse);
			static_data.Absender_Text = textBoxAbsender.Text.Replace("\r\n", "\n");

			// The 19 fields are the first 19 int fields of static_data in their declaration order.
			ArrayList arrWerte = new ArrayList(new int[] {
				static_data.mm_Abstand_links, static_data.mm_Abstand_oben, static_data.mm_Anschriftfeld_Breite,
				static_data.mm_Anschriftfeld_Höhe, static_data.mm_Anschriftfeld_Textabstand,
				static_data.Abstand_links, static_data.Abstand_oben, static_data.Anschriftfeld_Breite,
				static_data.Anschriftfeld_Höhe, static_data.Anschriftfeld_Textabstand, static_data.Schriftgröße,
				static_data.margin_left, static_data.margin_top, static_data.margin_right, static_data.margin_bottom,
				static_data.mm_DiaText_oben1, static_data.mm_DiaText_rechts1,
				static_data.mm_DiaText_oben2, static_data.mm_DiaText_rechts2 });
			// The old settings are removed first, so _LoadAppSettings finds only this list of 19
			// values.
			CAppSettings._DeleteAppSettings();
			CAppSettings._SaveAppSettings(arrWerte);
		}

		/// <summary>
		/// The 1/100-inch twin of an mm_ value (tenths of a millimetre): value / 2.54, truncated.
		/// </summary>
		private static int _Zoll(int iMm)
		{
			// Integer arithmetic truncates: 250 (25.0 mm) gives 25000 / 254 = 98, not 98.4; a
			// negative value truncates toward zero.
			return iMm * 100 / 254;
		}

		/// <summary>
		/// The shown number of a field, within its limits. Under Mono the first text typed into a
		/// NumericUpDown is not marked as edited, so Value would keep the previous number.
		/// </summary>
		private static decimal _Zahl(NumericUpDown nud)
		{
			decimal dWert;
			// Text that is not a number falls back to Value, and a number outside the limits is
			// clamped, so "12" in a field with Maximum 8 gives 8.
			if (!decimal.TryParse(nud.Text, out dWert)) return nud.Value;
			return Math.Max(nud.Minimum, Math.Min(nud.Maximum, dWert));
		}

		/// <summary>
		/// Rebuilds the list from the stored persons, which drops the current selection.
		/// </summary>
		private void _AktualisiereTestpersonen()
		{
			listViewTestpersonen.Items.Clear();
			listViewTestpersonen.Items.AddRange(CTestpersonIO._CreateTestpersonenListViewItems().ToArray());
		}

		private void _AktualisiereTestleiter()
		{
			comboBoxTestleiter.Items.Clear();
			comboBoxTestleiter.Items.AddRange(CTestleiterIO._CreateTestleiterComboBoxItems().ToArray());
			if (comboBoxTestleiter.Items.Count > 0)
			{
				comboBoxTestleiter.SelectedIndex = 0;
			}
		}

		private void _AktualisiereTestliste()
		{
			listViewTests.Items.Clear();
			// Without a selected person the list stays empty.
			if (static_data.Testperson_ref != "")
			{
				listViewTests.Items.AddRange(CZarekiTestIO._CreateTestListViewItems(static_data.Testperson_ref).ToArray());
			}
		}

		private void buttonNeueTestperson_Click(object sender, System.EventArgs e)
		{
			if (textBoxTestperson.Text == "")
			{
				MessageBox.Show("Einträge unvollständig: bitte die Testperson eingeben!",
					"Zareki-R", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The age is computed against today at the moment of saving and stored as a field, so
			// later listings show the age at creation.
			DateTime dtGeburtsdatum = dateTimePickerGeburtsdatum.Value;
			ArrayList arrTestperson = new ArrayList();
			// Field order: new id, birth date, age, sex, Gemeinde, Testperson, birth month and
			// year, Muttersprache, then the address fields Anrede to Ort.
			arrTestperson.Add(CTestpersonIO._GenerateTestpersonID());
			arrTestperson.Add(dtGeburtsdatum.ToShortDateString());
			arrTestperson.Add(CTestpersonIO._BerechneAlterTestperson(DateTime.Today, dtGeburtsdatum).ToString());
			arrTestperson.Add(comboBoxGeschlecht.Text);
			arrTestperson.Add(textBoxGemeinde.Text);
			arrTestperson.Add(textBoxTestperson.Text);
			arrTestperson.Add(dtGeburtsdatum.ToString("MM.yyyy"));
			arrTestperson.Add(textBoxMuttersprache.Text);
			arrTestperson.Add(textBoxAnrede.Text);
			arrTestperson.Add(textBoxTitel.Text);
			arrTestperson.Add(textBoxName.Text);
			arrTestperson.Add(textBoxVorname.Text);
			arrTestperson.Add(textBoxStrasse.Text);
			arrTestperson.Add(textBoxOrt.Text);
			CTestpersonIO._SaveTestperson(arrTestperson);
			_AktualisiereTestpersonen();
		}

		private void buttonTestpersonLoeschen_Click(object sender, System.EventArgs e)
		{
			if (listViewTestpersonen.SelectedItems.Count == 0) return;

			string sTestpersonId = listViewTestpersonen.SelectedItems[0].Text;
			// Yes deletes the person with all tests, No deletes only the person, Cancel deletes
			// nothing.
			DialogResult result = MessageBox.Show("Alle Tests dieser Testperson ebenfalls löschen?",
				"Zareki-R", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (result == DialogResult.Cancel) return;

			if (result == DialogResult.Yes)
			{
				CTestpersonIO._DeleteTestpersonTotal(sTestpersonId);
			}
			else
			{
				CTestpersonIO._DeleteTestperson(sTestpersonId);
			}
			// The deleted person may have been the selected one, so the reference is cleared and
			// the test list empties.
			static_data.Testperson_ref = "";
			_AktualisiereTestpersonen();
			_AktualisiereTestliste();
		}

		private void listViewTestpersonen_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// A second click on the same column reverses the order.
			if (e.Column == m_lvwColumnSorter.SortColumn && m_lvwColumnSorter.Order == SortOrder.Ascending)
			{
				m_lvwColumnSorter.Order = SortOrder.Descending;
			}
			else
			{
				// A new column, or a third click on a descending column, sorts ascending, so
				// clicks on one column cycle ascending, descending, ascending.
				m_lvwColumnSorter.SortColumn = e.Column;
				m_lvwColumnSorter.Order = SortOrder.Ascending;
			}
			listViewTestpersonen.Sort();
		}

		private void listViewTestpersonen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the selection can raise this event while nothing is selected; that call is
			// ignored and the previous person stays current.
			if (listViewTestpersonen.SelectedItems.Count == 0) return;

			ListViewItem item = listViewTestpersonen.SelectedItems[0];
			// The person id becomes the shared reference that _SaveTest and the test list use.
			static_data.Testperson_ref = item.Text;
			m_sGeburtsdatum = item.SubItems[1].Text;
			// Column 6 is the Testperson column of the list.
			m_sTestperson = item.SubItems[6].Text;
			_AktualisiereTestliste();
		}

		private void buttonTestleiterHinzufuegen_Click(object sender, System.EventArgs e)
		{
			if (textBoxTestleiter.Text == "") return;

			CTestleiterIO._AddTestleiter(textBoxTestleiter.Text);
			textBoxTestleiter.Text = "";
			_AktualisiereTestleiter();
		}

		private void buttonTestleiterLoeschen_Click(object sender, System.EventArgs e)
		{
			// With nothing selected the index is -1.
			if (comboBoxTestleiter.SelectedIndex < 0) return;

			// The examiner is deleted by the name shown in the combo box.
			CTestleiterIO._DeleteTestleiter(comboBoxTestleiter.Text);
			_AktualisiereTestleiter();
		}

		private void buttonAddition_Click(object sender, System.EventArgs e)
		{
			// The dialog is modal; _SaveTest later reads its answers from the static
			// FormAddition.add_result, just as it does for subtraction.
			using (FormAddition formAddition = new FormAddition())
			{
				formAddition.ShowDialog(this);
			}
		}

		private void buttonSubtraktion_Click(object sender, System.EventArgs e)
		{
			using (FormSubtraction formSubtraction = new FormSubtraction())
			{
				formSubtraction.ShowDialog(this);
			}
		}

		/// <summary>
		/// Saves the entered test as an 82-field line and as XML file, under a new id: "Z", the
		/// person's id, "-" and a running number of fixed width, so that no id starts another.
		/// </summary>
		internal void _SaveTest()
		{
			// Both a person and an examiner are required; the person's birth date and name come
			// from the list selection.
			if (static_data.Testperson_ref == "" || comboBoxTestleiter.Text == "")
			{
				MessageBox.Show("Einträge unvollständig: bitte Testperson und Testleiter wählen!",
					"Zareki-R", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string sTestId;
			// Tries numbers from 001 upward until no stored test has that id: with Z5-001 and
			// Z5-002 stored for person 5, the new test gets Z5-003.
			int iNummer = 1;
			do
			{
				sTestId = "Z" + static_data.Testperson_ref + "-" + iNummer.ToString("D3");
				iNummer++;
			} while (CZarekiTestIO._LoadZarekiTest(sTestId).Count > 0);

			// Record layout: fields 0 to 7 form the header, 8 to 27 hold raw scores, 28 to 47
			// subtest 1, 48 to 64 behaviour, then come the addition and subtraction answers and,
			// last, the open flag.
			ArrayList arrTest = new ArrayList();
			arrTest.Add(sTestId);
			arrTest.Add(dateTimePickerTestdatum.Value.ToShortDateString());
			arrTest.Add(static_data.Testperson_ref);
			arrTest.Add(m_sGeburtsdatum);
			arrTest.Add(_Zahl(numericUpDownKlasse).ToString());
			// IQ 0 means "not given", stored as an empty field.
			decimal dIQ = _Zahl(numericUpDownIQ);
			arrTest.Add(dIQ > 0 ? dIQ.ToString() : "");
			arrTest.Add(comboBoxTestleiter.Text);
			arrTest.Add(m_sTestperson);
			// The clamped raw scores are kept for the Zarekitest below, so the line record and the
			// XML file get the same values.
			decimal [] arrRoh = new decimal[arrRohwerte.Length];
			for (int i = 0; i < arrRoh.Length; i++)
			{
				arrRoh[i] = _Zahl(arrRohwerte[i]);
				arrTest.Add(arrRoh[i].ToString());
			}
			foreach (CheckBox cb in arrSubtest1) arrTest.Add(cb.Checked.ToString());
			foreach (CheckBox cb in arrVerhalten) arrTest.Add(cb.Checked.ToString());
			foreach (int iErgebnis in FormAddition.add_result) arrTest.Add(iErgebnis.ToString());
			foreach (int iErgebnis in FormSubtraction.sub_result) arrTest.Add(iErgebnis.ToString());
			arrTest.Add(checkBoxTestOffen.Checked.ToString());
			CZarekiTestIO._SaveZarekiTest(arrTest);

			// The constructor receives the raw scores and subtest 1 flags in record order,
			// followed by the 16 behaviour flags other than index 8.
			Zarekitest zTest = new Zarekitest(sTestId, static_data.Testperson_ref,
				dateTimePickerTestdatum.Value, comboBoxTestleiter.Text,
				arrRoh[0], arrRoh[1], arrRoh[2], arrRoh[3],
				arrRoh[4], arrRoh[5], arrRoh[6], arrRoh[7],
				arrRoh[8], arrRoh[9], arrRoh[10], arrRoh[11],
				arrRoh[12], arrRoh[13], arrRoh[14], arrRoh[15],
				arrRoh[16], arrRoh[17], arrRoh[18], arrRoh[19],
				arrSubtest1[0].Checked, arrSubtest1[1].Checked, arrSubtest1[2].Checked, arrSubtest1[3].Checked,
				arrSubtest1[4].Checked, arrSubtest1[5].Checked, arrSubtest1[6].Checked, arrSubtest1[7].Checked,
				arrSubtest1[8].Checked, arrSubtest1[9].Checked, arrSubtest1[10].Checked, arrSubtest1[11].Checked,
				arrSubtest1[12].Checked, arrSubtest1[13].Checked, arrSubtest1[14].Checked, arrSubtest1[15].Checked,
				arrSubtest1[16].Checked, arrSubtest1[17].Checked, arrSubtest1[18].Checked, arrSubtest1[19].Checked,
				arrVerhalten[0].Checked, arrVerhalten[1].Checked, arrVerhalten[2].Checked, arrVerhalten[3].Checked,
				arrVerhalten[4].Checked, arrVerhalten[5].Checked, arrVerhalten[6].Checked, arrVerhalten[7].Checked,
				arrVerhalten[9].Checked, arrVerhalten[10].Checked, arrVerhalten[11].Checked, arrVerhalten[12].Checked,
				arrVerhalten[13].Checked, arrVerhalten[14].Checked, arrVerhalten[15].Checked, arrVerhalten[16].Checked);
			zTest.SaveTest();

			// The next test starts with empty addition and subtraction answers.
			FormAddition.FormAddition_Reset();
			FormSubtraction.FormSubtraction_Reset();
			// Refreshes the list so the new id appears.
			_AktualisiereTestliste();
		}

		private void buttonTestSpeichern_Click(object sender, System.EventArgs e)
		{
			_SaveTest();
		}

		private void buttonTestLoeschen_Click(object sender, System.EventArgs e)
		{
			if (listViewTests.SelectedItems.Count == 0) return;

			// Deletes by the id in the first column.
			CZarekiTestIO._DeleteZarekiTest(listViewTests.SelectedItems[0].Text);
			_AktualisiereTestliste();
		}

		/// <summary>
		/// Evaluates a stored test, shows its rows and turns to the page "Auswertung".
		/// </summary>
		internal void _TestAuswerten(string sTestId)
		{
			// The stored record is loaded by id and passed whole to the evaluation, which returns
			// the rows for the result list.
			List<ListViewItem> lstErgebnis = CTestauswertung._TestAuswertung(CZarekiTestIO._LoadZarekiTest(sTestId));
			listViewAuswertung.Items.Clear();
			listViewAuswertung.Items.AddRange(lstErgebnis.ToArray());
			// Setting the flag and invalidating the panel makes the flow chart draw the new result
			// the next time it is painted.
			m_bAusgewertet = true;
			panelFlussdiagramm.Invalidate();
			tabControlMain.SelectedTab = tabPageAuswertung;
		}

		private void buttonAuswerten_Click(object sender, System.EventArgs e)
		{
			if (listViewTests.SelectedItems.Count == 0) return;

			_TestAuswerten(listViewTests.SelectedItems[0].Text);
		}

		private void panelFlussdiagramm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Before any evaluation there is nothing to draw.
			if (!m_bAusgewertet) return;

			// Centres a chart 480 pixels wide: a panel 1000 wide gives an offset of 260, and a
			// panel narrower than 480 gives a negative one. The offsets are static and set anew on
			// every paint.
			Drawdiag.x_off = (panelFlussdiagramm.Width - 480) / 2;
			Drawdiag.y_off = 10;
			Drawdiag.DrawFlowChart(e.Graphics);
		}

		private void buttonDrucken_Click(object sender, System.EventArgs e)
		{
			if (!m_bAusgewertet)
			{
				MessageBox.Show("Bitte zuerst einen Test auswerten.",
					"Zareki-R", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Bit i is set when option i is checked: Diagnose Kurzform and Flussdiagramm give 1 |
			// 8 = 9, and no option gives 0.
			int iOptionen = 0;
			for (int i = 0; i < arrDruckOptionen.Length; i++)
			{
				if (arrDruckOptionen[i].Checked) iOptionen |= 1 << i;
			}
			// The letter date reaches the print code through static_data.
			static_data.Anschrift_Datum = textBoxAnschriftDatum.Text;
			PrintDiag printDiag = new PrintDiag();
			printDiag.Diagnose_kurz = rtbDiagnose.Text;
			printDiag.Diagnose_lang = richTextBox1.Text;
			// Both therapy boxes are printed as one text, with the general part first.
			printDiag.Therapie_text = rtb_generell.Text + rtb_Arithmetik.Text;
			// Loads the mailing data for field 2 of CTestauswertung's person data before
			// PrintTestResult runs.
			CTestpersonIO.load_Versand_Daten(CTestauswertung.m_arrTestpersonDaten[2].ToString());
			printDiag.PrintTestResult(iOptionen);
		}

		private void buttonEinstellungenSpeichern_Click(object sender, System.EventArgs e)
		{
			_SaveEinstellungen();
		}

		/// <summary>
		/// base.Dispose also disposes the form's child controls; components holds only what was
		/// added to the container.
		/// </summary>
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
		/// Layout helpers: each creates a control at the given position, adds it to parent and
		/// returns it; labels and text boxes are 20 pixels high.
		/// </summary>
		private Label _NeuesLabel(Control parent, string sText, int x, int y, int width)
		{
			Label label = new Label();
			label.Text = sText;
			label.Location = new System.Drawing.Point(x, y);
			label.Size = new System.Drawing.Size(width, 20);
			parent.Controls.Add(label);
			return label;
		}

		private TextBox _NeueTextBox(Control parent, int x, int y, int width)
		{
			TextBox textBox = new TextBox();
			textBox.Location = new System.Drawing.Point(x, y);
			textBox.Size = new System.Drawing.Size(width, 20);
			parent.Controls.Add(textBox);
			return textBox;
		}

		/// <summary>
		/// Every button is 140 by 28 pixels and is wired to its handler here.
		/// </summary>
		private Button _NeuerButton(Control parent, string sText, int x, int y, System.EventHandler handler)
		{
			Button button = new Button();
			button.Text = sText;
			button.Location = new System.Drawing.Point(x, y);
			button.Size = new System.Drawing.Size(140, 28);
			button.UseVisualStyleBackColor = true;
			button.Click += handler;
			parent.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// Result texts span x 10 to 970 and are read-only, so the user cannot edit them on screen.
		/// </summary>
		private RichTextBox _NeueRichTextBox(Control parent, int y, int height)
		{
			RichTextBox richTextBox = new RichTextBox();
			richTextBox.Location = new System.Drawing.Point(10, y);
			richTextBox.Size = new System.Drawing.Size(960, height);
			richTextBox.ReadOnly = true;
			parent.Controls.Add(richTextBox);
			return richTextBox;
		}

		/// <summary>
		/// arrBreiten needs at least as many entries as arrSpalten. Single selection with full rows
		/// lets the handlers use SelectedItems[0], and HideSelection false keeps the chosen row
		/// visible when focus moves.
		/// </summary>
		private ListView _NeueListView(Control parent, int x, int y, int width, int height, string [] arrSpalten, int [] arrBreiten)
		{
			ListView listView = new ListView();
			listView.Location = new System.Drawing.Point(x, y);
			listView.Size = new System.Drawing.Size(width, height);
			listView.View = System.Windows.Forms.View.Details;
			listView.FullRowSelect = true;
			listView.HideSelection = false;
			listView.MultiSelect = false;
			for (int i = 0; i < arrSpalten.Length; i++)
			{
				listView.Columns.Add(arrSpalten[i], arrBreiten[i]);
			}
			parent.Controls.Add(listView);
			return listView;
		}

		/// <summary>
		/// Pages appear in the order this is called; the Engine page is created separately and
		/// added only conditionally.
		/// </summary>
		private TabPage _NeueSeite(string sText)
		{
			TabPage tabPage = new TabPage(sText);
			tabPage.UseVisualStyleBackColor = true;
			this.tabControlMain.TabPages.Add(tabPage);
			return tabPage;
		}

		/// <summary>
		/// The header of a result page: captions with the value labels that the engine fills.
		/// </summary>
		private Label [] _NeuerKopf(TabPage tabPage)
		{
			// Six rows 20 pixels apart run from y 10 to 110, so page content starts at y 140;
			// value labels come back in the order of arrTitel, with the diagnosis last and bold.
			string [] arrTitel = { "Name", "Testdatum", "Alter", "Schulklasse", "Testleiter", "Diagnose" };
			Label [] arrWerte = new Label[arrTitel.Length];
			for (int i = 0; i < arrTitel.Length; i++)
			{
				_NeuesLabel(tabPage, arrTitel[i] + ":", 10, 10 + i * 20, 90);
				arrWerte[i] = _NeuesLabel(tabPage, "", 100, 10 + i * 20, 500);
			}
			arrWerte[5].Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			return arrWerte;
		}

		/// <summary>
		/// Builds every control in code; engine_view has to be set before the form is created,
		/// because the Engine page is added only here.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// examiners above the pages
			// 
			_NeuesLabel(this, "Testleiter:", 10, 12, 70);
			this.comboBoxTestleiter = new System.Windows.Forms.ComboBox();
			this.comboBoxTestleiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTestleiter.Location = new System.Drawing.Point(80, 9);
			this.comboBoxTestleiter.Name = "comboBoxTestleiter";
			this.comboBoxTestleiter.Size = new System.Drawing.Size(200, 21);
			this.Controls.Add(this.comboBoxTestleiter);
			this.textBoxTestleiter = _NeueTextBox(this, 300, 9, 180);
			_NeuerButton(this, "Testleiter hinzufügen", 490, 5, new System.EventHandler(this.buttonTestleiterHinzufuegen_Click));
			_NeuerButton(this, "Testleiter löschen", 640, 5, new System.EventHandler(this.buttonTestleiterLoeschen_Click));
			// 
			// tabControlMain
			// 
			this.tabControlMain = new System.Windows.Forms.TabControl();
			this.tabControlMain.Location = new System.Drawing.Point(0, 40);
			this.tabControlMain.Name = "tabControlMain";
			this.tabControlMain.Size = new System.Drawing.Size(1000, 680);
			this.tabControlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Controls.Add(this.tabControlMain);
			// 
			// tabPageTestpersonen
			// 
			this.tabPageTestpersonen = _NeueSeite("Testpersonen");
			this.listViewTestpersonen = _NeueListView(this.tabPageTestpersonen, 10, 10, 960, 330,
				new string [] { "ID", "Geburtsdatum", "Alter", "Geschlecht", "Gemeinde", "X", "Testperson", "Geburtsdatum (gekürzt)", "Muttersprache" },
				new int [] { 80, 100, 50, 80, 140, 30, 180, 140, 120 });
			this.listViewTestpersonen.Name = "listViewTestpersonen";
			this.listViewTestpersonen.ListViewItemSorter = m_lvwColumnSorter;
			this.listViewTestpersonen.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTestpersonen_ColumnClick);
			this.listViewTestpersonen.SelectedIndexChanged += new System.EventHandler(this.listViewTestpersonen_SelectedIndexChanged);
			_NeuesLabel(this.tabPageTestpersonen, "Geburtsdatum", 10, 353, 110);
			this.dateTimePickerGeburtsdatum = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerGeburtsdatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerGeburtsdatum.Location = new System.Drawing.Point(130, 350);
			this.dateTimePickerGeburtsdatum.Size = new System.Drawing.Size(200, 20);
			this.tabPageTestpersonen.Controls.Add(this.dateTimePickerGeburtsdatum);
			_NeuesLabel(this.tabPageTestpersonen, "Geschlecht", 10, 383, 110);
			this.comboBoxGeschlecht = new System.Windows.Forms.ComboBox();
			this.comboBoxGeschlecht.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxGeschlecht.Items.AddRange(new object [] { "m", "w" });
			this.comboBoxGeschlecht.SelectedIndex = 0;
			this.comboBoxGeschlecht.Location = new System.Drawing.Point(130, 380);
			this.comboBoxGeschlecht.Size = new System.Drawing.Size(200, 21);
			this.tabPageTestpersonen.Controls.Add(this.comboBoxGeschlecht);
			_NeuesLabel(this.tabPageTestpersonen, "Gemeinde", 10, 413, 110);
			this.textBoxGemeinde = _NeueTextBox(this.tabPageTestpersonen, 130, 410, 200);
			_NeuesLabel(this.tabPageTestpersonen, "Testperson", 10, 443, 110);
			this.textBoxTestperson = _NeueTextBox(this.tabPageTestpersonen, 130, 440, 200);
			_NeuesLabel(this.tabPageTestpersonen, "Muttersprache", 10, 473, 110);
			this.textBoxMuttersprache = _NeueTextBox(this.tabPageTestpersonen, 130, 470, 200);
			_NeuesLabel(this.tabPageTestpersonen, "Anrede", 360, 353, 90);
			this.textBoxAnrede = _NeueTextBox(this.tabPageTestpersonen, 460, 350, 200);
			_NeuesLabel(this.tabPageTestpersonen, "Titel", 360, 383, 90);
			this.textBoxTitel = _NeueTextBox(this.tabPageTestpersonen, 460, 380, 200);
			_NeuesLabel(this.tabPageTestpersonen, "Name", 360, 413, 90);
			this.textBoxName = _NeueTextBox(this.tabPageTestpersonen, 460, 410, 200);
			_NeuesLabel(this.tabPageTestpersonen, "Vorname", 360, 443, 90);
			this.textBoxVorname = _NeueTextBox(this.tabPageTestpersonen, 460, 440, 200);
			_NeuesLabel(this.tabPageTestpersonen, "Straße", 360, 473, 90);
			this.textBoxStrasse = _NeueTextBox(this.tabPageTestpersonen, 460, 470, 200);
			_NeuesLabel(this.tabPageTestpersonen, "Ort", 360, 503, 90);
			this.textBoxOrt = _NeueTextBox(this.tabPageTestpersonen, 460, 500, 200);
			_NeuerButton(this.tabPageTestpersonen, "Neue Testperson", 10, 550, new System.EventHandler(this.buttonNeueTestperson_Click));
			_NeuerButton(this.tabPageTestpersonen, "Testperson löschen", 160, 550, new System.EventHandler(this.buttonTestpersonLoeschen_Click));
			// 
			// tabPageTest
			// 
			this.tabPageTest = _NeueSeite("Test");
			_NeuesLabel(this.tabPageTest, "Testdatum", 10, 13, 110);
			this.dateTimePickerTestdatum = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerTestdatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerTestdatum.Location = new System.Drawing.Point(125, 10);
			this.dateTimePickerTestdatum.Size = new System.Drawing.Size(120, 20);
			this.tabPageTest.Controls.Add(this.dateTimePickerTestdatum);
			_NeuesLabel(this.tabPageTest, "Schulklasse", 10, 38, 110);
			this.numericUpDownKlasse = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownKlasse.Minimum = 1;
			this.numericUpDownKlasse.Maximum = 4;
			this.numericUpDownKlasse.Location = new System.Drawing.Point(125, 35);
			this.numericUpDownKlasse.Size = new System.Drawing.Size(50, 20);
			this.tabPageTest.Controls.Add(this.numericUpDownKlasse);
			_NeuesLabel(this.tabPageTest, "IQ (0 = keine Angabe)", 190, 38, 130);
			this.numericUpDownIQ = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownIQ.Maximum = 200;
			this.numericUpDownIQ.Location = new System.Drawing.Point(320, 35);
			this.numericUpDownIQ.Size = new System.Drawing.Size(50, 20);
			this.tabPageTest.Controls.Add(this.numericUpDownIQ);
			for (int i = 0; i < arrRohwerte.Length; i++)
			{
				int x = 10 + (i / 10) * 185;
				int y = 68 + (i % 10) * 25;
				_NeuesLabel(this.tabPageTest, "Subtest " + arrRohwertNamen[i] + " (max. " + arrRohwertMax[i] + ")", x, y + 3, 115);
				arrRohwerte[i] = new System.Windows.Forms.NumericUpDown();
				arrRohwerte[i].Maximum = arrRohwertMax[i];
				arrRohwerte[i].Location = new System.Drawing.Point(x + 115, y);
				arrRohwerte[i].Size = new System.Drawing.Size(50, 20);
				this.tabPageTest.Controls.Add(arrRohwerte[i]);
			}
			this.checkBoxTestOffen = new System.Windows.Forms.CheckBox();
			this.checkBoxTestOffen.Text = "Test offen";
			this.checkBoxTestOffen.Location = new System.Drawing.Point(10, 320);
			this.tabPageTest.Controls.Add(this.checkBoxTestOffen);
			_NeuerButton(this.tabPageTest, "Addition ...", 10, 350, new System.EventHandler(this.buttonAddition_Click));
			_NeuerButton(this.tabPageTest, "Subtraktion ...", 160, 350, new System.EventHandler(this.buttonSubtraktion_Click));
			_NeuerButton(this.tabPageTest, "Test speichern", 10, 385, new System.EventHandler(this.buttonTestSpeichern_Click));
			for (int i = 0; i < arrSubtest1.Length; i++)
			{
				arrSubtest1[i] = new System.Windows.Forms.CheckBox();
				arrSubtest1[i].Text = arrSubtest1Namen[i];
				arrSubtest1[i].Location = new System.Drawing.Point(385, 10 + i * 22);
				arrSubtest1[i].Size = new System.Drawing.Size(260, 20);
				this.tabPageTest.Controls.Add(arrSubtest1[i]);
			}
			for (int i = 0; i < arrVerhalten.Length; i++)
			{
				arrVerhalten[i] = new System.Windows.Forms.CheckBox();
				arrVerhalten[i].Text = arrVerhaltenNamen[i];
				arrVerhalten[i].Location = new System.Drawing.Point(655, 10 + i * 22);
				arrVerhalten[i].Size = new System.Drawing.Size(320, 20);
				this.tabPageTest.Controls.Add(arrVerhalten[i]);
			}
			this.listViewTests = _NeueListView(this.tabPageTest, 10, 460, 360, 150,
				new string [] { "Test-ID", "Testdatum", "offen" }, new int [] { 150, 120, 60 });
			this.listViewTests.Name = "listViewTests";
			this.listViewTests.DoubleClick += new System.EventHandler(this.buttonAuswerten_Click);
			_NeuerButton(this.tabPageTest, "Test löschen", 385, 460, new System.EventHandler(this.buttonTestLoeschen_Click));
			_NeuerButton(this.tabPageTest, "Auswerten", 385, 495, new System.EventHandler(this.buttonAuswerten_Click));
			// 
			// tabPageAuswertung
			// 
			this.tabPageAuswertung = _NeueSeite("Auswertung");
			Label [] arrKopf = _NeuerKopf(this.tabPageAuswertung);
			this.labelName = arrKopf[0];
			this.labelTestdatum = arrKopf[1];
			this.labelAlter = arrKopf[2];
			this.labelSchulklasse = arrKopf[3];
			this.labelTestleiter = arrKopf[4];
			this.labelDyskalkulie = arrKopf[5];
			this.listViewAuswertung = _NeueListView(this.tabPageAuswertung, 10, 140, 640, 480,
				new string [] { "Subtest", "Rohwert", "Max. Rohwert", "Prozentrang", "Status" },
				new int [] { 280, 80, 90, 90, 80 });
			this.listViewAuswertung.Name = "listViewAuswertung";
			_NeuesLabel(this.tabPageAuswertung, "Faktor", 670, 140, 90);
			_NeuesLabel(this.tabPageAuswertung, "Anteil", 760, 140, 70);
			_NeuesLabel(this.tabPageAuswertung, "krit. Subtests", 830, 140, 100);
			this.labFaktorIbez = _NeuesLabel(this.tabPageAuswertung, "Faktor I", 670, 165, 90);
			this.labFaktorI = _NeuesLabel(this.tabPageAuswertung, "", 760, 165, 70);
			this.labFaktorIkrit = _NeuesLabel(this.tabPageAuswertung, "", 830, 165, 100);
			this.labFaktorIIbez = _NeuesLabel(this.tabPageAuswertung, "Faktor II", 670, 190, 90);
			this.labFaktorII = _NeuesLabel(this.tabPageAuswertung, "", 760, 190, 70);
			this.labFaktorIIkrit = _NeuesLabel(this.tabPageAuswertung, "", 830, 190, 100);
			this.labFaktorIIIbez = _NeuesLabel(this.tabPageAuswertung, "Faktor III", 670, 215, 90);
			this.labFaktorIII = _NeuesLabel(this.tabPageAuswertung, "", 760, 215, 70);
			this.labFaktorIIIkrit = _NeuesLabel(this.tabPageAuswertung, "", 830, 215, 100);
			this.labFaktorIVbez = _NeuesLabel(this.tabPageAuswertung, "Faktor IV", 670, 240, 90);
			this.labFaktorIV = _NeuesLabel(this.tabPageAuswertung, "", 760, 240, 70);
			this.labFaktorIVkrit = _NeuesLabel(this.tabPageAuswertung, "", 830, 240, 100);
			this.kritisch_indicator = _NeuesLabel(this.tabPageAuswertung, "kritische Faktoren", 670, 270, 200);
			this.kritisch_indicator.ForeColor = System.Drawing.Color.Red;
			this.kritisch_indicator.Visible = false;
			// 
			// tabPageDiagnoseKurz
			// 
			this.tabPageDiagnoseKurz = _NeueSeite("Diagnose Kurzform");
			arrKopf = _NeuerKopf(this.tabPageDiagnoseKurz);
			this.labtxt_name = arrKopf[0];
			this.labtxt_datum = arrKopf[1];
			this.labtxt_alter = arrKopf[2];
			this.labtxt_klasse = arrKopf[3];
			this.labtxt_leiter = arrKopf[4];
			this.labDyskalkulie = arrKopf[5];
			this.rtbDiagnose = _NeueRichTextBox(this.tabPageDiagnoseKurz, 140, 480);
			// 
			// tabPageDiagnoseLang
			// 
			this.tabPageDiagnoseLang = _NeueSeite("Diagnose Standardform");
			arrKopf = _NeuerKopf(this.tabPageDiagnoseLang);
			this.diatxt_name = arrKopf[0];
			this.diatxt_datum = arrKopf[1];
			this.diatxt_alter = arrKopf[2];
			this.diatxt_klasse = arrKopf[3];
			this.diatxt_leiter = arrKopf[4];
			this.Dia_Diagnose = arrKopf[5];
			this.richTextBox1 = _NeueRichTextBox(this.tabPageDiagnoseLang, 140, 480);
			// 
			// tabPageTherapie
			// 
			this.tabPageTherapie = _NeueSeite("Therapieempfehlung");
			arrKopf = _NeuerKopf(this.tabPageTherapie);
			this.labDiag_Name = arrKopf[0];
			this.labDiag_Datum = arrKopf[1];
			this.labDiag_Alter = arrKopf[2];
			this.labDiag_Klasse = arrKopf[3];
			this.labDiag_Leiter = arrKopf[4];
			this.labDiag_Diagnose = arrKopf[5];
			this.rtb_generell = _NeueRichTextBox(this.tabPageTherapie, 140, 230);
			this.rtb_Arithmetik = _NeueRichTextBox(this.tabPageTherapie, 380, 240);
			// 
			// tabPageFlussdiagramm
			// 
			this.tabPageFlussdiagramm = _NeueSeite("Flussdiagramm");
			this.panelFlussdiagramm = new System.Windows.Forms.Panel();
			this.panelFlussdiagramm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelFlussdiagramm.BackColor = System.Drawing.Color.White;
			this.panelFlussdiagramm.Paint += new System.Windows.Forms.PaintEventHandler(this.panelFlussdiagramm_Paint);
			this.tabPageFlussdiagramm.Controls.Add(this.panelFlussdiagramm);
			// 
			// tabPageDrucken
			// 
			this.tabPageDrucken = _NeueSeite("Drucken");
			for (int i = 0; i < arrDruckOptionen.Length; i++)
			{
				arrDruckOptionen[i] = new System.Windows.Forms.CheckBox();
				arrDruckOptionen[i].Text = arrDruckNamen[i];
				arrDruckOptionen[i].Location = new System.Drawing.Point(10, 10 + i * 25);
				arrDruckOptionen[i].Size = new System.Drawing.Size(250, 20);
				this.tabPageDrucken.Controls.Add(arrDruckOptionen[i]);
			}
			_NeuesLabel(this.tabPageDrucken, "Datum (leer = heute)", 10, 173, 130);
			this.textBoxAnschriftDatum = _NeueTextBox(this.tabPageDrucken, 140, 170, 120);
			_NeuerButton(this.tabPageDrucken, "Drucken ...", 10, 205, new System.EventHandler(this.buttonDrucken_Click));
			// 
			// tabPageEinstellungen
			// 
			this.tabPageEinstellungen = _NeueSeite("Einstellungen");
			for (int i = 0; i < arrEinstellungen.Length; i++)
			{
				_NeuesLabel(this.tabPageEinstellungen, arrEinstellungNamen[i] + " (mm)", 10, 13 + i * 28, 200);
				arrEinstellungen[i] = _NeueTextBox(this.tabPageEinstellungen, 220, 10 + i * 28, 80);
			}
			_NeuesLabel(this.tabPageEinstellungen, "Schriftgröße", 10, 269, 200);
			this.numericUpDownSchriftgroesse = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownSchriftgroesse.Minimum = 6;
			this.numericUpDownSchriftgroesse.Maximum = 30;
			this.numericUpDownSchriftgroesse.Location = new System.Drawing.Point(220, 266);
			this.numericUpDownSchriftgroesse.Size = new System.Drawing.Size(80, 20);
			this.tabPageEinstellungen.Controls.Add(this.numericUpDownSchriftgroesse);
			_NeuesLabel(this.tabPageEinstellungen, "Absender (zwei Zeilen)", 10, 297, 200);
			this.textBoxAbsender = _NeueTextBox(this.tabPageEinstellungen, 220, 294, 400);
			this.textBoxAbsender.Multiline = true;
			this.textBoxAbsender.Height = 40;
			_NeuerButton(this.tabPageEinstellungen, "Speichern", 10, 345, new System.EventHandler(this.buttonEinstellungenSpeichern_Click));
			// 
			// tabPageEngine, shown only with /E or /T
			// 
			this.tabPageEngine = new System.Windows.Forms.TabPage("Engine");
			this.rtbEngineView = new System.Windows.Forms.RichTextBox();
			this.rtbEngineView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbEngineView.ReadOnly = true;
			this.tabPageEngine.Controls.Add(this.rtbEngineView);
			if (engine_view)
			{
				this.tabControlMain.TabPages.Add(this.tabPageEngine);
			}
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Menu;
			this.ClientSize = new System.Drawing.Size(1000, 720);
			this.Name = "FormMain";
			this.Text = "Zareki-R";
			this.ResumeLayout(false);

		}
		#endregion

	}
}
