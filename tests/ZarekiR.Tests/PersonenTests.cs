/*
 * Tests for test persons and examiners: creating, listing, deleting and sorting them. The tests
 * drive the main window's private handlers through Hilfe.Klick and Hilfe.Feld and call the static
 * CTestpersonIO and CTestleiterIO methods directly. They then check the database file at
 * Singleton.Instance.m_sDBLocation line by line.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZarekiR;

namespace ZarekiR.Tests
{
	public class PersonenTests
	{
		[Fact]
		public void Neue_Testperson_wird_mit_ID_und_Alter_gespeichert_und_gelistet()
		{
			Hilfe.NeueDatenbank();
			FormMain formMain = Hilfe.Hauptfenster();
			// A birthday seven years and one day back gives age 7 whatever today's date is.
			Hilfe.Feld<DateTimePicker>(formMain, "dateTimePickerGeburtsdatum").Value = DateTime.Today.AddYears(-7).AddDays(-1);
			Hilfe.Feld<TextBox>(formMain, "textBoxTestperson").Text = "Lena";
			Hilfe.Feld<TextBox>(formMain, "textBoxOrt").Text = "12345 Musterstadt";

			Hilfe.Klick(formMain, "buttonNeueTestperson_Click");

			ListViewItem item = Hilfe.Feld<ListView>(formMain, "listViewTestpersonen").Items.Cast<ListViewItem>().Single();
			Assert.Matches("^T[0-9]{5}$", item.Text);
			Assert.Equal("7", item.SubItems[2].Text);
			Assert.Equal("Lena", item.SubItems[6].Text);
			// The new person is the only line in the file; it has 14 fields and the place is the
			// last one.
			string[] arrFelder = File.ReadAllLines(Singleton.Instance.m_sDBLocation).Single().Split(';');
			Assert.Equal(14, arrFelder.Length);
			Assert.Equal("12345 Musterstadt", arrFelder[13]);
			// The birthday of the test year is still to come.
			Assert.Equal(6, CTestpersonIO._BerechneAlterTestperson(new DateTime(2025, 5, 20), new DateTime(2018, 6, 1)));
		}

		/// <summary>
		/// _DeleteTestpersonTotal removes a person together with that person's tests, while
		/// _DeleteTestperson removes only the person line.
		/// </summary>
		[Fact]
		public void Loeschen_entfernt_mit_Total_nur_die_eigenen_Tests()
		{
			int[] arrRoh = Hilfe.Maxima;
			string sDb = Hilfe.NeueDatenbank(Hilfe.Testperson("T10001"), Hilfe.Testperson("T10002"),
				Hilfe.Test("ZT10001-001", "T10001", 1, arrRoh, 0, Hilfe.AddRichtig, Hilfe.SubRichtig),
				Hilfe.Test("ZT10002-001", "T10002", 1, arrRoh, 0, Hilfe.AddRichtig, Hilfe.SubRichtig),
				Hilfe.Test("ZT10001-002", "T10001", 1, arrRoh, 0, Hilfe.AddRichtig, Hilfe.SubRichtig));

			// An unknown id changes nothing: the two persons and three tests stay.
			CTestpersonIO._DeleteTestpersonTotal("T99999");
			Assert.Equal(5, File.ReadAllLines(sDb).Length);
			CTestpersonIO._DeleteTestpersonTotal("T10001");
			CTestpersonIO._DeleteTestperson("T10002");

			string[] arrZeilen = File.ReadAllLines(sDb);
			Assert.Single(arrZeilen);
			// Only the test of T10002 survives, because T10002 was removed without Total.
			Assert.StartsWith("[zarekitest]ZT10002-001;", arrZeilen[0]);
			// No person is listed, even though a test line for T10002 remains.
			Assert.Empty(CTestpersonIO._CreateTestpersonenListViewItems());
		}

		[Fact]
		public void Testleiter_hinzufuegen_und_loeschen()
		{
			Hilfe.NeueDatenbank(Hilfe.Testperson("T10001"));
			FormMain formMain = Hilfe.Hauptfenster();
			TextBox textBox = Hilfe.Feld<TextBox>(formMain, "textBoxTestleiter");
			ComboBox comboBox = Hilfe.Feld<ComboBox>(formMain, "comboBoxTestleiter");
			// The empty name must not be stored.
			foreach (string sName in new[] { "Frau A", "Herr B", "" })
			{
				textBox.Text = sName;
				Hilfe.Klick(formMain, "buttonTestleiterHinzufuegen_Click");
			}
			// Index 0 is "Frau A", the first name added.
			comboBox.SelectedIndex = 0;

			Hilfe.Klick(formMain, "buttonTestleiterLoeschen_Click");

			Assert.Equal(new ArrayList { "Herr B" }, CTestleiterIO._CreateTestleiterComboBoxItems());
			Assert.Equal(new object[] { "Herr B" }, comboBox.Items.Cast<object>().ToArray());
			// One person line plus the single remaining examiner line.
			Assert.Equal(2, File.ReadAllLines(Singleton.Instance.m_sDBLocation).Length);

			// "Herr B" stands earlier and starts with the name.
			CTestleiterIO._AddTestleiter("Herr");
			CTestleiterIO._DeleteTestleiter("Herr");
			Assert.Equal(new ArrayList { "Herr B" }, CTestleiterIO._CreateTestleiterComboBoxItems());
		}

		[Fact]
		public void Spaltenklick_sortiert_auf_und_ab()
		{
			Hilfe.NeueDatenbank(Hilfe.Testperson("T30002").Replace("Kind T30002", "Berta"),
				Hilfe.Testperson("T30001").Replace("Kind T30001", "anton"), Hilfe.Testperson("T30003").Replace("Kind T30003", "Carl"));
			FormMain formMain = Hilfe.Hauptfenster();
			Hilfe.Klick(formMain, "_AktualisiereTestpersonen");
			ListView listView = Hilfe.Feld<ListView>(formMain, "listViewTestpersonen");
			// The click handler is private and is invoked by reflection with a fake column event.
			var mi = typeof(FormMain).GetMethod("listViewTestpersonen_ColumnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			Func<string> Reihe = () => string.Join(",", listView.Items.Cast<ListViewItem>().Select(i => i.SubItems[6].Text));

			mi.Invoke(formMain, new object[] { listView, new ColumnClickEventArgs(6) });
			// Lowercase "anton" comes first, so the sort ignores case; an ordinal compare would
			// put 'B' (66) before 'a' (97).
			Assert.Equal("anton,Berta,Carl", Reihe());
			// A second click on the same column reverses the order.
			mi.Invoke(formMain, new object[] { listView, new ColumnClickEventArgs(6) });
			Assert.Equal("Carl,Berta,anton", Reihe());
			// After a descending sort on column 6, a click on another column sorts it ascending.
			mi.Invoke(formMain, new object[] { listView, new ColumnClickEventArgs(0) });
			Assert.Equal("T30001,T30002,T30003", string.Join(",", listView.Items.Cast<ListViewItem>().Select(i => i.Text)));
		}
	}
}
