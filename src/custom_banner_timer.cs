/*
 * Shows a set of banner objects one at a time, every 3 seconds, while the ads object reports that
 * its Fb_custom_banner has not loaded. It also holds the banner button handlers that hide the
 * panel or open store links. The rotation is a coroutine that starts itself again at each step and
 * stops when the component is disabled.
 */
using UnityEngine;
using System.Collections;

public class custom_banner_timer : MonoBehaviour {

public GameObject[] banners;

	int counter;
	private GameObject ads_obj;
	void Start () {
	    tag="custom_banner_timer";
		
		
		ads_obj=GameObject.FindGameObjectWithTag("ads_obj");
		if(ads_obj!=null && !ads_obj.GetComponent<Fb_custom_banner>().is_loaded_fb_custom_banner)
		{
			StartCoroutine(rotate_banners());
		}	
	
	
	             
	
	
	}
	
	
	IEnumerator rotate_banners()
	{
		yield return new WaitForSeconds(3.0f);
		
		// The index wraps, so with three banners the shown index goes 0, 1, 2 and then back to 0.
		if(counter>=banners.Length)
		{
		counter=0;
		}
		
		disable_all();
		// This is checked again at every step, so once the Facebook banner loads, all custom
		// banners stay hidden and the loop ends.
		if(ads_obj!=null && !ads_obj.GetComponent<Fb_custom_banner>().is_loaded_fb_custom_banner)
		{
		banners[counter].SetActive(true);
		counter++;
		
		StartCoroutine(rotate_banners());
		}
		
	}
	
	
	
	
	
	public void disable_all()
	{
	
	foreach(GameObject ban in banners)
	{
	ban.SetActive(false);
	}
	}
	
	
	void OnDisable()
	{
	StopAllCoroutines();	
	} 
	void OnApplicationQuit()
	{
	    StopAllCoroutines();	
	}
	
	
	// all buttons on banners----------
	
	
	public void  close_btn_banner  ()
	{ 
	 gameObject.SetActive(false);
	       
	}
	
	
	
	public void more_game_pressed_1()
	{
	Application.OpenURL (links.more_games_link1);
	             
	}
	
	
	
	
	
	
	
		
		public void open_link(string pkg_id)
		{
			  Application.OpenURL("https://play.google.com/store/apps/details?id="+pkg_id);
		}
		
		
       public void disable_it()
	   {
	   foreach(GameObject ban in banners)
	{
	ban.SetActive(false);
	}
	
	   }
		
		
	
	
	
}
