using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace HtmlOpener.Tests
{
    public class HtmlOpenerTests
    {
        // The browser is the one xdg-open takes from $BROWSER: here a script that writes down the URL it got.
        [Fact]
        public void WithoutTheWizardServiceTheBrowserOpensPort7777()
        {
            var folder = Path.Combine(Path.GetTempPath(), "HtmlOpenerTests");
            Directory.CreateDirectory(folder);
            var opened = Path.Combine(folder, "opened.txt");
            File.Delete(opened);
            File.WriteAllText(Path.Combine(folder, "browser.sh"), "echo \"$1\" > " + opened + ".part && mv " + opened + ".part " + opened + "\n");
            Environment.SetEnvironmentVariable("BROWSER", "sh " + Path.Combine(folder, "browser.sh"));

            Assembly.Load("HtmlOpener").GetType("HtmlOpener")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });

            for (int i = 0; i < 100 && !File.Exists(opened); i++)
                Thread.Sleep(100);
            Assert.Equal("http://localhost:7777", File.ReadAllText(opened).Trim());
        }
    }
}
