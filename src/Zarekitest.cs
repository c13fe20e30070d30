/*
 * Holds one record of a single test session (raw subtest scores, per-item flags for four subtests
 * and a list of behaviour flags) and writes it to an XML file. A caller passes every value through
 * the public constructor, which copies each argument unchanged, and then calls SaveTest. SaveTest
 * builds a new document with one root element whose children carry each field as text, in the same
 * order as the fields are declared. It saves the document as the test id plus ".xml" in the folder
 * read from the singleton when the object was created. Any failure is reported to the user in a
 * message box instead of being thrown.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace ZarekiR
{
	/// <summary>
	/// Instances are plain data holders with public, mutable fields and no checks, so a field
	/// changed after construction is exactly what SaveTest writes.
	/// </summary>
	public class Zarekitest
	{
		/// <summary>
		/// Becomes the file name on save, so it must be non-null and valid in a file name, and two
		/// records with the same id write to the same file.
		/// </summary>
		public string			TestId;							// Testnr
		public string			TestPersonId;			// Personendaten des Kindes
		/// <summary>
		/// Starts as DateTime's default value (January 1 of year 1). The public constructor always
		/// overwrites it, so the default survives only on an object made by the private
		/// constructor.
		/// </summary>
		public DateTime		TestDatum				 	= new DateTime();	// Datum des Tests
		public string			TestLeiter;					// Testleiter
		/// <summary>
		/// Raw scores are kept as decimal and written with the current culture's number format, so
		/// under a culture that uses a comma as the decimal separator, 2.5 is stored as "2,5".
		/// </summary>
		public decimal		Rohwert01;					// Subtest 1 - Verbale Zählsequenz
		public decimal		Rohwert02; 					// Subtest 2 - Korrespondenz: Zeigen
		public decimal		Rohwert03; 					// Subtest 3 - Zeige Sequenz
		public decimal		Rohwert04a;					// Subtest 4 - Addition 1-stellig
		public decimal		Rohwert04b;					// Subtest 4 - Addition 2-stellig
		public decimal		Rohwert04c;					// Subtest 4 - Subtraktion
		public decimal		Rohwert05; 					// Subtest 5 - Geschriebene Zahlen
		public decimal		Rohwert06a;					// Subtest 6 - Wieviel weiter bis zur Zehn - ohne Zeigen
		public decimal		Rohwert06b;					// Subtest 6 - Wieviel weiter bis zur Zehn - mit Zeigen
		public decimal		Rohwert07a;					// Subtest 7 - Abbrechen ohne Zeigen
		public decimal		Rohwert07b;					// Subtest 7 - Abbrechen mit Zeigen
		public decimal		Rohwert08; 		   	// Subtest 8 - Beschreiben und 3 Zahlen
		public decimal		Rohwert09; 				  // Subtest 9 -Spiel: Wer hat mehr?
		public decimal		Rohwert10; 					// Subtest 10- Wieviel ist? bis 4
		public decimal		Rohwert11; 				 	// Subtest 11 - Reduzierte Addition
		public decimal		Rohwert12; 			  // Subtest 12 - Reduzierte Subtraktion
		/// <summary>
		/// These four hold the two parts of subtest 6 separately for each condition, in addition to
		/// Rohwert06a and Rohwert06b. Nothing here derives either group from the other.
		/// </summary>
		public decimal		Rohwert06a1;				 // Subtest 06 - Sicherheit ohne Zeigen
		public decimal		Rohwert06a2;			   // Subtest 06 - Richtigkeit ohne Zeigen
		public decimal		Rohwert06b1;   			// Subtest 06 - Sicherheit mit Zeigen
		public decimal		Rohwert06b2;			   // Subtest 06 - Richtigkeit mit Zeigen
		// Subtest 01 - Verbale Zählsequenz
		public bool		Subtest01_VerbaleZaehlsequenz11;		// {1,2,3,4,5,6,7,8,9,10}
		public bool		Subtest01_VerbaleZaehlsequenz12;		// {21,22,23,24,25,26,27,28,29,30}
		public bool		Subtest01_VerbaleZaehlsequenz13;		// {10,11,12,13,14,15,16,17,18,19,20}
		public bool		Subtest01_VerbaleZaehlsequenz14;		// Von 11-18
		public bool		Subtest01_VerbaleZaehlsequenz15;		// Von 101 bis 107
		// Subtest 02 - Korrespondenz: Zeigen
		public bool		Subtest01_KorrespondenzZeigen11;		// {3:3}
		public bool		Subtest01_KorrespondenzZeigen12;		// {4:4}
		public bool		Subtest01_KorrespondenzZeigen13;		// {5:5}
		public bool		Subtest01_KorrespondenzZeigen14;		// {6:6}
		public bool		Subtest01_KorrespondenzZeigen15;		// {7:7}
		// Subtest 03 - Zeige Sequenz
		public bool		Subtest01_ZeigeSequenz11;						// {3}
		public bool		Subtest01_ZeigeSequenz12;						// {3,4}
		public bool		Subtest01_ZeigeSequenz13;						// {3,4,5}
		public bool		Subtest01_ZeigeSequenz14;						// {3,4,5,6}
		public bool		Subtest01_ZeigeSequenz15;						// {3,4,5,6,7}
		// Subtest 05 - Geschriebene Zahlen
		public bool		Subtest01_GeschriebeneZahl11;				// {5}
		public bool		Subtest01_GeschriebeneZahl12;				// {9}
		public bool		Subtest01_GeschriebeneZahl13;				// {13}
		public bool		Subtest01_GeschriebeneZahl14;				// {15}
		public bool		Subtest01_GeschriebeneZahl15;				// {27}
		// Liste von Fragen
		public bool	VB_SchlechtesInstruktionsverstandnis;
		public bool	VB_HaufigesNachfragen;
		public bool	VB_MotorischeUnruhe;
		public bool	VB_Vertraumtheit;
		public bool	VB_NachlassendeKooperationsbereitschaft;
		public bool	VB_HoheAblenkbarkeitDurchAussenreize;
		public bool	VB_Zahlendreher;
		public bool	VB_Zahlenklappungen;
		public bool	VB_LangeBearbeitungszeitenBeimKopfrechnen;
		public bool	VB_ImpulsiveSchnelleAntwortBeimKopfrechnen;
		public bool	VB_Fingerzahlen;
		public bool	VB_Unsicherheit;
		public bool	VB_Angstlichkeit;
		public bool	VB_GeringeFrustrationstoleranz;
		public bool	VB_Aggression;
		public bool	VB_Vermeidungsverhalten;

		/// <summary>
		/// The trailing separator is needed because SaveTest appends the id directly to this path.
		/// The folder is not created here, and if it is missing the save fails and the examiner
		/// sees the warning.
		/// </summary>
		private string m_DBFolder = Singleton.Instance.m_sDBPath;

		// This constructor is private, it's only used by the methods that create a record
		private Zarekitest() 
		{
		}

		/// <summary>
		/// Runs no cleanup, since the object holds only strings, numbers, flags and a path.
		/// </summary>
		~Zarekitest()
		{
		}	

		/// <summary>
		/// Takes a value for every field in declaration order and copies each argument unchanged.
		/// No value is checked, so null strings or out-of-range scores are accepted and only show
		/// up when SaveTest formats them. Parameters of the same type are positional, so swapping
		/// two adjacent decimal or bool arguments still compiles, and callers must match the order
		/// exactly.
		/// </summary>
		public Zarekitest(    
			string	testId,            	
			string	testPersonId,           
			DateTime	testDatum,          
			string	testLeiter,
			decimal	rohwert01,          
			decimal	rohwert02,          
			decimal	rohwert03,          
			decimal	rohwert04a,         
			decimal	rohwert04b,         
			decimal	rohwert04c,         
			decimal	rohwert05,          
			decimal	rohwert06a,         
			decimal	rohwert06b,         
			decimal	rohwert07a,         
			decimal	rohwert07b,         
			decimal	rohwert08,          
			decimal	rohwert09,          
			decimal	rohwert10,          
			decimal	rohwert11,          
			decimal	rohwert12,          
			decimal	rohwert06a1,        
			decimal	rohwert06a2,        
			decimal	rohwert06b1,        
			decimal	rohwert06b2,        
			bool	subtest01_VerbaleZaehlsequenz11,            	
			bool	subtest01_VerbaleZaehlsequenz12,            	
			bool	subtest01_VerbaleZaehlsequenz13,            	
			bool	subtest01_VerbaleZaehlsequenz14,            	
			bool	subtest01_VerbaleZaehlsequenz15,            	
			bool	subtest01_KorrespondenzZeigen11,            	
			bool	subtest01_KorrespondenzZeigen12,            	
			bool	subtest01_KorrespondenzZeigen13,            	
			bool	subtest01_KorrespondenzZeigen14,            	
			bool	subtest01_KorrespondenzZeigen15,            	
			bool	subtest01_ZeigeSequenz11,                   	
			bool	subtest01_ZeigeSequenz12,                   	
			bool	subtest01_ZeigeSequenz13,                   	
			bool	subtest01_ZeigeSequenz14,                   	
			bool	subtest01_ZeigeSequenz15,                   	
			bool	subtest01_GeschriebeneZahl11,               	
			bool	subtest01_GeschriebeneZahl12,               	
			bool	subtest01_GeschriebeneZahl13,               	
			bool	subtest01_GeschriebeneZahl14,               	
			bool	subtest01_GeschriebeneZahl15,
			bool	vb_SchlechtesInstruktionsverstandnis,
			bool	vb_HaufigesNachfragen,
			bool	vb_MotorischeUnruhe,
			bool	vb_Vertraumtheit,
			bool	vb_NachlassendeKooperationsbereitschaft,
			bool	vb_HoheAblenkbarkeitDurchAussenreize,
			bool	vb_Zahlendreher,
			bool	vb_Zahlenklappungen,
			bool	vb_LangeBearbeitungszeitenBeimKopfrechnen,
			bool	vb_ImpulsiveSchnelleAntwortBeimKopfrechnen,
			bool	vb_Fingerzahlen,
			bool	vb_Unsicherheit,
			bool	vb_Angstlichkeit,
			bool	vb_GeringeFrustrationstoleranz,
			bool	vb_Aggression,
			bool	vb_Vermeidungsverhalten
		):this()
		{
			// The three strings are stored as given. SaveTest later calls ToString on each, which
			// throws on null and sends the save into its error message.
			this.TestId 																= testId;
			this.TestPersonId 													= testPersonId;
			this.TestDatum 										 	= 	testDatum;
			this.TestLeiter 															= testLeiter;
			this.Rohwert01 															= rohwert01;
			this.Rohwert02	 														= rohwert02;
			this.Rohwert03 															= rohwert03;
			this.Rohwert04a 															= rohwert04a;
			this.Rohwert04b 															= rohwert04b;
			this.Rohwert04c 															= rohwert04c;
			this.Rohwert05 															= rohwert05;
			this.Rohwert06a 															= rohwert06a;
			this.Rohwert06b 															= rohwert06b;
			this.Rohwert07a 															= rohwert07a;
			this.Rohwert07b 															= rohwert07b;
			this.Rohwert08 															= rohwert08;
			this.Rohwert09 															= rohwert09;
			this.Rohwert10 															= rohwert10;
			this.Rohwert11 															= rohwert11;
			this.Rohwert12 															= rohwert12;
			this.Rohwert06a1 														= rohwert06a1;
			this.Rohwert06a2 														= rohwert06a2;
			this.Rohwert06b1 														= rohwert06b1;
			this.Rohwert06b2 														= rohwert06b2;
			this.Subtest01_VerbaleZaehlsequenz11 			   	= subtest01_VerbaleZaehlsequenz11;
			this.Subtest01_VerbaleZaehlsequenz12 			   	= subtest01_VerbaleZaehlsequenz12;
			this.Subtest01_VerbaleZaehlsequenz13 			   	= subtest01_VerbaleZaehlsequenz13;
			this.Subtest01_VerbaleZaehlsequenz14 			   	= subtest01_VerbaleZaehlsequenz14;
			this.Subtest01_VerbaleZaehlsequenz15 			   	= subtest01_VerbaleZaehlsequenz15;
			this.Subtest01_KorrespondenzZeigen11 						= subtest01_KorrespondenzZeigen11;
			this.Subtest01_KorrespondenzZeigen12 						= subtest01_KorrespondenzZeigen12;
			this.Subtest01_KorrespondenzZeigen13 						= subtest01_KorrespondenzZeigen13;
			this.Subtest01_KorrespondenzZeigen14 						= subtest01_KorrespondenzZeigen14;
			this.Subtest01_KorrespondenzZeigen15 						= subtest01_KorrespondenzZeigen15;
			this.Subtest01_ZeigeSequenz11 					   		= subtest01_ZeigeSequenz11;
			this.Subtest01_ZeigeSequenz12 					   		= subtest01_ZeigeSequenz12;
			this.Subtest01_ZeigeSequenz13 					   		= subtest01_ZeigeSequenz13;
			this.Subtest01_ZeigeSequenz14 					   		= subtest01_ZeigeSequenz14;
			this.Subtest01_ZeigeSequenz15 					   		= subtest01_ZeigeSequenz15;
			this.Subtest01_GeschriebeneZahl11 			   			= subtest01_GeschriebeneZahl11;
			this.Subtest01_GeschriebeneZahl12 			  			= subtest01_GeschriebeneZahl12;
			this.Subtest01_GeschriebeneZahl13 			  			= subtest01_GeschriebeneZahl13;
			this.Subtest01_GeschriebeneZahl14 			  			= subtest01_GeschriebeneZahl14;
			this.Subtest01_GeschriebeneZahl15 			  			= subtest01_GeschriebeneZahl15;
			// The behaviour flags follow in the same order as their fields and as the elements
			// SaveTest writes.
			this.VB_SchlechtesInstruktionsverstandnis = vb_SchlechtesInstruktionsverstandnis;
			this.VB_HaufigesNachfragen = vb_HaufigesNachfragen;
			this.VB_MotorischeUnruhe = vb_MotorischeUnruhe;
			this.VB_Vertraumtheit = vb_Vertraumtheit;
			this.VB_NachlassendeKooperationsbereitschaft = vb_NachlassendeKooperationsbereitschaft;
			this.VB_HoheAblenkbarkeitDurchAussenreize = vb_HoheAblenkbarkeitDurchAussenreize;
			this.VB_Zahlendreher = vb_Zahlendreher;
			this.VB_Zahlenklappungen = vb_Zahlenklappungen;
			this.VB_LangeBearbeitungszeitenBeimKopfrechnen = vb_LangeBearbeitungszeitenBeimKopfrechnen;
			this.VB_ImpulsiveSchnelleAntwortBeimKopfrechnen = vb_ImpulsiveSchnelleAntwortBeimKopfrechnen;
			this.VB_Fingerzahlen = vb_Fingerzahlen;
			this.VB_Unsicherheit = vb_Unsicherheit;
			this.VB_Angstlichkeit = vb_Angstlichkeit;
			this.VB_GeringeFrustrationstoleranz = vb_GeringeFrustrationstoleranz;
			this.VB_Aggression = vb_Aggression;
			this.VB_Vermeidungsverhalten = vb_Vermeidungsverhalten;
		}	

		/// <summary>
		/// Writes the current field values, not necessarily the ones passed to the constructor, as
		/// one XML file. The method returns nothing, so a caller cannot learn from it whether the
		/// save succeeded.
		/// </summary>
		public void SaveTest()
		{
			try
			{
				// A fresh document on each call means the file is rebuilt in full every time,
				// never merged with an existing one.
				XmlDocument doc 		= new XmlDocument();
				// The empty third argument leaves the standalone attribute out of the declaration,
				// and the declared utf-8 encoding is the one used when the file is written.
				XmlDeclaration xdec = doc.CreateXmlDeclaration("1.0","utf-8","");
				doc.AppendChild(xdec);

				// The root is created by doc but attached only at the end. It already knows its
				// owner document, so XmlAddElement can build its children before it is in the
				// tree.
				XmlElement ee= doc.CreateElement("ZarekiTest");
				// These element names and their order make up the file format. Renaming or
				// reordering them changes every file written from then on.
				XmlAddElement (ee ,"testid",                		          this.TestId.ToString());	
				XmlAddElement (ee ,"testpersonid",				          			this.TestPersonId.ToString());		
				// ToShortDateString uses the current culture's short date pattern, so the stored
				// text depends on the machine's settings and drops the time of day.
				XmlAddElement (ee ,"testdatum",				    	      					this.TestDatum.ToShortDateString());		
				XmlAddElement (ee ,"testleiter",				    	      					this.TestLeiter.ToString());		
				XmlAddElement (ee ,"rohwert01",				      	      					this.Rohwert01.ToString());    	
				XmlAddElement (ee ,"rohwert02",					      	      				this.Rohwert02.ToString());    	
				XmlAddElement (ee ,"rohwert03",					      	      				this.Rohwert03.ToString());    	
				XmlAddElement (ee ,"rohwert04a",				      	      				this.Rohwert04a.ToString());    	
				XmlAddElement (ee ,"rohwert04b",				      	      				this.Rohwert04b.ToString());    	
				XmlAddElement (ee ,"rohwert04c",				      	      				this.Rohwert04c.ToString());    	
				XmlAddElement (ee ,"rohwert05",					      	      				this.Rohwert05.ToString());    	
				XmlAddElement (ee ,"rohwert06a",				      	      				this.Rohwert06a.ToString());    	
				XmlAddElement (ee ,"rohwert06b",				      	      				this.Rohwert06b.ToString());    	
				XmlAddElement (ee ,"rohwert07a",				      	      				this.Rohwert07a.ToString());    	
				XmlAddElement (ee ,"rohwert07b",				      	      				this.Rohwert07b.ToString());    	
				XmlAddElement (ee ,"rohwert08",					      	      				this.Rohwert08.ToString());    	
				XmlAddElement (ee ,"rohwert09",					      	      				this.Rohwert09.ToString());    	
				XmlAddElement (ee ,"rohwert10",					      	      				this.Rohwert10.ToString());    	
				XmlAddElement (ee ,"rohwert11",					      	      				this.Rohwert11.ToString());    	
				XmlAddElement (ee ,"rohwert12",					      	      				this.Rohwert12.ToString());    	
				XmlAddElement (ee ,"rohwert06a1",				      	      				this.Rohwert06a1.ToString());	
				XmlAddElement (ee ,"rohwert06a2",				      	      				this.Rohwert06a2.ToString());	
				XmlAddElement (ee ,"rohwert06b1",				      	      				this.Rohwert06b1.ToString());	
				XmlAddElement (ee ,"rohwert06b2",				      	      				this.Rohwert06b2.ToString());	
				// bool.ToString yields "True" or "False", so each flag is stored with a leading
				// capital letter.
				XmlAddElement (ee ,"subtest01_VerbaleZaehlsequenz11",     this.Subtest01_VerbaleZaehlsequenz11.ToString());	
				XmlAddElement (ee ,"subtest01_VerbaleZaehlsequenz12",     this.Subtest01_VerbaleZaehlsequenz12.ToString());	
				XmlAddElement (ee ,"subtest01_VerbaleZaehlsequenz13",     this.Subtest01_VerbaleZaehlsequenz13.ToString());	
				XmlAddElement (ee ,"subtest01_VerbaleZaehlsequenz14",     this.Subtest01_VerbaleZaehlsequenz14.ToString());	
				XmlAddElement (ee ,"subtest01_VerbaleZaehlsequenz15",     this.Subtest01_VerbaleZaehlsequenz15.ToString());	
				XmlAddElement (ee ,"subtest01_KorrespondenzZeigen11",     this.Subtest01_KorrespondenzZeigen11.ToString());	
				XmlAddElement (ee ,"subtest01_KorrespondenzZeigen12",     this.Subtest01_KorrespondenzZeigen12.ToString());	
				XmlAddElement (ee ,"subtest01_KorrespondenzZeigen13",     this.Subtest01_KorrespondenzZeigen13.ToString());	
				XmlAddElement (ee ,"subtest01_KorrespondenzZeigen14",     this.Subtest01_KorrespondenzZeigen14.ToString());	
				XmlAddElement (ee ,"subtest01_KorrespondenzZeigen15",     this.Subtest01_KorrespondenzZeigen15.ToString());	
				XmlAddElement (ee ,"subtest01_ZeigeSequenz11",				    this.Subtest01_ZeigeSequenz11.ToString());	
				XmlAddElement (ee ,"subtest01_ZeigeSequenz12",				    this.Subtest01_ZeigeSequenz12.ToString());	
				XmlAddElement (ee ,"subtest01_ZeigeSequenz13",				    this.Subtest01_ZeigeSequenz13.ToString());	
				XmlAddElement (ee ,"subtest01_ZeigeSequenz14",				    this.Subtest01_ZeigeSequenz14.ToString());	
				XmlAddElement (ee ,"subtest01_ZeigeSequenz15",				    this.Subtest01_ZeigeSequenz15.ToString());	
				XmlAddElement (ee ,"subtest01_GeschriebeneZahl11",        this.Subtest01_GeschriebeneZahl11.ToString());	
				XmlAddElement (ee ,"subtest01_GeschriebeneZahl12",        this.Subtest01_GeschriebeneZahl12.ToString());	
				XmlAddElement (ee ,"subtest01_GeschriebeneZahl13",			  this.Subtest01_GeschriebeneZahl13.ToString());
				XmlAddElement (ee ,"subtest01_GeschriebeneZahl14",        this.Subtest01_GeschriebeneZahl14.ToString());	
				XmlAddElement (ee ,"subtest01_GeschriebeneZahl15",        this.Subtest01_GeschriebeneZahl15.ToString());
				XmlAddElement (ee ,"vb_SchlechtesInstruktionsverstandnis",this.VB_SchlechtesInstruktionsverstandnis.ToString()); 
				XmlAddElement (ee ,"vb_HaufigesNachfragen",				 		this.VB_HaufigesNachfragen.ToString());
				XmlAddElement (ee ,"vb_MotorischeUnruhe",				      this.VB_MotorischeUnruhe.ToString());
				XmlAddElement (ee ,"vb_Vertraumtheit",				     		this.VB_Vertraumtheit.ToString());
				XmlAddElement (ee ,"vb_NachlassendeKooperationsbereitschaft",this.VB_NachlassendeKooperationsbereitschaft.ToString());
				XmlAddElement (ee ,"vb_HoheAblenkbarkeitDurchAussenreize",this.VB_HoheAblenkbarkeitDurchAussenreize.ToString());
				XmlAddElement (ee ,"vb_Zahlendreher",				      		this.VB_Zahlendreher.ToString());
				XmlAddElement (ee ,"vb_Zahlenklappungen",				    	this.VB_Zahlenklappungen.ToString());
				XmlAddElement (ee ,"vb_LangeBearbeitungszeitenBeimKopfrechnen",	this.VB_LangeBearbeitungszeitenBeimKopfrechnen.ToString());
				XmlAddElement (ee ,"vb_ImpulsiveSchnelleAntwortBeimKopfrechnen",	this.VB_ImpulsiveSchnelleAntwortBeimKopfrechnen.ToString());
				XmlAddElement (ee ,"vb_Fingerzahlen",				    	this.VB_Fingerzahlen.ToString());
				XmlAddElement (ee ,"vb_Unsicherheit",				    		this.VB_Unsicherheit.ToString());
				XmlAddElement (ee ,"vb_Angstlichkeit",						this.VB_Angstlichkeit.ToString());
				XmlAddElement (ee ,"vb_GeringeFrustrationstoleranz",		this.VB_GeringeFrustrationstoleranz.ToString());
				XmlAddElement (ee ,"vb_Aggression",							this.VB_Aggression.ToString());
				XmlAddElement (ee ,"vb_Vermeidungsverhalten",				this.VB_Vermeidungsverhalten.ToString());
				// Appending the finished root in one step places it as the document's only element
				// after the declaration.
				doc.AppendChild(ee);

				// The path is plain concatenation with no separator added. For example, folder
				// "db\" and id "17" give "db\17.xml", and an existing file of that name is
				// overwritten.
				doc.Save(m_DBFolder+this.TestId+".xml");
			}
			catch (Exception ex)
			{

				// Every failure ends here, from a null string field to a missing folder or an
				// invalid path. The message shows the exception text, and nothing is logged or
				// rethrown.
				MessageBox.Show("Zareki-Test konnte nicht gespeichert werden:\n"+ex.Message);
				return;
			}
		}

		/// <summary>
		/// Adds one child element with the given text under node. InnerText escapes characters such
		/// as &lt; and &amp;, so a value cannot break the markup. node must belong to a document,
		/// because its OwnerDocument creates the element.
		/// </summary>
		private void XmlAddElement(XmlNode node, string name, string value)
		{
			XmlDocument doc = node.OwnerDocument;
			XmlElement n = doc.CreateElement(name);
			n.InnerText = value;
			node.AppendChild(n);
		}

		/// <summary>
		/// Sets an attribute on node through its owner document, the same way XmlAddElement adds a
		/// child. Attributes exists only on elements, so node must be an element.
		/// </summary>
		private void XmlAddAttr(XmlNode node, string name, string value)
		{
			XmlDocument doc = node.OwnerDocument;
			XmlAttribute a = doc.CreateAttribute(name);
			a.Value = value;
			node.Attributes.Append(a);
		}
	}
}
