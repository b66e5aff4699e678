using System;
using System.Windows.Forms;
using System.Drawing;

class HesapNoAlma : Panel
{
    public int HsNo { get; set; }

    Label L = new Label();
    public TextBox T = new TextBox();

    public event EventHandler Eklendi;

    protected override void OnHandleCreated(EventArgs e)
    {
        BorderStyle = BorderStyle.FixedSingle;

        L.Top = 5;
        L.Text = "Eklenecek Hesap No";
        L.AutoSize = true;
        L.Parent = this;

        T.Width = 25;
        // Three digits cap HsNo at 999.
        T.MaxLength = 3;
        // Placed after Label sizing so the box starts at the label's right edge.
        T.Location = new Point(L.Right, 2);
        T.Parent = this;
        T.BringToFront();

        // Mono recreates the handle when BorderStyle changes, so this runs more than once: subscribe once.
        T.KeyPress -= T_KeyPress;
        T.KeyPress += T_KeyPress;
    }

    private void T_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Only digits and control keys are typed into the box; pasted text can still be no number.
        e.Handled =!( char.IsDigit(e.KeyChar) | char.IsControl(e.KeyChar));

        // Enter and Escape both commit; a box that holds no number leaves HsNo at its previous value.
        if(e.KeyChar == (char)Keys.Enter | e.KeyChar == (char)Keys.Escape)
        {
            if (int.TryParse(T.Text, out int No))
                HsNo = No;

            e.Handled = true;
            Eklendi?.Invoke(this, null);
            Visible = false;
        }

    }
}
