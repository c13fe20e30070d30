using System.Collections.Generic;
using System.Windows.Forms;

using System.Xml;

using System.Drawing.Printing;
using System.Collections;




/// <summary>
/// Sorts ListView rows by the text of one subitem column, ignoring case. While Order is None, every
/// pair compares equal.
/// </summary>
public class ListViewColumnSorter : IComparer
{
    /// <summary>
    /// Specifies the column to be sorted
    /// </summary>
    private int ColumnToSort;
    /// <summary>
    /// Specifies the order in which to sort (i.e. 'Ascending').
    /// </summary>
    private System.Windows.Forms.SortOrder OrderOfSort;
    /// <summary>
    /// Case insensitive comparer object
    /// </summary>
    private System.Collections.CaseInsensitiveComparer ObjectCompare;

    /// <summary>
    /// Class constructor.  Initializes various elements
    /// </summary>
    public ListViewColumnSorter()
    {
        // Initialize the column to '0'
        ColumnToSort = 0;

        // Initialize the sort order to 'none'
        OrderOfSort = System.Windows.Forms.SortOrder.None;

        // Initialize the CaseInsensitiveComparer object
        ObjectCompare = new System.Collections.CaseInsensitiveComparer();
    }

    /// <summary>
    /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
    /// </summary>
    /// <param name="x">First object to be compared</param>
    /// <param name="y">Second object to be compared</param>
    /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
    public int Compare(object x, object y)
    {

        int compareResult;
        ListViewItem listviewX, listviewY;

        // Cast the objects to be compared to ListViewItem objects
        listviewX = (System.Windows.Forms.ListViewItem)x;
        // Both arguments must be ListViewItem; any other type throws InvalidCastException.
        listviewY = (System.Windows.Forms.ListViewItem)y;

        // Compare the two items
        compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

        // Calculate correct return value based on object comparison
        if (OrderOfSort == System.Windows.Forms.SortOrder.Ascending)
        {
            // Ascending sort is selected, return normal result of compare operation
            return compareResult;
        }
        else if (OrderOfSort == System.Windows.Forms.SortOrder.Descending)
        {
            // Descending sort is selected, return negative result of compare operation
            return (-compareResult);
        }
        else
        {
            // Return '0' to indicate they are equal
            return 0;
        }
    }

    /// <summary>
    /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
    /// </summary>
    public int SortColumn
    {
        set
        {
            ColumnToSort = value;
        }
        get
        {
            return ColumnToSort;
        }
    }

    /// <summary>
    /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
    /// </summary>
    public System.Windows.Forms.SortOrder Order
    {
        set
        {
            OrderOfSort = value;
        }
        get
        {
            return OrderOfSort;
        }
    }

}


/// <summary>
/// Every field is static, so all callers share one copy of these settings and of the current test
/// person's data.
/// </summary>
public class static_data
{

    /// <summary>
    /// Each unprefixed layout value is its mm_ counterpart divided by 2.54 and truncated, e.g. 290
    /// -&gt; 114, 350 -&gt; 137, 254 -&gt; 100. The two sets are separate fields, so changing one
    /// leaves the other as it was.
    /// </summary>
    public static int mm_Abstand_links = 290;
    public static int mm_Abstand_oben = 450;
    public static int mm_Anschriftfeld_Breite = 750;
    public static int mm_Anschriftfeld_Höhe = 350;
    public static int mm_Anschriftfeld_Textabstand = 350;
    public static int Abstand_links = 114;
    public static int Abstand_oben = 177;
    public static int Anschriftfeld_Breite = 295;
    public static int Anschriftfeld_Höhe = 137;
    public static int Anschriftfeld_Textabstand = 137;
    public static int Schriftgröße = 12;
    public static int margin_left = 100;
    public static int margin_top = 100;
    public static int margin_right = 100;
    public static int margin_bottom = 100;
    public static string Program_revision = "01.01.00";
    public static string XML_name = "version.xml";
    public static string setup_path = "C:\\Users\\jdoe\\Downloads";
    public static string Text_revision = "00.00.00";
    public static string setup_filename = "00.00.00";
    public static string setup_location = "http:///www.updates.example//zarekirplus//";
    public static string copyright_info = "2017 Sample+Partner";
    public static string Kontakt_info = "Musterstraße 1\r\n12345 Musterstadt\r\nTel.: +49 30 / 00 00 00 00";
    public static string Testperson_ref = "";
    public static string ZarekiTestId = "";
    public static string Absender_Text = "Sample&Partner Medizin-Software\nMusterstr. 1, 12345 Musterstadt ";
    public static string Tp_Muttersprache = "";
    public static string Anschrift_Anrede = "";
    public static string Anschrift_Titel = "";
    public static string Anschrift_Name = "";
    public static string Anschrift_Vorname = "";
    public static string Anschrift_Straße = "";
    public static string Anschrift_Ort = "";
    public static string Anschrift_Datum = "";
    public static string Kontroll_Text = "";
    public static int mm_DiaText_oben1 = 1000;
    public static int mm_DiaText_rechts1 = 700;
    public static int mm_DiaText_oben2 = 254;
    public static int mm_DiaText_rechts2 = 700;
    public static int DiaText_Schriftgröße = 11;
    public static int DiaText_oben1 = 393;
    public static int DiaText_rechts1 = 275;
    public static int DiaText_oben2 = 100;
    public static int DiaText_rechts2 = 275;

    public static string Licence_Name = "";

    public static bool Faktor_III_kritisch = false;
    public static bool Faktor_IV_kritisch = false;

    public static float prozent_wert_arith = 0f;

    /****************************************************************************
     *  load_revision_info
     */
    public static bool load_revision_info()
    {
        XmlDocument xd = new XmlDocument();
        // A relative name resolves against the process's current directory. Load errors propagate,
        // so the method only ever returns true.
        xd.Load(XML_name);

        XmlNode root = xd.DocumentElement;
        // A missing element makes SelectSingleNode return null and the InnerText access throws.
        // Fields assigned before that point keep their new values.
        setup_filename = root.SelectSingleNode("Filename").InnerText;
        Text_revision = root.SelectSingleNode("Textset").InnerText;
        setup_location = root.SelectSingleNode("Location").InnerText;
        return true;
    }

    /****************************************************************************
     *  string_to_integer
     */
    public static int string_to_integer(string int_string)
    {
        int len = int_string.Length;
        int i = 0;
        bool run = true;
        int ret_val = 0;
        char cc;

        // Reads digits up to the first '.' or ','. Any other character returns -1. An empty string
        // yields 0.
        while (i < len && run != false)
        {
            cc = int_string[i];
            if ((cc > '/') && (cc < ':'))
            {
                ret_val = ret_val * 10 + (cc - 48);

            }
            else if ((cc == '.') || (cc == ','))
            {
                run = false;
            }
            else
            {
                return -1;
            }
            i++;
        }
        // Only one digit after the separator is read, and later characters are ignored. The result
        // is the value times ten, e.g. "12,5" -> 125 and "12,56" -> 125.
        if (i < len)
        {
            cc = int_string[i];
            if ((cc > '/') && (cc < ':'))
            {
                ret_val = ret_val * 10 + (cc - 48);
            }
            else
            {
                return -1;
            }
        }
        else
        {
            // Reached with no separator or with a trailing one, so "12" and "12." both give 120.
            ret_val *= 10;
        }
        return ret_val;
    }

    /****************************************************************************
     *  integer_to_string
     */
    public static string integer_to_string(int deci_val)
    {
        string ret_string = null;
        // Inverse of string_to_integer: 125 -> "12.5" and 100 -> "10.0". The last decimal digit
        // always follows the point.
        int divisor = 1;

        //-- search divisor
        while (divisor <= deci_val)
            divisor *= 10;

        // -- divisor..
        divisor /= 10;

        // Values below 10 skip this loop and get no digit before the point, e.g. 5 -> ".5" and 0
        // -> ".0".
        while (divisor >= 10)
        {
            int x = deci_val / divisor;
            ret_string += x.ToString();
            deci_val -= x * divisor;
            divisor /= 10;
        }

        ret_string += '.';
        ret_string += deci_val.ToString();
        return (ret_string);
    }
}
