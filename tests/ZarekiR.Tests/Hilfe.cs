using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZarekiR;

// The program keeps its state in statics, so the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZarekiR.Tests
{
	/// <summary>
	/// A fresh data file per test and records in the layout the program writes.
	/// </summary>
	internal static class Hilfe
	{
		internal static readonly int[] Maxima = { 5, 4, 8, 8, 8, 6, 8, 6, 12, 12, 12, 8, 5, 6, 6, 8, 3, 3, 6, 6 };

		internal static string NeueDatenbank(params string[] arrZeilen)
		{
			string sOrdner = Path.Combine(Path.GetTempPath(), "zareki" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(sOrdner);
			File.WriteAllLines(sOrdner + "db.txt", arrZeilen);
			Singleton.Instance.m_sDBPath = sOrdner;
			Singleton.Instance.m_sDBLocation = sOrdner + "db.txt";
			// The stand-in text modules of the repository.
			Readiag.Instance.m_sTBPath = Path.GetFullPath(Path.Combine(
				Path.GetDirectoryName(typeof(Hilfe).Assembly.Location), "../../../stubs/tb")) + "/";
			return sOrdner + "db.txt";
		}

		internal static string Testperson(string sId, string sGeschlecht = "m")
		{
			return "[testperson]" + sId + ";" + new DateTime(2017, 3, 1).ToShortDateString() + ";8;" + sGeschlecht +
				";Musterstadt;Kind " + sId + ";03.2017;deutsch;Herr;;Muster;Max;Weg 1;12345 Musterstadt";
		}

		/// <summary>
		/// An 82-field test line. iSubtest1 sets item i of subtest 1 where bit i is set.
		/// </summary>
		internal static string Test(string sTestId, string sPersonId, int iKlasse, int[] arrRoh, int iSubtest1,
			int[] arrAdd, int[] arrSub, string sIQ = "")
		{
			ArrayList f = new ArrayList { sTestId, new DateTime(2025, 5, 20).ToShortDateString(), sPersonId,
				new DateTime(2017, 3, 1).ToShortDateString(), iKlasse.ToString(), sIQ, "Frau Test", "Kind " + sPersonId };
			foreach (int i in arrRoh) f.Add(i.ToString());
			for (int i = 0; i < 20; i++) f.Add(((iSubtest1 >> i & 1) == 1).ToString());
			for (int i = 0; i < 17; i++) f.Add("False");
			foreach (int i in arrAdd) f.Add(i.ToString());
			foreach (int i in arrSub) f.Add(i.ToString());
			f.Add("False");
			return "[zarekitest]" + string.Join(";", f.ToArray());
		}

		internal static readonly int[] AddRichtig = { 17, 14, 24, 19, 15, 25, 32, 18 };
		internal static readonly int[] SubRichtig = { 12, 8, 7, 13, 6, 13, 15, 7 };

		/// <summary>
		/// A shown main window, which the engine finds by its name.
		/// </summary>
		internal static FormMain Hauptfenster()
		{
			FormMain formMain = (FormMain)Application.OpenForms["FormMain"];
			if (formMain == null)
			{
				formMain = new FormMain();
				formMain.Show();
			}
			return formMain;
		}

		internal static object Statisch(Type t, string sName)
		{
			return t.GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null);
		}

		internal static object Aufruf(Type t, string sName, params object[] arrArgumente)
		{
			return t.GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).Invoke(null, arrArgumente);
		}

		/// <summary>
		/// Calls a handler or helper of the form as the program does.
		/// </summary>
		internal static void Klick(object o, string sName)
		{
			MethodInfo mi = o.GetType().GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			mi.Invoke(o, mi.GetParameters().Length == 0 ? null : new object[] { o, EventArgs.Empty });
		}

		internal static T Feld<T>(object o, string sName)
		{
			return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}
	}
}
