/*
 * Handler contract: it supplies an Android public key, validates a SKU and receives finished
 * purchase results.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        string AndroidPublicKey { get; }

        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);
    }
}
