/*
 * Keeps a three-level tree of main groups, groups and accounts in the static AnaGrup array. The
 * tree is loaded from and saved to a BinaryFormatter file through TypeOnlyBinder, or written out
 * as a flat list of names. TekdüzenHesapBilgileriniÖğren loads the tree if needed and returns the
 * text fields of the entry whose code prefix matches the request.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Security.Cryptography;

public class THP
{
    /// <summary>
    /// Serializable so BinaryFormatter can store the whole tree; changing field names or types
    /// here, in Grup_ or in Hesap_ breaks reading files saved earlier.
    /// </summary>
    [Serializable]
    public struct AnaGrup_
    {
        public string Ad;
        public string Açiklama;
        public string R1;
        public string R2;
        public bool R3;
        public bool R4;
        public Grup_[] Grup;
    }
    [Serializable]
    public struct Grup_
    {
        public string Ad;
        public string Açiklama;
        public string R1;
        public string R2;
        public bool R3;
        public bool R4;
        public Hesap_[] Hesap;
    }
    [Serializable]
    public struct Hesap_
    {
        public string Ad;
        public string Açiklama;
        public string Işleyiş;
        public string EkBilgi;
        public string Denetleme;
        public string R1;
        public string R2;
        public bool Parasal;
        public bool R3;
        public bool R4;
    }
    /// <summary>
    /// Shared tree, null until the first successful read; both save methods and the lookup use it.
    /// </summary>
    public static AnaGrup_[] AnaGrup;
    public static void TekDüzenHesapPlaniniOku(string Dosya, bool TekrarOku = false)
    {
        if (Genel.DosyaVar(Dosya))
        {
            // Reads only on first use or when TekrarOku forces it; a missing file shows a message
            // and leaves the previous tree in place.
            if (AnaGrup == null | TekrarOku)
            {
                using (FileStream fs = new FileStream(Dosya, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        IFormatter bf = new BinaryFormatter();
                        bf.Binder = TypeOnlyBinder.Default;
                        AnaGrup = (AnaGrup_[])bf.Deserialize(fs);
                        br.Close();
                    }
                }
            }
        }
        else MessageBox.Show(Dosya + " dosyası bulunamadı!");
    }
    public static void TekdüzenHesapPlaniniKaydet(string Dosya)
    {
        // FileMode.Create replaces any existing file, so it ends up holding only this serialized
        // tree.
        using (FileStream fs = new FileStream(Dosya, FileMode.Create, FileAccess.Write))
        {
            using (BinaryWriter bw = new BinaryWriter(fs))
            {
                IFormatter b = new BinaryFormatter();
                b.Binder = TypeOnlyBinder.Default;
                b.Serialize(fs, AnaGrup);
                bw.Close();
            }
        }
        MessageBox.Show("Tekdüzen Hesap Planı kaydedildi.");
    }
    public static void KisaTekdüzenHesapPlaniniKaydet(string Dosya)
    {
        using (FileStream fs = new FileStream(Dosya, FileMode.Create, FileAccess.Write))
        {
            using (BinaryWriter bw = new BinaryWriter(fs))
            {
                // Writes names depth-first, each main group followed by its groups and each
                // group's accounts, as length-prefixed strings, the layout BilançoHesapAdlari
                // reads back one string at a time; AnaGrup must already be loaded.
                for (int i = 0; i < AnaGrup.Length; i++)
                {
                    THP.AnaGrup_ Ana = AnaGrup[i];
                    bw.Write(Ana.Ad);
                    for (int k = 0; k < Ana.Grup.Length; k++)
                    {
                        THP.Grup_ Grp = Ana.Grup[k];
                        bw.Write(Grp.Ad);
                        for (int h = 0; h < Grp.Hesap.Length; h++) bw.Write(Grp.Hesap[h].Ad);
                    }
                }
                bw.Close();
            }
        }
        MessageBox.Show("Kısa Tekdüzen Hesap Planı kaydedildi.");
    }
    public static string[] TekdüzenHesapBilgileriniÖğren(string Dosya, string Hs)
    {
        TekDüzenHesapPlaniniOku(Dosya);
        if (AnaGrup == null) return null;
        // The position of the first space sets the level: 1 for a main group, 2 for a group, and
        // anything else, including -1 with no space, for an account matched on three characters.
        // Main group and group results have six fields, account results ten.
        int Uzunluk = Hs.IndexOf(" ");
        string[] x = new string[6];
        if (Uzunluk != 1 && Uzunluk != 2) x = new string[10];
        for (int i = 0; i < AnaGrup.Length; i++)
        {
            // Example: for "102 ..." the search keeps main groups starting with "1", then groups
            // starting with "10", then accounts starting with "102"; if no account matches, it
            // moves on to later main groups and finally returns null.
            if (AnaGrup[i].Ad.Substring(0, 1) == Hs.Substring(0, 1))
            {
                if (Uzunluk == 1)
                {
                    x[0] = AnaGrup[i].Ad;
                    x[1] = AnaGrup[i].Açiklama;
                    x[2] = AnaGrup[i].R1;
                    x[3] = AnaGrup[i].R2;
                    // Booleans are returned as "True" or "False".
                    x[4] = AnaGrup[i].R3.ToString();
                    x[5] = AnaGrup[i].R4.ToString();
                    return x;
                }
                else
                {
                    for (int k = 0; k < AnaGrup[i].Grup.Length; k++)
                    {
                        if (AnaGrup[i].Grup[k].Ad.Substring(0, 2) == Hs.Substring(0, 2))
                        {
                            if (Uzunluk == 2)
                            {
                                x[0] = AnaGrup[i].Grup[k].Ad;
                                x[1] = AnaGrup[i].Grup[k].Açiklama;
                                x[2] = AnaGrup[i].Grup[k].R1;
                                x[3] = AnaGrup[i].Grup[k].R2;
                                x[4] = AnaGrup[i].Grup[k].R3.ToString();
                                x[5] = AnaGrup[i].Grup[k].R4.ToString();
                                return x;
                            }
                            else
                            {
                                for (int d = 0; d < AnaGrup[i].Grup[k].Hesap.Length; d++)
                                {
                                    if (AnaGrup[i].Grup[k].Hesap[d].Ad.Substring(0, 3) == Hs.Substring(0, 3))
                                    {
                                        x[0] = AnaGrup[i].Grup[k].Hesap[d].Ad;
                                        x[1] = AnaGrup[i].Grup[k].Hesap[d].Açiklama;
                                        x[2] = AnaGrup[i].Grup[k].Hesap[d].Işleyiş;
                                        x[3] = AnaGrup[i].Grup[k].Hesap[d].EkBilgi;
                                        x[4] = AnaGrup[i].Grup[k].Hesap[d].Denetleme;
                                        x[5] = AnaGrup[i].Grup[k].Hesap[d].R1;
                                        x[6] = AnaGrup[i].Grup[k].Hesap[d].R2;
                                        x[7] = AnaGrup[i].Grup[k].Hesap[d].Parasal.ToString();
                                        x[8] = AnaGrup[i].Grup[k].Hesap[d].R3.ToString();
                                        x[9] = AnaGrup[i].Grup[k].Hesap[d].R4.ToString();
                                        return x;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }
}
