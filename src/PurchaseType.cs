/// <summary>
/// Tells how a level is unlocked: free, by watching a video, or by an in-app purchase.
/// </summary>
public enum PurchaseType
{
    Free = 0,
    WatchVideo = 1,
    InAppPurchase = 2
}
