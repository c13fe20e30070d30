/*
 * Prints a test evaluation through a print dialog and a PrintDocument. The printout can hold a
 * letter address block, a page header with footer, a person data block, up to three wrapped text
 * sections, a flow chart and a result list. PrintTestResult stores the option bits and picks the
 * first section, and PrintDiagPage then sets up the date, footer and page counter and starts the
 * job. Each PrintPage event goes to pd_PrintPage, which draws the headers and lets PrintResultText
 * fill the rest of the page; its return value sets HasMorePages. Progress between pages is kept in
 * print_source (the current section) and Text_ptr (the read position in that section's text), so a
 * page that fills up is resumed on the next page where it stopped.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ZarekiR
{
    public class PrintDiag
    {

        /// <summary>
        /// Bit flags combined in print_opt: the first five each select one part of the printout,
        /// and Brief_option adds the address block on the first page.
        /// </summary>
        private const int Diag_kurz = 1;
        private const int Diag_lang = 2;
        private const int Therap_text = 4;
        private const int flow_chart = 8;
        private const int result_list = 16;
        private const int Brief_option = 32;
        private Font printFont;
        private string Foot_line;
        private string Date_string;
        /// <summary>
        /// Character index in the current section's text where next_diag_line resumes; it is reset
        /// to 0 whenever a new section begins.
        /// </summary>
        private int Text_ptr;
        private int print_opt;
        /// <summary>
        /// Current section: 0 to 2 are the text sections Diagnose_kurz, Diagnose_lang and
        /// Therapie_text, 3 the flow chart, 4 the result list, 5 nothing selected; 0 to 4 also
        /// index Result_Title.
        /// </summary>
        private int print_source;
        /// <summary>
        /// Static, so it is shared by all instances; PrintDiagPage resets it to 0 before each job,
        /// and pd_PrintPage treats 0 as the first page.
        /// </summary>
        static int page_count;
        public string Diagnose_kurz = "";
        public string Diagnose_lang = "";
        public string Therapie_text = "";
        private string[] Result_Title = new string[5]
               {"Diagnose Kurzform","Diagnose Standardform","Therapieempfehlung","Flussdiagramm","Auswertung"};

        //********************************
        //*** optionen zum Druck setzen **
        //********************************

        public void PrintTestResult(int print_option)
        {
            // Text_ptr is reset so the first section is read from its beginning.
            Text_ptr = 0;
            print_opt = print_option;
            // The lowest set bit among the five part flags picks the first section, e.g.
            // print_option 6 (long text and therapy text) gives print_source 1; 0 or Brief_option
            // alone gives 5, which shows a warning instead of printing.
            if ((print_opt & Diag_kurz) > 0) print_source = 0;
            else if ((print_opt & Diag_lang) > 0) print_source = 1;
            else if ((print_opt & Therap_text) > 0) print_source = 2;
            else if ((print_opt & flow_chart) > 0) print_source = 3;
            else if ((print_opt & result_list) > 0) print_source = 4;
            else print_source = 5;

            if (print_source < 5) PrintDiagPage();
            else MessageBox.Show("Kein Testergebnis ausgewählt", "Zareki-R",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        //*******************************
        //* Ueberschrift im Diagnosetext 
        //* weglassen, wird extra gedruckt
        //*******************************
        private string remove_Diagnose_Header()
        {
            // Cuts from where "Klasse" starts up to eight characters on, that is the word plus the
            // two characters after it; without the word the text is kept whole.
            int ptr = Diagnose_kurz.IndexOf("Klasse");
            if (ptr > -1) ptr += 8;
            else ptr = 0;
            return Diagnose_kurz.Substring(ptr);
        }

        //*****************************************
        //* auf Briefvorbereitung gedruckten Absender 
        //* zeilenweise holen
        //*****************************************

        private string Absender_Zeile(int i_line)
        {
            int ptr1 = 0;
            int ptr2 = static_data.Absender_Text.IndexOf('\n');
            if (ptr2 == -1)
            {
                if (i_line == 1) return "";
                ptr2 = static_data.Absender_Text.Length;
            }

            if (i_line == 1)
            {
                ptr1 = ptr2 + 1;
                // ptr2 turns from an end index into the length that Substring needs.
                ptr2 = static_data.Absender_Text.Length - ptr1;
            }
            return static_data.Absender_Text.Substring(ptr1, ptr2);
        }


        //**************************************
        //* Seite mit Briefvorbereitung drucken
        //*
        private void PrintAnschrift(PrintPageEventArgs ev)
        {
            //Anschrift auf Druckposition s. Absender, Addressat
            Font Anschrift_Font = new Font("Arial Narrow", 9f);
            // Sender lines start one 9-point line below Abstand_oben, at Abstand_links; the second
            // line is drawn, and moves y down, only when it is not empty.
            int char_height = (int)Anschrift_Font.GetHeight(ev.Graphics);
            int pos_x = static_data.Abstand_links;
            int pos_y = static_data.Abstand_oben + char_height;
            string Absender_line = Absender_Zeile(0);

            ev.Graphics.DrawString(Absender_line, Anschrift_Font, Brushes.Black, pos_x, pos_y);
            pos_y += char_height;
            Absender_line = Absender_Zeile(1);
            if (Absender_line != "")
            {
                ev.Graphics.DrawString(Absender_line, Anschrift_Font, Brushes.Black, pos_x, pos_y);
                pos_y += char_height;
            }

            //Addressat
            Anschrift_Font.Dispose();
            Anschrift_Font = new Font("Arial", static_data.Schriftgröße);
            char_height = (int)Anschrift_Font.GetHeight(ev.Graphics);
            // The four recipient lines are centred vertically in the part of the address field
            // left below the sender. E.g. field top 100, height 200, y 145 after the sender and
            // line height 20 give 155 spare and 80 for the text, so y moves down by 37 to 182.
            int spalt_rest = static_data.Abstand_oben + static_data.Anschriftfeld_Höhe - pos_y;
            int text_length = char_height*4;
            pos_y += (spalt_rest-text_length)/2;

            ev.Graphics.DrawString(static_data.Anschrift_Anrede, Anschrift_Font, Brushes.Black, pos_x, pos_y);
            pos_y += char_height;

            string Anschrift_line = static_data.Anschrift_Titel;
            // The title and its space are added only when a title is set, so the line has no
            // leading blank.
            if (Anschrift_line.Length > 0) Anschrift_line += " ";
            Anschrift_line += static_data.Anschrift_Vorname + " " + static_data.Anschrift_Name;
            ev.Graphics.DrawString(Anschrift_line, Anschrift_Font, Brushes.Black, pos_x, pos_y);
            pos_y += char_height;
            ev.Graphics.DrawString(static_data.Anschrift_Straße, Anschrift_Font, Brushes.Black, pos_x, pos_y);
            pos_y += char_height;
            ev.Graphics.DrawString(static_data.Anschrift_Ort, Anschrift_Font, Brushes.Black, pos_x, pos_y);
            pos_y += char_height;
            Anschrift_Font.Dispose();
        }


        //**************************************
        //* header des drucks drucken
        //*
        private int PrintPageHeader(PrintPageEventArgs ev, int page_nr, int top_margin)
        {

            Font printFont = new Font("Arial", static_data.DiaText_Schriftgröße);
            int char_height = (int)printFont.GetHeight(ev.Graphics);
            // The name, date and page block sits DiaText_rechts1 in from the right page edge, with
            // values 62 units right of the labels; the returned y lies two lines below the block.
            int pos_x = ev.PageBounds.Width - static_data.DiaText_rechts1;
            int val_offset_x = pos_x + 62;
            int pos_y = top_margin + char_height;
            ev.Graphics.DrawString("Name", printFont, Brushes.Black, pos_x, pos_y);
            ev.Graphics.DrawString(": " + CTestauswertung.testperson_name,
                        printFont, Brushes.Black, val_offset_x, pos_y);
            pos_y += char_height;
            ev.Graphics.DrawString("Datum", printFont, Brushes.Black, pos_x, pos_y);
            ev.Graphics.DrawString(": " + Date_string,
                        printFont, Brushes.Black, val_offset_x, pos_y);
            pos_y += char_height;
            ev.Graphics.DrawString("Seite", printFont, Brushes.Black, pos_x, pos_y);
            ev.Graphics.DrawString(": " + page_nr.ToString(),
                        printFont, Brushes.Black, val_offset_x, pos_y);
            pos_y += 2*char_height;
            printFont.Dispose();

            //unten Fusszeile drucken

            printFont = new Font("Arial", 9f);
            char_height = (int)printFont.GetHeight(ev.Graphics);
            // Every page calls this method, so every page gets the footer: its text starts one
            // 9-point line above the bottom margin, under a rule half a line higher that spans the
            // margin width. The footer does not change the returned y.
            int foot_top = ev.MarginBounds.Bottom - char_height;
            int x_pos = ev.MarginBounds.Left;
            int line_y = foot_top - char_height/2;
            Pen DrawPen = new Pen(Brushes.Black, 1.0f);
            ev.Graphics.DrawLine(DrawPen, x_pos, line_y, ev.MarginBounds.Right, line_y);
            ev.Graphics.DrawString(Foot_line, printFont, Brushes.Black, x_pos, foot_top);
            DrawPen.Dispose();
            printFont.Dispose();
            return pos_y;
        }

        //*********************************************
        //* top Informationen auf der druckseite drucken
        //*
        private int PrintResultHeader(PrintPageEventArgs ev, int top_margin)
        {
            int w1 = 240;
            Font printFont = new Font("Arial", 14f);
            int char_height = (int)printFont.GetHeight(ev.Graphics);
            int pos_x = ev.MarginBounds.Left;
            // Values sit 94 units right of the labels, from 240*100/254 in integer division.
            int val_pos_x = pos_x + (w1*100/254);
            int pos_y = top_margin;
            ev.Graphics.DrawString("Testauswertung", printFont, Brushes.Black, pos_x, pos_y);
            pos_y += 2*char_height;
            printFont.Dispose();
            printFont = new Font("Arial", static_data.DiaText_Schriftgröße);
            char_height = (int)printFont.GetHeight(ev.Graphics);

            ev.Graphics.DrawString("Personendaten", printFont, Brushes.Black, pos_x, pos_y);
            pos_y += 2 * char_height;
            ev.Graphics.DrawString("Name",
                        printFont, Brushes.Black, pos_x, pos_y);
            ev.Graphics.DrawString(": " + CTestauswertung.testperson_name,
                        printFont, Brushes.Black, val_pos_x, pos_y);
            pos_y += char_height;
            ev.Graphics.DrawString("Alter",
                        printFont, Brushes.Black, pos_x, pos_y);
            ev.Graphics.DrawString(": " + CTestauswertung.testperson_alter,
                        printFont, Brushes.Black, val_pos_x, pos_y);
            pos_y += char_height;
            ev.Graphics.DrawString("Schulklasse",
                        printFont, Brushes.Black, pos_x, pos_y);
            ev.Graphics.DrawString(": " + CTestauswertung.testperson_klasse,
                        printFont, Brushes.Black, val_pos_x, pos_y);
            pos_y += char_height;
            ev.Graphics.DrawString("Testdatum",
                        printFont, Brushes.Black, pos_x, pos_y);
            ev.Graphics.DrawString(": " + CTestauswertung.testperson_datum,
                        printFont, Brushes.Black, val_pos_x, pos_y);
            pos_y += char_height;
            ev.Graphics.DrawString("Testleiter",
            printFont, Brushes.Black, pos_x, pos_y);
            ev.Graphics.DrawString(": " + CTestauswertung.testperson_leiter,
                        printFont, Brushes.Black, val_pos_x, pos_y);
            pos_y += char_height;
            printFont.Dispose();
            return pos_y;
        }

        private int PrintResultTitle(PrintPageEventArgs ev, int top_margin)
        {
            Font printFont = new Font("Arial", 14f);
            int char_height = (int)printFont.GetHeight(ev.Graphics);
            int pos_x = ev.MarginBounds.Left;
            // The title starts one 14-point line below top_margin, and the returned y leaves half
            // a line of space under it. print_source must be 0 to 4 here, since it indexes
            // Result_Title.
            int pos_y = top_margin + char_height;
            ev.Graphics.DrawString(Result_Title[print_source], printFont, Brushes.Black, pos_x, pos_y);
            pos_y += char_height + (char_height/2);
            printFont.Dispose();
            return pos_y;
        }

        private string load_result_text()
        {
            // Only the three text sections have text; 3, 4 and 5 give "", which callers take as no
            // text.
            if (print_source == 0) return Diagnose_kurz;
            if (print_source == 1) return Diagnose_lang;
            if (print_source == 2) return Therapie_text;
            return "";
        }

        private string load_next_result_text()
        {
            // Moves on from the finished section, with Text_ptr reset for the new text. From
            // section 0, if nothing else is selected, print_source becomes 4. From the long text
            // without a therapy text, and from the therapy text, it moves to 3 and returns "",
            // which makes the caller leave the text loop.
            Text_ptr = 0;
            if (print_source == 0)
            {
                if ((print_opt & Diag_lang) > 0) print_source = 1;
                else if ((print_opt & Therap_text) > 0) print_source = 2;
                else if ((print_opt & flow_chart) > 0) print_source = 3;
                else if ((print_opt & result_list) > 0) print_source = 4;
                else print_source = 4;
            }
            else if (print_source == 1)
            {
                if ((print_opt & Therap_text) > 0) print_source = 2;
                else
                {
                    print_source = 3;
                    return "";
                }
            }
            else if (print_source == 2)
            {
                print_source = 3;
                return "";
            }
            // Reached from section 0, or from 1 moving to 2; a move to 3 or 4 also returns ""
            // here, so every move out of the text sections ends the caller's loop.
            return load_result_text();
        }

        /// <summary>
        /// draw a text with the result information
        /// </summary>
        private bool PrintResultText(PrintPageEventArgs ev, int text_top)
        {
            // Returns true when another page is needed. Because print_source and Text_ptr keep
            // their values across calls, a later page resumes the same section, or goes straight
            // to the chart or list once the text is done.
            int pos_y = text_top;
            int marginBottom = ev.MarginBounds.Bottom;
            string diag_text;
            string printLine = "";
            Font printFont;
            int char_height;
            int pos_x;
            int print_width;
            bool stop_flag = false;
            int max_print;

            //**************************************************
            //* Diagnoseausdruck (kurzform oder lange Form)
            //**************************************************
            if (print_source <= 2)
            {
                diag_text = load_result_text();
                printFont = new Font("Arial", static_data.DiaText_Schriftgröße);
                char_height = (int)printFont.GetHeight(ev.Graphics);
                pos_x = ev.MarginBounds.Left;
                print_width = ev.MarginBounds.Width;
                stop_flag = false;
                pos_y = text_top;
                // This lowered limit also applies to the space checks for the chart and the list
                // further down.
                marginBottom -= (char_height * 3);         //eine Leerzeile vor dem Ende lassen

                while (pos_y < marginBottom && !stop_flag)
                {
                    printLine = next_diag_line(ev, diag_text, print_width, printFont);
                    // An empty line means the section's text is used up, since next_diag_line
                    // returns " " for a blank paragraph. Empty following sections are skipped; on
                    // reaching 3 or beyond, the text phase ends on this page with stop_flag set,
                    // and otherwise the new section's title is drawn before its first line.
                    if (printLine == "")
                    {
                        diag_text = load_next_result_text();
                        while (diag_text == "" && print_source < 3)
                        {
                            diag_text = load_next_result_text();
                        };

                        if (print_source >= 3) {
                            stop_flag = true;
                            break;
                        }
                        pos_y = PrintResultTitle(ev, pos_y);
                        printLine = next_diag_line(ev, diag_text, print_width, printFont);
                    }
                    ev.Graphics.DrawString(printLine, printFont, Brushes.Black, pos_x, pos_y);
                    pos_y += char_height;
                }
                printFont.Dispose();
                // The page filled while text remained; returning true keeps print_source and
                // Text_ptr, so the next page continues the same section.
                if (!stop_flag) return true;
            }

            //**************************************
            //* Datendruck des normierten Flussdiagrams
            //**************************************

            if (print_source != 4 && (print_opt&flow_chart) != 0)
            {
                //
                // if there is too few space for the diagram
                // it will be printed on a new page
                //
                if ((pos_y + 624 + 33) > marginBottom)
                {
                    // The chart needs 624 units plus 33 more below y. When they don't fit, true
                    // starts a new page, where print_source is no longer below 3, so the text
                    // phase is skipped and the chart is tried again.
                    return true;
                }
                else
                {
                    // Drawdiag gets its position through static offsets: x_off is half the margin
                    // width left beside a 480-unit chart (650 gives 85), and y_off is the y under
                    // the title. Afterwards y moves down 624 past the chart.
                    pos_y = PrintResultTitle(ev, pos_y);
                    // Positionierung für das Flussdiagram
                    Drawdiag.x_off = (ev.MarginBounds.Right - ev.MarginBounds.Left - 480)/2;
                    Drawdiag.y_off = pos_y;
                    Drawdiag.DrawFlowChart(ev.Graphics);
                    pos_y += 624;
                }
            }

            //
            //  Ende der Druckaufgabe
            //
            if ((print_opt & result_list) == 0) return false;

            //**************************************
            //* Datendruck vom Testergebnis
            //**************************************
            print_source = 4;       // mit dem Drucken der Ergebnisliste beginnen

            
            // print_source is already 4 before this check, so if the list moves to a new page, the
            // next call skips both the text phase and the chart and comes straight here. max_print
            // is used as the list's height in the same kind of space check as the chart's.
            max_print = PrintAusw.Init_Print_Auswertung(ev);

            //
            // if there is too few space for the auswertung
            // it will be printed on a new page
            //
            if ((pos_y + max_print + 33) > marginBottom)
            {
                return true;
            }
            else
            {
                // The list is the last part, so once it is drawn the method returns false and no
                // more pages follow.
                pos_y = PrintResultTitle(ev, pos_y);
                PrintAusw.Print_Auswertung(ev.Graphics, pos_y);
                ev.Graphics.Dispose();
                return false;
            }
        }

        //*********************************************
        //* Ausdruck der Seite (mit mehreren Seiten)
        //*********************************************

        private void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            int ypos;
            // First page: an optional address block, then the page header starting at
            // DiaText_oben1 with that block or DiaText_oben2 without it, then the person data.
            // page_count is raised before drawing, so the header shows 1.
            if (page_count == 0)
            {
                page_count++;
                if ((print_opt & Brief_option) > 0)
                {
                    PrintAnschrift(ev);
                    ypos = PrintPageHeader(ev, page_count, static_data.DiaText_oben1);
                }
                else
                {
                    ypos = PrintPageHeader(ev, page_count, static_data.DiaText_oben2);
                }
                ypos = PrintResultHeader(ev, ypos);

                // startdruck ab Diagnose kurz, langer oder Therapie Text
                if (print_source < 3)
                {
                    // Only a text section gets its title here; the chart and the list draw their
                    // own titles in PrintResultText.
                    ypos = PrintResultTitle(ev, ypos);
                }
            }
            else
            {
                // Later pages carry only the page header and footer before the content continues.
                page_count++;
                ypos = PrintPageHeader(ev, page_count, static_data.DiaText_oben2);
            }
            if (PrintResultText(ev, ypos)) { ev.HasMorePages = true; }
            else ev.HasMorePages = false;
        }

        /// <summary>
        /// Break der Zeile bei Leerzeichen oder '-'
        /// </summary>
        private string next_diag_line(PrintPageEventArgs ev, string diag_text, int print_width, Font printFont)
        {
            // Returns the next line from Text_ptr that fits print_width and moves Text_ptr past
            // it; "" comes back only when the text is used up.
            SizeF text_size;
            string printLine = "";
            int text_length = diag_text.Length;
            int line_cnt = 0;
            float text_size_x = 0;

            if (Text_ptr >= text_length) return "";

            // If the paragraph up to the next '\n' fits, it is returned whole, and Text_ptr skips
            // the '\n'.
            int ptr = diag_text.IndexOf('\n', Text_ptr);
            if (ptr > -1)
            {
                // end of paragraph
                line_cnt = ptr - Text_ptr;
                // A blank paragraph gives " ", so the caller prints an empty line instead of
                // taking "" as the end of the section.
                if (line_cnt == 0) printLine = " ";
                else printLine = diag_text.Substring(Text_ptr, line_cnt);
                text_size = ev.Graphics.MeasureString(printLine, printFont);
                text_size_x = text_size.Width;
                if (text_size_x < print_width)
                {
                    Text_ptr = Text_ptr + line_cnt + 1;
                    return printLine;
                }
            }

            // Otherwise words are added one space at a time: text_length keeps the start of the
            // word being tried, and printLine runs from Text_ptr to the next space, until it is
            // too wide or no space remains.
            ptr = Text_ptr;
            text_size_x = 0;
            bool text_flag = true;
            while (text_size_x < print_width && text_flag != false)
            {
                text_length = ptr;
                ptr = diag_text.IndexOf(' ', ptr);

                if (ptr == -1)
                {
                    ptr = diag_text.Length;
                    text_flag = false;
                }
                    line_cnt = ptr - Text_ptr;
                    printLine = diag_text.Substring(Text_ptr, line_cnt);
                    text_size = ev.Graphics.MeasureString(printLine, printFont);
                    text_size_x = text_size.Width;
                    ptr++;
                }

            // The loop can only end while still fitting when the rest of the text fits; ptr is
            // then one past the end, so the next call returns "".
            if (text_size_x < print_width)
            {
                Text_ptr = ptr;
                return printLine;
            }

            // line_cnt is now the length that fit before the overflowing word. A '-' inside that
            // word allows a break after it; each cut is measured without the hyphen, and cuts at
            // earlier hyphens are tried while the line is still too wide.
            line_cnt = text_length - Text_ptr;
            int line_break = 0;


            while (line_break > -1 && text_size_x > print_width)
            {
                line_break = printLine.LastIndexOf('-');
                if (line_break > line_cnt)
                {
                    printLine = printLine.Substring(0, line_break);
                    text_size = ev.Graphics.MeasureString(printLine, printFont);
                    text_size_x = text_size.Width;
                }
                else line_break = -1;
            }

            // E.g. width 100 and text "aaa bbb-ccc ddd", where "aaa bbb-ccc" is too wide but "aaa
            // bbb" fits: line_cnt is 4 and the hyphen is at 7, so "aaa bbb-" is returned and
            // Text_ptr becomes 8. Without a usable hyphen the line would be "aaa ", trailing space
            // included, with Text_ptr 4.
            if (line_break > -1)
            {
                text_length = Text_ptr + line_break + 1;
            }

            line_cnt = text_length - Text_ptr;
            printLine = diag_text.Substring(Text_ptr, line_cnt);
            Text_ptr = text_length;
            return printLine;

        } // end func next_diag_line

        //*********************************************
        //* setup der Variablen für Druck
        //*********************************************
        private void PrintDiagPage()
        {
            try
            {
                // The header is cut from Diagnose_kurz itself, since its title is printed
                // separately.
                Diagnose_kurz = remove_Diagnose_Header();
                Date_string = static_data.Anschrift_Datum;
                // An empty address date falls back to today's date in the current culture's short
                // format.
                if (Date_string == "")
                {
                    DateTime LDate = DateTime.Now;
                    Date_string = LDate.ToShortDateString();
                }
                Foot_line = "ZAREKI-R+ Auswertungsprogramm - ";
                if (FormMain.User_name == "no entry") Foot_line += "unlizenzierte Testversion";
                else Foot_line += "lizenziert für " + FormMain.User_name;

                // The reset is needed because page_count is static and pd_PrintPage decides the
                // first page by 0.
                page_count = 0;
                if (printFont != null) printFont.Dispose();
                printFont = new Font("Arial", 12f);

                PrintDialog printDialog = new PrintDialog();
                PrintDocument pd = new PrintDocument();
                printDialog.Document = pd;
                pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);

                DialogResult result = printDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Print raises PrintPage for each page until pd_PrintPage sets HasMorePages to
                    // false.
                    pd.Print();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the setup, the dialog or the page handlers is shown only as
                // its message.
                MessageBox.Show(ex.Message); ;
            }
        }


    }
}
