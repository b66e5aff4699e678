/*
 * Declares two enums; Hizala numbers its four members from one, not zero.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.SqlClient;
using System.Windows.Forms;

public enum GModu
{
    Yüzde,
    Metin
}

public enum Hizala
{
    Sola = 1,
    Sağa = 2,
    Ortaya = 3,
    IkiYana = 4
}
