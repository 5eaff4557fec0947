/*
 * Shows a 300 by 250 Audience Network rectangle ad for rect_fb_id. Awake starts a load and the
 * load callback marks the ad ready. show_fb_banner_rect then places the ad near the top left, or
 * starts another load if it is not ready. Each load disposes the previous AdView first. Position
 * helpers cycle the ad between top, bottom and a custom offset, and re-apply the current position
 * after a screen rotation.
 */
using AudienceNetwork;
using UnityEngine;

public class Fb_Rect_banner : MonoBehaviour
{
    AdView adView;
    /// <summary>
    /// Set by the load and failure callbacks; public so other scripts can check readiness, but
    /// hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public bool is_loaded_fb_banner_rect;

    AdPosition currentAdViewPosition;
    /// <summary>
    /// Captured when an ad loads and after each re-position; OnRectTransformDimensionsChange
    /// compares against it.
    /// </summary>
    ScreenOrientation currentScreenOrientation;
    public string rect_fb_id = string.Empty;

    void OnDestroy()
    {
        if (adView)
        {
            adView.Dispose();
        }

        Debug.Log("AdViewTest was destroyed!");


    }

    /// <summary>
    /// Loads on every platform here, with no Android check.
    /// </summary>
    void Awake()
    {
       

        LoadBanner();


    }
    public void LoadBanner()
    {
        {

            if (adView)
            {
                adView.Dispose();
            }



          
            adView = new AdView(rect_fb_id, AdSize.RECTANGLE_HEIGHT_250);
            adView.Register(gameObject);
            // Starting at CUSTOM means the first ChangePosition call moves the ad to TOP.
            currentAdViewPosition = AdPosition.CUSTOM;
            

            // Set delegates to get notified on changes or when the user interacts with the ad.
            adView.AdViewDidLoad = (delegate ()
            {
                currentScreenOrientation = Screen.orientation;
                is_loaded_fb_banner_rect = true;
            });

            adView.AdViewDidFailWithError = (delegate (string error)
            {
                Debug.Log("Banner failed to load with error: " + error);

                is_loaded_fb_banner_rect = false;

            });
            adView.AdViewWillLogImpression = (delegate ()
            {

            });
            adView.AdViewDidClick = (delegate ()
            {

            });
            adView.LoadAd();




        }
    }
    /// <summary>
    /// Drops the current ad and requests a new one; the new ad is only reported through the load
    /// callbacks and is not shown.
    /// </summary>
    public void dispose_rect_banner()
    {
        if(adView)
        {
            adView.Dispose();
        }


        LoadBanner();
    }

    public void show_fb_banner_rect()
    {
        if (is_loaded_fb_banner_rect)
        {


            // Places the ad at x 0 with a 300 by 250 size; for a 1920-pixel-high screen, y is 1920
            // × 0.03 = 57.6.
            adView.Show(0, Screen.height * 0.03, 300, 250);

        }

        else
        {

            LoadBanner();
        }
    }
  
    /// <summary>
    /// Cycles TOP to BOTTOM to CUSTOM and back to TOP, showing the ad at each step.
    /// </summary>
    public void ChangePosition()
    {
        switch (currentAdViewPosition)
        {
            case AdPosition.TOP:
                setAdViewPosition(AdPosition.BOTTOM);
                break;
            case AdPosition.BOTTOM:
                setAdViewPosition(AdPosition.CUSTOM);
                break;
            case AdPosition.CUSTOM:
                setAdViewPosition(AdPosition.TOP);
                break;
        }
    }

    /// <summary>
    /// Unity calls this on layout size changes; the orientation comparison ignores changes that are
    /// not rotations.
    /// </summary>
    void OnRectTransformDimensionsChange()
    {
        if (adView && Screen.orientation != currentScreenOrientation)
        {
            setAdViewPosition(currentAdViewPosition);

            currentScreenOrientation = Screen.orientation;
        }
    }

    private void setAdViewPosition(AdPosition adPosition)
    {
        switch (adPosition)
        {
            case AdPosition.TOP:
                adView.Show(AdPosition.TOP);
                currentAdViewPosition = AdPosition.TOP;
                break;
            case AdPosition.BOTTOM:
                adView.Show(AdPosition.BOTTOM);
                currentAdViewPosition = AdPosition.BOTTOM;
                break;
            case AdPosition.CUSTOM:
                // CUSTOM uses a single offset of 100 instead of a screen edge.
                adView.Show(100);
                currentAdViewPosition = AdPosition.CUSTOM;
                break;
        }
    }
}
