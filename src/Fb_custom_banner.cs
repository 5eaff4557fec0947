/*
 * Loads and shows a 50-high Audience Network banner for Fb_custom_banner_id on Android. Loading is
 * skipped when the stored "which_country" preference is "Pakistan", unless
 * main_menu_1.ignore_country is set. Loading disposes any earlier AdView, builds a new one and
 * sets a ready flag from the callbacks. Showing first sends close_btn_banner to objects tagged
 * custom_banner and custom_banner_timer, then places the ad at the bottom. If the ad is not ready,
 * showing starts another load instead. Position cycling and rotation handling work as in the
 * rectangle banner.
 */
using System;
using AudienceNetwork;
using UnityEngine;

public class Fb_custom_banner : MonoBehaviour
{
    AdView adView;
    /// <summary>
    /// Set true by AdViewDidLoad and false on failure; show_fb_custom_banner checks it before
    /// displaying.
    /// </summary>
    [HideInInspector]
    public bool is_loaded_fb_custom_banner;

    AdPosition currentAdViewPosition;
    ScreenOrientation currentScreenOrientation;
    public String Fb_custom_banner_id = string.Empty;


    /// <summary>
    /// Disposes only on Android, the same platform on which Awake loads.
    /// </summary>
    void OnDestroy()
    {

        if (Application.platform == RuntimePlatform.Android)
        {

            

       
        Debug.Log("renrevel banner destroyed");

        if (adView)
        {
            adView.Dispose();
        }
   }
    }

        void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            LoadBanner();
        }
    }

    /// <summary>
    /// Discards the current banner and requests a new one, which stays hidden until
    /// show_fb_custom_banner runs.
    /// </summary>
    public void dispose_custom_banner()
    {
        if (adView)
        {
            adView.Dispose();
        }


        LoadBanner();

    }
   public void LoadBanner()
   {


        // Loading proceeds for any stored value other than "Pakistan", and also when the key was
        // never set; when the check fails nothing happens and any existing adView is kept.
        if (PlayerPrefs.GetString("which_country")!= "Pakistan" || main_menu_1.ignore_country)
        {

            if (adView)
                {
                    adView.Dispose();
                }



                adView = new AdView(Fb_custom_banner_id, AdSize.BANNER_HEIGHT_50);
                adView.Register(gameObject);
                // CUSTOM is only the starting value; a show moves the ad to BOTTOM.
                currentAdViewPosition = AdPosition.CUSTOM;


                // Set delegates to get notified on changes or when the user interacts with the ad.
                adView.AdViewDidLoad = (delegate ()
                {
                    currentScreenOrientation = Screen.orientation;
                    Debug.Log("renrevel Banner loaded.");
                    // Ready as soon as the ad loads, as the rectangle banner is, so
                    // show_fb_custom_banner can show it.
                    is_loaded_fb_custom_banner = true;

                });



                adView.AdViewDidFailWithError = (delegate (string error)
                {
                    Debug.Log("renrevel Banner failed to load with error: " + error);

                    is_loaded_fb_custom_banner = false;

                });
                adView.AdViewWillLogImpression = (delegate ()
                {
                    Debug.Log("renrevel Banner logged impression.");

                });
                adView.AdViewDidClick = (delegate ()
                {
                    
                });


                adView.LoadAd();
           
           
      
        }
   }


    /// <summary>
    /// Needs both Android and the country rule; when the banner is not ready it only starts a load,
    /// so a later call is needed to display it.
    /// </summary>
    public void show_fb_custom_banner()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (PlayerPrefs.GetString("which_country")!= "Pakistan" || main_menu_1.ignore_country)
            {

            
            if (is_loaded_fb_custom_banner)
            {
                Debug.Log("renrevel banner show called LOADED");
                // Each tag is looked up twice, once to test for the object and once to send
                // close_btn_banner to it.
                if (GameObject.FindGameObjectWithTag("custom_banner") != null)
                {

                    GameObject.FindGameObjectWithTag("custom_banner").SendMessage("close_btn_banner");

                }

                if (GameObject.FindGameObjectWithTag("custom_banner_timer") != null)
                {

                    GameObject.FindGameObjectWithTag("custom_banner_timer").SendMessage("close_btn_banner");

                }


                // The ad is shown at offset 100 first, then moved to the bottom with BOTTOM
                // recorded, so a following ChangePosition goes to CUSTOM.
                adView.Show(100);
                setAdViewPosition(AdPosition.BOTTOM);

            }

            else
            {
                Debug.Log("renrevel banner show called NOT LOADED");
                LoadBanner();
            }

            }
        }
    }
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
    /// Re-shows at the recorded position whenever the orientation differs from the last captured
    /// value; only an existing AdView is required, not a loaded one.
    /// </summary>
    void OnRectTransformDimensionsChange()
    {
        if (adView && Screen.orientation != currentScreenOrientation)
        {
            setAdViewPosition(currentAdViewPosition);

            currentScreenOrientation = Screen.orientation;
        }
    }

    /// <summary>
    /// Each case both shows the ad and records the position; values other than TOP, BOTTOM and
    /// CUSTOM do nothing.
    /// </summary>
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
                adView.Show(100);
                currentAdViewPosition = AdPosition.CUSTOM;
                break;
        }
    }
}
