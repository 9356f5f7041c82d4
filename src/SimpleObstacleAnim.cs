using UnityEngine;

/// <summary>
/// Drives an obstacle with iTween according to the inspector flags.
/// </summary>
public class SimpleObstacleAnim : MonoBehaviour 
{

	public iTween.EaseType iTween_easeType ;
	public iTween.LoopType iTween_loopType ;//to loop back

	public bool mb_rotate = false;//should the obstacle rotate infinitely
	public bool mb_swing = false;//should the obstacle swing

	public bool mb_moveTo = false;//should the obstacle move to a certian area

	public bool mb_islocal = false;//transform.localPosition if true then ignores will try to change position with respect to itself


	public bool mb_xValue = false;//to swing,rotate or move along x	
	public bool mb_yValue = false;//to swing,rotate or move along y
	public bool mb_zValue = false;//to swing,rotate or move along z
	public float mf_swingValue;//amount of swing

	public float mf_rotateValue;//amount of rotation
	public float mf_speedValue;//speed in degree/sec

	public float mf_moveToValue;//amount to move obstacle by //REMEBER THIS OFFSET IS STILL BASED ON THE OBJECTS POSITION BEING (0,0,0)

	public float mf_delayValue;//time of delay for moving obj-board to a particular position

	
	// Use this for initialization
	void Start () 
	{
		// Swing and move start once here and can both run together.
		if(mb_swing )
		{
			SwingObject();
		}
		if(mb_moveTo)
		{
			MoveObject();
		}
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A new RotateAdd tween is issued on every Update while mb_rotate is set.
		if(mb_rotate)
		{
			RotateObject();
		}
		
	}
	public void RotateObject()
	{
		// Only the first set axis flag is used, in x, y, z priority; with none set, nothing moves.
		if(mb_xValue)
		iTween.RotateAdd(this.gameObject, iTween.Hash("x",mf_rotateValue,"y",0,"z",0, "speed",mf_speedValue, "easetype", iTween_easeType, "islocal",mb_islocal));
		else if(mb_yValue)
		iTween.RotateAdd(this.gameObject, iTween.Hash("x",0,"y",mf_rotateValue,"z",0, "speed",mf_speedValue, "easetype", iTween_easeType, "islocal",mb_islocal));
		else if(mb_zValue)
		iTween.RotateAdd(this.gameObject, iTween.Hash("x",0,"y",0,"z",mf_rotateValue, "speed",mf_speedValue, "easetype", iTween_easeType, "islocal",mb_islocal));

	}
	public void SwingObject()
	{
		// RotateTo takes an absolute angle, so mf_swingValue is a target, not an amount added.
		if(mb_xValue)
		iTween.RotateTo(this.gameObject, iTween.Hash("x",mf_swingValue, "speed",mf_speedValue, "delay",mf_delayValue, "easetype", iTween_easeType, "looptype", iTween_loopType, "islocal",mb_islocal));
		else if(mb_yValue)
		iTween.RotateTo(this.gameObject, iTween.Hash("y",mf_swingValue, "speed",mf_speedValue, "delay",mf_delayValue, "easetype", iTween_easeType, "looptype", iTween_loopType, "islocal",mb_islocal));
		else if(mb_zValue)
		iTween.RotateTo(this.gameObject, iTween.Hash("z",mf_swingValue, "speed",mf_speedValue, "delay",mf_delayValue, "easetype", iTween_easeType, "looptype", iTween_loopType, "islocal",mb_islocal));

	}
	public void MoveObject()
	{
		// MoveTo replaces all three axes, so the other two are passed their current values in the
		// same space. Example: local (2,1,5), y flag and 3 give a target of (2,3,5).
		Vector3 _start = mb_islocal ? this.transform.localPosition : this.transform.position;//unchanged axes in the space the move is in
		if(mb_xValue)
		iTween.MoveTo(this.gameObject, iTween.Hash("x",mf_moveToValue,"y", _start.y, "z", _start.z
			, "speed",mf_speedValue, "delay",mf_delayValue, "easetype", iTween_easeType, "looptype", iTween_loopType, "islocal",mb_islocal));
		else if(mb_yValue)
		iTween.MoveTo(this.gameObject, iTween.Hash("x", _start.x,"y",mf_moveToValue, "z", _start.z
			, "speed",mf_speedValue, "delay",mf_delayValue, "easetype", iTween_easeType, "looptype", iTween_loopType, "islocal",mb_islocal));
		else if(mb_zValue)
		iTween.MoveTo(this.gameObject, iTween.Hash("x", _start.x,"y", _start.y, "z",mf_moveToValue
			, "speed",mf_speedValue, "delay",mf_delayValue, "easetype", iTween_easeType, "looptype", iTween_loopType, "islocal",mb_islocal));
	}

	/// <summary>
	/// Stops every iTween on this object, including looping swings and moves.
	/// </summary>
	public void StopItween()
	{
		iTween.Stop(this.gameObject);
	}
}
