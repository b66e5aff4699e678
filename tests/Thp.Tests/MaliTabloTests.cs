/*
 * Calls MaliTablo's static helpers directly, without opening a form. The tests check the account
 * tables built for the two statements and the mapping from two combo boxes to a date and column.
 * They also check the account-name lists taken from the plan that Thp.exe exports, and how
 * TypeOnlyBinder lets BinaryFormatter read types back. Only HesapAdlari_VeToplamlar needs the
 * exported plan, which Ortam.ThpAktar produces once per run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

public class MaliTabloTests
{
    [Fact]
    public void HesapBilgileri_ListedekilerEksi()
    {
        // The argument sets each entry's Rakam length, here 4; Bl[499] holds 599, so index 3 is
        // 103 and index 491 is 591, both accounts the plan marks with (-).
        MaliTablo._MtHs[] Bl = MaliTablo.Bl_HesapBilgileri(4);
        Assert.Equal("599", Bl[499].Hs);
        Assert.Equal(4, Bl[0].Rakam.Length);
        Assert.Equal(1, Bl[0].Eksi);
        Assert.Equal(-1, Bl[3].Eksi);
        Assert.Equal(-1, Bl[491].Eksi);
        MaliTablo._MtHs[] Gt = MaliTablo.Gt_HesapBilgileri(2);
        Assert.Equal(1, Gt[0].Eksi);
        Assert.Equal(-1, Gt[10].Eksi);
        Assert.Equal(-1, Gt[91].Eksi);
    }

    [Fact]
    public void TarihVeKolonlar()
    {
        ComboBox Çeyrek = new ComboBox();
        // The items run from the fourth quarter down to the first, so index 0 means the year end.
        Çeyrek.Items.AddRange(new object[] { "4. Çeyrek", "3. Çeyrek", "2. Çeyrek", "1. Çeyrek" });
        ComboBox Yil = new ComboBox();
        Yil.Text = "2023";

        Çeyrek.SelectedIndex = 0;
        Assert.Equal(new DateTime(2023, 12, 31), MaliTablo.TarihÖğren(Çeyrek, Yil));
        // Passing true switches to the second numbering, which KolonNoÖğren also uses; in both
        // numberings Q1 lies three columns before Q4 (39 to 36, 15 to 12).
        Assert.Equal(39, MaliTablo.KolonÖğren(Çeyrek, Yil));
        Assert.Equal(15, MaliTablo.KolonÖğren(Çeyrek, Yil, true));
        Assert.Equal(15, MaliTablo.KolonNoÖğren(new DateTime(2023, 12, 31)));

        Çeyrek.SelectedIndex = 3;
        Assert.Equal(new DateTime(2023, 3, 31), MaliTablo.TarihÖğren(Çeyrek, Yil));
        Assert.Equal(36, MaliTablo.KolonÖğren(Çeyrek, Yil));
        Assert.Equal(12, MaliTablo.KolonNoÖğren(new DateTime(2023, 3, 31)));

        // Four columns per year since 2012, or since 2018 with true, so the expected counts follow
        // today's date.
        Assert.Equal((DateTime.Today.Year - 2012) * 4, MaliTablo.KolonSayi());
        Assert.Equal((DateTime.Today.Year - 2018) * 4, MaliTablo.KolonSayi(true));
    }

    [Fact]
    public void HesapAdlari_VeToplamlar()
    {
        Ortam.ThpAktar();
        // AKTİF TOPLAMI sits between the last class-2 account and class 3, the list ends with 591
        // and PASİF TOPLAMI, and no 6xx account appears; with true, class 9 comes last.
        string[] b = MaliTablo.BilançoHesapAdlari(false, true);
        int Aktif = Array.IndexOf(b, "AKTİF TOPLAMI...");
        Assert.StartsWith("299 ", b[Aktif - 1]);
        Assert.Equal("3 KISA VADELİ YABANCI KAYNAKLAR", b[Aktif + 1]);
        Assert.Equal("591 DÖNEM NET ZARARI (-)", b[b.Length - 2]);
        Assert.Equal("PASİF TOPLAMI...", b[b.Length - 1]);
        Assert.DoesNotContain(b, x => x.StartsWith("6"));
        string[] Hepsi = MaliTablo.BilançoHesapAdlari(true);
        Assert.Equal("9 NAZIM HESAPLAR", Hepsi[Hepsi.Length - 1]);

        Assert.Equal("60 BRÜT SATIŞLAR", MaliTablo.GtHesapAdlari()[0]);
        Assert.Equal("100 KASA", MaliTablo.HesapAdiÖğren(100));
        Assert.Equal("600 Yurtiçi Satışlar", MaliTablo.HesapAdiÖğren(600));
        // Long names are cut and end in "..", and a number with no name gives just its digits.
        Assert.Equal("691 Dönem Kârı, Vergi ve D..", MaliTablo.HesapAdiÖğren(691));
        Assert.Equal("699", MaliTablo.HesapAdiÖğren(699));
    }

    [Fact]
    public void TypeOnlyBinder_BaskaDerlemeninTurunuReddeder_GercekAdlaYazilaniOkur()
    {
        // A type claimed from an assembly named "NA" is refused with a message that starts
        // "Beklenmeyen tür".
        SerializationException e = Assert.Throws<SerializationException>(() => TypeOnlyBinder.Default.BindToType("NA", "System.Collections.ArrayList"));
        Assert.StartsWith("Beklenmeyen tür", e.Message);

        // A plan written without the binder names its assembly; framework types written with it are read back.
        THP.AnaGrup_[] Plan = { new THP.AnaGrup_ { Ad = "1 DÖNEN VARLIKLAR" } };
        // Writing with a null binder stores the real assembly name, yet the read through
        // TypeOnlyBinder still succeeds.
        Assert.Equal("1 DÖNEN VARLIKLAR", ((THP.AnaGrup_[])YazOku(Plan, null))[0].Ad);
        List<string> Liste = new List<string> { "100 KASA" };
        Assert.Equal(Liste, (List<string>)YazOku(Liste, TypeOnlyBinder.Default));
    }

    static object YazOku(object o, SerializationBinder Yazan)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The writer's binder varies per call, while the reader always uses TypeOnlyBinder.
            bf.Binder = Yazan;
            bf.Serialize(ms, o);
            ms.Position = 0;
            bf.Binder = TypeOnlyBinder.Default;
            return bf.Deserialize(ms);
        }
    }
}
