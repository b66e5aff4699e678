/*
 * Entry point: applies visual styles and text rendering defaults, then runs the main form.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Management;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace Thp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // When IlkBaşlama returns false, Main returns without showing any form.
            if (PrgA.IlkBaşlama())
                Application.Run(new FrmThp());
        }
    }
}
