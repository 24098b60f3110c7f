/*
 * Each frame, moves this object toward Rider's position plus offset, at most followspeed units per
 * second.
 */
using UnityEngine;

public class CameraMovment : MonoBehaviour
{
	private void Update()
	{
		// MoveTowards never overshoots, so the object settles exactly on the target.
		base.transform.position = Vector3.MoveTowards(base.transform.position, this.Rider.transform.position + this.offset, this.followspeed * Time.deltaTime);
	}

	public GameObject Rider;

	public Vector3 offset;

	public float followspeed;
}
