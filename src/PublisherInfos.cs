using UnityEngine;
using PromotSystem;

/// <summary>
/// The publisher's pages: its store page (more games), Twitter and Facebook.
/// </summary>
public class PublisherInfos : MonoBehaviour
{
    public string publisherPageUrl = string.Empty;
    public string twitterUrl = string.Empty;
    public string facebookUrl = string.Empty;

    public void GoToPublisherPage()
    {
        // A store link opens in the store app (market://).
        PromotPlatForm.OpenMarketPage(publisherPageUrl);
    }

    public void OpenTwitterWebsite()
    {
        Application.OpenURL(twitterUrl);
    }

    public void OpenFacebookWebsite()
    {
        Application.OpenURL(facebookUrl);
    }
}
