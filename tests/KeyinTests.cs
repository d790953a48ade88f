using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bentley.MstnPlatformNET;
using Xunit;

public class KeyinTests
    {
    /// <summary> Loads the add-in as installed, types the key-in, reads and closes the box it shows. </summary>
    [Fact]
    public void DialogKeyinShowsVersionText()
        {
        string config = Path.Combine(Path.GetTempPath(), "vp" + Guid.NewGuid().ToString("n"));
        string apps = Path.Combine(config, @"organization-civil\peltelin\mdlapps");
        string dll = Path.Combine(apps, "VersionPopup.dll");
        Directory.CreateDirectory(apps);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VersionPopup.dll"), dll);
        File.WriteAllText(Path.Combine(config, "version.txt"), "Version 1.2.3");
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

        File.Delete(Path.Combine(config, "version.txt"));
        Console.SetIn(new StringReader("VersionPopup Dialog\n"));
        Assert.Throws<FileNotFoundException>(() => AddIn.Main(new[] { dll }));
        }
    }
