/*
 * Drives the main form against a fresh database file. Settings typed into its boxes are saved, the
 * statics are cleared, and loading must bring them back from the file's single settings line.
 * Other checks cover the millimetre string conversion and a filled diagnosis text. Values pass
 * through static fields of static_data, so each step relies on the one before it.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZarekiR;

namespace ZarekiR.Tests
{
	public class EinstellungenTests
	{
		[Fact]
		public void Einstellungen_speichern_ersetzen_und_laden_mit_Absender()
		{
			string sDb = Hilfe.NeueDatenbank(Hilfe.Testperson("T10001"));
			FormMain formMain = Hilfe.Hauptfenster();
			TextBox[] arrEinstellungen = Hilfe.Feld<TextBox[]>(formMain, "arrEinstellungen");
			arrEinstellungen[0].Text = "30,5";
			arrEinstellungen[7].Text = "25.4";
			Hilfe.Feld<NumericUpDown>(formMain, "numericUpDownSchriftgroesse").Value = 14;
			Hilfe.Feld<TextBox>(formMain, "textBoxAbsender").Text = "Praxis A\r\nWeg 2, 12345 Ort";

			// Saving twice must replace rather than append, so exactly one line may start with
			// [appsettings].
			formMain._SaveEinstellungen();
			formMain._SaveEinstellungen();

			Assert.Single(File.ReadAllLines(sDb).Where(z => z.StartsWith("[appsettings]")));
			// Zeroing the statics and blanking the box proves that the asserted values come from
			// the file, not from what was left in memory.
			static_data.mm_Abstand_links = static_data.Abstand_links = static_data.DiaText_oben2 = static_data.Schriftgröße = 0;
			static_data.Absender_Text = "";
			arrEinstellungen[0].Text = "";

			formMain._LadeEinstellungen();

			// "30,5" is held as tenths, 305, and shown again with a point as "30.5"; the CRLF in
			// the sender becomes a single "\n".
			Assert.Equal(305, static_data.mm_Abstand_links);
			Assert.Equal(120, static_data.Abstand_links);
			Assert.Equal(100, static_data.DiaText_oben2);
			Assert.Equal(14, static_data.Schriftgröße);
			Assert.Equal("Praxis A\nWeg 2, 12345 Ort", static_data.Absender_Text);
			Assert.Equal("30.5", arrEinstellungen[0].Text);

			// A third line stays in the file's one settings line.
			Hilfe.Feld<TextBox>(formMain, "textBoxAbsender").Text = "Praxis A\r\nWeg 2\r\n12345 Ort";
			formMain._SaveEinstellungen();
			formMain._LadeEinstellungen();
			Assert.Equal("Praxis A\nWeg 2 12345 Ort", static_data.Absender_Text);

			CAppSettings._DeleteAppSettings();
			Assert.Empty(CAppSettings._LoadAppSettings());
		}

		[Fact]
		public void Millimeter_Umrechnung()
		{
			// Values are tenths of a millimetre. A comma or a point both parse, digits after the
			// first decimal are dropped (12.56 gives 125), and unparsable text gives -1.
			Assert.Equal(290, static_data.string_to_integer("29,0"));
			Assert.Equal(125, static_data.string_to_integer("12.56"));
			Assert.Equal(-1, static_data.string_to_integer("2x"));
			Assert.Equal("29.0", static_data.integer_to_string(290));
		}

		[Fact]
		public void Textbaustein_wird_mit_Werten_gefuellt()
		{
			int[] arrRoh = { 5, 4, 7, 7, 6, 5, 7, 5, 10, 9, 9, 7, 4, 5, 5, 7, 3, 2, 5, 5 };
			Hilfe.NeueDatenbank(Hilfe.Testperson("T20001"),
				Hilfe.Test("ZT20001-001", "T20001", 2, arrRoh, 0xFFFFF, Hilfe.AddRichtig, Hilfe.SubRichtig, "105"));
			FormMain formMain = Hilfe.Hauptfenster();

			formMain._TestAuswerten("ZT20001-001");

			Assert.Equal("\n[Stand-in] Textbaustein 0.1.1: Kind T20001, Gesamtscore 102, Prozentrang 99.",
				formMain.rtbDiagnose.Text);
			Assert.DoesNotContain("Fehler 100", formMain.richTextBox1.Text + formMain.rtb_generell.Text + formMain.rtb_Arithmetik.Text);
		}
	}
}
