using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;
using Xunit;

public class KeyinTests
    {
    [Fact]
    public void DialogKeyinShowsVersionText()
        {
        Keyin(@"organization-civil\peltelin\mdlapps", "");
        // An add-in is loaded once a process, so the one installed elsewhere runs in a domain of its own.
        AppDomain.CreateDomain("apps", null, AppDomain.CurrentDomain.SetupInformation).DoCallBack(() => Keyin("apps", "apps"));
        }

    /// <summary> Loads the add-in installed in apps, types the key-in, reads and closes the box it shows. </summary>
    static void Keyin(string apps, string versionFolder)
        {
        string config = Path.Combine(Path.GetTempPath(), "vp" + Guid.NewGuid().ToString("n"));
        apps = Path.Combine(config, apps);
        string dll = Path.Combine(apps, "VersionPopup.dll");
        Directory.CreateDirectory(apps);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VersionPopup.dll"), dll);
        File.WriteAllText(Path.Combine(config, versionFolder, "version.txt"), "Version 1.2.3");
        string shown = null;
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += (sender, e) =>
            {
            if (Application.OpenForms.Count == 0) return;
            Form box = Application.OpenForms[0];
            shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            box.Close();
            };
        timer.Start();
        Console.SetIn(new StringReader("VersionPopup Dialog\n"));
        Assert.Equal(0, AddIn.Main(new[] { dll }));
        timer.Stop();
        Assert.Equal("Version 1.2.3", shown);

        File.Delete(Path.Combine(config, versionFolder, "version.txt"));
        Console.SetIn(new StringReader("VersionPopup Dialog\n"));
        Assert.Throws<FileNotFoundException>(() => AddIn.Main(new[] { dll }));
        }
    }
