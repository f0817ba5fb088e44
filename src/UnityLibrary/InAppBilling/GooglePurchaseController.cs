/*
 * Handles Google Play in-app purchases through the GoogleIAB plugin. Init registers the
 * billing-support callbacks and initializes with the public key, and purchases are refused until
 * billing is reported as supported. A purchase first queries the inventory for the product: if a
 * purchase of it is still owned, that purchase is consumed before buying again; otherwise the
 * product is bought straight away. Each step works by overwriting the GoogleIABManager event
 * fields, so only the latest handlers are active, and overlapping purchases replace each other's
 * callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityLibrary.InAppBilling
{
    public class GooglePurchaseController : AbstractPurchaseController
    {
        public string developerPayload = string.Empty;
        public const string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        public GooglePurchaseController()
        {
        }

        public override void Init(System.Action onSuccess, System.Action<string> onFailed)
        {
            // initilized becomes true only when this callback fires, so purchases made before then
            // return false.
            GoogleIABManager.billingSupportedEvent = () =>
            {
                initilized = true;
                onSuccess.Invoke();
            };
            // When billing is unsupported, the plugin's message goes straight to the caller's
            // onFailed.
            GoogleIABManager.billingNotSupportedEvent = onFailed;
            GoogleIAB.init(publicKey);
            GoogleIAB.enableLogging(true);
        }

        protected override bool PurchasePackageInternal(PurchasePackage package)
        {
            if (!initilized)
            {
                return false;
            }
            
            // These handlers are set per purchase call and wrap the store's purchase data in a
            // PurchaseResult.
            GoogleIABManager.purchaseSucceededEvent = (info) =>
            {
                PurchaseResult result = new PurchaseResult(info);
                onSuccess(result);
            };
            GoogleIABManager.purchaseFailedEvent = (msg, reason) =>
            {
                onFailure(msg);
            };

            string[] productIds = new string[] { package.ProductId };
            Queryinventory(productIds,
                (purchaseList, skuInfoList) => { _PurchaseProduct_onQueryinventory_Successed(package.ProductId, purchaseList, skuInfoList); },
                (msg) =>
                {
                    Debug.LogError("GoogleIABMananger : QueryInventory : " + msg);
                    onFailure(msg);
                }
            );

            // true only means the request was started; success or failure arrives later through
            // the event handlers.
            return true;
        }

        private void _PurchaseProduct_onQueryinventory_Successed(string sku, List<GooglePurchase> purchaseList, List<GoogleSkuInfo> skuInfoList)
        {
            Debug.Log("GoogleIABMananger : QueryInventory : pCount = " + purchaseList.Count.ToString());

            List<string> purchaseIdList = new List<string>();

            foreach (GooglePurchase purchase in purchaseList)
            {
                // Only owned purchases of the requested product count; others in the inventory are
                // ignored.
                if (purchase.productId == sku)
                {
                    purchaseIdList.Add(purchase.productId);
                }
            }
            
            if (purchaseIdList.Count > 0)
            {
                // The owned copy is consumed first, and the new purchase is issued only from the
                // consume-success handler, so a failed consume ends the purchase with onFailure.
                ConsumeProduct(sku, 
                    (purchase) =>
                    {
                        Debug.Log("_PurchaseProduct_onQueryinventory_Successed : ConsumeProduct : Success : " + sku);
                        GoogleIAB.purchaseProduct(sku, developerPayload);
                    },
                    (msg) =>
                    {
                        Debug.LogError("_PurchaseProduct_onQueryinventory_Successed : ConsumeProduct : Failed : " + msg);
                        onFailure(msg);
                    }
                );
            }
            else
            {
                Debug.Log("GoogleIABMananger : purchase = " + sku);
                GoogleIAB.purchaseProduct(sku, developerPayload);
            }
        }

        private void Queryinventory(string[] skus, System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> onSuccess, System.Action<string> onFailed)
        {
            // Handlers are assigned before the query is sent, so the plugin's reply always finds
            // them in place.
            GoogleIABManager.queryInventorySucceededEvent = onSuccess;
            GoogleIABManager.queryInventoryFailedEvent = onFailed;

            GoogleIAB.queryInventory(skus);
        }

        private void ConsumeProduct(string sku, System.Action<GooglePurchase> onSuccess, System.Action<string> onFailed)
        {
            GoogleIABManager.consumePurchaseSucceededEvent = onSuccess;
            GoogleIABManager.consumePurchaseFailedEvent = onFailed;

            GoogleIAB.consumeProduct(sku);
        }
    }
}
