using System;
using System.Collections;


namespace ZarekiR
{
	/// <summary>
	/// Die Klasse Testauswertung stellt die Methoden zur Verfügung die für die Auswertung der Testergebnisse
	/// notwendig sind.
	/// </summary>
	partial class CTestauswertung
	{
		/// <summary>
		/// Diese Routine bildet aus der Auswahl der Subtests (m_arrSubtest1Selection) eine Bitmaske:
		/// Für jeden ausgewählten Eintrag wird das zugehörige Bit gesetzt.
		/// </summary>
		private static int set_Subtest1_profile()

		{
			int iSubtest1_profile = 0;
			int i = 1;
			for (int j = 0; j < m_arrSubtest1Selection.Count; j++)
			{
				if (m_arrSubtest1Selection[j].ToString()== "True")
				{
					// Entry j sets bit 2^j. Example: True, False, True gives 1 | 4 = 5. Only the
					// exact text "True" counts.
					iSubtest1_profile = iSubtest1_profile | i;
				}
				// Entry 31 lands on the sign bit; in unchecked int arithmetic i becomes 0 from the
				// 33rd entry on, so those entries add nothing.
				i = i * 2;
			}
			return iSubtest1_profile;
		}//set_Subtest1_profile()
		
		
		/// <summary>
		/// Die Routine Subtest1_profile_count sorgt dafür daß für das berechnete Profil die Anzahl der gesetzten Subtests
		/// zwischen first und last zurückgegeben wird.
		/// Selektion ist eine ArrayList die die einzelnen selektierten (true) Subtests enthält.
		/// </summary>
		private static int Subtest1_profile_count(int first,int last)
		{
			int count = 0;
			// first and last are both inclusive, and both must be valid indices.
			for (int i = first; i <= last; i++)
			{
				if (m_arrSubtest1Selection[i].ToString() == "True")
				{
					count++;
				}
			}//for
			return count; 
		}//Subtest1_profile_count()
		
		
		/// <summary>
		/// Diese Routine berechnet die Summe der Rohwerte der Subtests 1 bis 16.
		/// Parameter hierfür ist die ArrayList der Rohwerte m_arrRohwerte.
		/// </summary>
		private static int _BerechneGesamtpunktwert( ArrayList arrRohwerte)
		{
			int iGesamtpunktwert = 0;
			
			// The last four entries never enter the sum; with 20 entries, indices 0 to 15 are
			// summed.
			for (int i = 0; i <arrRohwerte.Count -4;i++)
			{
				iGesamtpunktwert = iGesamtpunktwert + int.Parse(arrRohwerte[i].ToString());
			}
			return iGesamtpunktwert;
		}//_BerechneGesamtpunktwert(ArrayList arrRohwerte)

		
		/// <summary>
		/// Die Routine berechnet zu gegebenen Schulklasse (und den Subtests) die Prozentränge für die einzelnen Subtests.
		/// Parameter sind Index des Subtests, der Rohwert und die Schulklasse.
		/// </summary>
		private static decimal _BerechneProzentrangSubtest(int nSubtest,int iRohwert, int iSchulklasse)
		{
			decimal decProzentrangSubtest = 0;
			switch (iSchulklasse)
			{
				case 1:
					// The raw score indexes the table row directly, so it must lie within that
					// row. A grade outside 1 to 4 yields 0.
					decProzentrangSubtest = ProzentrangKlasseI[nSubtest][iRohwert];
					break;
				case 2:
					decProzentrangSubtest = ProzentrangKlasseII[nSubtest][iRohwert];
					break;
				case 3:
					decProzentrangSubtest = ProzentrangKlasseIII[nSubtest][iRohwert];
					break;
				case 4:
					decProzentrangSubtest = ProzentrangKlasseIV[nSubtest][iRohwert];
					break;
			}
			return decProzentrangSubtest;
		}//_BerechneProzentrangSubtest(int nSubtest)
		
		
		/// <summary>
		/// Die Routine berechnet zu gegebenen Gesamtpunktwert und Schulklasse den Prozentrang für den Gesamtpunktwert.
		/// Parameter sind Gesamtpunktwert und Schulklasse.
		/// </summary>
		private static decimal _BerechneProzentrangGesamtpunktwert(int iGesamtpunktwert, int iSchulklasse)
		{
			switch (iSchulklasse)
			{
				case 1:
					// Row = grade − 1. The raw total must be a valid column of that row. For a
					// grade outside 1 to 4 the field is not set in this call.
					decProzentrangGesamtpunktwert = ProzentrangGesamtpunktwert[0][iGesamtpunktwert];
					break;
				case 2:
					decProzentrangGesamtpunktwert = ProzentrangGesamtpunktwert[1][iGesamtpunktwert];
					break;
				case 3:
					decProzentrangGesamtpunktwert = ProzentrangGesamtpunktwert[2][iGesamtpunktwert];
					break;
				case 4:
					decProzentrangGesamtpunktwert = ProzentrangGesamtpunktwert[3][iGesamtpunktwert];
					break;
			}
			return decProzentrangGesamtpunktwert;
		}//_BerechneProzentrangGesamtpunktwert(int iGesamtpunktwert, int iSchulklasse)


		/// <summary>
		///Aufteilung der Subtests in die unterschiedlichen Faktoren
		///Faktor I
		/// <remarks>Subtest 3, 6, 7, 12, 13, 14, 16</remarks>
		/// </summary>
		private static decimal _BerechneGesamtpunktwertFaktorI(ArrayList arrRohwerte)
		{
			// Indices are subtest number minus one, e.g. index 2 is subtest 3. Each entry must
			// parse as a decimal, or Decimal.Parse throws.
			decimal decGesamtpunktwert =  Decimal.Parse(arrRohwerte[2].ToString())+ 
				Decimal.Parse(arrRohwerte[5].ToString())+
				Decimal.Parse(arrRohwerte[6].ToString())+
				Decimal.Parse(arrRohwerte[11].ToString())+
				Decimal.Parse(arrRohwerte[12].ToString())+
				Decimal.Parse(arrRohwerte[13].ToString())+
				Decimal.Parse(arrRohwerte[15].ToString());

			//Rohpunktzahl (alle Messwerte) des ersten Faktors
			return decGesamtpunktwert;
		}//_BerechneGesamtpunktwertFaktorI(ArrayList arrRohwerte)
		
		
		/// <summary>
		/// Faktor II
		///<remarks>Subtest 2,4,5,8,9,15</remarks>
		/// </summary>
		private static decimal _BerechneGesamtpunktwertFaktorII(ArrayList arrRohwerte)
		{
			decimal decGesamtpunktwert = Decimal.Parse(arrRohwerte[1].ToString())+ 
				Decimal.Parse(arrRohwerte[3].ToString())+
				Decimal.Parse(arrRohwerte[4].ToString())+
				Decimal.Parse(arrRohwerte[7].ToString())+
				Decimal.Parse(arrRohwerte[8].ToString())+
				Decimal.Parse(arrRohwerte[14].ToString());
			//Rohpunktzahl (alle Messwerte) des zweiten Faktors
			return decGesamtpunktwert;
		}//_BerechneGesamtpunktwertFaktorII(ArrayList arrRohwerte)
		
		
		/// <summary>
		/// Faktor III
		///<remarks>Subtest 1</remarks>
		/// </summary>
		private static decimal _BerechneGesamtpunktwertFaktorIII(ArrayList arrRohwerte)
		{
			decimal decGesamtpunktwert = Decimal.Parse(arrRohwerte[0].ToString());
			//Rohpunktzahl (alle Messwerte) des dritten Faktors
			return decGesamtpunktwert;
		}//_BerechneGesamtpunktwertFaktorIII(ArrayList arrRohwerte)
		
		
		/// <summary>
		/// Faktor IV
		///<remarks>Subtest 10, 11</remarks>
		/// </summary>
		private static decimal _BerechneGesamtpunktwertFaktorIV(ArrayList arrRohwerte)
		{
			decimal decGesamtpunktwert =  Decimal.Parse(arrRohwerte[9].ToString())+ 
				Decimal.Parse(arrRohwerte[10].ToString());
			//Rohpunktzahl (alle Messwerte) des vierten Faktors
			return decGesamtpunktwert;
		}//_BerechneGesamtpunktwertFaktorIV(ArrayList arrRohwerte)
		
		
		/// <summary>
		/// Die Routine prüft ob Faktor I kritisch ist.
		/// Parameter ist ein Array mit den kritischen Subtests (bool).
		/// </summary>
		private static bool _IsKritischFaktorI(ArrayList arrProzenträngeSubtestsKritisch)
		{
			bool bIsKritisch = false;

			int iSubtestsKritisch = 0;
			for (int i = 0; i <arrProzenträngeSubtestsKritisch.Count;i++)
			{
				switch(i)
				{
					case 2:
					case 5:
					case 6:
					case 11:
					case 13:
					case 15:
						// bool.Parse throws unless the entry reads "True" or "False", in any case.
						if (bool.Parse(arrProzenträngeSubtestsKritisch[i].ToString()))
						{
							iSubtestsKritisch++;
						}
						break;
				}				
			}

			// At least three of the listed subtests must be critical. The indices are the subtest
			// number minus one. Indices at or beyond Count are never checked.
			if (iSubtestsKritisch >=3) //Schwelle #1
			{
				bIsKritisch = true;
			}
			else
			{
				bIsKritisch = false;
			}

			return bIsKritisch;
		}//_IsKritischFaktorI()
		
		
		/// <summary>
		/// Die Routine prüft ob Faktor II kritisch ist.
		/// Parameter ist ein Array mit den kritischen Subtests (bool).
		/// </summary>
		private static bool _IsKritischFaktorII(ArrayList arrProzenträngeSubtestsKritisch)
		{
			bool bIsKritisch = false;
			
			int iSubtestsKritisch = 0;
			for (int i = 0; i <arrProzenträngeSubtestsKritisch.Count;i++)
			{
				switch(i)
				{
					case 1:
					case 3:
					case 4:
					case 7:
					case 8:
					case 14:
						if (bool.Parse(arrProzenträngeSubtestsKritisch[i].ToString()))
						{
							iSubtestsKritisch++;
						}
						break;
				}
			}
			
			if (iSubtestsKritisch >=3) //Schwelle #2
			{
				bIsKritisch = true;
			}
			else
			{
				bIsKritisch = false;
			}
			
			return bIsKritisch;
		}//_IsKritischFaktorII()
		
		
		/// <summary>
		/// Die Routine prüft ob Faktor III kritisch ist.
		/// Parameter ist ein Array mit den Prozenträngen der einzelnen Subtests (decimal).
		/// </summary>
		private static bool _IsKritischFaktorIII(ArrayList arrProzentrangSubtest)
		{ 
			bool bIsKritischFaktor = false;
			//Schwelle #3: Subtest 1; Prozentrang <= 10
			if((decimal)arrProzentrangSubtest[0] <= 10)
			{
				bIsKritischFaktor = true;
			}
			return bIsKritischFaktor;
		}//_IsKritischFaktorIII()
		
		
		/// <summary>
		/// Die Routine prüft ob Faktor IV kritisch ist.
		/// Parameter ist ein Array mit den kritischen Subtests (bool) Faktor IV(Subtest 10 und 11)
		/// </summary>
		private static bool _IsKritischFaktorIV(ArrayList arrProzentrangSubtestKritisch)
		{
			bool bIsKritischFaktor = false;
			//Schwelle #4: Subtest 10 oder Subtest 11 kritisch
			if(arrProzentrangSubtestKritisch[9].ToString() == "True" ||
				arrProzentrangSubtestKritisch[10].ToString() =="True")
			{
				bIsKritischFaktor = true;
			}
			return bIsKritischFaktor;
		}//_IsKritischFaktorIV()
		
		
		/// <summary>
		/// Die Routine prüft ob  Dyskalkulie vorliegt.
		/// Parameter ist der ProzentrangGesamtpunktwert (bool) und die einzelnene Faktoren (bool).
		/// </summary>
		private static bool _IsDyskalkulie(bool bProzentrangGesamtpunktwertKritisch, bool bIsKritischFaktorI, bool bIsKritischFaktorII, bool bIsKritischFaktorIII, bool bIsKritischFaktorIV)
		{
			bool bIsDyskalkulie = false;

			// One of the three is enough for a finding; factors III and IV do not decide it here.
			if (bProzentrangGesamtpunktwertKritisch || bIsKritischFaktorI || bIsKritischFaktorII) 
			{
				bIsDyskalkulie = true;
			}
			return bIsDyskalkulie;
		}//_IsDyskalkulie(...)
		

		/// <summary>
		/// Sets all elements of an integer array to zero.
		/// </summary>
		private static void clear_int_array( int[] int_array)
		{
			for( int counter =0; counter < int_array.Length; counter++)
			{
				int_array[ counter ] = 0;
			}//for
		}//clear_int_array
		
		
		/// <summary>
		/// Die Funktion enfernt die in der normalen Textservertabelle mit "-"
		/// vom Textbaustein getrennte Zusatzinformation (z.B.werte loeschungen).
		/// </summary>
		private static string extract_textbaustein( string extended_text )
		{
			int index = extended_text.IndexOf('-');
			if( index == -1 )
			{
				return extended_text;
			}
			else
			{
				// index-1 also drops the character just before the dash. Example: "Baustein - x"
				// gives "Baustein". A dash at position 0 makes the length -1, which Substring
				// rejects with an exception.
				return extended_text.Substring(0,index-1);
			}//else
		}//extract_textbaustein
		
		
		/// <summary>
		/// Die Routine sortiert die Arrays so das die kritischen Subtests so wie die Profile(Seite2) sortiert sind.
		/// </summary>
		private static void Index_sortieren(decimal[] Sort_Array, int[] Index_Array,int arr_size)
		{
			decimal wertstor;
			int indexstor, j, i;
			for (i=arr_size-1; i>0; i--)
			{
				j=0;
				// Carries the largest value seen so far to position i, so after all passes the
				// first arr_size entries are ascending and Index_Array is permuted alongside.
				// Example: {3,1,2} with indices {0,1,2} becomes {1,2,3} with {1,2,0}.
				wertstor=Sort_Array[0];
				indexstor=Index_Array[0];
				while(j<i)
				{
					if (Sort_Array[j+1]>wertstor)
					{
						Sort_Array[j]=wertstor;
						wertstor=Sort_Array[j+1];
						Index_Array[j]=indexstor;
						indexstor=Index_Array[j+1];
					}
					else
					{
						Sort_Array[j]=Sort_Array[j+1];
						Index_Array[j]=Index_Array[j+1];
					}
					j++;
				}
				Sort_Array[j]=wertstor;
				Index_Array[j]=indexstor;
			}
		}//Index_sortieren

		
		
		/// <summary>
		///Zerlegen der Testpersonendaten für die Schriftstücke.
		///Name, Datum, Anz.Jahre, Klasse.
		/// </summary>
		///<param name= "arrPersonalData">ArrayList der Personendaten</param>
		private static void Extract_Testpersonen_Daten(ArrayList arrPersonalData)
		{
			// Entries 1 and 3 must parse as dates in the current culture, or DateTime.Parse
			// throws. Layout used: 0 id, 1 test date, 4 grade, 5 IQ, 6 test leader, 7 name.
			int iAlter = CTestpersonIO._BerechneAlterTestperson(DateTime.Parse(arrPersonalData[1].ToString()), DateTime.Parse(arrPersonalData[3].ToString()));

			testperson_name = (arrPersonalData[7].ToString());
			testperson_datum = (arrPersonalData[1].ToString());
			testperson_alter = (iAlter.ToString());
			testperson_klasse = (arrPersonalData[4].ToString());
			testperson_IQ = (arrPersonalData[5].ToString());
			testperson_leiter = (arrPersonalData[6].ToString());
    
			static_data.ZarekiTestId = (arrPersonalData[0].ToString());

		}//Extract_Testpersonen_Daten(ArrayList arrPersonalData)
		
		
		/// <summary>
		///Wenn bei einer Ausagbe ein Hilfsfeld noch nicht gefuellt ist, dann
		///kommt die Funktion Load_Testpersonen_Data
		///zur Hilfe und fuellt es   
		/// </summary>
		///<param name="arrDaten">ArrayList der Personendaten</param>
		private static void Load_Testpersonen_Data(ArrayList arrDaten)
		{
			ArrayList arrFile = Singleton.Instance._ReadFile(Singleton.Instance.m_sDBLocation);

			// The first line containing this text is taken, and the loop stops there. If no line
			// matches, arrDaten stays unchanged.
			string search_string = ("[testperson]"+ arrDaten[0].ToString() + ";");
			int array_index;
			//die Suche nach dem Index, die Namen sollen zurueckgegeben werden
			foreach(string zeile in arrFile)
			{
				if( zeile.IndexOf(search_string) > -1 )
				{
					//es muss nach dem ersten Vorkommen eines ';' in der Zeile gesucht,
					//das darauf folgende Wort wird in das Ergebnisarray übertragen
					array_index = zeile.IndexOf(';')+1;
					int new_index;
					new_index = zeile.IndexOf(';',array_index);
					while(new_index > -1)
					{
						// Fields are appended after the existing entries, so entry 0 stays the id
						// used for the search.
						arrDaten.Add(zeile.Substring(array_index,new_index-array_index));
						array_index = new_index+1;
						new_index = zeile.IndexOf(';',array_index);
					}
					arrDaten.Add(zeile.Substring(array_index));					
					break;
				}//if
			}//foreach
		}//Load_Testpersonen_Data

		/// <summary>
		/// Gibt die geschlechtsabhaengige Form des Possesivpronomens fuer die Singuleinheit zurueck
		/// </summary>
		private static string Possessivpronomen_Singular()
		{
			// Only the exact value "m" gives the masculine form. Any other value, including an
			// empty one, gives the feminine form. The same rule holds for the other pronoun
			// routines.
			if(m_arrPersonenDaten[3].ToString() == "m")
			{
				return "sein";
			}
			else
			{
				return "ihr";
			}
		}//Possesivpronomen_Singular

		
		/// <summary>
		/// Gibt den verwendeten Dativ der Pronomen
		/// </summary>
		private static string pronomen_dativ()
		{
			if(m_arrPersonenDaten[3].ToString()== "m")
			{
				return "ihm";
			}
			else
			{
				return "ihr";
			}
		}//pronomen_dativ()


		/// <summary>
		/// Gibt die geschlechtsabhaengige Form des Possesivpronomens fuer die Mehrzahl bzw.
		/// Femininum zurueck
		/// </summary>
		private static string Possessivpronomen_mw()
		{
			if(m_arrPersonenDaten[3].ToString()== "m")
			{
				return "seine";
			}
			else
			{
				return "ihre";
			}
		}//Possessivpronomen_mw()


		/// <summary>
		/// Gibt die geschlechtsabhaengige Form des Personalpronomens im Nominativ zurueck
		/// </summary>
		private static string pronomen_nominativ()
		{
			if(m_arrPersonenDaten[3].ToString()== "m")
			{
				return "er";
			}
			else
			{
				return "sie";
			}
		}//pronomen_nominativ()


		/// <summary>
		/// Gibt den Teil des Strings vor der ersten Leerstelle zurueck
		/// </summary>
		private static string compact_filename(string full_string)
		{
			// Example: "report 2 final" gives "report". A leading blank yields an empty string.
			int blank_position =  full_string.IndexOf(' ');
			if (blank_position < 0)
			{
				return full_string;
			}
			return full_string.Substring(0,blank_position);
		}//compact_filename

	}//class Testauswertung
}//namespace ZarekiR
