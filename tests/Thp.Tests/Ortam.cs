using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One fresh ApplicationData folder (XDG_CONFIG_HOME under Mono) for the whole run, set before PrgA reads it.
static class Ortam
{
    public static readonly string Klasör = Path.Combine(Path.GetTempPath(), "thp-test-" + Guid.NewGuid().ToString("N"));
    static string Belge;

    static Ortam()
    {
        Directory.CreateDirectory(Klasör);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Klasör);
    }

    // Runs Thp.exe -|dradeto_res| once, as the parent program does, and gives back its Belge folder.
    public static string ThpAktar()
    {
        if (Belge != null) return Belge;
        ProcessStartInfo p = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Thp.exe") + "\" -|dradeto_res|");
        p.UseShellExecute = false;
        p.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (Process pr = Process.Start(p))
        {
            Assert.True(pr.WaitForExit(60000), "Thp.exe -|dradeto_res| did not end");
            Assert.Equal(0, pr.ExitCode);
        }
        Belge = Path.Combine(Klasör, "Dradeto", "Dradeto_Tools", "Yavru", "Thp", "Belge");
        return Belge;
    }

    // Closes each message box that opens while İş runs and gives back their captions.
    public static List<string> KutulariKapat(Action İş)
    {
        List<string> Başlıklar = new List<string>();
        Timer t = new Timer();
        t.Interval = 100;
        t.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f.GetType().Name != "MessageBoxForm") continue;
                Başlıklar.Add(f.Text);
                f.Close();
                break;
            }
        };
        t.Start();
        try { İş(); }
        finally { t.Dispose(); }
        return Başlıklar;
    }
}
