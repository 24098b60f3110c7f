/*
 * Each frame, aims at target and shortens the spring's y scale as pendulumAngle's rotation x
 * grows, so x 0.05 gives 0.25.
 */
using UnityEngine;

public class rear_suspensionAmmo : MonoBehaviour
{

    public Transform target;
    public Transform ammoSpring;
    public Transform pendulumAngle;

    // Update is called once per frame
    void Update()
    {

        transform.LookAt(target);

        ammoSpring.localScale = new Vector3(1f, 0.5f - pendulumAngle.localRotation.x * 5f, 1f);

    }
}
