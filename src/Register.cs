/*
 * Opens a purchase page in Internet Explorer. regGetBuyURL builds a registry path from the
 * ProductInfo constants and reads its BuyURL value, checking the local-machine hive before the
 * current-user hive. BuyNow falls back to the default address when that value is empty. Errors in
 * either step are written to Trace, not thrown.
 */
namespace BuyNow
{
    using System;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.Diagnostics;
    using System.ComponentModel;

    internal class Register
    {
        public void BuyNow()
        {
            string BuyURL = regGetBuyURL();
            // An empty result means no key was found, the value was absent, or the read failed.
            if (BuyURL.Length == 0)
            {
                BuyURL = ProductInfo.DefaultBuyUrl;
            }

            try
            {
                Process.Start("IEXPLORE.EXE", BuyURL);
            }
            catch (Win32Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        private string regGetBuyURL()
        {
            string regPublisher = ProductInfo.Publisher;
            string regApplicationName = ProductInfo.ApplicationName;
            string regVersionName = ProductInfo.VersionForRegister;
            string buyURL = "";
            string regKeyVendor = "SOFTWARE\\Digital River\\SoftwarePassport\\" + regPublisher + "\\" + regApplicationName + "\\" + regVersionName;
            RegistryKey regKey;

            try
            {
                regKey = Registry.LocalMachine.OpenSubKey(regKeyVendor);
                if (regKey == null)
                    regKey = Registry.CurrentUser.OpenSubKey(regKeyVendor);

                if(regKey != null)
                {
                    // The empty-string default covers a missing value; a non-string value makes
                    // the cast throw, and the catch returns empty.
                    buyURL = (string)regKey.GetValue("BuyURL", "");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return buyURL;
        }
    }

}
