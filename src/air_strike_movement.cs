/*
 * Flies an air-strike object across the player and tells tagged enemies to die. Start places the
 * object behind the player and turns it toward them. Invoke calls make_runable after 1.5 seconds,
 * which opens the gate that Update checks. On its first moving frame, Update sends the kill
 * messages once, guarded by call_destruction. The object destroys itself 8 seconds after Start,
 * whether or not a player was found.
 */
using UnityEngine;
using System.Collections;


public class air_strike_movement : MonoBehaviour {
	
	
	private Transform player_trans;
	
	private Vector3 start_pos;
	private Vector3 final_pos;
	
	private bool can_move;
	
	bool call_destruction;
	
	void  Start (){
		if(GameObject.FindGameObjectWithTag("Player"))
		{
			player_trans=GameObject.FindGameObjectWithTag("Player").transform;   //Player Position
			// Both offsets use the object's spawn rotation, read before LookAt turns it; an
			// unrotated object starts 50 units down -z from the player and aims at a point 150
			// units up +z.
			start_pos=player_trans.position - transform.InverseTransformDirection(Vector3.forward) * 50f;
				
				// doing this because bombing is not starting from right position
			final_pos=(player_trans.position+transform.InverseTransformDirection(Vector3.forward) * 150f);
				transform.position=start_pos;
				transform.LookAt(player_trans.position);
			if(GameObject.FindGameObjectWithTag("interactive_sound") != null)
			{
				GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_request_air_support");
			}
				
				Invoke("make_runable",1.50f);
				Destroy(gameObject,8);
		}
		else
		{
			Debug.Log("Player not found");
			Destroy(gameObject,8f);
		}
	}
	
	void  Update (){
	if(!can_move)
	return;
	
		if(player_trans!=null)
		{
		// The speed is 500*0.24 = 120 units per second, and MoveTowards stops exactly at final_pos
		// instead of overshooting it.
		transform.position = Vector3.MoveTowards( transform.position,final_pos, (500f*0.24f) * Time.deltaTime );
			
		if(!call_destruction)
		{
			// The flag is raised here so the kill messages go out only on the first frame the
			// object moves.
			call_destruction=true;
			destroy_heli();
			StartCoroutine(destroy_all_enemies());
		}
			
		}
	
	}
	
	
	
	public void destroy_heli()
	{
		GameObject[] enemy_soldiers=GameObject.FindGameObjectsWithTag("Enemy");
		
		if(enemy_soldiers.Length>0)
		{
			foreach(GameObject enemy_obj in enemy_soldiers)
			{
			enemy_obj.SendMessage("die_with_air_strike");
			}
		}
	}
	
	
	
	public void make_runable()
	{
	can_move=true;
	}
	
	
	public IEnumerator destroy_all_enemies()
	{
			GameObject[] enemy_soldiers=GameObject.FindGameObjectsWithTag("AI");
				Debug.Log(enemy_soldiers.Length);
	
			if(enemy_soldiers.Length>0)
			{
				foreach(GameObject enemy_obj in enemy_soldiers)
				{
				// Each entry is checked because enemies can be destroyed during the waits between
				// messages.
				if(enemy_obj!=null)
				{
					enemy_obj.SendMessage("die_with_air_strike",SendMessageOptions.DontRequireReceiver);
				}
				// The coroutine waits 0.1 seconds after each enemy, so with 20 AI objects the last
				// one is messaged 1.9 seconds after the first.
				yield return new WaitForSeconds(0.1f);
				}
			}
	}
}
