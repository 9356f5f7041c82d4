using UnityEngine;
//----------------PURPOSE--------------
//TO SMOOTHEN OUT THE CAMERA WITH CHARACTER AS IT MOVES UP AND DOWN AND LEFT AND RIGHT
//-------------------------------------

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]

public class SmoothFollowCSharp : MonoBehaviour
{

	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	//LateUpdated
	//Because of this, even if Time.deltaTime congregates to .125 the camera won't progress better than character irregularites etc.
	//the input control from player in terms of movement DIRECT CHARACTER THIS IS WHY THE CHANGES ARE BEING SHOWN ON CAMERA OTHERWISE IF AN OVERALL PROGRESSION OF EVERYTHING TO BE INVOVL THEN IT SHOULD ALL BE IN UPDATED
	void LateUpdate()
	{
		// Early out if we don't have a target
		if (!target) return;

		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt(target);
	}
}
