/*
 * Runs an in-game store where the player cycles through medic and air-strike offers and spends
 * coins kept in PlayerPrefs on item packs. get_count_of_items reloads the counts from PlayerPrefs
 * and tells every show_values object to redraw. During gameplay it also asks the
 * store_item_controller to recompute. When a "Player"-tagged object exists, the store pauses the
 * game through Time.timeScale, and disabling the store sets it back to 1. If the player cannot
 * afford a purchase, the store hides itself and opens nec_panel, passing it this object.
 */
using UnityEngine;

public class store_selection : MonoBehaviour
{
	public GameObject[] medic_panel = new GameObject[4] ;
	public GameObject[] air_strike_panel = new GameObject[4] ;
	public GameObject nec_panel;


	private bool is_game_play;

	private int total_coins;
	private int total_medi_pack;
	private int total_air_strike_pack;
	private int total_grenade_pack;
	private int total_rocket_pack;

	private GameObject prev_panel;
	private GameObject prev_panel_1;

	private int panel_to_activate;
	private int air_strike_panel_to_activate;

	void Start()
	{

		// Every offer is hidden first, so that outside gameplay only the offer at the current
		// index stays visible.
		foreach(GameObject a_panel in medic_panel )
		{
			a_panel.SetActive(false);
		}
		foreach(GameObject a_panel in air_strike_panel )
		{
			a_panel.SetActive(false);
		}

		// Each carousel keeps its own index, and both start on the same offer; it is 0 unless
		// open_store_panel_no ran before Start.
		medic_panel[panel_to_activate].SetActive(true);
		air_strike_panel[air_strike_panel_to_activate].SetActive(true);



		// A Player-tagged object means the store was opened during gameplay. This flag decides
		// pausing, where back leads and whether the controller is refreshed.
		if(GameObject.FindGameObjectWithTag("Player") != null)
		{
			is_game_play = true;
		}
		get_count_of_items();


		if(is_game_play)
		{
			foreach(GameObject a_panel in medic_panel )
			{
				a_panel.SetActive(true);
			}
			foreach(GameObject a_panel in air_strike_panel )
			{
				a_panel.SetActive(true);
			}
			Time.timeScale = 0;
		}
	}
	/// <summary>
	/// On the first enable, Unity calls this before Start, so is_game_play is still false and
	/// nothing is paused. The pause only applies to later openings.
	/// </summary>
	void OnEnable()
	{

		if(is_game_play)
		{
			foreach(GameObject a_panel in medic_panel )
			{
				a_panel.SetActive(true);
			}
			foreach(GameObject a_panel in air_strike_panel )
			{
				a_panel.SetActive(true);
			}
			Time.timeScale = 0;
		}


		get_count_of_items();
	}

	void OnDisable()
	{
		// Unpauses whenever the store is hidden, including when it hides itself to show nec_panel.
		Time.timeScale = 1;
	}
	/// <summary>
	/// Wraps around the array: with four panels, index 3 becomes 4, which is reset to 0.
	/// </summary>
	public void next_medic_btn_click()
	{
				medic_panel[panel_to_activate].SetActive(false);
				panel_to_activate+=1;
				if(panel_to_activate>=medic_panel.Length)
				{
					panel_to_activate = 0;
				}
				medic_panel[panel_to_activate].SetActive(true);
				Camera.main.SendMessage("Click");
	}
	public void next_air_strike_btn_click()
	{
		air_strike_panel[air_strike_panel_to_activate].SetActive(false);
		air_strike_panel_to_activate+=1;
		if(air_strike_panel_to_activate>=air_strike_panel.Length)
		{
			air_strike_panel_to_activate = 0;
		}
		air_strike_panel[air_strike_panel_to_activate].SetActive(true);
		Camera.main.SendMessage("Click");
	}
	public void buy_medic_pack(GameObject obj_clicked)
	{
		// The coin total is reread from PlayerPrefs, so the check uses the saved value rather than
		// this object's copy.
		total_coins = PlayerPrefs.GetInt("total_coins");
		purchase_meta offer = obj_clicked.GetComponent<purchase_meta>();
		int no_of_items = offer.number_of_items;
		int price = offer.price;
		// Example: with 500 coins and a price of 300, 200 coins are saved and the pack count grows
		// by number_of_items. With 200 coins, the else branch runs instead.
		if(total_coins>=price)
		{
			total_coins-=price;
			PlayerPrefs.SetInt("total_coins",total_coins);
			
			total_medi_pack+=no_of_items;
			PlayerPrefs.SetInt("medic_pack_count",total_medi_pack);
			
			get_count_of_items();
			
			show_values_function();
		}
		else
		{
			nec_panel.SetActive(true);
			// nec_panel gets this object through set_prev_panel so it can reactivate the store.
			// Hiding this object then also triggers OnDisable.
			nec_panel.SendMessage("set_prev_panel",this.gameObject);
			this.gameObject.SetActive(false);
		}
		Camera.main.SendMessage("Click");
	}
	public void buy_air_strike_pack(GameObject obj_clicked)
	{
		total_coins = PlayerPrefs.GetInt("total_coins");
		purchase_meta offer = obj_clicked.GetComponent<purchase_meta>();
		int no_of_items = offer.number_of_items;
		int price = offer.price;
		if(total_coins>=price)
		{
			total_coins-=price;
			PlayerPrefs.SetInt("total_coins",total_coins);
			
			total_air_strike_pack+=no_of_items;
			PlayerPrefs.SetInt("air_strike_count",total_air_strike_pack);
			
			get_count_of_items();
			
			show_values_function();
		}
		else
		{
			nec_panel.SetActive(true);
			nec_panel.SendMessage("set_prev_panel",this.gameObject);
			this.gameObject.SetActive(false);
		}
		Camera.main.SendMessage("Click");
	}
	public void buy_grenade_pack(GameObject obj_clicked)
	{
		total_coins = PlayerPrefs.GetInt("total_coins");
		purchase_meta offer = obj_clicked.GetComponent<purchase_meta>();
		int no_of_items = offer.number_of_items;
		int price = offer.price;
		if(total_coins>=price)
		{
			total_coins-=price;
			PlayerPrefs.SetInt("total_coins",total_coins);
			
			total_grenade_pack+=no_of_items;
			PlayerPrefs.SetInt("grenade_count",total_grenade_pack);
			
			get_count_of_items();
			
			show_values_function();
		}
		else
		{
			nec_panel.SetActive(true);
			nec_panel.SendMessage("set_prev_panel",this.gameObject);
			this.gameObject.SetActive(false);
		}
		Camera.main.SendMessage("Click");
	}


	public void back_pressed()
	{
		// Outside gameplay, back reopens prev_panel, or only plays the click if prev_panel was
		// never set.
		if(is_game_play)
		{
			this.gameObject.SetActive(false);
			GameObject.FindGameObjectWithTag("Player").SendMessage("CrossHairOn");
			GameObject.FindGameObjectWithTag("ingamegui").SendMessage("enable_para_objs");

			GameObject.FindGameObjectWithTag("ingamegui").SendMessage("Hide_Banner");
		}
		else if(prev_panel != null)
		{
			prev_panel.SetActive(true);
			this.gameObject.SetActive(false);
		}
		Camera.main.SendMessage("Click");
	}
	public void back_simple()
	{
		this.gameObject.SetActive(false);
	}





	public void get_count_of_items()
	{
		total_coins = PlayerPrefs.GetInt("total_coins");
		total_medi_pack = PlayerPrefs.GetInt("medic_pack_count");
		total_air_strike_pack = PlayerPrefs.GetInt("air_strike_count");
		total_grenade_pack = PlayerPrefs.GetInt("grenade_count");
		total_rocket_pack = PlayerPrefs.GetInt("rocket_count");

		var all = FindObjectsOfType(typeof(show_values)) as show_values[];
		foreach( show_values val in all)
		{
			val.show();
		}

		if(is_game_play)
		{
			// The result is used without a null check, so a store_item_controller must exist
			// whenever is_game_play is true.
			store_item_controller store_controller= FindObjectOfType(typeof(store_item_controller)) as store_item_controller;
			store_controller.calculate_variable_values();
		}
	}
	public void set_prev_panel(GameObject obj)
	{
		prev_panel = obj;
	}
	public void set_prev_1_panel(GameObject obj)
	{
		prev_panel_1 = obj;

	}
	public void prev_panel_store(GameObject obj)
	{
		prev_panel = obj;
		this.gameObject.SetActive(false);
	}
	public void prev_panel_1_store(GameObject obj)
	{
		prev_panel_1 = obj;
		this.gameObject.SetActive(false);
	}
	public void open_nec_panel()
	{
		if(!nec_panel.activeSelf)
		{
			nec_panel.SetActive(true);
		}
	}
	public void close_panels()
	{
	}
	public void button_item_clicked(int no)
	{

	}
	public void button_panel_clicked(int no)
	{

	}
	public void show_values_function()
	{
		var all = FindObjectsOfType(typeof(show_values)) as show_values[];
		foreach( show_values val in all)
		{
			val.show();
		}
	}
	/// <summary>
	/// panel_no must be below the length of both arrays, or the indexing in Start throws.
	/// </summary>
	public void open_store_panel_no(int panel_no)
	{
		panel_to_activate = panel_no;
		air_strike_panel_to_activate = panel_no;
	}
	public void header_off()
	{
		this.gameObject.SetActive(false);
	}
}
