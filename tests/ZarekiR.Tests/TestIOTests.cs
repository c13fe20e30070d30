/*
 * Tests for saving, loading, listing and deleting test records as "[zarekitest]" lines of the
 * database file, plus one end-to-end run. In that run the main window's inputs are filled and
 * saved, the written line and XML file are checked, and the saved test is evaluated. Ids that
 * start other ids, duplicate lines and person ids found inside other lines check that each lookup
 * matches a whole field.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZarekiR;

namespace ZarekiR.Tests
{
	public class TestIOTests
	{
		[Fact]
		public void Testzeilen_speichern_laden_listen_loeschen()
		{
			string sDb = Hilfe.NeueDatenbank(Hilfe.Testperson("T10001"));
			// An unknown id gives an empty list rather than an error.
			ArrayList arrTest = CZarekiTestIO._LoadZarekiTest("ZT10001-001");
			Assert.Empty(arrTest);
			string sZeile = Hilfe.Test("ZT10001-001", "T10001", 3, Hilfe.Maxima, 5, Hilfe.AddRichtig, Hilfe.SubRichtig, "110");
			// _SaveZarekiTest takes the fields without the "[zarekitest]" prefix and adds it
			// itself.
			CZarekiTestIO._SaveZarekiTest(new ArrayList(sZeile.Replace("[zarekitest]", "").Split(';')));
			CZarekiTestIO._SaveZarekiTest(new ArrayList(sZeile.Replace("[zarekitest]", "").Replace("ZT10001-001", "ZT10001-002").Split(';')));

			arrTest = CZarekiTestIO._LoadZarekiTest("ZT10001-001");
			Assert.Equal(82, arrTest.Count);
			Assert.Equal("110", arrTest[5]);
			var lst = CZarekiTestIO._CreateTestListViewItems("T10001");
			Assert.Equal(new[] { "ZT10001-001", "ZT10001-002" }, lst.Select(i => i.Text));
			// The date column shows the test date, field 1.
			Assert.Equal(arrTest[1], lst[0].SubItems[1].Text);
			// The third column shows "nein" for this record.
			Assert.Equal("nein", lst[0].SubItems[2].Text);

			CZarekiTestIO._DeleteZarekiTest("ZT10001-001");

			Assert.Equal(new[] { "ZT10001-002" }, CZarekiTestIO._CreateTestListViewItems("T10001").Select(i => i.Text));
			// The person line plus the one remaining test.
			Assert.Equal(2, File.ReadAllLines(sDb).Length);

			// An id that starts another id, a test saved twice, and a person id inside another's line.
			sDb = Hilfe.NeueDatenbank(Hilfe.Test("ZT1-0011", "T12", 1, Hilfe.Maxima, 0, Hilfe.AddRichtig, Hilfe.SubRichtig, "90"),
				Hilfe.Test("ZT1-001", "T1", 1, Hilfe.Maxima, 0, Hilfe.AddRichtig, Hilfe.SubRichtig, "100"),
				Hilfe.Test("ZT1-001", "T1", 1, Hilfe.Maxima, 0, Hilfe.AddRichtig, Hilfe.SubRichtig, "110"));
			arrTest = CZarekiTestIO._LoadZarekiTest("ZT1-001");
			Assert.Equal(82, arrTest.Count);
			// With the id saved twice, the later line is the one loaded, and "ZT1-0011" is not
			// taken for "ZT1-001".
			Assert.Equal("110", arrTest[5]);
			// The T12 line is not listed for T1.
			Assert.Equal(new[] { "ZT1-001", "ZT1-001" }, CZarekiTestIO._CreateTestListViewItems("T1").Select(i => i.Text));
			CZarekiTestIO._DeleteZarekiTest("ZT1-001");
			Assert.StartsWith("[zarekitest]ZT1-0011;", File.ReadAllLines(sDb)[0]);
			// Three lines become two with ZT1-0011 still first, so the delete removes one of the
			// duplicate ZT1-001 lines and leaves the id that shares its prefix.
			Assert.Equal(2, File.ReadAllLines(sDb).Length);
		}

		[Fact]
		public void Test_speichern_schreibt_Zeile_und_XML_und_wird_ausgewertet()
		{
			Hilfe.NeueDatenbank("[testleiter]Frau Test", Hilfe.Testperson("T10001"));
			FormMain formMain = Hilfe.Hauptfenster();
			Hilfe.Klick(formMain, "_AktualisiereTestpersonen");
			Hilfe.Klick(formMain, "_AktualisiereTestleiter");
			// Selecting the person makes _SaveTest store the test under that person.
			Hilfe.Feld<ListView>(formMain, "listViewTestpersonen").Items[0].Selected = true;
			NumericUpDown[] arrRohwerte = Hilfe.Feld<NumericUpDown[]>(formMain, "arrRohwerte");
			// Typed text, as a user enters it.
			for (int i = 0; i < arrRohwerte.Length; i++) arrRohwerte[i].Text = (Hilfe.Maxima[i] / 2).ToString();
			Hilfe.Feld<NumericUpDown>(formMain, "numericUpDownKlasse").Value = 2;
			// Behavior box 8 is stored in field 56 of the line.
			Hilfe.Feld<CheckBox[]>(formMain, "arrVerhalten")[8].Checked = true;
			FormAddition.add_result[1] = 15;

			formMain._SaveTest();
			// A second save gets the next number, so the last line is ZT10001-002.
			formMain._SaveTest();

			string[] arrFelder = File.ReadAllLines(Singleton.Instance.m_sDBLocation).Last().Split(';');
			Assert.Equal(82, arrFelder.Length);
			Assert.Equal("[zarekitest]ZT10001-002", arrFelder[0]);
			Assert.Equal("Kind T10001", arrFelder[7]);
			Assert.Equal("True", arrFelder[56]);
			Assert.Equal("1023", arrFelder[66]);
			XmlDocument xd = new XmlDocument();
			// The XML file is named after the test id and sits in the database folder.
			xd.Load(Singleton.Instance.m_sDBPath + "ZT10001-001.xml");
			Assert.Equal("T10001", xd.DocumentElement.SelectSingleNode("testpersonid").InnerText);
			Assert.Equal("4", xd.DocumentElement.SelectSingleNode("rohwert04a").InnerText);
			// Zehner-Einer-Vertauschung stays only in the record.
			Assert.Equal("False", xd.DocumentElement.SelectSingleNode("vb_LangeBearbeitungszeitenBeimKopfrechnen").InnerText);

			formMain._TestAuswerten("ZT10001-001");

			// The evaluation list has 18 rows, and the last row holds the total score.
			Assert.Equal(18, formMain.listViewAuswertung.Items.Count);
			Assert.Equal("60", formMain.listViewAuswertung.Items[17].SubItems[1].Text);
			Assert.Contains("Gesamtpunktwert = 60", formMain.rtbEngineView.Text);
		}
	}
}
