/*
 * Drives FrmThp through its real controls. The constructor clears the shared plan, exports the
 * bundled files and shows a new form; each test then selects nodes, types into boxes found by Name
 * and clicks menu items. Message boxes opened by a click are closed by Ortam.KutulariKapat, which
 * returns their captions, so a test can assert whether a warning appeared. All tests share static
 * THP state, so they depend on the disabled test parallelization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Thp;
using Xunit;

public class FrmThpTests : IDisposable
{
    readonly FrmThp F;
    readonly TreeView Ağaç;

    // As Main opens it in a new process: the exported plan, nothing read yet.
    public FrmThpTests()
    {
        // THP.AnaGrup is static and may hold the previous test's edits, so it is cleared before
        // the form reads the plan.
        THP.AnaGrup = null;
        // Rewriting the Belge files each time undoes anything an earlier test saved with Kaydet.
        Ana.ResourceDosyalariAktar();
        F = new FrmThp();
        F.Show();
        // Lets the form finish showing before any test selects a node.
        Application.DoEvents();
        Ağaç = (TreeView)Bul("Ağaç");
    }

    public void Dispose()
    {
        F.Dispose();
    }

    Control Bul(string Ad)
    {
        // The recursive search reaches boxes inside the nested panels; a missing name makes [0]
        // throw.
        return F.Controls.Find(Ad, true)[0];
    }

    List<string> Menü(string Metin)
    {
        ToolStripItem m = F.Controls.OfType<MenuStrip>().First().Items.Cast<ToolStripItem>().First(i => i.Text == Metin);
        // PerformClick runs the handler before returning, so any boxes it opens are caught by the
        // timer.
        return Ortam.KutulariKapat(m.PerformClick);
    }

    // The number typed into the HesapNoAlma panel, then Enter through its own KeyPress handling.
    List<string> HesapGir(string No)
    {
        Menü("Hesap Ekle");
        Application.DoEvents();
        HesapNoAlma h = (HesapNoAlma)Bul("HesapNo");
        h.T.Text = No;
        // OnKeyPress is protected, so it is called through reflection; calling it on the box
        // raises KeyPress as a real Enter key would.
        MethodInfo KeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
        return Ortam.KutulariKapat(() => KeyPress.Invoke(h.T, new object[] { new KeyPressEventArgs('\r') }));
    }

    static string[] Adlar(TreeNode n)
    {
        return n.Nodes.Cast<TreeNode>().Select(x => x.Text).ToArray();
    }

    [Fact]
    public void Agac_PlaniGosterir()
    {
        Assert.Equal(9, Ağaç.Nodes.Count);
        Assert.Equal("10 HAZIR DEĞERLER", Ağaç.Nodes[0].Nodes[0].Text);
        Assert.Equal("100 KASA", Ağaç.Nodes[0].Nodes[0].Nodes[0].Text);
    }

    [Fact]
    public void Secim_HesabinMetinleriniGosterir()
    {
        // The assertions below pass only if a selection shows these in-memory values.
        THP.AnaGrup[0].Grup[0].Hesap[2].Işleyiş = "Bankaya yatan para borç yazılır.";
        THP.AnaGrup[0].Grup[0].Hesap[2].Parasal = true;
        Ağaç.SelectedNode = Ağaç.Nodes[0].Nodes[0].Nodes[2];
        Assert.Equal("102 BANKALAR", Bul("Ad").Text);
        Assert.Equal("Bankaya yatan para borç yazılır.", Bul("Işleyiş").Text);
        Assert.True(((CheckBox)Bul("Parasal")).Checked);
        Assert.True(Bul("Işleyiş").Visible);

        Ağaç.SelectedNode = Ağaç.Nodes[0];
        Assert.Equal("1 DÖNEN VARLIKLAR", Bul("Ad").Text);
        Assert.False(Bul("Işleyiş").Visible);

        // A name without a space after its number is still an account.
        Ağaç.SelectedNode = Ağaç.Nodes[0].Nodes[0].Nodes[2];
        // Typing into Ad while the account is selected renames both the record and the node;
        // selecting away and back then looks the account up by the new text.
        Bul("Ad").Text = "102BANKALAR";
        Ağaç.SelectedNode = Ağaç.Nodes[0];
        Ağaç.SelectedNode = Ağaç.Nodes[0].Nodes[0].Nodes[2];
        Assert.Equal("102BANKALAR", Bul("Ad").Text);
        Assert.Equal("Bankaya yatan para borç yazılır.", Bul("Işleyiş").Text);
    }

    [Fact]
    public void Duzenleme_KaydetIleDosyayaGider()
    {
        Ağaç.SelectedNode = Ağaç.Nodes[0].Nodes[0].Nodes[0];
        Bul("Açiklama").Text = "İşletmenin elindeki nakit.";
        Bul("Ad").Text = "100 KASA HESABI";
        Assert.Equal("100 KASA HESABI", Ağaç.SelectedNode.Text);
        // Saving is expected to open exactly one message box with an empty caption.
        Assert.Equal(new[] { "" }, Menü("Kaydet"));

        // Reading the file again shows that the edits reached disk, not just memory.
        THP.TekDüzenHesapPlaniniOku(PrgA.ÇalişmaKlasörü + "Belge\\Thp.Tmg", true);
        Assert.Equal("100 KASA HESABI", THP.AnaGrup[0].Grup[0].Hesap[0].Ad);
        Assert.Equal("İşletmenin elindeki nakit.", THP.AnaGrup[0].Grup[0].Hesap[0].Açiklama);
    }

    [Fact]
    public void HesapEkle_SirayaGirer_KisaPlandaDurur()
    {
        TreeNode Grup = Ağaç.Nodes[0].Nodes[0];
        // No box should open; 105 goes between 103 and 108.
        Assert.Empty(HesapGir("105"));
        Assert.Equal(new[] { "100 KASA", "101 ALINAN ÇEKLER", "102 BANKALAR", "103 VERİLEN ÇEKLER VE ÖDEME EMİRLERİ (-)", "105 Yeni Hesap", "108 DİĞER HAZIR DEĞERLER" }, Adlar(Grup));
        Assert.Equal("105 Yeni Hesap", Ağaç.SelectedNode.Text);
        // Shows that Select(4, …) marked the name after the number.
        Assert.Equal("Yeni Hesap", ((TextBox)Bul("Ad")).SelectedText);

        // An existing number is only selected, so the group still holds six accounts.
        HesapGir("100");
        Assert.Equal(6, Grup.Nodes.Count);
        Assert.Equal("100 KASA", Ağaç.SelectedNode.Text);

        Menü("Kısa Planı Kaydet");
        List<string> Kisa = new List<string>();
        using (BinaryReader br = new BinaryReader(File.OpenRead(PrgA.ÇalişmaKlasörü + "Belge\\Thp.Khp")))
        {
            while (br.BaseStream.Position < br.BaseStream.Length) Kisa.Add(br.ReadString());
        }
        // The short plan is a run of BinaryWriter strings, read until the stream ends; the new
        // account must come straight after 103.
        Assert.Equal("105 Yeni Hesap", Kisa[Kisa.IndexOf("103 VERİLEN ÇEKLER VE ÖDEME EMİRLERİ (-)") + 1]);
    }

    [Fact]
    public void HesapEkle_GrubuYoksaVeNoGecersizseEklemez()
    {
        int Sayi = THP.AnaGrup[0].Grup.Sum(g => g.Hesap.Length);
        // Group 14 is missing, so exactly one warning appears, captioned "Hesap Ekle".
        Assert.Equal(new[] { "Hesap Ekle" }, HesapGir("140"));
        // Empty text fails the number check, so no box opens.
        Assert.Empty(HesapGir(""));
        // Pasted text passes the key filter.
        Assert.Empty(HesapGir("1a"));
        // The array and the tree must both keep their earlier counts.
        Assert.Equal(Sayi, THP.AnaGrup[0].Grup.Sum(g => g.Hesap.Length));
        Assert.Equal(Sayi, Ağaç.Nodes[0].Nodes.Cast<TreeNode>().Sum(g => g.Nodes.Count));
    }
}
