using UnityEngine;

public class toMainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// GetKeyDown is true only on the press frame, so the scene loads once.
		if(Input.GetKeyDown(KeyCode.Escape)){

            Application.LoadLevel(Scenes.MainMenu.ToString());

        }

	}

}
