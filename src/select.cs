/*
 * A click-driven weapon selection menu for a Unity scene. Start shows the menu backdrop, spawns
 * the menu objects and resets the stored choice in PlayerPrefs. On each left click, Update
 * raycasts from the main camera, and the tag of the hit collider picks the next screen. That step
 * toggles the four background renderers, destroys the clones spawned by earlier clicks and
 * instantiates the new screen's prefab at a marker's position and rotation. Picking a weapon
 * stores "choose" = "true" and a gun number, and calls gunsObjects; going back or paging resets
 * them to "false" and 0.
 */
using UnityEngine;

[System.Serializable]
public class select : MonoBehaviour{
	/// <summary>
	/// The GameObject fields below are assigned in the Inspector. The *_position objects serve only
	/// as spawn markers: just their transform position and rotation are read.
	/// </summary>
	public GameObject camera_main;
	public GameObject background_menu;
	public GameObject background_choose_1;
	public GameObject background_choose_2;
	public GameObject background_ak47;
	
	public GameObject objects_menu;
	public GameObject menu_position;
	
	public GameObject objects_choose_1;
	public GameObject objects_choose_2;
	public GameObject choose_1_position;
	
	public GameObject guns_screen_objects;
	public GameObject guns_screen_position;
	
	public GameObject ak47_screen_objects;
	public GameObject ak47_screen_position;
	public GameObject deagle_screen_objects;
	public GameObject deagle_screen_position;
	public GameObject super90_screen_objects;
	public GameObject super90_screen_position;
	public GameObject m40_screen_objects;
	public GameObject m40_screen_position;
	public GameObject mp5_screen_objects;
	public GameObject mp5_screen_position;
	public GameObject m14_screen_objects;
	public GameObject m14_screen_position;
	public GameObject miniuzi_screen_objects;
	public GameObject miniuzi_screen_position;
	public GameObject p90_screen_objects;
	public GameObject p90_screen_position;

	/// <summary>
	/// These fields are typed object because they hold the clones returned by Instantiate. Each
	/// Destroy call casts one back to UnityEngine.Object. They persist between clicks, so a later
	/// click can remove what an earlier one spawned.
	/// </summary>
	public object menu_instantiate;
	public object choose_1_instantiate;
	public object choose_2_instantiate;
	public object guns_instantiate;
	public object ak47_instantiate;
	public object deagle_instantiate;
	public object super90_instantiate;
	public object m40_instantiate;
	public object mp5_instantiate;
	public object m14_instantiate;
	public object miniuzi_instantiate;
	public object p90_instantiate;
	
	/// <summary>
	/// Writing "choose" = "false", "gun" = 0 and "gunMagazine" = 0 here means a freshly loaded
	/// scene starts with no weapon recorded, whatever an earlier session stored. Only the menu
	/// backdrop is left visible.
	/// </summary>
	public void  Start (){
		background_menu.transform.renderer.enabled = true;
		background_choose_1.transform.renderer.enabled = false;
		background_choose_2.transform.renderer.enabled = false;
		background_ak47.transform.renderer.enabled = false;
		menu_instantiate = Instantiate (objects_menu, menu_position.transform.position, menu_position.transform.rotation);
		PlayerPrefs.SetString("choose", "false");
		PlayerPrefs.SetInt("gun",0);
		PlayerPrefs.SetInt("gunMagazine",0);
 	}

	public void  Update (){
		// GetMouseButtonDown(0) is true only in the frame the left button goes down, so holding
		// the button fires a single raycast.
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			// The ray starts from Camera.main, which is the camera tagged MainCamera, and passes
			// through the cursor's screen position.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Only colliders can be hit, and the nearest one's tag decides the action. The checks
			// are separate ifs, but since a tag equals at most one of these strings, only one
			// branch runs per click.
			if(Physics.Raycast(ray, out hit)){
				// From the main menu to the first weapon page: the menu clone is swapped for the
				// page-one objects.
				if(hit.transform.tag == "weapons"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = true;
					Destroy((Object)menu_instantiate);
					choose_1_instantiate = Instantiate (objects_choose_1, choose_1_position.transform.position, choose_1_position.transform.rotation);
				}
				// Each weapon pick stores its own gun number: ak47 1, deagle 2, super90 3, m40 4,
				// mp5 5, m14 6, miniuzi 7, p90 8. background_ak47 serves as the detail backdrop
				// for every weapon, not just this one.
				if(hit.transform.tag == "ak_47_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = false;
					background_choose_2.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = true;
					Destroy((Object)choose_1_instantiate);
					ak47_instantiate = Instantiate(ak47_screen_objects, ak47_screen_position.transform.position, ak47_screen_position.transform.rotation);
					PlayerPrefs.SetString("choose", "true");
					PlayerPrefs.SetInt("gun", 1);
					gunsObjects();
				}
				// Back to the main menu. The page clones and the ak47 clone are destroyed, and a
				// fresh menu clone is spawned in the same place Start uses.
				if(hit.transform.tag == "menu_choose"){
					background_menu.transform.renderer.enabled = true;
					background_choose_1.transform.renderer.enabled = false;
					background_choose_2.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = false;
					Destroy((Object)choose_1_instantiate);
					Destroy((Object)choose_2_instantiate);
					Destroy((Object)ak47_instantiate);
					menu_instantiate = Instantiate (objects_menu, menu_position.transform.position, menu_position.transform.rotation);
				}
				// A page-one weapon, so the page-one clone is removed before the deagle detail
				// objects are spawned.
				if(hit.transform.tag == "deagle_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = true;
					Destroy((Object)choose_1_instantiate);
					deagle_instantiate = Instantiate(deagle_screen_objects, deagle_screen_position.transform.position, deagle_screen_position.transform.rotation);
					PlayerPrefs.SetString("choose", "true");
					PlayerPrefs.SetInt("gun", 2);
					gunsObjects();
				}
				// From a weapon detail screen back to page one. All eight weapon clone fields and
				// the gunsObjects clone are destroyed, page one is respawned, and the stored
				// choice is cleared to "false" and 0.
				if(hit.transform.tag == "back_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = true;
					background_choose_2.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = false;
					Destroy((Object)ak47_instantiate);
					Destroy((Object)deagle_instantiate);
					Destroy((Object)super90_instantiate);
					Destroy((Object)m40_instantiate);
					Destroy((Object)mp5_instantiate);
					Destroy((Object)m14_instantiate);
					Destroy((Object)miniuzi_instantiate);
					Destroy((Object)p90_instantiate);
					choose_1_instantiate = Instantiate (objects_choose_1, choose_1_position.transform.position, choose_1_position.transform.rotation);
					PlayerPrefs.SetString("choose", "false");
					PlayerPrefs.SetInt("gun",0);
					Destroy((Object)guns_instantiate);
				}
				// Same pattern as the ak47 branch with gun number 3: hide the page backdrops, drop
				// the page-one clone, spawn the detail objects and the gun list.
				if(hit.transform.tag == "super90_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = false;
					background_choose_2.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = true;
					Destroy((Object)choose_1_instantiate);
					super90_instantiate = Instantiate(super90_screen_objects, super90_screen_position.transform.position, super90_screen_position.transform.rotation);
					PlayerPrefs.SetString("choose", "true");
					PlayerPrefs.SetInt("gun", 3);
					gunsObjects();
				}
				if(hit.transform.tag == "m40_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = false;
					background_choose_2.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = true;
					Destroy((Object)choose_1_instantiate);
					m40_instantiate = Instantiate(m40_screen_objects, m40_screen_position.transform.position, m40_screen_position.transform.rotation);
					PlayerPrefs.SetString("choose", "true");
					PlayerPrefs.SetInt("gun",4);
					gunsObjects();
				}
				// Pages forward to the second weapon page. Its prefab is spawned at
				// choose_1_position, so both pages share one marker. The stored choice is reset to
				// "false" and 0.
				if(hit.transform.tag == "next_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = false;
					background_choose_2.transform.renderer.enabled = true;
					background_ak47.transform.renderer.enabled = false;
					Destroy((Object)ak47_instantiate);
					Destroy((Object)deagle_instantiate);
					Destroy((Object)super90_instantiate);
					Destroy((Object)m40_instantiate);
					Destroy((Object)mp5_instantiate);
					choose_2_instantiate = Instantiate (objects_choose_2, choose_1_position.transform.position, choose_1_position.transform.rotation);
					PlayerPrefs.SetString("choose", "false");
					PlayerPrefs.SetInt("gun",0);
					Destroy((Object)choose_1_instantiate);
				}
				// mp5, m14, miniuzi and p90 are on page two, so these branches destroy
				// choose_2_instantiate rather than the page-one clone.
				if(hit.transform.tag == "mp5_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = false;
					background_choose_2.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = true;
					Destroy((Object)choose_2_instantiate);
					mp5_instantiate = Instantiate(mp5_screen_objects, mp5_screen_position.transform.position, mp5_screen_position.transform.rotation);
					PlayerPrefs.SetString("choose", "true");
					PlayerPrefs.SetInt("gun", 5);
					gunsObjects();
				}
				// From page two back to page one: weapon clones are destroyed, page one is
				// respawned at its marker, and the stored choice is cleared before the page-two
				// clone is removed.
				if(hit.transform.tag == "preceding_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = true;
					background_choose_2.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = false;
					Destroy((Object)ak47_instantiate);
					Destroy((Object)deagle_instantiate);
					Destroy((Object)super90_instantiate);
					Destroy((Object)m40_instantiate);
					Destroy((Object)mp5_instantiate);
					Destroy((Object)miniuzi_instantiate);
					Destroy((Object)p90_instantiate);
					choose_1_instantiate = Instantiate (objects_choose_1, choose_1_position.transform.position, choose_1_position.transform.rotation);
					PlayerPrefs.SetString("choose", "false");
					PlayerPrefs.SetInt("gun",0);
					Destroy((Object)choose_2_instantiate);
				}
				// Page-two weapon with gun number 6. It follows the same steps as the mp5 branch.
				if(hit.transform.tag == "m14_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = false;
					background_choose_2.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = true;
					Destroy((Object)choose_2_instantiate);
					m14_instantiate = Instantiate(m14_screen_objects, m14_screen_position.transform.position, m14_screen_position.transform.rotation);
					PlayerPrefs.SetString("choose", "true");
					PlayerPrefs.SetInt("gun", 6);
					gunsObjects();
				}
				// Page-two weapon with gun number 7.
				if(hit.transform.tag == "miniuzi_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = false;
					background_choose_2.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = true;
					Destroy((Object)choose_2_instantiate);
					miniuzi_instantiate = Instantiate(miniuzi_screen_objects, miniuzi_screen_position.transform.position, miniuzi_screen_position.transform.rotation);
					PlayerPrefs.SetString("choose", "true");
					PlayerPrefs.SetInt("gun", 7);
					gunsObjects();
				}
				// Page-two weapon with gun number 8.
				if(hit.transform.tag == "p90_choose"){
					background_menu.transform.renderer.enabled = false;
					background_choose_1.transform.renderer.enabled = false;
					background_choose_2.transform.renderer.enabled = false;
					background_ak47.transform.renderer.enabled = true;
					Destroy((Object)choose_2_instantiate);
					p90_instantiate = Instantiate(p90_screen_objects, p90_screen_position.transform.position, p90_screen_position.transform.rotation);
					PlayerPrefs.SetString("choose", "true");
					PlayerPrefs.SetInt("gun", 8);
					gunsObjects();
				}
			}
		} 
	}
	
	/// <summary>
	/// Spawns the shared gun-screen objects next to whichever weapon detail was just opened. Every
	/// weapon branch calls it once per pick, and each call overwrites guns_instantiate with the new
	/// clone. back_choose destroys the clone held in that field.
	/// </summary>
	public void gunsObjects(){
		guns_instantiate = Instantiate(guns_screen_objects, guns_screen_position.transform.position, guns_screen_position.transform.rotation);
	}
}
