/*
 * Makes the camera follow the player at the offset it had at start.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour 
{
	public GameObject player;		
	private Vector3 offset;			

	void Start ()
	{
		offset = transform.position - player.transform.position;
	}

	void LateUpdate ()
	{
		transform.position = player.transform.position + offset;
	}
}
