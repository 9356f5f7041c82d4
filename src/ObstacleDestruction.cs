using UnityEngine;
//---------Script Purpose-------------------
//Retain obstacle gameobject and replace it with brokenPrefab
//------------------------------------------
public class ObstacleDestruction : MonoBehaviour 
{
	public GameObject mg_prefabBreak;

	// Use this for initialization
	void Start () 
	{				
	
	}//END_Start

//collided with player's magic power (bullet)
	void OnCollisionEnter(Collision _colMagic)
	{
		// Only objects tagged "missile" break the obstacle; other collisions are ignored.
		if(_colMagic.gameObject.tag == "missile")
		{
			AchievementHandler.staticscript_AchHandler.DestroyedTenObstacles();
			//IF OBSTACLE IS HIT THEN THE OBSTACLE GET DESTROYED
			Instantiate(mg_prefabBreak,transform.position , Quaternion.identity );//TO INSTANCIATE BROKEN PREFAB...parent with all its chlidren
			Destroy (_colMagic.gameObject);//TO  DESTROY BULLET
			Destroy (gameObject);//TO DESTROY OBSTACLE
		}
	}//END_CollissionEnter
}//END_CLASS
