/*
 * Builds account rows and account labels for quarterly value columns. Bl_HesapBilgileri and
 * Gt_HesapBilgileri create one row per numeric code, 100–599 and 600–699, each with a column array
 * and a sign factor set to -1 for listed codes. The Kolon methods turn a year and quarter into
 * column positions. Labels for codes below 600 come from a file of length-prefixed strings, and
 * labels for 600 and up come from a fixed list. HesapAdiÖğren caches both lists in static fields
 * on first use and matches names on their first three characters.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

class MaliTablo
{
    /// <summary>
    /// Lazy cache filled by HesapAdiÖğren with BilançoHesapAdlari(false, false), so it holds only
    /// names whose leading digit is below 6 and no total lines; it stays null while the file is
    /// missing, so each lookup retries the read.
    /// </summary>
    private static string[] Bl_HesapAd;
    private static string[] Gt_HesapAd;
    /// <summary>
    /// One account row: Hs is the code as text, Eksi is a sign factor of 1 or -1, and Rakam holds
    /// one value per column.
    /// </summary>
    public struct _MtHs
    {
        public string Hs;
        public int Eksi;
        public double[] Rakam;
    }
    public static _MtHs[] Bl_HesapBilgileri(int KolonAdet)
    {
        // Row i gets code 100 + i, so the 500 rows cover "100" through "599".
        _MtHs[] Hsp = new _MtHs[500];
        for (int i = 0; i < Hsp.Length; i++)
        {
            Hsp[i].Hs = (100 + i).ToString();
            Hsp[i].Rakam = new double[KolonAdet];
            Hsp[i].Eksi = 1;
        }

        // Each listed code gets Eksi = -1; a code outside 100–599 would match no row and be
        // ignored.
        string[] EksiHesaplar = new string[] { "103", "119", "122", "124", "129", "137", "139", "158", "199", "222", "224", "229"
        , "237", "239", "241", "243", "244", "246", "247", "249", "257", "268", "278", "298", "299", "302", "308", "322", "337", "371"
        , "402", "408", "422", "437", "501", "503", "580", "591" };
        for (int i = 0; i < EksiHesaplar.Length; i++)
        {
            for (int k = 0; k < Hsp.Length; k++)
            {
                if (Hsp[k].Hs == EksiHesaplar[i])
                {
                    Hsp[k].Eksi = -1; break;
                }
            }
        }
        return Hsp;
    }
    public static _MtHs[] Gt_HesapBilgileri(int KolonAdet)
    {
        // Row i gets code 600 + i, covering "600" through "699"; the listed codes below get -1 by
        // the same search.
        _MtHs[] Hsp = new _MtHs[100];
        for (int i = 0; i < Hsp.Length; i++)
        {
            Hsp[i].Hs = (600 + i).ToString();
            Hsp[i].Rakam = new double[KolonAdet];
            Hsp[i].Eksi = 1;
        }
        string[] EksiHesaplar = new string[] { "610", "611", "612", "620", "621", "622", "623", "630", "631", "632"
        , "653", "654", "655", "656", "657", "659", "660", "661"
        , "680", "681", "689", "691" };
        for (int i = 0; i < EksiHesaplar.Length; i++)
        {
            for (int k = 0; k < Hsp.Length; k++)
            {
                if (Hsp[k].Hs == EksiHesaplar[i])
                {
                    Hsp[k].Eksi = -1; break;
                }
            }
        }
        return Hsp;
    }
    public static DateTime TarihÖğren(ComboBox CmbÇeyrek, ComboBox CmbYil)
    {
        int Ay;
        int Gün;
        // Index 0 is December and later indexes step back one quarter each; any other index,
        // including -1 with nothing selected, falls to March 31. The year comes from
        // Genel.SayiDeğeri applied to the year box text.
        switch (CmbÇeyrek.SelectedIndex)
        {
            case 0: Ay = 12; Gün = 31; break;
            case 1: Ay = 9; Gün = 30; break;
            case 2: Ay = 6; Gün = 30; break;
            default: Ay = 3; Gün = 31; break;
        }
        return new DateTime(Genel.SayiDeğeri(CmbYil.Text), Ay, Gün);
    }
    public static int KolonSayi(bool EnflasyonDüzeltmesi = false)
    {
        int d = 2013;
        if (EnflasyonDüzeltmesi) d = 2019;
        // Counts four columns for each year from the base year through the current year inclusive;
        // a current year of 2018 gives (2018 + 1 - 2013) * 4 = 24.
        return ((DateTime.Today.Year + 1 - d) * 4);
    }
    public static int KolonNoÖğren(DateTime Tarih)
    {
        // Quarter-end months map to 3 → 0, 6 → 1, 9 → 2 and 12 → 3; a December date in 2021 gives
        // (2021 - 2020) * 4 + 3 = 7.
        int q = Tarih.Month / 3 - 1;
        return (Tarih.Year - 2020) * 4 + q;
    }
    public static int KolonÖğren(ComboBox CmbÇeyrek, ComboBox CmbYil, bool EnflasyonDüzeltmesi = false)
    {
        int d = 2014;
        if (EnflasyonDüzeltmesi) d = 2020;
        // 3 - SelectedIndex turns the box order, December first, into 0 for March up to 3 for
        // December; year 2016 with index 1 gives (2016 - 2014) * 4 + 2 = 10.
        return ((Genel.SayiDeğeri(CmbYil.Text) - d) * 4 + (3 - CmbÇeyrek.SelectedIndex));
    }
    public static string[] BilançoHesapAdlari(bool HepsiniOku = false, bool Toplamlar = false)
    {
        // Returns null when this file is absent; otherwise the file is read as consecutive strings
        // in BinaryWriter.Write(string) layout until its end.
        string d = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dradeto\\Dradeto_Tools\\Yavru\\Thp\\Belge\\Thp.Khp";
        string[] x;
        if (Genel.DosyaVar(d))
        {
            // Room for at most 10000 names, trimmed by Array.Resize below; KenH is the index of
            // the last filled slot, -1 while nothing is kept.
            string[] k = new string[10000];
            int KenH = -1;
            using (FileStream fs = new FileStream(d, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    while (!(br.BaseStream.Position == br.BaseStream.Length))
                    {
                        string z = br.ReadString();
                        int r = Genel.SayiDeğeri(z.Substring(0, 1));
                        // Names whose leading digit is below 6 are kept; HepsiniOku keeps every
                        // entry.
                        if (r < 6 | HepsiniOku)
                        {
                            KenH++;
                            k[KenH] = z;
                        }
                    }
                    if (Toplamlar)
                    {
                        // Two extra slots are added. The last gets the closing total line, and the
                        // loop shifts entries up by one from the end until the entry before starts
                        // with "2", where it inserts the other total line. Example: with six names
                        // and index 3 the last starting with "2", slot 7 gets the closing line,
                        // names 5 and 4 move to slots 6 and 5, and slot 4 gets the inserted line.
                        KenH += 2;
                        k[KenH] = "PASİF TOPLAMI...";
                        for (int i = KenH - 1; i > 2; i--)
                        {
                            if (k[i - 1].Substring(0, 1) == "2")
                            {
                                k[i] = "AKTİF TOPLAMI...";
                                break;
                            }
                            else k[i] = k[i - 1];
                        }
                    }
                    // Keeps KenH + 1 entries; an empty file without Toplamlar yields an empty
                    // array, not null.
                    Array.Resize(ref k, KenH + 1);
                    br.Close();
                }
            }
            x = k;
        }
        else x = null;
        return x;
    }
    public static string[] GtHesapAdlari()
    {
        // Each label starts with a three-digit code, a two-digit group code or "--" for a subtotal
        // line.
        string[] s = new string[55];
        s[0] = "60 BRÜT SATIŞLAR";
        s[1] = "600 Yurtiçi Satışlar";
        s[2] = "601 Yurtdışı Satışlar";
        s[3] = "602 Diğer Gelirler";
        s[4] = "61 SATIŞ İNDİRİMLERİ (-)";
        s[5] = "610 Satıştan İadeler (-)";
        s[6] = "611 Satış İskontoları (-)";
        s[7] = "612 Diğer İndirimler (-)";
        s[8] = "-- NET SATIŞLAR";
        s[9] = "62 SATIŞLARIN MALİYETİ (-)";
        s[10] = "620 Satılan Mamuller Maliyeti (-)";
        s[11] = "621 Satılan Ticari Mallar Maliyeti (-)";
        s[12] = "622 Satılan Hizmet Maliyeti (-)";
        s[13] = "623 Diğer Satışların Maliyeti (-)";
        s[14] = "-- BRÜT SATIŞ KÂRI VEYA ZARARI";
        s[15] = "63 FAALİYET GİDERLERİ (-)";
        s[16] = "630 Araştırma ve Geliştirme Giderleri (-)";
        s[17] = "631 Pazarlama, Satış ve Dağıtım Giderleri (-)";
        s[18] = "632 Genel Yönetim Giderleri (-)";
        s[19] = "-- FAALİYET KÂRI VEYA ZARARI";
        s[20] = "64 DİĞER FAALİYETLERDEN OLAĞAN GELİR VE KÂRLAR";
        s[21] = "640 İştiraklerden Temettü Gelirleri";
        s[22] = "641 Bağlı Ortaklıklardan Temettü Gelirleri";
        s[23] = "642 Faiz Gelirleri";
        s[24] = "643 Komisyon Gelirleri";
        s[25] = "644 Konusu Kalmayan Karşılıklar";
        s[26] = "645 Menkul Kıymet Satış Kârları";
        s[27] = "646 Kambiyo Kârları";
        s[28] = "647 Reeskont Faiz Gelirleri";
        s[29] = "649 Diğer Olağan Gelir ve Kârlar";
        s[30] = "65 DİĞER FAALİYETLERDEN OLAĞAN GİDER VE ZARARLAR (-)";
        s[31] = "653 Komisyon Giderleri (-)";
        s[32] = "654 Karşılık Giderleri (-)";
        s[33] = "655 Menkul Kıymet Satış Zararları (-)";
        s[34] = "656 Kambiyo Zararları (-)";
        s[35] = "657 Reeskont Faiz Giderleri (-)";
        s[36] = "658 Enflasyon Düzeltmesi Zararları (-)";
        s[37] = "659 Diğer Olağan Gider ve Zararlar (-)";
        s[38] = "66 FİNANSMAN GİDERLERİ (-)";
        s[39] = "660 Kısa Vadeli Borçlanma Giderleri (-)";
        s[40] = "661 Uzun Vadeli Borçlanma Giderleri (-)";
        s[41] = "-- OLAĞAN KÂR VEYA ZARAR";
        s[42] = "67 OLAĞAN DIŞI GELİR VE KÂRLAR";
        s[43] = "671 Önceki Dönem Gelir ve Kârları";
        s[44] = "679 Diğer Olağandışı Gelir ve Kârlar";
        s[45] = "68 OLAĞAN DIŞI GİDER VE ZARARLAR (-)";
        s[46] = "680 Çalışmayan Kısım Gider ve Zararları (-)";
        s[47] = "681 Önceki Dönem Gider ve Zararları (-)";
        s[48] = "689 Diğer Olağandışı Gider ve Zararlar (-)";
        s[49] = "69 DÖNEM NET KÂRI VEYA ZARARI";
        s[50] = "690 Dönem Kârı veya Zararı";
        s[51] = "691 Dönem Kârı, Vergi ve Diğer Yasal Yükümlülük Karşılıkları (-)";
        s[52] = "692 Dönem Net Kârı veya Zararı";
        s[53] = "697 Yıllara Yaygın İnşaat Enflasyon Düzeltme Hesabı";
        s[54] = "698 Enflasyon Düzeltme Hesabı";
        return s;
    }
    public static string HesapAdiÖğren(int HsNo, int Boy = 30)
    {
        string s = "";
        if (HsNo < 600)
        {
            if (Bl_HesapAd == null) Bl_HesapAd = BilançoHesapAdlari(false, false);
            for (int i = 0; Bl_HesapAd != null && i < Bl_HesapAd.Length; i++)
            {
                // Only three-digit entries can match, because a two-digit header's first three
                // characters include its space; the same holds for the list below.
                if (Bl_HesapAd[i].Substring(0, 3) == HsNo.ToString())
                {
                    s = Bl_HesapAd[i];
                    break;
                }
            }
        }
        else
        {
            if (Gt_HesapAd == null) Gt_HesapAd = GtHesapAdlari();
            for (int i = 0; i < Gt_HesapAd.Length; i++)
            {
                if (Gt_HesapAd[i].Substring(0, 3) == HsNo.ToString())
                {
                    s = Gt_HesapAd[i];
                    break;
                }
            }
        }
        // An unknown code falls back to its number as text.
        if (string.IsNullOrEmpty(s)) return HsNo.ToString();
        else
        {
            // Names at least Boy long are cut to Boy - 4 characters plus "..", so with Boy = 30 a
            // 40-character name becomes 28 characters.
            if (s.Length < Boy) return s;
            else return s.Substring(0, Boy - 4) + "..";
        }
    }
}
