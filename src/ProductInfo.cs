/*
 * Fixed product constants: the parts of the registry path that may hold a purchase address, plus a
 * fallback purchase address.
 */
namespace BuyNow
{
    public class ProductInfo
    {
        public const string Publisher = "Serial Port Tool";
        public const string ApplicationName = "Quick Timer PPC";
        public const string VersionForRegister = "0";
        public const string DefaultBuyUrl = "http://www.regnow.com/softsell/nph-softsell.cgi?item=YOUR-ITEM-ID";
    }
}
