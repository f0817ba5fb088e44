// Stand-in for Prime31's GooglePurchase (Google in-app billing plug-in), not the real plug-in.
using System;

public class GooglePurchase
{
	internal GooglePurchase(string sku, string payload)
	{
		productId = sku;
		developerPayload = payload;
		packageName = "com.example.coops";
		orderId = "standin." + Guid.NewGuid().ToString("N");
		purchaseToken = Guid.NewGuid().ToString("N");
		purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		type = "inapp";
		// The signature stays empty in this stub, unlike the plug-in, whose purchases carry Google
		// Play's signature.
		signature = string.Empty;
		originalJson = string.Format("{{\"productId\":\"{0}\",\"orderId\":\"{1}\"}}", productId, orderId);
	}

	public string packageName { get; private set; }
	public string orderId { get; private set; }
	public string productId { get; private set; }
	public string developerPayload { get; private set; }
	public string type { get; private set; }
	public long purchaseTime { get; private set; }
	public string purchaseToken { get; private set; }
	public string signature { get; private set; }
	public string originalJson { get; private set; }
}
