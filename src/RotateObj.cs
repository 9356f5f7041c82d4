using UnityEngine;

public class RotateObj : MonoBehaviour {

	public float mf_speed;
	public bool mb_yrotation;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!mb_yrotation)
		transform.Rotate(Vector3.forward*mf_speed);
		else
		transform.Rotate(Vector3.up*mf_speed);

	}
}
