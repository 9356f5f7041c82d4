/*
 * Drives a menu panel's pop-in and pop-out with iTween coroutines. Entry hides the children and
 * background at zero scale, lifts the title, and fades the overlay alpha up through OnChnageVal.
 * It then springs the background, title and children back in a staggered order. Exit runs the same
 * steps in reverse and deactivates the object, so OnEnable must cache the title positions before
 * either coroutine runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuPopUpEffect : MonoBehaviour {

	public Image _BG;
	public Image _Title;
	public Image _TransparentImg;

	/// <summary>
	/// Each entry is dereferenced without a check, so every slot must be assigned; the array order
	/// is the pop-in order, reversed on exit.
	/// </summary>
	public GameObject[] _PopUpAnimation;

	Vector3 _titleStartPos;
	Vector3 _titleOriginalPos;
	
	Color _col;

	// Use this for initialization
	void Start () {
	
	}
	void OnEnable()
	{			
		// Positions are cached only on the first enable that has a title. Exit leaves the title at
		// the raised spot, so reading it again later would treat that spot as the rest position. A
		// rest position of (0,100,0) gives a start of (0,400,0).
		if (_titleStartPos == Vector3.zero) 
		{
			if (_Title != null)
			{
				_titleOriginalPos = _Title.transform.localPosition;
				_titleStartPos = _titleOriginalPos + new Vector3(0, 300,0);
			}
		}
		if (_TransparentImg)
			_col = _TransparentImg.color;
	}

	public IEnumerator OnEntryAnimation(float delayTime = .01f)
	{
		Debug.Log("UI in called");
		for (int i = 0; i < _PopUpAnimation.Length; i++) 
		{
			GameObject _obj = _PopUpAnimation[i];
			_obj.transform.localScale = Vector3.zero;
		}
		if (_BG != null)
			_BG.transform.localScale = Vector3.zero;
		if (_Title != null)
			_Title.transform.localPosition = _titleStartPos;

		if (_TransparentImg) 
		{		
			// Runs alongside the steps below, calling OnChnageVal with alpha going from 0 to 0.5
			// over 0.5 seconds.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", .5f, "time", .5f, "easetype", iTween.EaseType.linear, "onupdate", "OnChnageVal", "onupdatetarget", gameObject));
		}
		yield return new WaitForSeconds(delayTime);
		yield return new WaitForSeconds(.1f);

		if (_BG != null) 
		{
			iTween.ScaleTo (_BG.gameObject, iTween.Hash ("scale",Vector3.one, "time",.5f, "delay",0f, "easetype",iTween.EaseType.spring, "islocal",true));
			// Waits only 0.35 of the 0.5 second tween, so the title starts moving before the
			// background settles.
			yield return new WaitForSeconds (.35f);
		}
		if (_Title != null) 
		{
			iTween.MoveTo (_Title.gameObject, iTween.Hash ("position",_titleOriginalPos, "time",.5f, "delay",0f, "easetype",iTween.EaseType.easeOutSine, "islocal",true));
			yield return new WaitForSeconds (.35f);
		}
		
		for (int i = 0; i < _PopUpAnimation.Length; i++) 
		{
			GameObject _obj = _PopUpAnimation[i];
			iTween.ScaleTo (_obj, iTween.Hash ("scale",Vector3.one, "time",.8f, "easetype",iTween.EaseType.spring, "islocal",true));
			yield return new WaitForSeconds (.2f);
		}

		yield return new WaitForSeconds (.1f);


		// Only a buffer state is advanced to Menu; any other state is left alone.
		if (StaticVariables.enum_uiState == e_MENU_STATE.buffer) {
			StaticVariables.enum_uiState = e_MENU_STATE.Menu;
		}
		
	}
	/// <summary>
	/// iTween finds this method by name through its onupdate string, so renaming it quietly breaks
	/// both fades.
	/// </summary>
	public void OnChnageVal(float val)
	{
		_col.a = val;
		_TransparentImg.color = _col;
	}

	public IEnumerator OnExitAnimation()
	{
		for (int i = _PopUpAnimation.Length -1; i >= 0; i--) 
		{
			GameObject _obj = _PopUpAnimation[i];
			iTween.ScaleTo (_obj, iTween.Hash ("scale",Vector3.zero, "time",.2f, "easetype",iTween.EaseType.linear, "islocal",true));
			yield return new WaitForSeconds (.1f);
		}
		if (_Title != null) 
		{
			iTween.MoveTo (_Title.gameObject, iTween.Hash ("position",_titleStartPos, "time",.1f, "delay",0f, "easetype",iTween.EaseType.linear, "islocal",true));
			yield return new WaitForSeconds (.05f);
		}

		if (_BG != null) 
		{
			iTween.ScaleTo (_BG.gameObject, iTween.Hash ("scale",Vector3.zero, "time",.1f, "delay",0f, "easetype",iTween.EaseType.linear, "islocal",true));
			yield return new WaitForSeconds (.05f);
		}

		if (_TransparentImg) 
		{
			iTween.ValueTo (gameObject, iTween.Hash ("from", .5f, "to", 0f, "time", .1f, "easetype", iTween.EaseType.linear, "onupdate", "OnChnageVal", "onupdatetarget", gameObject));
		}

		yield return new WaitForSeconds (.1f);

		gameObject.SetActive (false);
	}

}
