using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class UpdaterTests
{
    readonly string installed = Path.GetTempFileName();

    // 업데이터를 실행하고, 열린 메시지 상자의 제목을 모으며 닫는다
    static List<string> Run(params string[] args)
    {
        var boxes = new List<string>();
        EventHandler close = (s, e) =>
        {
            if (Application.OpenForms.Count == 0) return;
            boxes.Add(Application.OpenForms[0].Text);
            Application.OpenForms[0].Close();
        };
        Application.Idle += close;
        try { Assembly.Load("updater").EntryPoint.Invoke(null, new object[] { args }); }
        finally { Application.Idle -= close; }
        return boxes;
    }

    [Fact]
    public void UpdateReplacesFileAndEndsRunningProcess()
    {
        var newVersion = Assembly.Load("updater").Location;
        var sleeper = Path.Combine(Directory.CreateDirectory(installed + ".d").FullName, "Zoom_In");
        File.Copy("/bin/sleep", sleeper);
        var old = Process.Start(sleeper, "60");

        Assert.Equal(new[] { "Zoom In" }, Run(new Uri(newVersion).AbsoluteUri, installed));
        Assert.Equal(File.ReadAllBytes(newVersion), File.ReadAllBytes(installed));
        Assert.True(old.HasExited && old.ExitCode != 0); // 스스로 끝나지 않고 종료됨
    }

    [Fact]
    public void FailedDownloadOrWrongArgumentsKeepInstalledFile()
    {
        File.WriteAllText(installed, "old");

        Assert.Equal(new[] { "업데이트 오류" }, Run(new Uri(installed + ".missing").AbsoluteUri, installed));
        Assert.Empty(Run(installed));
        Assert.Equal("old", File.ReadAllText(installed));
    }
}
