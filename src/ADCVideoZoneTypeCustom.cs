/// <summary>
/// The zone type the purchase belongs to.
/// </summary>
public enum ADCVideoZoneTypeCustom
{
    /// <summary>
    /// The purchase doesn't belong to a zone.
    /// </summary>
    None = 0,
    /// <summary>
    /// The purchase is a normal interstitial.
    /// </summary>
    Interstitial = 1,
    /// <summary>
    /// The purchase is for a V4VC.
    /// </summary>
    V4VC
}
