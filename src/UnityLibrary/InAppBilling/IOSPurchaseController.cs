/*
 * Init neither calls its callbacks nor sets initilized. A purchase returns true, without buying
 * anything, only when initilized is already set.
 */
using UnityEngine;

namespace UnityLibrary.InAppBilling
{
    public class IOSPurchaseController : AbstractPurchaseController
    {
        
        public IOSPurchaseController()
        {
        }

        public override void Init(System.Action onSuccess, System.Action<string> onFailed)
        {
        }

        protected override bool PurchasePackageInternal(PurchasePackage package)
        {
            if (!initilized)
            {
                return false;
            }
            
            return true;
        }
    }
}
