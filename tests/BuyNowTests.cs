/*
 * Runs the program under mono as a child process and checks the link it reports opening on
 * standard output. Each test stores BuyURL in the per-user or machine hive through Store, then
 * calls Run; xUnit calls Dispose after each test, removing the key from both hives so no value
 * carries into the next test.
 */
namespace BuyNow.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Microsoft.Win32;
    using Xunit;

    // Runs BuyNow.exe as its user does, after storing BuyURL in Mono's registry.
    public class BuyNowTests : IDisposable
    {
        /// <summary>
        /// Store and Dispose must build the same path, so both use this one constant.
        /// </summary>
        const string Key = "SOFTWARE\\Digital River\\SoftwarePassport\\" + ProductInfo.Publisher + "\\" + ProductInfo.ApplicationName + "\\" + ProductInfo.VersionForRegister;

        static void Store(RegistryKey hive, object buyUrl)
        {
            using (RegistryKey key = hive.CreateSubKey(Key))
                key.SetValue("BuyURL", buyUrl);
        }

        static string Run(bool browserOnPath)
        {
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
            var start = new ProcessStartInfo("mono", "\"" + typeof(ProductInfo).Assembly.Location + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            // Prepending the stubs directory puts it ahead of every other PATH entry; without it,
            // the test expects empty output.
            if (browserOnPath)
                start.EnvironmentVariables["PATH"] = stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            using (Process process = Process.Start(start))
            {
                // Reading all output before WaitForExit keeps the child from blocking on a full
                // redirected pipe.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        public void Dispose()
        {
            // Passing false makes a missing key harmless, so a test that stored nothing still
            // disposes cleanly.
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        }

        [Fact]
        public void OpensStoredLinkAndMachineLinkWins()
        {
            Store(Registry.CurrentUser, "http://user.example/buy");
            Assert.Equal("IEXPLORE.EXE opened: http://user.example/buy\n", Run(true));
            // The user value is still stored here, so the expected output shows the machine value
            // takes precedence.
            Store(Registry.LocalMachine, "http://machine.example/buy");
            Assert.Equal("IEXPLORE.EXE opened: http://machine.example/buy\n", Run(true));
        }

        [Fact]
        public void OpensDefaultWhenNothingOrNoStringIsStored()
        {
            Assert.Equal("IEXPLORE.EXE opened: " + ProductInfo.DefaultBuyUrl + "\n", Run(true));
            // A non-string value, the integer 5, must still fall back to the default link.
            Store(Registry.CurrentUser, 5);
            Assert.Equal("IEXPLORE.EXE opened: " + ProductInfo.DefaultBuyUrl + "\n", Run(true));
        }

        [Fact]
        public void MissingBrowserIsOnlyTraced()
        {
            Assert.Equal("", Run(false));
        }
    }
}
