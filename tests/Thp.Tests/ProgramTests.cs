/*
 * Runs Thp.exe in export mode and reads back the plan it writes. It also checks PrgA.Lisansli
 * against a licence file placed in the temporary ApplicationData folder that Ortam sets up. Both
 * licence tests overwrite the same Ini path, so they depend on running one after another.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class ProgramTests
{
    static readonly string Ini = Path.Combine(Ortam.Klasör, "Dradeto", "Dradeto_Tools", "Dradeto_Tools.Ini");

    [Fact]
    public void Aktarma_BesDosyayiYazar_PlanOkunur()
    {
        string Belge = Ortam.ThpAktar();
        foreach (string d in new[] { "Thp.Tmg", "Thp.Khp", "Ornek.Yevmiyeler", "Y_ThpYardim", "Y_ThpYardimEk" })
            Assert.True(File.Exists(Path.Combine(Belge, d)), d);

        // Passing true makes the plan read again from the exported file.
        THP.TekDüzenHesapPlaniniOku(Path.Combine(Belge, "Thp.Tmg"), true);
        Assert.Equal(9, THP.AnaGrup.Length);
        Assert.Equal("100 KASA", THP.AnaGrup[0].Grup[0].Hesap[0].Ad);
        Assert.Contains("100 KASA", MaliTablo.BilançoHesapAdlari());
    }

    // Written the way PrgA.Lisansli reads it: a header string, then an Abone_ through the same formatter.
    static void LisansYaz(string Başlık)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Ini));
        using (FileStream fs = new FileStream(Ini, FileMode.Create))
        {
            using (BinaryWriter bw = new BinaryWriter(fs))
            {
                bw.Write(Başlık);
                // BinaryWriter buffers its output, so the flush puts the header in front of the
                // bytes that the formatter then writes straight to fs.
                bw.Flush();
                PrgA.Abone_ a = new PrgA.Abone_();
                // An end date of yesterday makes the licence already expired.
                a.Bitir_Tarih = DateTime.Today.AddDays(-1);
                BinaryFormatter b = new BinaryFormatter();
                b.Binder = TypeOnlyBinder.Default;
                b.Serialize(fs, a);
            }
        }
    }

    [Fact]
    public void Lisans_SuresiBitmis_Reddedilir()
    {
        // With the header "1.00" and an expired date, one box captioned "Hata" appears and the
        // check fails.
        LisansYaz("1.00");
        bool Sonuç = true;
        Assert.Equal(new[] { "Hata" }, Ortam.KutulariKapat(() => Sonuç = PrgA.Lisansli()));
        Assert.False(Sonuç);
    }

    [Fact]
    public void Lisans_BaskaBaslikVeDosyasiz_TekBasinaCalismaz()
    {
        // The header "0.99" and then a missing file each give one box with the program-prefixed
        // Hata caption and a false result.
        LisansYaz("0.99");
        for (int i = 0; i < 2; i++)
        {
            if (i == 1) File.Delete(Ini);
            bool Sonuç = false;
            // Under Mono the Process.Start after the warning throws: the host has no URL handler.
            Assert.Equal(new[] { "Dradeto Tools - Hata" }, Ortam.KutulariKapat(() =>
            {
                try { Sonuç = PrgA.Lisansli(); }
                catch (Win32Exception) { }
            }));
            Assert.False(Sonuç);
        }
    }
}
