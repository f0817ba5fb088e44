/*
 * Holds the details of one purchase. The productId constructor leaves every other text field null
 * and purchaseTime zero; the GooglePurchase constructor copies each field from the store's
 * purchase. All setters are private, so a result cannot be changed after it is built.
 */
using UnityEngine;

namespace UnityLibrary.InAppBilling
{
    public class PurchaseResult
    {
        public PurchaseResult(string productId)
        {
            this.productId = productId;
        }
        public PurchaseResult(GooglePurchase info)
        {
            packageName = info.packageName;
            orderId = info.orderId;
            productId = info.productId;
            developerPayload = info.developerPayload;
            type = info.type;
            purchaseTime = info.purchaseTime;
            purchaseToken = info.purchaseToken;
            signature = info.signature;
            originalJson = info.originalJson;
        }

        public string packageName
        {
            get;
            private set;
        }
        public string orderId
        {
            get;
            private set;
        }
        public string productId
        {
            get;
            private set;
        }
        public string developerPayload
        {
            get;
            private set;
        }
        public string type
        {
            get;
            private set;
        }
        public long purchaseTime
        {
            get;
            private set;
        }
        public string purchaseToken
        {
            get;
            private set;
        }
        public string signature
        {
            get;
            private set;
        }
        public string originalJson
        {
            get;
            private set;
        }
        public override string ToString()
        {
            // Every field except purchaseTime appears in the text.
            return string.Format("<PurchaseResult> packageName: {0}, orderId: {1}, productId: {2}, developerPayload: {3}, purchaseToken: {4}, signature: {5}, type: {6}, json: {7}", new object[]
			{
				this.packageName,
				this.orderId,
				this.productId,
				this.developerPayload,
				this.purchaseToken,
				this.signature,
				this.type,
				this.originalJson
			});
        }
    }
}
