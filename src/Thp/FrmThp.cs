/*
 * Shows the chart of accounts read from Thp.Tmg as a three-level tree of classes, groups and
 * accounts beside editing boxes, and writes each edit straight back into the shared THP.AnaGrup
 * arrays. At every level a node's Index equals its array index, so Değişti and HesapNo_Eklendi
 * find the record through Index, Parent.Index and Parent.Parent.Index. An inserted account must
 * therefore go into the array and the tree at the same position. Selecting a node fills the boxes
 * with Dolduruluyor set; after that, each box change writes back; the menu writes the full or
 * short plan to disk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Thp
{
    class FrmThp : Form
    {
        /// <summary>
        /// Both paths point into the Belge folder that Ana.ResourceDosyalariAktar fills.
        /// </summary>
        string Dosya = PrgA.ÇalişmaKlasörü + "Belge\\Thp.Tmg";
        string KisaDosya = PrgA.ÇalişmaKlasörü + "Belge\\Thp.Khp";

        MenuStrip Menü = new MenuStrip();
        TreeView Ağaç = new TreeView();
        Panel Bilgi = new Panel();
        Panel HesapBilgi = new Panel();
        TextBox TAd, TAçiklama, TIşleyiş, TEkBilgi, TDenetleme;
        CheckBox CParasal = new CheckBox();
        /// <summary>
        /// This panel stays hidden until Hesap Ekle shows it; its Eklendi event starts the
        /// insertion in HesapNo_Eklendi.
        /// </summary>
        HesapNoAlma HesapNo = new HesapNoAlma();
        // True while a selection fills the boxes, so that filling writes nothing back.
        bool Dolduruluyor;

        public FrmThp()
        {
            Text = "Tekdüzen Hesap Planı";
            Icon = Properties.Resources.Balance_64x64;
            Size = new Size(900, 650);

            Menü.Items.Add("Hesap Ekle", null, HesapEkle_Click);
            Menü.Items.Add("Kaydet", null, (s, e) => THP.TekdüzenHesapPlaniniKaydet(Dosya));
            Menü.Items.Add("Kısa Planı Kaydet", null, (s, e) => THP.KisaTekdüzenHesapPlaniniKaydet(KisaDosya));

            Ağaç.Name = "Ağaç";
            Ağaç.Dock = DockStyle.Left;
            Ağaç.Width = 380;
            // Keeps the selected node highlighted while focus sits in the editing boxes.
            Ağaç.HideSelection = false;
            Ağaç.AfterSelect += Ağaç_AfterSelect;

            Bilgi.Dock = DockStyle.Fill;
            TAd = Kutu(Bilgi, "Ad", "Ad", 10, false);
            TAçiklama = Kutu(Bilgi, "Açiklama", "Açıklama", 58, true);

            // Holds the fields that only accounts have; it starts at 176, just below the Açıklama
            // box, which runs from 58 + 18 = 76 to 166.
            HesapBilgi.SetBounds(0, 176, 500, 380);
            HesapBilgi.Parent = Bilgi;
            TIşleyiş = Kutu(HesapBilgi, "Işleyiş", "İşleyiş", 0, true);
            TEkBilgi = Kutu(HesapBilgi, "EkBilgi", "Ek Bilgi", 118, true);
            TDenetleme = Kutu(HesapBilgi, "Denetleme", "Denetleme", 236, true);
            CParasal.Name = "Parasal";
            CParasal.Text = "Parasal";
            // Sits below the Denetleme box, which runs from 236 + 18 = 254 to 344.
            CParasal.Location = new Point(10, 354);
            CParasal.CheckedChanged += Değişti;
            CParasal.Parent = HesapBilgi;

            HesapNo.Name = "HesapNo";
            HesapNo.Visible = false;
            HesapNo.SetBounds(200, 1, 160, 26);
            HesapNo.Eklendi += HesapNo_Eklendi;
            HesapNo.Parent = Bilgi;

            // The Fill panel is added first and the menu last, so the menu takes the top edge, the
            // tree takes the left edge beneath it, and Bilgi fills the rest.
            Controls.Add(Bilgi);
            Controls.Add(Ağaç);
            Controls.Add(Menü);

            // If the read leaves THP.AnaGrup null, the tree stays empty; otherwise nodes are added
            // in array order, which sets up the index mirroring.
            THP.TekDüzenHesapPlaniniOku(Dosya);
            if (THP.AnaGrup != null)
            {
                foreach (THP.AnaGrup_ AnaG in THP.AnaGrup)
                {
                    TreeNode a = Ağaç.Nodes.Add(AnaG.Ad);
                    foreach (THP.Grup_ Grp in AnaG.Grup)
                    {
                        TreeNode g = a.Nodes.Add(Grp.Ad);
                        foreach (THP.Hesap_ Hsp in Grp.Hesap) g.Nodes.Add(Hsp.Ad);
                    }
                }
            }
        }

        /// <summary>
        /// The label sits at Y and the box 18 below it; for example TAd gets a label at 10 and a
        /// box at 28. Multi-line boxes are 90 high and single-line boxes 20, and every box reports
        /// changes to Değişti.
        /// </summary>
        private TextBox Kutu(Control Üst, string Ad, string Başlık, int Y, bool ÇokSatir)
        {
            Label L = new Label();
            L.Text = Başlık;
            L.AutoSize = true;
            L.Location = new Point(10, Y);
            L.Parent = Üst;

            TextBox T = new TextBox();
            T.Name = Ad;
            T.Multiline = ÇokSatir;
            if (ÇokSatir) T.ScrollBars = ScrollBars.Vertical;
            T.SetBounds(10, Y + 18, 470, ÇokSatir ? 90 : 20);
            T.TextChanged += Değişti;
            T.Parent = Üst;
            return T;
        }

        /// <summary>
        /// Looks the node up by its text; x[0] and x[1] are the name and description, x[2] to x[4]
        /// the account texts, and x[7] the Parasal flag, which bool.Parse turns into a bool and
        /// throws on unless it reads True or False. A null result leaves the previous node's texts
        /// in the boxes.
        /// </summary>
        private void Ağaç_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string[] x = THP.TekdüzenHesapBilgileriniÖğren(Dosya, e.Node.Text);
            if (x == null) return;
            // Without this flag, setting TAd first would fire Değişti for the newly selected node
            // and store the new name together with the old node's description.
            Dolduruluyor = true;
            TAd.Text = x[0];
            TAçiklama.Text = x[1];
            // For classes and groups the account boxes are hidden but keep their old text.
            HesapBilgi.Visible = e.Node.Level == 2;
            if (e.Node.Level == 2)
            {
                TIşleyiş.Text = x[2];
                TEkBilgi.Text = x[3];
                TDenetleme.Text = x[4];
                CParasal.Checked = bool.Parse(x[7]);
            }
            Dolduruluyor = false;
        }

        // What is typed goes back into THP.AnaGrup at the selected node's class, group and account.
        private void Değişti(object sender, EventArgs e)
        {
            TreeNode n = Ağaç.SelectedNode;
            // The selection null check covers edits typed before anything is chosen.
            if (Dolduruluyor || n == null) return;
            if (n.Level == 0)
            {
                THP.AnaGrup[n.Index].Ad = TAd.Text;
                THP.AnaGrup[n.Index].Açiklama = TAçiklama.Text;
            }
            else if (n.Level == 1)
            {
                THP.Grup_[] Grup = THP.AnaGrup[n.Parent.Index].Grup;
                Grup[n.Index].Ad = TAd.Text;
                Grup[n.Index].Açiklama = TAçiklama.Text;
            }
            else
            {
                // An account is reached through its grandparent (class) and parent (group)
                // indices.
                THP.Hesap_[] Hesap = THP.AnaGrup[n.Parent.Parent.Index].Grup[n.Parent.Index].Hesap;
                Hesap[n.Index].Ad = TAd.Text;
                Hesap[n.Index].Açiklama = TAçiklama.Text;
                Hesap[n.Index].Işleyiş = TIşleyiş.Text;
                Hesap[n.Index].EkBilgi = TEkBilgi.Text;
                Hesap[n.Index].Denetleme = TDenetleme.Text;
                Hesap[n.Index].Parasal = CParasal.Checked;
            }
            // Renaming the node matters, because the next AfterSelect looks the record up by this
            // text.
            n.Text = TAd.Text;
        }

        private void HesapEkle_Click(object sender, EventArgs e)
        {
            // Clears the number left from the last use.
            HesapNo.T.Text = "";
            HesapNo.Visible = true;
            HesapNo.BringToFront();
            HesapNo.T.Focus();
        }

        // The account goes into the group whose code is HsNo / 10, in number order.
        private void HesapNo_Eklendi(object sender, EventArgs e)
        {
            // Empty or non-numeric text such as "1a" is dropped here without any message.
            if (!int.TryParse(HesapNo.T.Text, out _)) return;
            int No = HesapNo.HsNo;
            for (int i = 0; i < THP.AnaGrup.Length; i++)
            {
                THP.Grup_[] Grup = THP.AnaGrup[i].Grup;
                for (int k = 0; k < Grup.Length; k++)
                {
                    // The group code is the first two characters of the group name; integer
                    // division maps 105 to 10, which matches "10 HAZIR DEĞERLER".
                    if (Genel.SayiDeğeri(Grup[k].Ad.Substring(0, 2)) != No / 10) continue;
                    TreeNode GrupDali = Ağaç.Nodes[i].Nodes[k];
                    THP.Hesap_[] Hesap = Grup[k].Hesap;
                    int d = 0;
                    while (d < Hesap.Length && Genel.SayiDeğeri(Hesap[d].Ad.Substring(0, 3)) < No) d++;
                    // An account that already has this number is only selected, so typing 100
                    // picks "100 KASA" and adds nothing.
                    if (d == Hesap.Length || Genel.SayiDeğeri(Hesap[d].Ad.Substring(0, 3)) != No)
                    {
                        THP.Hesap_ Yeni = new THP.Hesap_();
                        Yeni.Ad = No + " Yeni Hesap";
                        // Arrays cannot grow, so the array is rebuilt through a list; the tree
                        // node goes in at the same d so the indices stay in step.
                        List<THP.Hesap_> Liste = new List<THP.Hesap_>(Hesap);
                        Liste.Insert(d, Yeni);
                        Grup[k].Hesap = Liste.ToArray();
                        GrupDali.Nodes.Insert(d, Yeni.Ad);
                    }
                    Ağaç.SelectedNode = GrupDali.Nodes[d];
                    // For 105 the name is "105 Yeni Hesap", so Select(4, 10) below marks "Yeni
                    // Hesap"; this offset assumes a three-digit number and a space.
                    TAd.Focus();
                    // The name after the number is selected, so that what the user types replaces it.
                    TAd.Select(4, TAd.TextLength - 4);
                    return;
                }
            }
            // Reached when no group code equals No / 10; for example 140 looks for group 14. The
            // caption is just "Hesap Ekle" because the program argument is empty.
            Genel.Uyar((No / 10) + " grubu hesap planında yok; " + No + " hesabı eklenmedi.", "Hesap Ekle", "");
        }
    }
}
