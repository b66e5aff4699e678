using System.IO;
using Thp.Properties;

class Ana
{
    // -|dradeto_res|: writes the program's files into its working folder; no window opens after.
    public static bool ResourceDosyalariAktar()
    {
        string Klasör = PrgA.ÇalişmaKlasörü + "Belge\\";
        Directory.CreateDirectory(Klasör);
        File.WriteAllBytes(Klasör + "Thp.Tmg", Resources.Thp_Tmg);
        File.WriteAllBytes(Klasör + "Thp.Khp", Resources.Thp_Kisa);
        File.WriteAllBytes(Klasör + "Ornek.Yevmiyeler", Resources.Ornek_Yevmiyeler);
        File.WriteAllBytes(Klasör + "Y_ThpYardim", Resources.Y_ThpYardim);
        File.WriteAllBytes(Klasör + "Y_ThpYardimEk", Resources.Y_ThpYardimEk);
        return false;
    }
}
