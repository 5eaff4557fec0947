/*
 * Keeps the counts of consumable items loaded from PlayerPrefs, spends them on request and pushes
 * the counts to the in-game GUI after each change. Start loads the counts, then finds the GUI
 * script and the player. Each spending method saves its new count back to PlayerPrefs.
 * bombard_enemies spawns one jet above each AI-tagged object, or three near the player when there
 * are none.
 */
using UnityEngine;


public class store_item_controller : MonoBehaviour {

	public GameObject item_picker;
	
	private GameObject player;
	
	//GAME VARIABLES 
	
	  private InGameGUI gui_script;
		
		 public  int air_strike_count;
	 private bool can_bombar;
	private int medic_pack_count;
	private int grenade_count;
	private int shield_count;
	private int rocket_count;

    
	//hold prefebs
	
	public GameObject jet;
	public GameObject gernade;
	
	
	

	void  Start (){
		// This runs before gui_script is found, so the set_gui_values call inside it is skipped
		// and the GUI is set explicitly below.
		calculate_variable_values();
		
		
		gui_script=GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		
		//SET GUI VALUES 
		
		set_gui_values();
		
		
		can_bombar=true;
	
	if(GameObject.FindGameObjectWithTag("Player"))
	{
		player=GameObject.FindGameObjectWithTag("Player");
   	  }
	
	
	}
	
	
	public void calculate_variable_values()
	{
	     // PlayerPrefs.GetInt returns 0 for keys never saved, so a new player starts with no
	     // items.
	     air_strike_count=PlayerPrefs.GetInt("air_strike_count");
		 medic_pack_count=PlayerPrefs.GetInt("medic_pack_count");
		 grenade_count=PlayerPrefs.GetInt("grenade_count");
		 shield_count=PlayerPrefs.GetInt("shield_count");
		
		if(gui_script!=null)
		{
		set_gui_values();  
		}

	}
	
	
	
	public void set_gui_values()
	{
		gui_script.set_items_gui_values(air_strike_count,  medic_pack_count,  shield_count,  rocket_count,  grenade_count);
	}
	
	
	// Items Shopping Script
	
	public void bombard_enemies()
	{
		
		if(air_strike_count>0)
		{
			
		
		if(GameObject.FindGameObjectWithTag("AI")!=null)
		{
		GameObject[] ai_soldiers=GameObject.FindGameObjectsWithTag("AI");
		// counter drops by one per AI object, so it still equals ai_soldiers.Length below only
		// when the array was empty, which then falls back to the jets near the player.
		int counter=ai_soldiers.Length;
		
		if(ai_soldiers.Length>0)
		{
		 foreach(GameObject enemy in ai_soldiers)
		{
		 counter--;
		 
		 // spawn 1 jet 
		 GameObject jet_1=(GameObject) Instantiate(jet,new Vector3(enemy.transform.position.x,enemy.transform.position.y+10,enemy.transform.position.z),Quaternion.identity);
		jet_1.SendMessage("target_is",enemy);
		
		// GetChild(0) throws if the jet prefab has no children, so the prefab must keep at least
		// one child to receive kill_enemise_or_not.
		jet_1.transform.GetChild(0).SendMessage("kill_enemise_or_not",true);
		
		}
		}
		
		if(counter==ai_soldiers.Length)
		{
			
					Vector3 player_pos=Vector3.zero;
					if(GameObject.FindGameObjectWithTag("Player")!=null)
					{
					player_pos=GameObject.FindGameObjectWithTag("Player").transform.position;
					
					// make 3 jet prefebs at player position
					
					Instantiate(jet,new Vector3(player_pos.x,player_pos.y+5,player_pos.z+10),Quaternion.identity);
					Instantiate(jet,new Vector3(player_pos.x+5,player_pos.y+10,player_pos.z+13),Quaternion.identity);
					Instantiate(jet,new Vector3(player_pos.x+3,player_pos.y+15,player_pos.z+18),Quaternion.identity);

					}
		}
		}
		
		else
		{
					Vector3 player_pos=Vector3.zero;
					if(GameObject.FindGameObjectWithTag("Player")!=null)
					{
					player_pos=GameObject.FindGameObjectWithTag("Player").transform.position;
					
					// make 3 jet prefebs at player position
					
					Instantiate(jet,new Vector3(player_pos.x,player_pos.y+5,player_pos.z+10),Quaternion.identity);
					Instantiate(jet,new Vector3(player_pos.x+5,player_pos.y+10,player_pos.z+13),Quaternion.identity);
					Instantiate(jet,new Vector3(player_pos.x+3,player_pos.y+15,player_pos.z+18),Quaternion.identity);

					}
		}
		
		// One strike is spent per call, however many jets were spawned.
		consume_air_strike();
		}
	}
	
	
	public void consume_grenade()
	{
		
		if(grenade_count>0)
		{
		
		grenade_count=grenade_count-1;
		// The Grenade message is sent only when a grenade was available, while the GUI below
		// refreshes either way.
		item_picker.SendMessage("Grenade");
		PlayerPrefs.SetInt("grenade_count",grenade_count);
			
		}
		
		set_gui_values(); 
	}

		public void consume_air_strike()
	{
		if(air_strike_count>0)
		{
		air_strike_count=air_strike_count-1;
		PlayerPrefs.SetInt("air_strike_count",air_strike_count);
		}
		set_gui_values(); 
	}
	
	public void use_medic_kit()
	{
     if(player!=null && medic_pack_count>0)
	 {
	 // A medic pack is spent only if Start found a player; otherwise the call does nothing and the
	 // GUI is not refreshed.
	 player.SendMessage("use_medic_kit");
	 medic_pack_count=medic_pack_count-1;
	 PlayerPrefs.SetInt("medic_pack_count",medic_pack_count);     
     set_gui_values();		 
	 }
	}
	
	
	
	public void consume_rocket()
	{
	
	}
	
   
} // class ends here
