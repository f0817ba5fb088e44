/*
 * A purchase controller that buys nothing. Init marks it ready at once without calling either
 * callback, and each purchase reports success immediately with a PurchaseResult holding only the
 * product id.
 */
using UnityEngine;

namespace UnityLibrary.InAppBilling
{
    public class TestPurchaseController : AbstractPurchaseController
    {
        public TestPurchaseController()
        {
        }

        public override void Init(System.Action onSuccess, System.Action<string> onFailed)
        {
            initilized = true;
        }

        protected override bool PurchasePackageInternal(PurchasePackage package)
        {
            if (!initilized)
            {
                return false;
            }

            onSuccess(new PurchaseResult(package.ProductId));
            
            return true;
        }
    }
}
