/*
 * Entry point that creates a Register and opens the purchase page once.
 */
namespace BuyNow
{
    class Program
    {
        static void Main ( string[] args )
        {
            Register reg = new Register ();
            reg.BuyNow ();
        }
    }
}
