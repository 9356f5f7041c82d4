/*
 * Reads the attached camera in Start and only logs when its aspect exactly equals 4:3.
 */
using UnityEngine;

public class ModelScalingToResolution : MonoBehaviour {

	public Camera _camera;
	public Transform mt_costumeModel;
	

	// Use this for initialization
	void Start () {
		_camera =gameObject.GetComponent<Camera>();
		float _aspect = 4f / 3f;//1024 /768; 
		if (_camera.aspect == _aspect) {
			Debug.Log ("4:3");

				
		}
	}
}//END_CLASS
