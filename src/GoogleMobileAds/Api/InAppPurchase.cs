/*
 * Contracts for in-app purchases. A custom processor receives a purchase and reports its outcome
 * through RecordResolution, using one of four resolution types. A default processor checks SKUs,
 * receives completed results that can each be finished, and supplies the Android public key.
 */
namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure = 0,
        Success = 1,
        Cancelled = 2,
        InvalidProduct = 3
    }

    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }

    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    public interface IInAppPurchaseResult
    {
        string ProductId { get; }

        void FinishPurchase();
    }

    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);

        string AndroidPublicKey { get; }
    }
}
