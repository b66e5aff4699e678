/*
 * Static helpers the forms share for reading the startup argument, checking files, lenient number
 * parsing and warning boxes; none of them keeps state between calls.
 */
using System;
using System.IO;
using System.Windows.Forms;

static class Genel
{
    // The parameter that the parent program passes: the first command-line argument.
    public static string ParametreyiAl()
    {
        string[] a = Environment.GetCommandLineArgs();
        if (a.Length > 1) return a[1];
        return "";
    }
    public static bool DosyaVar(string Dosya)
    {
        return File.Exists(Dosya);
    }
    public static int SayiDeğeri(string s)
    {
        int d;
        // Empty, null, non-numeric or out-of-range text all give 0, so a caller cannot tell bad
        // input from a real 0.
        if (int.TryParse(s, out d)) return d;
        return 0;
    }
    public static void Uyar(string mesaj, string başlık, string program)
    {
        if (program != "") başlık = program + " - " + başlık;
        MessageBox.Show(mesaj, başlık, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
}
