/*
 * Keeps two Audience Network interstitial ads preloaded on Android, a main one for fb_ins_id and a
 * fill one for fb_fill_id. Both are requested at Start, again on every level load, after each
 * close, and whenever a show finds nothing ready. Each ad has its own loaded flag that the SDK
 * callbacks set and clear. A show call displays the ad only while its flag is true and then clears
 * the flag. Otherwise it starts a reload and sends "rotate_ads" to this GameObject. Both ads are
 * disposed when the object is destroyed.
 */
using UnityEngine;
using AudienceNetwork;


public class FB_InterstitialAdScene : MonoBehaviour
{
    /// <summary>
    /// Replaced by a new instance on every LoadInterstitial call, so any reference kept elsewhere
    /// can go stale.
    /// </summary>
    InterstitialAd interstitialAd;
    InterstitialAd interstitial_fill_Ad;

    /// <summary>
    /// True only between the main ad's load callback and its next show, close or failure.
    /// </summary>
    bool isLoaded;
    /// <summary>
    /// Set when the main ad closes and cleared on each new load; only the activity-destroyed
    /// callback reads it.
    /// </summary>
    bool didClose;
    bool fill_ad_loaded;
    public string fb_ins_id = string.Empty;
    public string fb_fill_id = string.Empty;

    /// <summary>
    /// Runs on each scene load in addition to Start, so both ads are requested again for every
    /// level; the load methods dispose the previous instances.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            LoadInterstitial();
            LoadInterstitial_Fill();

        }
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {


            LoadInterstitial();
            LoadInterstitial_Fill();

        }
    }

    /// <summary>
    /// Creates an ad for fb_ins_id, wires its callbacks and starts loading; the outcome arrives
    /// later through InterstitialAdDidLoad or InterstitialAdDidFailWithError, not as a return
    /// value.
    /// </summary>
    public void LoadInterstitial()
    {
        // The ad being replaced is released and no longer counts as loaded, so a show waits for
        // the new one.
        isLoaded = false;
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }

        interstitialAd = new InterstitialAd(fb_ins_id);

        interstitialAd.Register(this.gameObject);

        // set delegates to get callbacks on ad events.
        interstitialAd.InterstitialAdDidLoad = (delegate ()
        {
            isLoaded = true;

            // Marks the newly loaded ad as not yet closed.
            didClose = false;
        });

        interstitialAd.InterstitialAdDidFailWithError = (delegate (string error)
        {
            isLoaded = false;
            // Ad failed to load.
        });

        interstitialAd.InterstitialAdWillLogImpression = (delegate ()
        {
            // Ad logged an impression.
        });

        interstitialAd.InterstitialAdDidClick = (delegate ()
        {
            // Ad was clicked by user.
        });

        interstitialAd.interstitialAdDidClose = (delegate ()
        {
            // Closing disposes the shown ad and immediately requests a replacement, so the next
            // show can find one ready without a separate load call.
            didClose = true;
            isLoaded = false;
            if (interstitialAd != null)
            {
                interstitialAd.Dispose();
            }

            LoadInterstitial();

         
        });
        interstitialAd.interstitialAdActivityDestroyed = (delegate ()
        {
            if (!didClose)
            {

            }
        });

        interstitialAd.LoadAd();
    }

    /// <summary>
    /// Clearing the flag after Show makes an immediate second call take the else branch: the first
    /// call shows the ad, and the second starts LoadInterstitial and sends rotate_ads.
    /// </summary>
    public void ShowInterstitial_Fb()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
        
            if (isLoaded)
            {
                this.interstitialAd.Show();

                isLoaded = false;

            }

            else
            {
                LoadInterstitial();

                // SendMessage calls rotate_ads on every component of this GameObject; with no
                // receiver Unity logs an error by default.
                gameObject.SendMessage("rotate_ads");
            }
        }
    }

    /// <summary>
    /// Either ad may still be null, for example when the loads never ran on another platform.
    /// </summary>
    void OnDestroy()
    {
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }


        if (interstitial_fill_Ad != null)
        {
            interstitial_fill_Ad.Dispose();
        }
    }

    /// <summary>
    /// Follows the same pattern as LoadInterstitial but for fb_fill_id, is guarded by its own
    /// Android check, is tracked by fill_ad_loaded and keeps no didClose state.
    /// </summary>
    public void LoadInterstitial_Fill()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            fill_ad_loaded = false;
            if (interstitial_fill_Ad != null)
            {
                interstitial_fill_Ad.Dispose();
            }
            interstitial_fill_Ad = new InterstitialAd(fb_fill_id);

            interstitial_fill_Ad.Register(this.gameObject);

            // set delegates to get callbacks on ad events.
            interstitial_fill_Ad.InterstitialAdDidLoad = (delegate ()
            {
                

                fill_ad_loaded = true;
            });

            interstitial_fill_Ad.InterstitialAdDidFailWithError = (delegate (string error)
            {
                fill_ad_loaded = false;
                // Ad failed to load.
            });

            interstitial_fill_Ad.InterstitialAdWillLogImpression = (delegate ()
            {
                // Ad logged an impression.
            });

            interstitial_fill_Ad.InterstitialAdDidClick = (delegate ()
            {
                // Ad was clicked by user.
            });

            interstitial_fill_Ad.interstitialAdDidClose = (delegate ()
            {
                fill_ad_loaded = false;
                if (interstitial_fill_Ad != null)
                {
                    interstitial_fill_Ad.Dispose();
                }

                LoadInterstitial_Fill();

              
            });




            interstitial_fill_Ad.LoadAd();
        }
    }

    public void ShowFill_Fb()
    {
        if (Application.platform == RuntimePlatform.Android)
        {


            if (fill_ad_loaded)
            {
                this.interstitial_fill_Ad.Show();

                fill_ad_loaded = false;

            }

            else
            {
                LoadInterstitial_Fill();

                // This is the same fallback as for the main ad: the caller gets no fill ad on this
                // call, only a reload and rotate_ads.
                gameObject.SendMessage("rotate_ads");
            }

        }
    }
}
