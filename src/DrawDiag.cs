/*
 * Draws a diagnostic flow chart of test results onto a caller-supplied Graphics, using grid-based
 * drawing helpers. Each helper multiplies grid coordinates by a pixel step of 24, 6 or 12, adds
 * the static x_off/y_off, and creates and disposes its own pens, brushes and fonts.
 * Calculate_Triple_Code colors the six input/output arrows and six factor arrows from the static
 * result fields and weakness markers, and returns a weighted sum. DrawFlowChart calls it, colors
 * the four boxes, may recolor factor arrows from those box colors, then draws arrows, boxes and
 * percentage labels. Count_weak_Faktor reads the arrow colors left by these calls, so the result
 * fields and offsets must be set before DrawFlowChart and Count_weak_Faktor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZarekiR
{
    /// <summary>
    /// Every member is static, so colors and results written by one call persist for later calls
    /// and are shared by all callers.
    /// </summary>
    class Drawdiag
	{
		/// <summary>
		/// Pixel steps: 6 is the fine box grid, 12 is half a main step and the left-aligned text
		/// grid, 24 is the main grid step, and 36 is the arrow head length; arrows use 12 as half
		/// the shaft width and 24 as half the head width.
		/// </summary>
		private const int m05 = 6;
		private const int m10 = 12;
		private const int m20 = 24;
		private const int m30 = 36;

		/// <summary>
		/// Pixel offsets added after grid scaling in every helper, so the whole chart can be moved;
		/// nothing here assigns them, so they stay 0 unless the caller sets them.
		/// </summary>
		public static int x_off;
		public static int y_off;

		/// <summary>
		/// Passed as int dir (left=0, right=1, up=2, down=3); the name is the direction the tip
		/// points, e.g. for left the body extends toward +x.
		/// </summary>
		private enum direct { left, right, up, down };

        /// <summary>
        /// Results are used as fractions: they are multiplied by 100 for display and compared with
        /// 0.2 and 0.5. Values left at their initial 0 count as below 0.2 in Calculate_Triple_Code.
        /// </summary>
        public static float result_Analoge_Groesse = 0;
        public static float result_Zahlenraum = 0;
        public static float result_Arabische_Zahl = 0;
        public static float result_Zahlwort = 0;
        public static float result_motorische_Antwort = 0;
        public static float result_visuelle_Menge = 0;
        public static float result_Arabische_Zahl_Zahlwort = 0;
        public static float result_Zahlwort_Arabische_Zahl = 0;
        public static float result_Arabische_Zahl_Analoge_Groesse = 0;
        public static float result_Analoge_Groesse_Arabische_Zahl = 0;
        public static float result_Zahlwort_Analoge_Groesse = 0;
        public static float result_Analoge_Groesse_Zahlwort = 0;
        public static float result_visuell_arabisch = 0;
        public static float result_arabisch_geschrieben = 0;
        public static float result_Input_gesprochen = 0;
        public static float result_Output_gesprochen = 0;
        /// <summary>
        /// Codes compared with the weakest, weak_input and weak_output enum values; the initial 0
        /// matches no member, so only the result thresholds apply.
        /// </summary>
        public static int weakest_modul = 0;
        public static int weakest_Input = 0;
        public static int weakest_Output = 0;
        /// <summary>
        /// Codes compared with the weak_faktor_*_prop values; 3 (the _equal member) marks both
        /// arrows of that factor pair.
        /// </summary>
        public static int weak_faktor_I = 0;
        public static int weak_faktor_II = 0;
        public static int weak_faktor_III = 0;
        public enum weakest { Analoge_Groesse = 1, Arabische_Zahl = 2, Zahlwort = 3, Zahlraum = 4 };
        public enum weak_input { Input_gesprochen = 1, Input_Visuell_Arabisch = 2, Input_Visuelle_Menge = 3 };
        public enum weak_output { Output_gesprochen = 1, Arabisch_geschrieben = 2, Motorische_Antwort = 3 };
        public enum weak_faktor_I_prop { Zahlwort_Arabische_Zahl = 1, Arabische_Zahl_Zahlwort  = 2, Zahlwort_Arabische_Zahl_equal = 3};
        public enum weak_faktor_II_prop { Arabische_Zahl_analoge_Groesse = 1, Zahlwort_analoge_Groesse  = 2, Zahlwort_analoge_Groesse_equal = 3};
        public enum weak_faktor_III_prop { Analoge_Groesse_Zahlwort  = 1, Analoge_Groesse_arabische_Zahl = 2 , Analoge_Groesse_arabische_Zahl_equal  = 3};
        /// <summary>
        /// second_modul is compared with weakest values to highlight a box together with a matching
        /// weakest input or output; DrawFlowChart resets Triple_code_type to 0.
        /// </summary>
        public static int Triple_code_type = 0;
        public static int second_modul = 0;
        /// <summary>
        /// Arrow fill colors, first set by Calculate_Triple_Code and then possibly changed by
        /// DrawFlowChart before drawing; Count_weak_Faktor reads them afterwards.
        /// </summary>
        public static Color arr_Input_Visuelle_Menge;
        public static Color arr_Input_Visuell_Arabisch;
        public static Color arr_Input_gesprochen;
        public static Color arr_Motorische_Antwort;
        public static Color arr_Arabisch_geschrieben;
        public static Color arr_Output_gesprochen;
        public static Color arr_Arabische_Zahl_Zahlwort;
        public static Color arr_Zahlwort_Arabische_Zahl;
        public static Color arr_Arabische_Zahl_analoge_Groesse;
        public static Color arr_Zahlwort_analoge_Groesse;
        public static Color arr_Analoge_Groesse_arabische_Zahl;
        public static Color arr_Analoge_Groesse_Zahlwort;
        /// <summary>
        /// Box fill colors saved by DrawFlowChart so the later arrow recoloring step can test which
        /// boxes were highlighted.
        /// </summary>
        public static Color box_Analoge_Groesse;
        public static Color box_Zahlwort;
        public static Color box_Arabische_Zahl;
        public static Color box_Zahlenraum;
        

		/// <summary>
		/// Draws a filled seven-point arrow whose tip is at grid point (xref, yref) and whose body
		/// runs length grid steps against dir. The head is 36 px long and 48 px wide, and the shaft
		/// is 24 px wide.
		/// </summary>
		public static void Draw_Arrow(Graphics TabWin, int dir, int xref, int yref, int length, Color color)
		{
			Point [] Dreieck = new Point[7];

			// Scaling happens before the offset is added, so x_off and y_off stay in pixels.
			xref *= m20; yref *= m20; length *= m20;
			xref += x_off; yref += y_off;

			Dreieck[0] = new Point(xref, yref);
			// Any dir outside 0..3 leaves points 1 to 6 at (0,0), so the polygon is drawn from the
			// tip to the origin.
			switch (dir)
			{
				// Example, down at (14,6) with length 5 and zero offsets: the tip is at (336,144),
				// the head base at y=108, and the shaft end at y=144-120=24.
				case (int) direct.left:
					Dreieck[1] = new Point(xref + m30, yref - m20);
					Dreieck[2] = new Point(xref + m30, yref - m10);
					Dreieck[3] = new Point(xref + length, yref - m10);
					Dreieck[4] = new Point(xref + length, yref + m10);
					Dreieck[5] = new Point(xref + m30, yref + m10);
					Dreieck[6] = new Point(xref + m30, yref + m20);
					break;

				case (int) direct.right:
					Dreieck[1] = new Point(xref - m30, yref + m20);
					Dreieck[2] = new Point(xref - m30, yref + m10);
					Dreieck[3] = new Point(xref - length, yref + m10);
					Dreieck[4] = new Point(xref - length, yref - m10);
					Dreieck[5] = new Point(xref - m30, yref - m10);
					Dreieck[6] = new Point(xref - m30, yref - m20);
					break;

				case (int) direct.up:
					Dreieck[1] = new Point(xref + m20, yref + m30);
					Dreieck[2] = new Point(xref + m10, yref + m30);
					Dreieck[3] = new Point(xref + m10, yref + length);
					Dreieck[4] = new Point(xref - m10, yref + length);
					Dreieck[5] = new Point(xref - m10, yref + m30);
					Dreieck[6] = new Point(xref - m20, yref + m30);
					break;

				case (int) direct.down:
					Dreieck[1] = new Point(xref - m20, yref - m30);
					Dreieck[2] = new Point(xref - m10, yref - m30);
					Dreieck[3] = new Point(xref - m10, yref - length);
					Dreieck[4] = new Point(xref + m10, yref - length);
					Dreieck[5] = new Point(xref + m10, yref - m30);
					Dreieck[6] = new Point(xref + m20, yref - m30);
					break;
			}

			// Outline and fill use the same color; the outline adds the edge pixels. Both GDI
			// objects are disposed here, while the Graphics stays owned by the caller.
			Pen Bleistift = new Pen(color,1);
			SolidBrush Buntstift = new SolidBrush(color);
			

			TabWin.DrawPolygon(Bleistift, Dreieck);
			TabWin.FillPolygon(Buntstift, Dreieck);

			Buntstift.Dispose();
			Bleistift.Dispose();
		}


		/// <summary>
		/// Like Draw_Arrow, but after length steps the shaft bends at a right angle and runs width
		/// steps sideways, giving nine points. The sign of width picks the side the bent leg goes
		/// to.
		/// </summary>
		public static void Draw_angeled_Arrow(Graphics TabWin, int dir, int xref, int yref, int length, 
			int width, Color color)
		{
			Point [] Dreieck = new Point[9];
			int delta = m10;

			xref *= m20; yref *= m20; length *= m20; width *= m20;
			xref += x_off; yref += y_off;
			
			// The sign of delta follows width so the 24 px leg stays centered on the bend line and
			// the polygon keeps its winding when the leg turns the other way.
			if (width < 0) delta = -m10;

			Dreieck[0] = new Point(xref, yref);
			switch (dir)
			{
				// Example, right at (11,10) with length 4 and width 5: the tip is at (264,240),
				// the bend is at x=168, and the leg spans x 156..180 and runs down to
				// y=240+120=360.
				case (int) direct.left:
					Dreieck[1] = new Point(xref + m30, yref - m20);
					Dreieck[2] = new Point(xref + m30, yref - m10);
					Dreieck[3] = new Point( xref + length - delta, yref - m10);
					Dreieck[4] = new Point( xref + length - delta, yref - width);
					Dreieck[5] = new Point( xref + length + delta, yref - width);
					Dreieck[6] = new Point( xref + length + delta, yref + m10);
					Dreieck[7] = new Point( xref + m30, yref + m10);
					Dreieck[8] = new Point( xref + m30, yref + m20);
					break;

				case (int) direct.right:
					Dreieck[1] = new Point(xref - m30, yref + m20);
					Dreieck[2] = new Point(xref - m30, yref + m10);
					Dreieck[3] = new Point( xref - length + delta, yref + m10);
					Dreieck[4] = new Point( xref - length + delta, yref + width);
					Dreieck[5] = new Point( xref - length - delta, yref + width);
					Dreieck[6] = new Point( xref - length - delta, yref - m10);
					Dreieck[7] = new Point( xref - m30, yref - m10);
					Dreieck[8] = new Point( xref - m30, yref - m20);
					break;

				case (int) direct.up:
					Dreieck[1] = new Point(xref + m20, yref + m30);
					Dreieck[2] = new Point(xref + m10, yref + m30);
					Dreieck[3] = new Point( xref + m10, yref + length - delta);
					Dreieck[4] = new Point( xref + width, yref + length - delta);
					Dreieck[5] = new Point( xref + width, yref + length + delta);
					Dreieck[6] = new Point( xref - m10, yref + length + delta);
					Dreieck[7] = new Point( xref - m10, yref + m30);
					Dreieck[8] = new Point( xref - m20, yref + m30);
					break;

				case (int) direct.down:
					Dreieck[1] = new Point(xref - m20, yref - m30);
					Dreieck[2] = new Point(xref - m10, yref - m30);
					Dreieck[3] = new Point( xref - m10, yref - length + delta);
					Dreieck[4] = new Point( xref - width, yref - length + delta);
					Dreieck[5] = new Point( xref - width, yref - length - delta);
					Dreieck[6] = new Point( xref + m10, yref - length - delta);
					Dreieck[7] = new Point( xref + m10, yref - m30);
					Dreieck[8] = new Point( xref + m20, yref - m30);
					break;
			}

			Pen Bleistift = new Pen(color,1);
			SolidBrush Buntstift = new SolidBrush(color);
			

			TabWin.DrawPolygon(Bleistift, Dreieck);
			TabWin.FillPolygon(Buntstift, Dreieck);

			Buntstift.Dispose();
			Bleistift.Dispose();
		}

		/// <summary>
		/// Fills a box of dx by dy grid steps at grid (x,y) on the 24 px grid, inset by 1 px on
		/// every side so neighboring boxes keep a gap.
		/// </summary>
		public static void ShowRectangle(Graphics TabWin, int x, int y, int dx, int dy, Color color)
		{

			x *= m20; y*= m20;
			x += x_off; y += y_off;
			
			// Example (10,6,6,6) with zero offsets: Rectangle(241,145,142,142).
			Rectangle T_draw = new Rectangle(x + 1, y + 1, m20 * dx - 2, m20 * dy -2); 
			
			Pen Bleistift = new Pen( color,1);
			SolidBrush Buntstift = new SolidBrush( color);
			
			// DrawRectangle covers one pixel more to the right and bottom than FillRectangle, so
			// drawing both in one color fills the whole inset box.
			TabWin.DrawRectangle(Bleistift, T_draw);
			TabWin.FillRectangle(Buntstift, T_draw);

			Buntstift.Dispose();
			Bleistift.Dispose();
		}

        ///////////////////////////////////////////////////////
        // Draw Rectangle on a grid of 6pxl
        public static void ShowRectangle_m05(Graphics TabWin, int x, int y, int dx, int dy, Color color)
        {
            // Position and size are in 6 px steps, e.g. (42,36,20,10) becomes
            // Rectangle(253,217,118,58) before the offsets.
            x *= m05; y *= m05;
            x += x_off; y += y_off;

            Rectangle T_draw = new Rectangle(x + 1, y + 1, m05*dx - 2, m05*dy - 2);

            Pen Bleistift = new Pen(color, 1);
            SolidBrush Buntstift = new SolidBrush(color);

            TabWin.DrawRectangle(Bleistift, T_draw);
            TabWin.FillRectangle(Buntstift, T_draw);

            Buntstift.Dispose();
            Bleistift.Dispose();
        }

        /////////////////////////////////////////////
        // Draw Rectangle frame on a grid of 6pxl
        public static void ShowRectangleFrame(Graphics TabWin, int x, int y, int dx, int dy, Color color)
        {
            // Same rectangle as ShowRectangle_m05 but with an outline only, so it can frame a box
            // already filled by that method without covering its contents.
            x *= m05; y *= m05;
            x += x_off; y += y_off;

            Rectangle T_draw = new Rectangle(x + 1, y + 1, m05*dx - 2, m05*dy - 2);

            Pen Bleistift = new Pen(color, 1);

            TabWin.DrawRectangle(Bleistift, T_draw);

            Bleistift.Dispose();
        }

        public static void DisplayText(Graphics TabWin, string Text, int x, int y, int dx, int dy, Color color)
        {
            // Unlike the position, dx and dy are also scaled here because the centering works in
            // pixels.
            x *= m20; y *= m20; dx *= m20; dy *= m20;
            x += x_off; y += y_off;

            Font SchriftFont = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Point);
            SizeF Size = TabWin.MeasureString(Text, SchriftFont);

            // Centers the measured text; integer division drops half pixels. Text wider than the
            // box gets a negative offset and overhangs both sides equally. Example: box 144 px
            // wide, text 60 px wide, so x_neu = x+42.
            int x_neu = x + (dx - (int)Size.Width) / 2;
            int y_neu = y + (dy - (int)Size.Height) / 2;

            SolidBrush Buntstift = new SolidBrush(color);
            TabWin.DrawString(Text, SchriftFont, Buntstift, x_neu, y_neu);

            Buntstift.Dispose();
            SchriftFont.Dispose();
        }

        //////////////////////////////////////
        // Draw Text centered within a box on a 6pxl grid
        public static void DisplayText_m05(Graphics TabWin, string Text, int x, int y, int dx, int dy, Color color)
        {
            // Same centering as DisplayText, but every argument is in 6 px steps.
            x *= m05; y *= m05;
            x += x_off; y += y_off;
            dx *= m05; dy *= m05;

            Font SchriftFont = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Point);
            SizeF Size = TabWin.MeasureString(Text, SchriftFont);

            int x_neu = x + (dx - (int)Size.Width) / 2;
            int y_neu = y + (dy - (int)Size.Height) / 2;

            SolidBrush Buntstift = new SolidBrush(color);
            TabWin.DrawString(Text, SchriftFont, Buntstift, x_neu, y_neu);

            Buntstift.Dispose();
            SchriftFont.Dispose();
        }

        ///////////////////////////////////////////////////////
        // Draw Text with a left alignment on a 12pxl grid
        public static void DisplayText_left_aligned(Graphics TabWin, string Text, int x, int y, int Fontsize, Color color)
        {
            // Grid step is 12 px, and (x,y) is the top-left corner of the text; no centering is
            // done.
            x *= m10; y *= m10;
            x += x_off; y += y_off;

            // Fontsize is in points, so its pixel height depends on the Graphics resolution.
            Font SchriftFont = new Font("Arial", Fontsize, FontStyle.Regular, GraphicsUnit.Point);

            SolidBrush Buntstift = new SolidBrush(color);
            TabWin.DrawString(Text, SchriftFont, Buntstift, x, y);

            Buntstift.Dispose();
            SchriftFont.Dispose();
        }

        ////////////////////////////////////////////////
        // Displays a vertical text within a given size
        public static void Display_Vertical_Text(Graphics TabWin, string Text, int x, int y,
            int dx, int dy, int Fontsize, Color color)
        {
            x *= m20; y *= m20; dx *= m20; dy *= m20;
            x += x_off; y += y_off;

            Font SchriftFont = new Font("Arial", Fontsize);
            SizeF Size = TabWin.MeasureString(Text, SchriftFont);

            // MeasureString measures the horizontal layout, so its height is used as the
            // horizontal extent and its width as the vertical extent of the rotated text.
            int x_neu = x + (dx - (int)Size.Height) / 2;
            int y_neu = y + (dy - (int)Size.Width) / 2;

            SolidBrush Buntstift = new SolidBrush(color);
            // DirectionVertical draws the text top to bottom; the StringFormat is disposed
            // together with the brush and font.
            StringFormat Format = new StringFormat(StringFormatFlags.DirectionVertical);

            TabWin.DrawString(Text, SchriftFont, Buntstift, x_neu, y_neu, Format);

            Format.Dispose();
            Buntstift.Dispose();
            SchriftFont.Dispose();
        }

        ////////////////////////////////////////////////////////////////
        // Displays the Value of a arrow. The side flag (bool side)
        // adjusts the text that it doesn't overlap with other arrows.
        public static void Arrow_Value(Graphics TabWin, string Text, int Fontsize, 
            int dir, int xref, int yref, bool side)
        {
            // Pixel gaps between the label and the arrow tip at grid (xref,yref): 4 along the
            // arrow, 15 beside a vertical arrow, 25 beside a horizontal one.
            int gap = 4;
            int gap_side = 15;
            int gap_down_up = 25;

            xref *= m20; yref *= m20;
            xref += x_off; yref += y_off;

            Font SchriftFont = new Font("Arial", Fontsize);
            SizeF Size = TabWin.MeasureString(Text, SchriftFont);
            int dx = (int)Size.Width;
            int dy = (int)Size.Height;

            switch (dir)
            {
                // The label starts 4 px right of the tip; side puts its bottom edge 25 px above
                // the tip, otherwise its top edge is 25 px below.
                case (int)direct.left:
                    xref += gap;
                    if (side == true) yref = yref - gap_down_up - dy;
                    else yref += gap_down_up;
                    break;

                // The label ends 4 px left of the tip; side places it fully 25 px above, otherwise
                // its top edge is 25 px above the tip, so it overlaps the tip height once dy
                // exceeds 25.
                case (int)direct.right:
                    xref = xref - gap - dx;
                    if (side == true) yref = yref - gap_down_up - dy;
                    else yref -= gap_down_up;
                    break;

                // The label starts 4 px below the tip; side puts its right edge 15 px left of the
                // tip, otherwise its left edge is 15 px right of it.
                case (int)direct.up:
                    yref += gap;
                    if (side == true) xref = xref - dx - gap_side;
                    else xref += gap_side;
                    break;

                // The label's bottom edge sits 4 px above the tip, with the same side rule as up.
                case (int)direct.down:
                    yref = yref - gap - dy;
                    if (side == true) xref = xref - dx - gap_side;
                    else xref += gap_side;
                    break;
            }

            // Labels are always black; a dir outside 0..3 draws the text at the unadjusted tip.
            SolidBrush Buntstift = new SolidBrush(Color.Black);
            TabWin.DrawString(Text, SchriftFont, Buntstift, xref, yref);

            Buntstift.Dispose();
            SchriftFont.Dispose();
        }

        //////////////////////////////////////////////////////////////////
        // Calculates the triple code. The numeric code gives indication
        // about the problematic parts.
        //////////////////////////////////////////////////////////////////
        public static int Calculate_Triple_Code()
        {
            // The warning color equals the normal light blue unless bDyskalkulie is set, so
            // without it every arrow stays light blue, yet the returned code is still summed.
            Color hellblau = Color.FromArgb(202, 217, 235);
            Color rot = hellblau;

            if (CTestauswertung.bDyskalkulie == true)
            {
                rot = Color.FromArgb(223, 167, 166);
            }

            // Each arrow marked weak adds a fixed weight: inputs 4000/3000/2000, outputs 4/3/2,
            // factor arrows 50 to 100.
            int result = 0;
            arr_Input_Visuelle_Menge = hellblau;
            // An arrow is marked if its weakest code matches or its result is below 0.2; both
            // tests run independently for each arrow, so several inputs can be marked at once.
            if (weakest_Input == 3 || result_visuelle_Menge < 0.2)
            {
                arr_Input_Visuelle_Menge = rot;
                result += 4000;
            }

            arr_Input_Visuell_Arabisch = hellblau;
            if (weakest_Input == 2 || result_visuell_arabisch < 0.2)
            {
                arr_Input_Visuell_Arabisch = rot;
                result += 3000;
            }

            arr_Input_gesprochen = hellblau;
            if (weakest_Input == 1 || result_Input_gesprochen < 0.2)
            {
                arr_Input_gesprochen = rot;
                result += 2000;
            }

            arr_Motorische_Antwort = hellblau;
            if (weakest_Output == 3 || result_motorische_Antwort < 0.2)
            {
                arr_Motorische_Antwort = rot;
                result += 4;
            }

            arr_Arabisch_geschrieben = hellblau;
            if (weakest_Output == 2 || result_arabisch_geschrieben < 0.2)
            {
                arr_Arabisch_geschrieben = rot;
                result += 3;
            }

            arr_Output_gesprochen = hellblau;
            if (weakest_Output == 1 || result_Output_gesprochen < 0.2)
            {
                arr_Output_gesprochen = rot;
                result += 2;
            }


            // weak_faktor_I 2 marks Arabic to word, 1 marks word to Arabic, and 3 marks both.
            arr_Arabische_Zahl_Zahlwort = hellblau;
            if (weak_faktor_I == 2 || weak_faktor_I == 3 || result_Arabische_Zahl_Zahlwort < 0.2)
            {
                arr_Arabische_Zahl_Zahlwort = rot;
                result += 60;
            }

            arr_Zahlwort_Arabische_Zahl = hellblau;
            if (weak_faktor_I == 1 || weak_faktor_I == 3 || result_Zahlwort_Arabische_Zahl < 0.2)
            {
                arr_Zahlwort_Arabische_Zahl = rot;
                result += 50;
            }

            // weak_faktor_II 1 marks Arabic to analog, 2 marks word to analog, and 3 marks both.
            arr_Arabische_Zahl_analoge_Groesse = hellblau;
            if (weak_faktor_II == 1 || weak_faktor_II == 3 || result_Arabische_Zahl_Analoge_Groesse < 0.2)
            {
                arr_Arabische_Zahl_analoge_Groesse = rot;
                result += 70;
            }

            arr_Zahlwort_analoge_Groesse = hellblau;
            if (weak_faktor_II == 2 || weak_faktor_II == 3 || result_Zahlwort_Analoge_Groesse < 0.2)
            {
                arr_Zahlwort_analoge_Groesse = rot;
                result += 80;
            }

            // weak_faktor_III 2 marks analog to Arabic, 1 marks analog to word, and 3 marks both.
            arr_Analoge_Groesse_arabische_Zahl = hellblau;
            if (weak_faktor_III == 2 || weak_faktor_III == 3 || result_Analoge_Groesse_Arabische_Zahl < 0.2)
            {
                arr_Analoge_Groesse_arabische_Zahl = rot;
                result += 100;
            }

            arr_Analoge_Groesse_Zahlwort = hellblau;
            if (weak_faktor_III == 1 || weak_faktor_III == 3 || result_Analoge_Groesse_Zahlwort < 0.2)
            {
                arr_Analoge_Groesse_Zahlwort = rot;
                result += 90;
            }

            // Example: weakest_Input 2, result_motorische_Antwort 0.1, weak_faktor_I 3, and all
            // other results at least 0.2 give 3000+4+60+50 = 3114.
            return result;
        }

        /// <summary>
        /// Draws the whole chart in a fixed order: arrow colors, boxes, arrow recoloring, arrows,
        /// box labels, arrow labels, and warning notes. Later shapes paint over earlier ones.
        /// </summary>
        public static void DrawFlowChart(Graphics TabWin)
        {
            Color hellblau_VG = Color.FromArgb(143, 143, 191);
            Color hellblau = Color.FromArgb(202, 217, 235);
            Color weiss = Color.FromArgb(255, 255, 255);
            Color rot = hellblau;
            // Without bDyskalkulie, the highlight color equals the normal box color, so all boxes
            // look the same whatever the conditions say.
            Color hellrot = hellblau_VG;

            if (CTestauswertung.bDyskalkulie == true)
            {
                rot = Color.FromArgb(223, 167, 166);
                hellrot = Color.FromArgb(255, 63, 63);
            }

            // org is the arrow warning color; comparing an arrow with org tests whether
            // Calculate_Triple_Code marked it.
            Color org = rot;

            // Calculate the Triple-Code
            ////////////////////////////
            Triple_code_type = 0;
            // Called only to set the arr_* colors; the returned code is discarded.
            Calculate_Triple_Code();            

            // Draw Boxes
            /////////////
            Color box_farbe = hellblau_VG;
            // Highlights the analog box if it is the weakest module, or if it is second together
            // with a weak visual-quantity input, or under bDyskalkulie if that input is weak and
            // an arrow leaving the box is marked. The org tests need bDyskalkulie because
            // otherwise org equals light blue and every arrow would match.
            if ((weakest_modul == (int)weakest.Analoge_Groesse) || (second_modul == (int)weakest.Analoge_Groesse && weakest_Input == (int)weak_input.Input_Visuelle_Menge)
                || (CTestauswertung.bDyskalkulie == true && weakest_Input == (int)weak_input.Input_Visuelle_Menge &&
                (arr_Analoge_Groesse_Zahlwort == org || arr_Analoge_Groesse_arabische_Zahl == org)))
                box_farbe = hellrot;
            // The box spans grid columns 10 to 16 and rows 6 to 12 on the 24 px grid.
            ShowRectangle(TabWin, 10, 6, 6, 6, box_farbe); box_Analoge_Groesse= box_farbe;

            box_farbe = hellblau_VG;
            // Highlights the Arabic box if it is the weakest module, or if it is second with a
            // weak Arabic input or written output, or under bDyskalkulie if that input or output
            // is weak and a marked arrow leaves or enters the box.
            if ((weakest_modul == (int)weakest.Arabische_Zahl) || (weakest_Output == (int)weak_output.Arabisch_geschrieben && second_modul == (int)weakest.Arabische_Zahl) || 
                (second_modul == (int)weakest.Arabische_Zahl && (weakest_Output == (int)weak_output.Arabisch_geschrieben || weakest_Input == (int)weak_input.Input_Visuell_Arabisch))  
                || (CTestauswertung.bDyskalkulie == true && ((weakest_Input == (int)weak_input.Input_Visuell_Arabisch && (arr_Arabische_Zahl_Zahlwort == org || arr_Arabische_Zahl_analoge_Groesse == org)) ||
                (weakest_Output == (int)weak_output.Arabisch_geschrieben && (arr_Zahlwort_Arabische_Zahl == org || arr_Analoge_Groesse_arabische_Zahl == org)))))
                box_farbe = hellrot;
            ShowRectangle(TabWin, 3, 15, 6, 6, box_farbe); box_Arabische_Zahl = box_farbe;

            box_farbe = hellblau_VG;
            // Same rule for the word box, using the spoken input and output and the arrows leaving
            // or entering the word box.
            if ((weakest_modul == (int)weakest.Zahlwort) || (weakest_Output == (int)weak_output.Output_gesprochen && second_modul == (int)weakest.Zahlwort ) || (second_modul == (int)weakest.Zahlwort && (weakest_Output == (int)weak_output.Output_gesprochen || weakest_Input == (int)weak_input.Input_gesprochen))
                || (CTestauswertung.bDyskalkulie == true && ((weakest_Input == (int)weak_input.Input_gesprochen && ( arr_Zahlwort_analoge_Groesse == org || arr_Zahlwort_Arabische_Zahl == org)) ||
                (weakest_Output == (int)weak_output.Output_gesprochen && (arr_Analoge_Groesse_Zahlwort == org ||arr_Arabische_Zahl_Zahlwort == org )))))
                box_farbe = hellrot;
            ShowRectangle(TabWin, 17, 15, 6, 6, box_farbe); box_Zahlwort = box_farbe;

            box_farbe = hellblau_VG;
            // Highlights the number-range box if it is the weakest module, or if it is second with
            // a weak motor output, or under bDyskalkulie with a weak motor output and a marked
            // word-to-analog arrow.
            if ((weakest_modul == (int)weakest.Zahlraum) || (weakest_Output == (int)weak_output.Motorische_Antwort && second_modul == (int)weakest.Zahlraum) ||
                (weakest_Output == (int)weak_output.Motorische_Antwort && arr_Zahlwort_analoge_Groesse == org && CTestauswertung.bDyskalkulie == true))
                box_farbe = hellrot;
            // Uses the 6 px grid: pixels 252..372 by 216..276 before the offsets.
            ShowRectangle_m05(TabWin, 42, 36, 20, 10, box_farbe);box_Zahlenraum = box_farbe;

            // A white outline over the filled number-range box.
            ShowRectangleFrame(TabWin, 42, 36, 20, 10, weiss);

            // overwrite the basic colors
            //////////////////////////////////////////////
            if (result_Arabische_Zahl_Zahlwort == 1.0f) arr_Arabische_Zahl_Zahlwort = hellblau;
            // A result of exactly 1.0 resets an arrow to light blue. Then a light-blue arrow at or
            // below 0.5 between two highlighted boxes becomes org. Without bDyskalkulie, org is
            // light blue and every box matches, so this step changes nothing visible.
            if (arr_Arabische_Zahl_Zahlwort == hellblau && result_Arabische_Zahl_Zahlwort <= 50.0/100.0 
                && box_Arabische_Zahl == hellrot && box_Zahlwort == hellrot)
                arr_Arabische_Zahl_Zahlwort = org;

            if (result_Zahlwort_Arabische_Zahl == 1.0f) arr_Zahlwort_Arabische_Zahl = hellblau;
            if (arr_Zahlwort_Arabische_Zahl == hellblau && result_Zahlwort_Arabische_Zahl <= 50.0/100.0
                && box_Arabische_Zahl == hellrot && box_Zahlwort == hellrot)
                arr_Zahlwort_Arabische_Zahl = org;

            if (result_Arabische_Zahl_Analoge_Groesse == 1.0f) arr_Arabische_Zahl_analoge_Groesse = hellblau;
            if (arr_Arabische_Zahl_analoge_Groesse == hellblau && result_Arabische_Zahl_Analoge_Groesse <= 50.0/100.0
                && box_Arabische_Zahl == hellrot && box_Zahlenraum == hellrot)
                arr_Arabische_Zahl_analoge_Groesse = org;

            if (result_Zahlwort_Analoge_Groesse == 1.0f) arr_Zahlwort_analoge_Groesse = hellblau;
            if (arr_Zahlwort_analoge_Groesse == hellblau && result_Zahlwort_Analoge_Groesse <= 50.0/100.0
                && box_Zahlwort == hellrot && box_Zahlenraum == hellrot)
                arr_Zahlwort_analoge_Groesse = org;

            if (result_Analoge_Groesse_Arabische_Zahl == 1.0f) arr_Analoge_Groesse_arabische_Zahl = hellblau;
            if (arr_Analoge_Groesse_arabische_Zahl == hellblau && result_Analoge_Groesse_Arabische_Zahl <= 50.0/100.0
                && box_Analoge_Groesse == hellrot && box_Arabische_Zahl == hellrot)
                arr_Analoge_Groesse_arabische_Zahl = org;

            if (result_Analoge_Groesse_Zahlwort == 1.0f) arr_Analoge_Groesse_Zahlwort = hellblau;
            if (arr_Analoge_Groesse_Zahlwort == hellblau && result_Analoge_Groesse_Zahlwort <= 50.0/100.0
                && box_Analoge_Groesse == hellrot && box_Zahlwort == hellrot)
                arr_Analoge_Groesse_Zahlwort = org;

            // ein paar Pfeile zeichnen
            /////////////////////////////
            Draw_Arrow(TabWin, (int)direct.down, 14, 6, 5, arr_Input_Visuelle_Menge);
            // Vertical arrows into and out of the boxes; the numbers are the tip position and the
            // length in 24 px steps, matching the Arrow_Value anchors below.
            Draw_Arrow(TabWin, (int)direct.up, 5, 21, 5, arr_Input_Visuell_Arabisch);
            Draw_Arrow(TabWin, (int)direct.up, 19, 21, 5, arr_Input_gesprochen);

            Draw_Arrow(TabWin, (int)direct.up, 12, 1, 8, arr_Motorische_Antwort);
            Draw_Arrow(TabWin, (int)direct.down, 7, 26, 5, arr_Arabisch_geschrieben);
            Draw_Arrow(TabWin, (int)direct.down, 21, 26, 5, arr_Output_gesprochen);

            // Arabic to word points right, with its tip at column 17 on the word box edge; word to
            // Arabic points left at column 9, two rows lower.
            Draw_Arrow(TabWin, (int)direct.right, 17, 17, 8, arr_Arabische_Zahl_Zahlwort);
            Draw_Arrow(TabWin, (int)direct.left, 9, 19, 8, arr_Zahlwort_Arabische_Zahl);

            // Bent arrows between the side boxes and the analog box; a negative width bends the
            // leg the other way, as handled by delta in Draw_angeled_Arrow.
            Draw_angeled_Arrow(TabWin, (int)direct.right, 11, 10, 4, 5, arr_Arabische_Zahl_analoge_Groesse);
            Draw_angeled_Arrow(TabWin, (int)direct.left, 15, 10, 4, -5, arr_Zahlwort_analoge_Groesse);
            Draw_angeled_Arrow(TabWin, (int)direct.down, 5, 15, 7, -5, arr_Analoge_Groesse_arabische_Zahl);
            Draw_angeled_Arrow(TabWin, (int)direct.down, 21, 15, 7, 5, arr_Analoge_Groesse_Zahlwort);

            // Makierungen in der Graphik
            DisplayText_m05(TabWin, "Analoge", 50, 23, 14, 8, weiss);
            DisplayText_m05(TabWin, "Größe", 50, 26, 14, 8, weiss);
            // F1 formats with one decimal and the current culture's decimal separator, e.g. 0.756
            // gives 75.6 or 75,6 followed by %.
            float prozent = result_Analoge_Groesse * 100.0f;
            string output = prozent.ToString("F1") + "%";
            DisplayText_m05(TabWin, output, 50, 29, 14, 8, weiss);

            DisplayText_m05(TabWin, "Zahlenraum", 40, 35, 24, 8, weiss);
            prozent = result_Zahlenraum * 100.0f;
            output = prozent.ToString("F1") + "%";
            DisplayText_m05(TabWin, output, 40, 39, 24, 8, weiss);

            // On the 24 px grid, the value line is one row lower than the title and centered in a
            // box of the same height.
            DisplayText(TabWin, "Arabische Zahl", 3, 15, 6, 5, weiss);
            prozent = result_Arabische_Zahl * 100.0f;
            output = prozent.ToString("F1") + "%";
            DisplayText(TabWin, output, 3, 16, 6, 5, weiss);

            DisplayText(TabWin, "Zahlwort", 17, 15, 6, 5, weiss);
            prozent = result_Zahlwort * 100.0f;
            output = prozent.ToString("F1") + "%";
            DisplayText(TabWin, output, 17, 16, 6, 5, weiss);

            // Arithmetikoperationen
            output = static_data.prozent_wert_arith.ToString("F1") + "%";
            Color color = Color.Black;
            // The arithmetic label turns red only when bDyskalkulie is set, subtest_4ab is
            // positive and bKritischFaktorII is set.
            if (CTestauswertung.bDyskalkulie == true && CTestauswertung.subtest_4ab > 0 && CTestauswertung.bKritischFaktorII == true)
                color = Color.Red;

            DisplayText_m05(TabWin, "Arithmetik", 40, 48, 24, 8, color);
            DisplayText_m05(TabWin, output, 40, 51, 24, 8, color);

            // Text um Pfeile
            Display_Vertical_Text(TabWin, "motorische Antwort", 11, 1, 2, 8, 8, Color.Black);
            // Labels for the vertical arrows, drawn top to bottom in 8 pt text next to each arrow
            // shaft.
            Display_Vertical_Text(TabWin, "visuelle Menge", 13, 1, 2, 5, 8, Color.Black);

            Display_Vertical_Text(TabWin, "visuell-arabisch", 4, 21, 2, 5, 8, Color.Black);
            Display_Vertical_Text(TabWin, "arabisch geschrieben", 6, 21, 2, 5, 8, Color.Black);

            Display_Vertical_Text(TabWin, "Input gesprochen", 18, 21, 2, 5, 8, Color.Black);
            Display_Vertical_Text(TabWin, "Output gesprochen", 20, 21, 2, 5, 8, Color.Black);

            // Ergebnisse bei den Pfeilen einzeichnen
            //////////////////////////////////////////
            bool side = true;
            // Two flag pairs with equal values; true and false choose the label side in
            // Arrow_Value.
            bool opposite = false;

            bool side_2 = true;
            bool opposite_2 = false;
            prozent = result_motorische_Antwort * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.up, 12, 1, side);
            
            prozent = result_visuelle_Menge * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.down, 14, 6, opposite);

            prozent = result_Arabische_Zahl_Zahlwort * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.right, 17, 17, side_2);

            prozent = result_Zahlwort_Arabische_Zahl * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.left, 9, 19, opposite_2);

            prozent = result_Analoge_Groesse_Arabische_Zahl * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.down, 5, 15, side);

            prozent = result_Arabische_Zahl_Analoge_Groesse * 100.0f;
            output = prozent.ToString("F1") + "%";
            // These two labels are anchored at (10,12) and (16,10), not at the tips (11,10) and
            // (15,10) of their bent arrows.
            Arrow_Value(TabWin, output, 8, (int)direct.right, 10, 12, opposite_2);

            prozent = result_Zahlwort_Analoge_Groesse * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.left, 16, 10, opposite_2);

            prozent = result_Analoge_Groesse_Zahlwort * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.down, 21, 15, opposite);

            prozent = result_visuell_arabisch * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.up, 5, 21, side);

            prozent = result_arabisch_geschrieben * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.down, 7, 26, opposite);

            prozent = result_Input_gesprochen * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.up, 19, 21, side);

            prozent = result_Output_gesprochen * 100.0f;
            output = prozent.ToString("F1") + "%";
            Arrow_Value(TabWin, output, 8, (int)direct.down, 21, 26, opposite);

            // Optional warning notes on the 12 px grid, drawn last so nothing paints over them.
            if (static_data.Faktor_III_kritisch == true)
            {
                DisplayText_left_aligned(TabWin, "Zählfertigkeiten", 30, 5, 10, Color.Black);
                DisplayText_left_aligned(TabWin, "kritisch", 30, 6, 10, Color.Black);
            }

            if (static_data.Faktor_IV_kritisch == true)
            {
                DisplayText_left_aligned(TabWin, "Numerisches Arbeit-", 44, 45, 10, Color.Black);
                DisplayText_left_aligned(TabWin, "gedächtnis kritisch", 44, 46, 10, Color.Black);
            }
           
        }

        ////////////////////////////////////////////////
        // Count the number of weak (red) factor arrows
        public static int Count_weak_Faktor()
        {
            // Counts factor arrows whose color equals this fixed warning color, which arrows only
            // get when bDyskalkulie was set. It reflects the colors left by the last
            // Calculate_Triple_Code or DrawFlowChart call.
            Color rot = Color.FromArgb(223, 167, 166);

            int counter = 0;
            
            if (arr_Arabische_Zahl_Zahlwort == rot) counter ++;
            if (arr_Zahlwort_Arabische_Zahl == rot) counter ++;
            if (arr_Arabische_Zahl_analoge_Groesse == rot) counter ++;
            if (arr_Zahlwort_analoge_Groesse == rot) counter++;
            if (arr_Analoge_Groesse_arabische_Zahl == rot) counter++;
            if (arr_Analoge_Groesse_Zahlwort == rot) counter++;


            // Ranges from 0 to 6, one for each factor arrow; the input and output arrows are not
            // counted.
            return counter;
        }
	} //class Drawdiag
}
