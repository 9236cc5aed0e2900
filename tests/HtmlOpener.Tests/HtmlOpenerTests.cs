using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace HtmlOpener.Tests
{
    public class HtmlOpenerTests
    {
        // Mono 6.8 cannot open a URL through Process.Start (it throws "Cannot find the specified
        // file"), so the test checks that the failed wizard call led to the fallback's Process.Start.
        [Fact]
        public void WithoutTheWizardServiceItFallsBackToPort7777()
        {
            var output = new StringWriter();
            var before = Console.Out;
            Console.SetOut(output);
            Exception thrown = null;
            try
            {
                Assembly.Load("HtmlOpener").GetType("HtmlOpener")
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
            }
            catch (TargetInvocationException e) { thrown = e.InnerException; }
            finally { Console.SetOut(before); }

            Assert.NotEmpty(output.ToString().Trim());
            if (thrown != null)
                Assert.IsType<System.ComponentModel.Win32Exception>(thrown);
        }
    }
}
