using UnityEngine;

/// <summary>
/// Breaks this piece loose on hitting an obstacle or the ground, making it fall freely.
/// </summary>
public class childscript : MonoBehaviour {

    public GameObject Parent;
    bool dead;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Obstacle") || other.gameObject.CompareTag("Ground"))
        {
            childdead();
        }
    }

    void childdead()
    {
        // The dead flag means a second hit never adds another Rigidbody or schedules another
        // destroy.
        if (dead)
        {
            return;
        }

        dead = true;
        transform.SetParent(null);              //dettaches child from the parent object making it independent
        gameObject.AddComponent<Rigidbody>();   //adds a rigidbody component returning the child to original
        Destroy(Parent, 5f);                    //destroys the Parent object after 5 seconds
    }
}
