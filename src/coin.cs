using UnityEngine;

public class coin : MonoBehaviour
{

    // Update is called once per frame
    void LateUpdate()
    {

        // Multiplying by deltaTime keeps the spin at 40 degrees per second at any frame rate.
        transform.Rotate(0f, 40f * Time.deltaTime, 0f);

    }
}
