/*
 * Purchase outcome exposing the product ID and a FinishPurchase step.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        string ProductId { get; }
        void FinishPurchase();
    }

}
