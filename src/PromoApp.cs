/// <summary>
/// Another of the studio's apps to promote, as listed in the cross-promotion file.
/// </summary>
public class PromoApp
{
    public string name;
    public string description;
    public string package;
    public string amazonPackage;
    public string[] iconUrls;
    public string[] interstitialUrls;
}
