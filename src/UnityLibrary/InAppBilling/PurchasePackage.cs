/*
 * Describes a product to buy, identified only by its ProductId.
 */
namespace UnityLibrary.InAppBilling
{
    public class PurchasePackage
    {
        public PurchasePackage()
        {
        }
        public string ProductId
        {
            get;
            set;
        }
    }
}
