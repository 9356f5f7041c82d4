using UnityEngine;
//-----------------Script Purpose---------------------
//TO TRANSPORT THE PLAYER FROM INSIDE THE SAME LEVEL
//intra-transport
//OR 
//TO TAKE PLAYER TO ANOTHERB LEVEL
//inter-transport
//------------------------------------------------------
public class PortalControl : MonoBehaviour 
{
	public Transform mt_portalOut;//wormhole exit

	public bool mb_flasgEffect;
	UnityEngine.UI.Image img_portalEffect;
	Color color_fadeTo;

	// Use this for initialization
	void Start () 
	{
		img_portalEffect  = GameObject.FindGameObjectWithTag("PortalScreenEffect").gameObject.GetComponent<UnityEngine.UI.Image>();//flashing white img
		color_fadeTo = new Color(img_portalEffect .color.r,img_portalEffect .color.g,img_portalEffect .color.b, 0);
	}
	
	// Update is called once per frame
	void Update () 

	{
		if(img_portalEffect .color.a > 0)
		{
			img_portalEffect .color = Color.Lerp(img_portalEffect .color,color_fadeTo, Time.deltaTime);
		}
	}
	void OnTriggerEnter(Collider _portalTrig)
	{
		if (_portalTrig.gameObject.tag == "Player") 
		{
			_portalTrig.gameObject.transform.position =  mt_portalOut.position;
			if(mb_flasgEffect)
			{
				img_portalEffect .color = new Color(img_portalEffect .color.r,img_portalEffect .color.g,img_portalEffect .color.b, 1);
			}
			//then portal should be destroyed as well
			
			Destroy(transform.root.gameObject,5);
		}
	}
}
