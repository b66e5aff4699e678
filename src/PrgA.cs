/*
 * Decides at startup whether the module may run. IlkBaşlama first reports the start with a web
 * request whose failures are ignored. It then checks the launch parameter: two fixed values return
 * true or the result of resource extraction, and any other value goes to Lisansli. Lisansli reads
 * a version string and a serialized Abone_ record from a settings file and accepts only a record
 * that has not expired. A missing file or an unknown version leads to MesajlaBitir, which shows a
 * notice and opens a details page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Windows.Forms;

class PrgA
{
    /// <summary>
    /// Per-module folder under the user's application-data directory, named after
    /// Application.ProductName; the trailing backslash lets callers append file names directly.
    /// </summary>
    public static string ÇalişmaKlasörü = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradeto\\Dradeto_Tools\\Yavru\\" + Application.ProductName + "\\";
    /// <summary>
    /// Restored by BinaryFormatter in Lisansli, so its fields must stay compatible with records
    /// already written.
    /// </summary>
    [Serializable]
    public struct Abone_
    {
        public string AdSoyad;
        public string Unvan;
        public DateTime IlkÖdeme;
        public DateTime Başla_Tarih;
        public DateTime Bitir_Tarih;
        public int User_Id;
        public int Lisans_Kalan;
        public string Hd_Seri;
        public bool Test;
    }
    public static bool IlkBaşlama()
    {
        KullanimIşle();
        string Kont = Genel.ParametreyiAl();
        switch (Kont)
        {
            case "-|dradeto|":
                return true;
            case "-|dradeto_res|":
                return Ana.ResourceDosyalariAktar();
            default:
                return Lisansli();
        }
    }
    public static bool Lisansli()
    {
        string s = "";
        // The two Degerleme products share one settings folder and file name; every other product
        // uses the default one.
        switch (Application.ProductName)
        {
            case "Degerleme_1":
            case "Degerleme_3":
                s = "Degerleme";
                break;
            default:
                s = "Dradeto_Tools";
                break;
        }
        string KlasörYeri = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradeto\\";
        string Dosya = KlasörYeri + s + "\\" + s + ".Ini";
        bool x;
        if (Genel.DosyaVar(Dosya))
        {
            using (FileStream fs = new FileStream(Dosya, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // ReadString consumes only the version string's bytes, so the formatter
                    // continues on fs exactly where the record starts.
                    string e = br.ReadString();
                    if (e == "1.00")
                    {
                        IFormatter b = new BinaryFormatter();
                        b.Binder = TypeOnlyBinder.Default;
                        Abone_ a = (Abone_)b.Deserialize(fs);
                        br.Close();

                        // A record ending before today stops startup; an end date of today still
                        // passes.
                        if (a.Bitir_Tarih < DateTime.Today)
                        {
                            Genel.Uyar("Ana programın (Dradeto Tools) lisans süresi bitmiş! " +
                                "Öncelikle ana programın kiralama işlemini tamamlayınız.\n\n" +
                                "Tamam düğmesine basınca, program kapatılacaktır.", "Hata", "");
                            return false;
                        }
                        else { x = true; ; }
                    }
                    else { MesajlaBitir(); x = false; }
                }
            }
        }
        else { MesajlaBitir(); x = false; }
        return x;
    }
    private static void MesajlaBitir()
    {
        // P is the program name shown in the notice and A the page path segment; only the two
        // Degerleme products change them.
        string P = "Dradeto Tools";
        string A = "Dradeto_Tools";
        string AdTürü = "";
        switch (Application.ProductName)
        {
            case "Thp": AdTürü = "Tekdüzen Hesap Planı"; break;
            case "Mevduat":
            case "Mevduat_2": AdTürü = "Kur Korumalı Mevduat"; break;
            case "Usulsuzluk": AdTürü = "Usulsüzlük Cetveli"; break;
            case "Kv": AdTürü = "Kurumlar Vergisi Hesaplama"; break;
            case "Ymm_Ucret": AdTürü = "YMM Asgari Ücret Hesaplama"; break;
            case "Enf_Hesap": AdTürü = "Enflasyon Düzeltmesi Hesap Makinesi"; break;
            case "Finansman": AdTürü = "Finansman Gider Kısıtlaması"; break;
            case "Doviz": AdTürü = "TCMB Döviz Kurları"; break;
            case "Sifre": AdTürü = "Şifre Yöneticisi"; break;
            case "Maktu": AdTürü = "Maktu Bilgiler"; break;
            case "Metin": AdTürü = "Hazır Metinler"; break;
            case "Ornek": AdTürü = "Örnek Yevmiye Kayıtları"; break;
            case "Tuccar": AdTürü = "Tüccar Sınıfı Belirleme"; break;
            case "Bordro": AdTürü = "Mini Bordro"; break;
            case "Gecici": AdTürü = "Geçici Vergi Hesaplama"; break;
            case "Onizle": AdTürü = "Ön izleme"; break;
            case "Stopaj": AdTürü = "KDV ve Kesintiler"; break;
            case "Tevkif": AdTürü = "KDV Kısmi Tevkifat"; break;
            case "Degerleme_1":
                AdTürü = "Yeniden Değerleme (VUK Geç. 31)"; P = "Yeniden Değerleme"; A = "Degerleme";
                break;
            case "Degerleme_3":
                AdTürü = "Yeniden Değerleme (VUK Mük. 298/Ç)"; P = "Yeniden Değerleme"; A = "Degerleme";
                break;
            default:
                AdTürü = Application.ProductName; break;
        }
        Genel.Uyar("\"" + AdTürü + "\" Modülü \"" + P + "\" programının ayrılmaz bir parçasıdır. " +
            "Bağımsız çalıştırılamaz!\n\n\"Tamam\" düğmesine bastığınızda \"" + P +
            "\" programının tetkik ve indirme sayfasına yönlendirileceksiniz.", "Hata", P);
        Process.Start(Dradeto_Adres.Url + "prog-details/" + A);
    }
    public static void KullanimIşle()
    {
        // The request is synchronous, so a slow server delays startup; any exception is swallowed,
        // so a failed request never stops the module.
        string Dosya = "bilgi.aspx?t=YavruIsle&u=" + Application.ProductName;
        WebClient wc = new WebClient();
        try
        {
            wc.DownloadData(Dradeto_Adres.Url + Dosya);
        }
        catch (Exception)
        {
        }
    }
}
