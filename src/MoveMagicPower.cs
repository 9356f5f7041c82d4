using UnityEngine;
//--------Script Purpose------------
// called on each spell prefabs
// TO move the magic power in opposite direction irrespective of character motion
//----------------------------------
public class MoveMagicPower : MonoBehaviour 
{
	//its on spell bullet not on character
	public float mf_translateX = 0f;//translate magic power to x 
	public float mf_translateY; //translate magic power to y
	public float mf_translateZ = 0f;//translate magic power to z

	public bool mb_local = false;
	private Vector3 mv_spellDirection;
	// Use this for initialization
	void Start () 
	{
		if (StaticVariables.sv_bBack) 
		{
			mf_translateZ = -25f;
		} 
		else 
		{
			mf_translateZ = 25f;
		}

		mv_spellDirection = new Vector3 (mf_translateX, mf_translateY, mf_translateZ);
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(mb_local)
		{
			transform.Translate (mv_spellDirection * Time.deltaTime);//SELF-MOVEMENT
		}

		if(!mb_local)
		{
			transform.Translate (mv_spellDirection * Time.deltaTime,Space.World);//SELF-MOVEMENT
		}
	}//END_Update
}//END_CLASS
