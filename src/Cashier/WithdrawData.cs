/*
 * Holds one key and its value as two strings for display.
 */
namespace MimeZo.Views.Cashier
{
    public class WithdrawData
    {
        public string DisplayKey { get; set; }
        public string DisplayValue { get; set; }
    }
}
