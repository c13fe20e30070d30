/*
 * Builds report text from text-module files: Textbaustein reads a module by name, joins its lines
 * and, unless the text carries the "Fehler 100: " marker, replaces "[cstring …]" tags with nested
 * modules, person data, pronouns and score values chosen from the class's static evaluation state.
 * VB_Textbaustein loads nested modules the same way but resolves only a few tags itself. Any other
 * tag inside an inserted module is resolved only by a Textbaustein replacement that runs after the
 * insertion, so the order of the Replace calls decides what gets expanded. Hinweis_Deutschland
 * runs Textbaustein and then fills IQ and T-value tags, and AR_Textbaustein cuts a name to its
 * first word before loading. All methods are static and share static fields, including the
 * person-data list filled on first use and Text_color, which Textbaustein sets once it has read a
 * module.
 */
using System;
using System.Windows.Forms;
using System.Collections;


namespace ZarekiR
{
    /// <summary>
    /// Auswertung relevanter Daten
    /// </summary>
    partial class CTestauswertung
    {




        /// <summary>
        /// Returns the expanded text of the module whose file is Textbaustein_name + ".txt". The
        /// text normally starts with "\n" because of how lines are joined. When the read text holds
        /// "Fehler 100: ", it is returned unexpanded.
        /// </summary>
        private static string Textbaustein(string Textbaustein_name)
        {
            // An empty name returns before any file read, and Text_color keeps its previous value.
            if (Textbaustein_name.Length == 0)
            {
                return "";
            }

            // These names always give an empty string, so their modules are never read. The
            // "motorische Antwort" check matches any name that contains that phrase, not only an
            // exact name.
            if (Textbaustein_name == "keine Dyskalkulie")
            {
                return "";
            }

            if (Textbaustein_name == "keine Dyskalkulie")
            {
                return "";
            }

            if (Textbaustein_name.Contains("cstring motorische Antwort") == true)
            {
                return "";
            }

            if (Textbaustein_name == "cstring tiefgreifend-sprachlicher Subtyp 3")
            {
                return "";
            }

            // The loop below casts each entry of the returned list to string, so the list must
            // hold only strings.
            ArrayList Datei_ges_text = Readiag.Instance._ReadDiag(Textbaustein_name + ".txt");

            String strInhalt1 = string.Empty;
            string ersatz = string.Empty;

            // Text_color is shared static state. It is set black here for every module that gets
            // this far and turned red only when the error marker is found, so after the call it
            // reflects this module.
            Text_color = System.Drawing.Color.Black;

            // Each line is added with a "\n" before it, so the result starts with "\n". A line
            // containing the three characters backslash, n, f is instead appended straight to the
            // previous text with its first three characters cut off, so the marker is expected at
            // the start of the line. Example: lines "A", "\nfB", "C" give "\nAB\nC". An empty list
            // gives "".
            foreach (String strZeile in Datei_ges_text)
            {
                if (strZeile.IndexOf("\\nf") == -1)
                {
                    strInhalt1 = strInhalt1 + "\n" + strZeile;
                }
                else
                {
                    strInhalt1 = strInhalt1 + strZeile.Substring(3);
                }
            }


            // Substitution runs only when the text lacks "Fehler 100: ". Otherwise the text is
            // returned as read, marker included, and Text_color turns red.
            if (strInhalt1.IndexOf("Fehler 100: ") == -1)
            {

                // Textbausteine laden
                // laden der Personendaten nur beim Ändern
                if (m_arrPersonenDaten.Count == 0)
                {
                    m_arrPersonenDaten.Add(m_arrTestpersonDaten[2].ToString());
                    Load_Testpersonen_Data(m_arrPersonenDaten); 
                
                }

                // Collapses runs of spaces after "[cstring" so that tags match the exact keys
                // below. Each pass turns a double space into a single one, so the loop repeats
                // until none is left. Example: "[cstring   X]" becomes "[cstring  X]" and then
                // "[cstring X]".
                while (strInhalt1.IndexOf("[cstring  ") > -1)
                {
                    strInhalt1 = strInhalt1.Replace("[cstring  ", "[cstring ");
                }
            

                                                                                                           
                // VB_Textbaustein(...) is evaluated before Replace runs, so an unguarded
                // replacement reads its module file even when the tag is absent. The Contains and
                // IndexOf guards here and further down read the file only when the tag exists.
                if (strInhalt1.Contains("[cstring Aufmerksamkeit-allgemein]") == true)
                {
                    strInhalt1 = strInhalt1.Replace("[cstring Aufmerksamkeit-allgemein]", VB_Textbaustein(TB_Aufmerksamkeit));                    
                }
                                
                                      
                // The closing bracket in every key keeps "[cstring Aufmerksamkeit-allgemein]" from
                // matching this numbered variant, so the two tags can be replaced in either order.
                strInhalt1 = strInhalt1.Replace("[cstring Aufmerksamkeit-allgemein2]", VB_Textbaustein(TB_Aufmerksamkeit_2));

               
                                                                        
                // The hyphen and space spellings of this tag get the same module. The same holds
                // for both spellings of the "speziell 2" tag below.
                strInhalt1 = strInhalt1.Replace("[cstring Aufmerksamkeit-speziell]", VB_Textbaustein(TB_Aufmerksamkeit_speziell));

                
                                                                        
                strInhalt1 = strInhalt1.Replace("[cstring Aufmerksamkeit speziell]", VB_Textbaustein(TB_Aufmerksamkeit_speziell));
              
                

                                                                            
                strInhalt1 = strInhalt1.Replace("[cstring Aufmerksamkeit-speziell2]", VB_Textbaustein(TB_Aufmerksamkeit_speziell_2));

                                                                          
                strInhalt1 = strInhalt1.Replace("[cstring Aufmerksamkeit-speziell 2]", VB_Textbaustein(TB_Aufmerksamkeit_speziell_2));
                
                                                                
                strInhalt1 = strInhalt1.Replace("[cstring sprachlich-mnestische Leistungen]", VB_Textbaustein(baust_nr));

                                                               
                strInhalt1 = strInhalt1.Replace("[cstring mentale Leistungen]", VB_Textbaustein(TB_mentale));


                                                                  
                strInhalt1 = strInhalt1.Replace("[cstring psycho-emotionales Verhalten]", VB_Textbaustein(TB_psycho_em));

                
                                                                          
                // The "visuell-räumliche" and "räumliche" tags share the module named by
                // TB_Nummer. Their numbered forms, written with or without a space, use
                // TB_Nummer_2 and TB_Nummer_3.
                strInhalt1 = strInhalt1.Replace("[cstring visuell-räumliche Leistungen]", VB_Textbaustein(TB_Nummer));

                
                strInhalt1 = strInhalt1.Replace("[cstring räumliche Leistungen]", VB_Textbaustein(TB_Nummer));


                                                                         
                strInhalt1 = strInhalt1.Replace("[cstring visuell-räumliche Leistungen2]", VB_Textbaustein(TB_Nummer_2));

                
                                                                      
                strInhalt1 = strInhalt1.Replace("[cstring räumliche Leistungen 2]", VB_Textbaustein(TB_Nummer_2));


                                                              
                strInhalt1 = strInhalt1.Replace("[cstring visuell-räumliche Leistungen3]", VB_Textbaustein(TB_Nummer_3));

                                                                 
                strInhalt1 = strInhalt1.Replace("[cstring räumliche Leistungen 3]", VB_Textbaustein(TB_Nummer_3));

             

                                                                         
                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung-Subtyp]", VB_Textbaustein(Therapie_empfehlung_Subtyp));

                
                                                                         
                // Substring(1) drops the first character of the loaded module, which is the "\n"
                // put before a first line that has no continuation marker. Example: "\nText"
                // becomes "Text". The module text needs at least one character for this call. Both
                // spellings of the tag get the same trimmed text.
                strInhalt1 = strInhalt1.Replace("[cstring Transkodierung-Therapieempfehlung]", VB_Textbaustein(Kurzversion_Transkodierung).Substring(1));

                
                                                                       
                strInhalt1 = strInhalt1.Replace("[cstring Transkodierung - Therapieempfehlung]", VB_Textbaustein(Kurzversion_Transkodierung).Substring(1));

                if (strInhalt1.IndexOf("[cstring Langversion - ein kritischer Subtest]") > -1)
                {
                    strInhalt1 = strInhalt1.Replace("[cstring Langversion - ein kritischer Subtest]", VB_Textbaustein(TB_LV_kritischer_Subtest));
                }

                strInhalt1 = strInhalt1.Replace("[cstring Langversion - zwei kritische Subtests]", VB_Textbaustein(TB_LV2_kritischer_Subtest));
                 
                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik]", VB_Textbaustein(tb_Arithmetik));

                // With SubtestKritischZaehler at 1 or 2, the tag gets the same module as the
                // two-critical-subtests tag (TB_LV2_kritischer_Subtest). At 0, or at 3 and above,
                // the tag is removed. Example: a count of 3 gives "".
                if (strInhalt1.IndexOf("[cstring Kurzversion 1 oder 2 kritische Subtests]") > -1)
                {
                    if ((SubtestKritischZaehler == 1) || (SubtestKritischZaehler == 2))
                    {
                        strInhalt1 = strInhalt1.Replace("[cstring Kurzversion 1 oder 2 kritische Subtests]", VB_Textbaustein(TB_LV2_kritischer_Subtest));
                    }
                    else
                    {
                        strInhalt1 = strInhalt1.Replace("[cstring Kurzversion 1 oder 2 kritische Subtests]", "");
                    }
                }

                // ersatz is reset before each conditional tag. A tag whose condition fails is then
                // deleted instead of receiving the text left over from the previous tag.
                ersatz = "";
                // "Bedingung nicht erfüllt" is the sentinel for "no module". VB_Textbaustein maps
                // it to "" as well.
                if (TB_Subtest_gruppe != "Bedingung nicht erfüllt")
                {
                    ersatz = VB_Textbaustein(TB_Subtest_gruppe);
                }

                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung Subtest 1 - schwaches Item]", ersatz);


                if (strInhalt1.IndexOf("[cstring Prozent-Transkodierungsprozess]") > -1)
                {
                    strInhalt1 = strInhalt1.Replace("[cstring Prozent-Transkodierungsprozess]", VB_Textbaustein(TB_Transkodierung));
                }

                if (strInhalt1.IndexOf("[cstring stärkster Transkodierungsprozess]") > -1)
                {
                    strInhalt1 = strInhalt1.Replace("[cstring stärkster Transkodierungsprozess]", VB_Textbaustein(TB_Transkodierung));
                }


               // These two recommendation tags are always removed here without loading any module.
               if (strInhalt1.IndexOf("[cstring Therapieempfehlung tiefgreifend-sprachlicher Subtyp 1]") > -1)
                {
                    strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung tiefgreifend-sprachlicher Subtyp 1]", "");
                }

                if (strInhalt1.IndexOf("[cstring Therapieempfehlung tiefgreifend-sprachlicher Subtyp 2]") > -1)
                {
                    strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung tiefgreifend-sprachlicher Subtyp 2]", "");
                }


                // The check looks for the text without brackets, but only the bracketed form
                // "[cstring Therapieziel]" is removed.
                if (strInhalt1.IndexOf("cstring Therapieziel") > -1)
                {
                    strInhalt1 = strInhalt1.Replace("[cstring Therapieziel]", "");
                }


                // The "Stärke" module is inserted whenever the tag is present, with no condition.
                strInhalt1 = strInhalt1.Replace("[cstring Stärke]", VB_Textbaustein("Stärke"));


                ersatz = "";
                // A Subtyp_differenz below 1.0 fills all three tags with T1TSS, T2TSS and T3TSS,
                // each with its first character cut off. At 1.0 or more, all three tags are
                // removed. Example: 0.6 inserts them, 1.0 removes them.
                if (Subtyp_differenz < 1.0)
                {
                    ersatz = VB_Textbaustein("T1TSS"); // Therapieempfehlung 1 tiefgreifend-sprachlicher Subtyp
                }

                if (ersatz != "")
                {
                    ersatz = ersatz.Substring(1); // 1 wegschneiden, da die Nummerierung im Maintext korrekt ist
                }
                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung 1/tiefgreifend-sprachlicher Subtyp]", ersatz);

                ersatz = "";
                if (Subtyp_differenz < 1.0)
                {
                    ersatz = VB_Textbaustein("T2TSS"); 
                }

                if (ersatz != "")
                {
                    ersatz = ersatz.Substring(1); 
                }

                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung 2/tiefgreifend-sprachlicher Subtyp]", ersatz);

                ersatz = "";
                if (Subtyp_differenz < 1.0)
                {
                    ersatz = VB_Textbaustein("T3TSS"); 
                }

                if (ersatz != "")
                {
                    ersatz = ersatz.Substring(1); 
                }

                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung 3/tiefgreifend-sprachlicher Subtyp]", ersatz);


                ersatz = "";
                // Both subtest fields must equal the string "kritisch". Any other value, including
                // "", removes the tag.
                if (sSubtestKritisch1 == "kritisch" && sSubtestKritisch2 == "kritisch")
                {
                    ersatz = VB_Textbaustein("Subtest 1 und 2 kritisch");
                }

                strInhalt1 = strInhalt1.Replace("[cstring Subtest 1 und 2 kritisch]", ersatz);


                ersatz = "";
                // TB_Hauptwert is loaded before the tag check, so its file is read even when the
                // tag is missing. The check omits the leading "[" but still finds the bracketed
                // tag.
                if (TB_Hauptwert != "Bedingung nicht erfüllt")
                {
                    ersatz = VB_Textbaustein(TB_Hauptwert);
                }

                if (strInhalt1.IndexOf("cstring Subtest 1 - schwaches Item]") > -1)
                {

                    strInhalt1 = strInhalt1.Replace("[cstring Subtest 1 - schwaches Item]", ersatz);
                }

            

                ersatz = "";
                if (sSubtestKritisch2 == "kritisch")
                {
                    ersatz = VB_Textbaustein("Subtest 2 -Therapieempfehlung 1");
                }

                strInhalt1 = strInhalt1.Replace("[cstring Subtest 2 -Therapieempfehlung 1]", ersatz);


                ersatz = "";
                // This tag is written with an en dash. It is a different key from the hyphen form
                // "[cstring Subtest 1 - Transkodierung]" handled further down, and it loads a
                // different file name. Both depend on bSubtest_1_Transkodierung.
                if (strInhalt1.IndexOf("[cstring Subtest 1 – Transkodierung]") > -1 && bSubtest_1_Transkodierung == true)
                {
                    ersatz = VB_Textbaustein("Subtest 1 – Transkodierung");
                }

                strInhalt1 = strInhalt1.Replace("[cstring Subtest 1 – Transkodierung]", ersatz);


                ersatz = "";
                if (sSubtestKritisch2 == "kritisch")
                {
                    ersatz = VB_Textbaustein("Subtest 2");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Subtest 2]", ersatz);

                ersatz = "";

                // AR_Textbaustein loads only the first word of tb_therapie_addition (and of
                // tb_therapie_subtraction below) as the module name. Each block sets ersatz before
                // using it.
                if (strInhalt1.Contains("[cstring staerkste_1_Addition]") == true)
                {

                    ersatz = AR_Textbaustein(tb_therapie_addition);
                    strInhalt1 = strInhalt1.Replace("[cstring staerkste_1_Addition]", ersatz);
                }

                if (strInhalt1.Contains("[cstring staerkste_1_Subtraktion]") == true)
                {
                    ersatz = AR_Textbaustein(tb_therapie_subtraktion);
                    strInhalt1 = strInhalt1.Replace("[cstring staerkste_1_Subtraktion]", ersatz);
                }


                ersatz = "";
                // "nicht zutreffend" is the sentinel for "no module" in tb_arithmetik_4a.
                if (tb_arithmetik_4a != "nicht zutreffend")
                {
                    ersatz = VB_Textbaustein(tb_arithmetik_4a);
                }
                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik-Klasse-Minus 1]", ersatz);


                ersatz = "";
                // This is the first replacement of "[cstring Therapieempfehlung
                // 1/tiefgreifend-arabischer Subtyp]", and it takes every occurrence present at
                // this point. The later T1TAS replacement of the same key only reaches tags
                // brought in by modules inserted in between. Both tag spellings here get the same
                // text.
                if (Subtyp_differenz_sprachlich < 1.0)
                {
                    ersatz = VB_Textbaustein("T1SAS");
                }

                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung 1/tiefgreifend-arabischer Subtyp]", ersatz);
                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung tiefgreifend-arabischer Subtyp 1]", ersatz);
                

                ersatz = "";
               
                // This replacement (AS1S1 when subtest 1 is "kritisch" and SubText1 is "S1") comes
                // first for its tag. The later bSubtestkritisch1 replacement of the same key only
                // sees tags from modules inserted after this point.
                if (sSubtestKritisch1 == "kritisch" && SubText1 == "S1")
                {
                    ersatz = VB_Textbaustein("AS1S1");
                }

                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik-kritischer Subtest 1]", ersatz);


                ersatz = "";
                // Inhalt aus Datei 48ba Arithmetik kritischer Subtest 2 einfügen
                if (sSubtestKritisch2 == "kritisch")
                {
                    ersatz = VB_Textbaustein("ASS2");
                }

                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik-kritischer Subtest 2]", ersatz);


                ersatz = "";
                // When subtest 4a is "kritisch", the Plus tag takes the module named by
                // tb_arithmetik_4a2. The Minus tag above uses tb_arithmetik_4a unless that holds
                // the sentinel.
                if (sSubtestKritisch4a == "kritisch")
                {
                    //Inhalt aus Datei 50be Therapieempfehlung für Arithmetik-Klasse einfügen
                    ersatz = VB_Textbaustein(tb_arithmetik_4a2);
                }
                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik-Klasse-Plus 1]", ersatz);


                ersatz = "";
                // For subtraction, the Minus tag takes tb_arithmetik_4b2 and the Plus tag below
                // takes tb_arithmetik_4b, both only when subtest 4b is "kritisch".
                if (sSubtestKritisch4b == "kritisch")
                {
                    //Inhalt aus Datei 50be Therapieempfehlung für Arithmetik-Klasse einfügen
                    ersatz = VB_Textbaustein(tb_arithmetik_4b2);
                }
                strInhalt1 = strInhalt1.Replace("[cstring Subtraktion-Klasse-Minus 1]", ersatz);
                
                
                ersatz = "";
                if (sSubtestKritisch4b == "kritisch")
                {
                    ersatz = VB_Textbaustein(tb_arithmetik_4b);
                }
                strInhalt1 = strInhalt1.Replace("[cstring Subtraktion-Klasse-Plus 1]", ersatz);


                ersatz = "";
                // Needs both subtest 4b and subtest 2 to be "kritisch". It inserts ASS2, the same
                // module used for the Arithmetik-kritischer Subtest 2 tag.
                if (sSubtestKritisch4b == "kritisch" && sSubtestKritisch2 == "kritisch")
                {
                    // Inhalt aus Datei 48ba Arithmetik kritischer Subtest einfügen
                    ersatz = VB_Textbaustein("ASS2");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Subtraktion-kritischer Subtest 2]", ersatz);



                ersatz = "";
                // Sub_type 0 inserts the module and any other value removes the tag. Further down,
                // Sub_type 1 combined with bDyskalkulie selects the sprachlicher Subtyp 2 modules.
                if (Sub_type == 0)
                {
                    //Inhalt aus Datei 10fa tiefgreifender Subtyp 2 einfügen
                    ersatz = VB_Textbaustein("tiefgreifender Subtyp 2");
                }
                strInhalt1 = strInhalt1.Replace("[cstring tiefgreifender Subtyp 2]", ersatz);


                ersatz = "";
                // Needs a positive item_aus_3_count and the tag in the text. The presence check
                // also avoids reading a file that would not be used.
                if (item_aus_3_count > 0 && strInhalt1.Contains("[cstring Zählfertigkeiten - Kurzversion]") == true)
                {
                    ersatz = VB_Textbaustein(text_Zählfertigkeiten_Kurzversion);
                }
                strInhalt1 = strInhalt1.Replace("[cstring Zählfertigkeiten - Kurzversion]", ersatz);

                ersatz = "";
                // When bProzentrangSubtest is set, this tag gets module "0.10". The identical
                // replacement further down only reaches tags inserted in between. The "[cstring
                // kritischer Subtest 9]" tag later receives the same module under the same flag.
                if (bProzentrangSubtest == true)
                {
                    ersatz = VB_Textbaustein("0.10");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Kurzversion-kritischer Subtest 9]", ersatz);

                ersatz = "";
                if (bSubtestkritisch1 == true)
                {
                    //Inhalt aus Datei 48ba Arithmetik kritischer Subtest 1 einfügen
                    ersatz = VB_Textbaustein(tb_subtest_arithmetik);
                }
                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik-kritischer Subtest 1]", ersatz);


                ersatz = "";
                // One flag controls all three tiefgreifend-arabischer Subtyp modules.
                // misch_typ_Tiefgreifend_Sprachlich likewise controls the three sprachlicher
                // modules and the Subtyp 3 recommendation.
                if (misch_typ_Tiefgreifend_Arabisch == true)
                {
                    ersatz = VB_Textbaustein("tiefgreifend-arabischer Subtyp 1");
                }
                strInhalt1 = strInhalt1.Replace("[cstring tiefgreifend-arabischer Subtyp 1]", ersatz);


                ersatz = "";
                if (misch_typ_Tiefgreifend_Arabisch == true)
                {
                    ersatz = VB_Textbaustein("tiefgreifend-arabischer Subtyp 2");
                }
                strInhalt1 = strInhalt1.Replace("[cstring tiefgreifend-arabischer Subtyp 2]", ersatz);


                ersatz = "";
                if (misch_typ_Tiefgreifend_Arabisch == true)
                {
                    ersatz = VB_Textbaustein("tiefgreifend-arabischer Subtyp 3");
                }
                strInhalt1 = strInhalt1.Replace("[cstring tiefgreifend-arabischer Subtyp 3]", ersatz);


                ersatz = "";
                if (misch_typ_Tiefgreifend_Sprachlich == true)
                {
                    ersatz = VB_Textbaustein("tiefgreifend-sprachlicher Subtyp 1");
                }
                strInhalt1 = strInhalt1.Replace("[cstring tiefgreifend-sprachlicher Subtyp 1]", ersatz);


                ersatz = "";
                if (misch_typ_Tiefgreifend_Sprachlich == true)
                {
                    ersatz = VB_Textbaustein("tiefgreifend-sprachlicher Subtyp 2");
                }
                strInhalt1 = strInhalt1.Replace("[cstring tiefgreifend-sprachlicher Subtyp 2]", ersatz);


                ersatz = "";
                if (misch_typ_Tiefgreifend_Sprachlich == true)
                {
                    ersatz = VB_Textbaustein("tiefgreifend-sprachlicher Subtyp 3");
                }
                strInhalt1 = strInhalt1.Replace("[cstring tiefgreifend-sprachlicher Subtyp 3]", ersatz);

                // Replaced unconditionally. An empty or sentinel tb_subtest_arithmetik gives "".
                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik-Subtyp-Therapieempfehlung]", VB_Textbaustein(tb_subtest_arithmetik));


                ersatz = "";
                if (misch_typ_Tiefgreifend_Sprachlich == true)
                {
                    ersatz = VB_Textbaustein("Therapieempfehlung tiefgreifend-sprachlicher Subtyp 3");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung tiefgreifend-sprachlicher Subtyp 3]", ersatz);


                ersatz = "";
                // antwort_Tiefgreifender is a string compared with "true" by exact, case-sensitive
                // equality, so "True" or "" removes the tag.
                if (antwort_Tiefgreifender == "true")
                {
                    ersatz = VB_Textbaustein("tiefgreifender Subtyp");
                }

                strInhalt1 = strInhalt1.Replace("[cstring tiefgreifender Subtyp]", ersatz);

             
                ersatz = "";
                // The same "true" string test applies. Both the "kritischer" and "kritscher"
                // spellings of the tag get the AFAK4 module.
                if (antwort_kritischer_Faktor_IV == "true")
                {

                    ersatz = VB_Textbaustein("AFAK4");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik-kritischer Faktor IV]", ersatz);
                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik kritscher Faktor IV]", ersatz);
                                
                ersatz = "";
                if (bProzentrangSubtest == true)
                {
                    ersatz = VB_Textbaustein("0.10");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Kurzversion-kritischer Subtest 9]", ersatz);


                ersatz = "";
                // The threshold here is 0.01, not 1.0 as for the sprachlicher subtype. Example:
                // 0.005 inserts T1TAS and 0.5 removes the tags. The "Subtyp 2" tag gets the same
                // text.
                if (Subtyp_differenz_arabisch < 0.01)
                {
                    ersatz = VB_Textbaustein("T1TAS");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung 1/tiefgreifend-arabischer Subtyp]", ersatz);
                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung tiefgreifend-arabischer Subtyp 2]", ersatz);

                ersatz = "";
                if (MV_Textbaustein != "nicht zutreffend")
                {
                    ersatz = VB_Textbaustein(MV_Textbaustein);
                }
                strInhalt1 = strInhalt1.Replace("[cstring MV-Arithmetik]", ersatz);


                ersatz = "";
                // Example: with bDyskalkulie false, a percentile of 20 and 0 critical factors,
                // module "0.3.0" is inserted. A percentile of 25, or any critical factor, removes
                // the tag. The same condition picks the module named by TB_schwächster_Faktor for
                // the next tag.
                if ((!bDyskalkulie) && (decProzentrangGesamtpunktwert < 25) && Anzahl_kritische_Faktoren == 0)
                {
                    ersatz = VB_Textbaustein("0.3.0");
                }

                strInhalt1 = strInhalt1.Replace("[cstring Kurzversion-keine kritischen Faktoren]", ersatz);


                ersatz = "";
                if ((!bDyskalkulie) && (decProzentrangGesamtpunktwert < 25) && Anzahl_kritische_Faktoren == 0)
                {
                    ersatz = VB_Textbaustein(TB_schwächster_Faktor);
                }

                strInhalt1 = strInhalt1.Replace("[cstring Kurzversion-schwächster Faktor]", ersatz);


                ersatz = "";
                if (bProzentrangSubtest == true)
                {
                    ersatz = VB_Textbaustein("0.10");
                }
                strInhalt1 = strInhalt1.Replace("[cstring kritischer Subtest 9]", ersatz);


                ersatz = "";
                // testperson_klasse must be exactly the string "1".
                if (testperson_klasse == "1")
                {
                    ersatz = VB_Textbaustein("Klasse 1");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Klasse 1]", ersatz);

                ersatz = "";
                // Example: m_dGeschriebeneZahl 0.8 with lowest_combi 0.6 inserts the module. A
                // lowest_combi of 0.9, or an m_dGeschriebeneZahl of 1.0, removes the tag. The
                // slash and underscore spellings of the tag get the same module.
                if (m_dGeschriebeneZahl < 1 &&
                    lowest_combi <= m_dGeschriebeneZahl)
                {
                    ersatz = VB_Textbaustein("Therapieempfehlung Subtest 1 - Transkodierung_schwaches Item");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung Subtest 1 - Transkodierung/schwaches Item]", ersatz);


                ersatz = "";
                if (m_dGeschriebeneZahl < 1 &&
                    lowest_combi <= m_dGeschriebeneZahl)
                {
                    ersatz = VB_Textbaustein("Therapieempfehlung Subtest 1 - Transkodierung_schwaches Item");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung Subtest 1 - Transkodierung_schwaches Item]", ersatz);


                ersatz = "";
                if (b_Aufmerksamkeit > 0)
                {
                    ersatz = VB_Textbaustein("Aufmerksamkeit-allgemein-sprachlicher Subtyp");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Aufmerksamkeit-allgemein-sprachlicher Subtyp]", ersatz);


                ersatz = "";
                if (bSubtest_1_Transkodierung == true)
                {
                    //Inhalt aus Datei 30fa Subtest 1 - Transkodierung
                    ersatz = VB_Textbaustein("Subtest 1 - Transkodierung");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Subtest 1 - Transkodierung]", ersatz);


                // Both modules are always loaded and joined. A sentinel or empty name contributes
                // "", so the tag can end up with one, both or neither.
                ersatz = VB_Textbaustein(Arithmetik_Klasse_addition) + VB_Textbaustein(Arithmetik_Klasse_subtraktion);
                
                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik-Klasse]", ersatz);                                


                ersatz = "";
                if (Arithmetik_Fingerzählen == true)
                {
                    ersatz = VB_Textbaustein("Arithmetik-Fingerzählen");
                }
                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik-Fingerzählen]", ersatz);


                ersatz = "";
                if (analog_semantische_Fähigkeiten == true)
                {
                    ersatz = VB_Textbaustein("kritische analog-semantische Fähigkeiten");
                }

                strInhalt1 = strInhalt1.Replace("[cstring kritische analog-semantische Fähigkeiten]", ersatz);


                ersatz = "";
                // "keiner" is the sentinel for str_KASF and TB_kritischer_FaktorI_Arithmetik.
                // VB_Textbaustein does not map "keiner" to "", so these checks are what keep it
                // from being read as a file name.
                if (str_KASF != "keiner")
                {
                    ersatz = VB_Textbaustein(str_KASF);
                }
                strInhalt1 = strInhalt1.Replace("[cstring KASF-Therapieempfehlung]", ersatz); 


                ersatz = "";
                // Needs bKritischFaktorII and a positive transkod_prop.
                if (bKritischFaktorII == true && transkod_prop > 0)
                {
                    ersatz = VB_Textbaustein(TB_TARIT_FaktorII);
                }
                strInhalt1 = strInhalt1.Replace("[cstring TARIT-Faktor II]", ersatz);

                if (strInhalt1.Contains("[cstring kritischer Faktor I - Arithmetik]") == true)
                {
                    ersatz = "";
                    if (TB_kritischer_FaktorI_Arithmetik != "keiner")
                    {
                        ersatz = VB_Textbaustein(TB_kritischer_FaktorI_Arithmetik);
                    }
                    strInhalt1 = strInhalt1.Replace("[cstring kritischer Faktor I - Arithmetik]", ersatz);
                }



                ersatz = "";
                // bDyskalkulie together with Sub_type 1 selects both the sprachlicher Subtyp 2 and
                // the sprachlich-arabischer Subtyp 2 modules.
                if (bDyskalkulie == true && Sub_type == 1)
                {
                    //Inhalt aus Datei 10fa 'sprachlicher Subtyp 2' einfügen
                    ersatz = VB_Textbaustein("sprachlicher Subtyp 2");
                }
                strInhalt1 = strInhalt1.Replace("[cstring sprachlicher Subtyp 2]", ersatz);


                ersatz = "";
                if (bDyskalkulie == true && Sub_type == 1)
                {
                    // Inhalt aus Datei sprachlich-arabischer Subtyp 2   einfügen
                    ersatz = VB_Textbaustein("sprachlich-arabischer Subtyp 2");
                }
                strInhalt1 = strInhalt1.Replace("[cstring sprachlich-arabischer Subtyp 2]", ersatz);


                // Textbaustein löschen, da er nicht mehr gebraucht wird !
                strInhalt1 = strInhalt1.Replace("[cstring Therapieempfehlung-Arithmetik-Faktor IV]", "");


                // Renames the short spelling so the single loop below handles both. Example:
                // "[cstring Perzeptive Mengenbeurteilung 2]" becomes "[cstring kritischer Subtest
                // Perzeptive Mengenbeurteilung 2]".
                strInhalt1 = strInhalt1.Replace("[cstring Perzeptive Mengenbeurteilung", "[cstring kritischer Subtest Perzeptive Mengenbeurteilung");

                string check_script = "";
                // For each tag, the text between the prefix and the next "]" is the suffix, for
                // example " 2". With bSubtestkritisch9 and a non-empty suffix, module "kritischer
                // Subtest Perzeptive Mengenbeurteilung 2" replaces the tag; otherwise the tag is
                // simply removed. The tag must be closed by "]".
                int tag_pos = strInhalt1.IndexOf("[cstring kritischer Subtest Perzeptive Mengenbeurteilung");

                while (tag_pos > -1)
                {
                    ersatz = "";
                    // check_script holds all text after the prefix, so klammer_pos is the offset
                    // of the closing bracket measured from the end of the prefix.
                    check_script = strInhalt1.Substring(tag_pos + "[cstring kritischer Subtest Perzeptive Mengenbeurteilung".Length);
                    int klammer_pos = check_script.IndexOf("]");

                    if (bSubtestkritisch9)
                    {
                        check_script = check_script.Substring(0, klammer_pos);
                        if (klammer_pos > 0)
                        {
                            ersatz = VB_Textbaustein("kritischer Subtest Perzeptive Mengenbeurteilung" + check_script);
                        }
                    }
                    // Removes prefix length + klammer_pos + 1 characters: the prefix, the suffix
                    // and the "]".
                    strInhalt1 = strInhalt1.Remove(tag_pos, "[cstring kritischer Subtest Perzeptive Mengenbeurteilung".Length + klammer_pos + 1);

                    strInhalt1 = strInhalt1.Insert(tag_pos, ersatz);

                    // The search resumes at tag_pos, so text just inserted is scanned too, and a
                    // loaded module that carries the same tag is expanded in turn.
                    tag_pos = strInhalt1.IndexOf("[cstring kritischer Subtest Perzeptive Mengenbeurteilung", tag_pos);

                }// end while

                // hat in der Reihenfolge hier zu funktionieren

                //Arithmetik - Motivation 1 Therapieempfehlung für MV 1                           
                ersatz = "[cstring Arithmetik-Motivation";
                // Only the first Arithmetik-Motivation tag is handled. It must be the prefix, one
                // separator, one digit and "]", because the digit is read one character past the
                // prefix and prefix length + 3 characters are removed. Example: "[cstring
                // Arithmetik-Motivation 2]" gives "2"; with MV_status "true", AMV2 replaces the
                // tag.
                tag_pos = strInhalt1.IndexOf(ersatz);
                if (tag_pos > -1)
                {
                    check_script = strInhalt1.Substring(tag_pos + ersatz.Length + 1, 1);  // die Zahl

                    strInhalt1 = strInhalt1.Remove(tag_pos, ersatz.Length + 1 + 2);

                    // Digits 1 and 2 depend on MV_status and digit 3 on MV3_status, each compared
                    // with the string "true". Any other digit leaves the tag removed with nothing
                    // inserted.
                    if (check_script == "1" || check_script == "2")
                    {
                        if (MV_status == "true")
                        {
                            strInhalt1 = strInhalt1.Insert(tag_pos, VB_Textbaustein("AMV" + check_script));
                        }
                    }
                    else if (check_script == "3")
                    {
                        if (MV3_status == "true")
                        {
                            strInhalt1 = strInhalt1.Insert(tag_pos, VB_Textbaustein("AMV" + check_script));
                        }
                    }


                }


                // Behandlungsempfehlung Multiplikation 
                int a = 1;
                // a runs from 1 to 14. The closing bracket in the key keeps "[cstring
                // Multiplikation 1]" from matching "[cstring Multiplikation 10]". Tags numbered 15
                // or above are left untouched.
                for (; a < 15; a++)
                {
                    string Item_A = "" + a;
                    string Item_B = "[cstring Multiplikation " + Item_A + "]";   
                    if ( bSubtestKritisch4c == true)
                    {
                        strInhalt1 = strInhalt1.Replace(Item_B, VB_Textbaustein("Multiplikation " + Item_A));  
                    }
                    else
                    {
                        strInhalt1 = strInhalt1.Replace(Item_B, "");
                    }

                }

                // Therapieempfehlung für Bilingualität
                bool bilingual = false;
                // Any mother tongue other than exactly lowercase "deutsch", including "" and
                // "Deutsch", counts as bilingual. Tags 1 to 21 are then filled or removed.
                if (static_data.Tp_Muttersprache != "deutsch")
                {
                    bilingual = true;
                }
                for (a=1; a< 22; a++)
                {
                    string Item_A = "" + a;
                    string Item_B = "[cstring Bilingualität " + Item_A + "]";   
                    if (bilingual == true)
                    {
                        strInhalt1 = strInhalt1.Replace(Item_B, VB_Textbaustein("Bilingualität " + Item_A));   
                    }
                    else
                    {
                        strInhalt1 = strInhalt1.Replace(Item_B, "");
                    }
                }
            


                // Körperschema 
                if (strInhalt1.Contains("[cstring Körperschema ") == true)
                {
                    check_script = strInhalt1;
                    int start = check_script.IndexOf("[cstring Körperschema ");
                    int ending = check_script.IndexOf(']', start) - start + 1;
                    string kap = check_script.Substring(start, ending);
                    check_script = kap.Substring(9, ending - 10);

                    strInhalt1 = strInhalt1.Remove(start, ending);

                    if (visuell_räumlich > 0)
                    {                       
                        strInhalt1 = strInhalt1.Insert(start, VB_Textbaustein(check_script));
                    }
                }

                // Name comes from element 7 of m_arrTestpersonDaten, Klasse from element 4, Datum
                // from 1 and IQ-Wert from 5; Vorname comes from m_arrPersonenDaten[1]. These run
                // after all module insertions, so they also resolve tags inside inserted modules.
                strInhalt1 = strInhalt1.Replace("[cstring Name]", m_arrTestpersonDaten[7].ToString());
                strInhalt1 = strInhalt1.Replace("[cstring Vorname]", m_arrPersonenDaten[1].ToString());
                strInhalt1 = strInhalt1.Replace("[cstring Klasse]", m_arrTestpersonDaten[4].ToString());
                strInhalt1 = strInhalt1.Replace("[cstring Datum]", m_arrTestpersonDaten[1].ToString());
                strInhalt1 = strInhalt1.Replace("[cstring IQ-Wert]", m_arrTestpersonDaten[5].ToString());


                // Several tag spellings, including "Possesivpronomen", map to the same helper. The
                // "3.Person Singular" forms take the nominative and the Personalpronomen forms
                // take the dative.
                strInhalt1 = strInhalt1.Replace("[cstring 3.Person Singular männlich/weiblich]", pronomen_nominativ());
                strInhalt1 = strInhalt1.Replace("[cstring Singular männlich/weiblich]", pronomen_nominativ());
                strInhalt1 = strInhalt1.Replace("[cstring 3.Person Singular]", pronomen_nominativ());
                strInhalt1 = strInhalt1.Replace("[cstring Personalpronomen männlich/weiblich]", pronomen_dativ());
                strInhalt1 = strInhalt1.Replace("[cstring Personalpronomen-Singular]", pronomen_dativ());
                strInhalt1 = strInhalt1.Replace("[cstring Possessivpronomen-Singular]", Possessivpronomen_Singular());
                strInhalt1 = strInhalt1.Replace("[cstring Possesivpronomen männlich/weiblich]", Possessivpronomen_mw());
                strInhalt1 = strInhalt1.Replace("[cstring Possessivpronomen männlich/weiblich]", Possessivpronomen_mw());
                // Gesamtscore and both Rohwertpunkte tags receive iGesamtpunktwert. The
                // Prozentrang tag receives the percentile in its default string form.
                strInhalt1 = strInhalt1.Replace("[cstring Gesamtscore]", iGesamtpunktwert.ToString());
                strInhalt1 = strInhalt1.Replace("[cstring Prozentrang]", decProzentrangGesamtpunktwert.ToString());
                strInhalt1 = strInhalt1.Replace("[cstring Anzahl der erreichten Rohwertpunkte]", iGesamtpunktwert.ToString());
                strInhalt1 = strInhalt1.Replace("[cstring erreichte Rohwertpunkte]", iGesamtpunktwert.ToString());

             
                if (strInhalt1.IndexOf("[cstring Anzahl der kritischen Subtests_Faktor I]") > -1)
                {
                    strInhalt1 = strInhalt1.Replace("[cstring Anzahl der kritischen Subtests_Faktor I]", Anzahl_kritische_Subtest_I.ToString());
                }
                strInhalt1 = strInhalt1.Replace("[cstring Anzahl der kritischen Subtests_Faktor II]", Anzahl_kritische_Subtest_II.ToString());

                if (strInhalt1.Contains("[cstring Prozentzahl-Transkodierungsprozess]"))
                {
                    // qTranskod is scaled to a percentage with one decimal and a trailing space.
                    // The decimal separator follows the current culture: 0.456 becomes "45.6 ", or
                    // "45,6 " under German culture.
                    strInhalt1 = strInhalt1.Replace("[cstring Prozentzahl-Transkodierungsprozess]", (qTranskod * 100).ToString("F1") + " ");
                }
            }
            else
            {
                Text_color = System.Drawing.Color.Red;
            }

            return strInhalt1;
        }// end method Textbaustein


        /// <summary>
        /// Expands the module through Textbaustein, then walks the remaining "[cstring" tags and
        /// fills five IQ, T-value and first-name tags. Other tags stay in place. Replace fills
        /// every occurrence of a matched tag at once.
        /// </summary>
        private static string Hinweis_Deutschland(string Text_Ident)
        {
            int tag_laenge;

            string MatchingId = "";

            // Names that Textbaustein maps to "" give an empty Ausgabe, so the loop does not run.
            // This call also sets Text_color for the module.
            string Ausgabe = Textbaustein(Text_Ident);

            int tag_start = Ausgabe.IndexOf("[cstring", 0);
        
       
            while (tag_start > -1)
            {
                // Every "[cstring" needs a closing "]" after it. Otherwise tag_ende is -1 and
                // Substring gets a negative length.
                int tag_ende = Ausgabe.IndexOf(']', tag_start);

                tag_laenge = tag_ende - tag_start + 1;
                // MatchingId is the whole tag including both brackets, for example "[cstring
                // T-Wert ZAREKI]".
                MatchingId = Ausgabe.Substring(tag_start, tag_laenge);

                if (MatchingId == "[cstring Prozentrang IQ-Test]")
                {
                    Ausgabe = Ausgabe.Replace(MatchingId, decProzentrangGesamtpunktwert.ToString());
                }
                else if (MatchingId == "[cstring T-Wert IQ-Test]")
                {
                    Ausgabe = Ausgabe.Replace(MatchingId, t_wert.ToString("F1"));
                }
                else if (MatchingId == "[cstring Vorname]")
                {
                    Ausgabe = Ausgabe.Replace(MatchingId, m_arrPersonenDaten[1].ToString());
                }
                else if (MatchingId == "[cstring T-Wert ZAREKI]")
                {
                    Ausgabe = Ausgabe.Replace(MatchingId, T_Wert_vom_Pr.ToString("F1"));
                }
                else if (MatchingId == "[cstring T-Wert-Differenz]")
                {
                    // Example: t_wert 48.0 and T_Wert_vom_Pr 35.5 give "12.5", with the separator
                    // set by the culture. The value is negative when the ZAREKI T-value is the
                    // higher one.
                    Ausgabe = Ausgabe.Replace(MatchingId, (t_wert - T_Wert_vom_Pr).ToString("F1"));
                }
                
              
                // Resumes 8 characters after the tag start, past "[cstring", so an unknown tag is
                // stepped over instead of being found again without end. A value shorter than that
                // at the end of the text leaves fewer characters, so the start stays at the end.
                tag_start = Ausgabe.IndexOf("[cstring", Math.Min(tag_start + 8, Ausgabe.Length));
            }// end while


            return Ausgabe;
        }// end Hinweis_Deutschland


        /// <summary>
        /// Textbausteine einlesen
        /// </summary>
        private static string AR_Textbaustein(string Textbaustein_name)
        {
            // The text before the first space becomes the module name, for example "X1 Rest"
            // becomes "X1". A name without spaces passes whole. A name starting with a space
            // becomes "", which VB_Textbaustein returns as "".
            int blank_pos = Textbaustein_name.IndexOf(" ");
            if (blank_pos > -1)
            {
                Textbaustein_name = Textbaustein_name.Substring(0, blank_pos);
            }
            return VB_Textbaustein(Textbaustein_name);
        }



        /// <summary>
        /// Textbaustein verarbeiten
        /// </summary>
        private static string VB_Textbaustein(string Textbaustein_name)
        {
            // Loads a nested module the same way as Textbaustein but resolves only the
            // Arithmetik-kritischer Subtest 1, Name, Vorname and stärkster Transkodierungsprozess
            // tags. All other tags stay for the caller's later replacements. Five sentinel names,
            // "" included, return "" without reading a file. This method never sets Text_color.
            if (Textbaustein_name == "")
            {
                return "";
            }

            if (Textbaustein_name == "keine Auffälligkeiten")
            {
                return "";
            }

            if (Textbaustein_name == "trifft nicht zu")
            {
                return "";
            }

            if (Textbaustein_name == "Bedingung nicht erfüllt")
            {
                return "";
            }

            if (Textbaustein_name == "nicht zutreffend")
            {
                return "";
            }

          

            ArrayList Datei_ges_text = Readiag.Instance._ReadDiag(Textbaustein_name + ".txt");

            String strInhalt1 = string.Empty;

            string ersatz = "";

            // Same line join as in Textbaustein: "\n" before each line, and the first three
            // characters cut from lines carrying the continuation marker.
            foreach (String strZeile in Datei_ges_text)
            {
                if (strZeile.IndexOf("\\nf") == -1)
                {
                    strInhalt1 = strInhalt1 + "\n" + strZeile;
                }
                else
                {
                    strInhalt1 = strInhalt1 + strZeile.Substring(3);
                }
            }


            // On "Fehler 100: ", the text is returned as read. The caller inserts it into its own
            // text, and Text_color is not changed.
            if (strInhalt1.IndexOf("Fehler 100: ") == -1)
            {

                // Same lazy person-data load as in Textbaustein, shared through the same static
                // list.
                if (m_arrPersonenDaten.Count == 0)
                {
                    m_arrPersonenDaten.Add(m_arrTestpersonDaten[2].ToString());
                    Load_Testpersonen_Data(m_arrPersonenDaten); 
                    
                }

                ersatz = "";
                // Uses the same bSubtestkritisch1 condition as the caller but loads through
                // VB_Textbaustein2 instead of this method.
                if (bSubtestkritisch1 == true)
                {
                    //Inhalt aus Datei 48ba Arithmetik kritischer Subtest 1 einfügen
                    ersatz = VB_Textbaustein2(tb_subtest_arithmetik);
                }
                strInhalt1 = strInhalt1.Replace("[cstring Arithmetik-kritischer Subtest 1]", ersatz);


                //Personendaten eintragen
                strInhalt1 = strInhalt1.Replace("[cstring Name]", m_arrPersonenDaten[2].ToString());
                // Here Name comes from m_arrPersonenDaten[2], whereas Textbaustein takes it from
                // element 7 of m_arrTestpersonDaten.
                strInhalt1 = strInhalt1.Replace("[cstring Vorname]", m_arrPersonenDaten[1].ToString());

                if (strInhalt1.IndexOf("[cstring stärkster Transkodierungsprozess]") > -1)
                {
                    strInhalt1 = strInhalt1.Replace("[cstring stärkster Transkodierungsprozess]", VB_Textbaustein2(TB_Transkodierung));  //58be
                }

                if (strInhalt1.Contains("[cstring Arithmetik-Motivation") == true)
                {
                    ersatz = "";
                }


            }// end failure checkup

           
            // The returned text keeps its leading "\n" and every tag not handled above.
            return strInhalt1;
        }// end method VB_Textbaustein 
        
		
    }//end class

}//end namespace
