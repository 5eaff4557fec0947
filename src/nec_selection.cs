/*
 * Drives a coin store panel. On start it fills each pack's coin and price labels from inspector
 * arrays. Each buy button hands this object to the tagged ads object before requesting its pack.
 * ok_pressed closes the panel, reactivates whatever panel set_prev_panel recorded, and in the
 * scene at build index 1 turns the player crosshair and in-game GUI back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class nec_selection : MonoBehaviour
{
    public GameObject main_menu_panel;


    public int[] coins_count;
    public string[] buy_prices;
    public Text[] pack_coins_text_fields;
    public Text[] pack_price_text_fields;
    
    public static int pack_one_coins = 0;
    
    /// <summary>
    /// Panel to reactivate when the store closes; while it is null, nothing is restored.
    /// </summary>
    GameObject prev_panel;
    private GameObject ads_obj;
    

    // Use this for initialization
    void Start()
    {
        // Can be null if no object is tagged yet; each buy method and remove_ads retries the
        // lookup.
        ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        assign_values();
    }
    void Awake(){
        
    }
    //callabacks
    public void ok_pressed()
    {
        if (GameObject.FindGameObjectWithTag("custom_banner") != null)
        {
            GameObject.FindGameObjectWithTag("custom_banner").SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
        }

        // Only in the scene at build index 1 does closing the store also message the Player-tagged
        // and ingamegui-tagged objects.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOn");
            GameObject.FindGameObjectWithTag("ingamegui").SendMessage("enable_para_objs");
        }
        if (prev_panel)
            prev_panel.SetActive(true);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Refreshes every active show_values component.
    /// </summary>
    private void show_val()
    {
        show_values[] all = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values val in all)
        {
            val.show();
        }
    }

    public void set_prev_panel(GameObject setter_obj)
    {
        prev_panel = setter_obj;
    }


    // button callbacks
    public void buy_coins_pack_one()
    {
        Debug.Log("pack one");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_1");
        }
    }
    public void buy_coins_pack_two()
    {
        Debug.Log("pack two");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_2");
        }
    }

    public void buy_coins_pack_three()
    {
        Debug.Log("pack three");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_3");
        }
    }

    public void buy_coins_pack_fourth()
    {
        Debug.Log("pack fourth");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_4");
        }
    }

    public void buy_coins_pack_fifth()
    {
        Debug.Log("pack fifth");
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("get_callback_gameobject", this.gameObject);
            ads_obj.SendMessage("buy_cash_pack_5");
        }
    }

    /// <summary>
    /// The loop length comes from pack_coins_text_fields, so coins_count, buy_prices and
    /// pack_price_text_fields need at least as many entries; label i shows coins_count[i] and
    /// buy_prices[i].
    /// </summary>
    public void assign_values()
    {
        for (int i = 0; i < pack_coins_text_fields.Length; i++)
        {
            pack_coins_text_fields[i].text = coins_count[i].ToString();
            pack_price_text_fields[i].text = buy_prices[i];
        }
    }

    /// <summary>
    /// Same lookup and retry as the buy methods, then requests buy_remove_ads without registering a
    /// callback object.
    /// </summary>
    public void remove_ads()
    {
        if (ads_obj == null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        if (ads_obj != null)
        {
            ads_obj.SendMessage("buy_remove_ads");
        }
    }





}
