using UnityEngine;

public class CameraMovement : MonoBehaviour
{
	// The speed with which the camera will be following.
	public float speed = 1f;
    /// <summary>
    /// World-space offset captured once in Awake, so the camera keeps that relative framing.
    /// </summary>
    private Vector3 offset;             // The initial offset from the player.
    private Transform player;


	void Awake()
	{
		// Find the player
        player = GameObject.FindGameObjectWithTag(Tags.player).transform;

		// Calculate the initial offset.
        offset = transform.position - player.position;
	}
	
	
	void FixedUpdate ()
	{
		// Create a postion the camera is aiming for based on the offset from the target.
        Vector3 targetCamPos = player.position + offset;

		// Smoothly interpolate between the camera's current position and it's target position.
        transform.position = Vector3.Lerp(transform.position, targetCamPos, speed * Time.deltaTime);
	}
}
