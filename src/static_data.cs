/*
 * Declares a two-value enum fixed at 0 and 1, and three void delegates, one taking an ArrayList.
 */
using System.Collections;
using System.Windows.Forms;

namespace ZarekiR
{
    public enum StatusDyskalkulie { dyskalkulie = 0, keine_dyskalkulie = 1 };

    public delegate void FadeInFormSubtest1Input();
    public delegate void FadeOutFormSubtest1Input();
    public delegate void UpdateProgressBar(ArrayList arrList);
}
