// Stand-in for the ad mediation and in-app billing plug-in on the object tagged ads_obj. Ads go
// to the Audience Network interstitial beside it; no other ad provider is rebuilt. Billing has no
// store here: every purchase answers unpaid and grants nothing. Only a test's own call may set
// paid, and a paid coin pack then grants its coins.
using UnityEngine;

public class ads_manager : MonoBehaviour
{
    public static bool paid;
    GameObject callback_obj;

    public void start_ad()
    {
        GetComponent<FB_InterstitialAdScene>().ShowInterstitial_Fb();
    }

    public void show_CB_ins_starter()
    {
        start_ad();
    }

    public void rotate_ads()
    {
        Debug.Log("ads: no other ad provider is rebuilt here");
    }

    public void get_callback_gameobject(GameObject panel)
    {
        callback_obj = panel;
    }

    public void buy_remove_ads()
    {
        Debug.Log("billing: remove_ads " + (paid ? "paid" : "not paid"));
    }

    void buy_cash_pack(int pack_no)
    {
        Debug.Log("billing: cash pack " + pack_no + " " + (paid ? "paid" : "not paid"));
        if (paid)
        {
            PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") + callback_obj.GetComponent<nec_selection>().coins_count[pack_no - 1]);
            callback_obj.SendMessage("show_val");
        }
    }

    public void buy_cash_pack_1() { buy_cash_pack(1); }
    public void buy_cash_pack_2() { buy_cash_pack(2); }
    public void buy_cash_pack_3() { buy_cash_pack(3); }
    public void buy_cash_pack_4() { buy_cash_pack(4); }
    public void buy_cash_pack_5() { buy_cash_pack(5); }
}
