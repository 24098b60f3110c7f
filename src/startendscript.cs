/*
 * Ends the level as lost when ctrlhub reports a crash, unless it is already won or lost. Handles
 * the triggers this object enters: Start and End switch off their BoxCollider so they fire once,
 * End completes the objective, and the coin sets GameHandler's reward bonus.
 */
using UnityEngine;

public class startendscript : MonoBehaviour
{
    GameHandler GH;
    public controlHub ctrlhub;

    // Use this for initialization
    void Start()
    {
        GH = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameHandler>();
    }

    private void Update()
    {
        
            if(ctrlhub.crashed)
            {
                if (GameManager.Instance.CurrentGameState != GameState.GameWin && GameManager.Instance.CurrentGameState != GameState.GameLoose)
                {
                    GameManager.Instance.GameLoose(0);
                    // Clearing the flag stops the loss from firing again on the next frame.
                    ctrlhub.crashed = false;
                }
            }
    }




    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Start"))
        {
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        if (other.gameObject.CompareTag("Coin"))
        {
            GH.collected = true;
            other.gameObject.SetActive(false);
        }

        if (other.gameObject.CompareTag("End"))
        {
            GameManager.Instance.ObjectiveComplete();
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
