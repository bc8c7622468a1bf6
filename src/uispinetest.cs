/*
 * Test script that plays a looping "Eff01_Smoke" animation on four child UISpineAni objects.
 * SpineManage.init runs in Awake before each child gets its title-type spine data. Start, which
 * runs after every Awake, then sets the animation on all four.
 */
using UnityEngine;

public class uispinetest : MonoBehaviour {
    private UISpineAni spineani;
    private UISpineAni spineani1;
    private UISpineAni spineani2;
    private UISpineAni spineani3;
	// Use this for initialization
	void Awake () {
        SpineManage.init();
        spineani = transform.Find("spineani").GetComponent<UISpineAni>();
        spineani1 = transform.Find("spineani (1)").GetComponent<UISpineAni>();
        spineani2 = transform.Find("spineani (2)").GetComponent<UISpineAni>();
        spineani3 = transform.Find("spineani (3)").GetComponent<UISpineAni>();
        spineani.setSpineAni(spinetype.title,true);
        spineani1.setSpineAni(spinetype.title, true);
        spineani2.setSpineAni(spinetype.title, true);
        spineani3.setSpineAni(spinetype.title, true);
    }
	// Use this for initialization
	void Start () {
        SpineManage.setAni(spineani,"Eff01_Smoke",true,0);
        SpineManage.setAni(spineani1, "Eff01_Smoke", true, 0);
        SpineManage.setAni(spineani2, "Eff01_Smoke", true, 0);
        SpineManage.setAni(spineani3, "Eff01_Smoke", true, 0);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
