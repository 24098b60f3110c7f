/*
 * Turns tilt, keyboard and on-screen button input into values on a sibling controlHub that drives
 * the bike. Start picks tilt or button steering, and Update copies the tilt and the R and
 * right-Control keys into it each frame. Update also counts how long canJump stays false and,
 * after four seconds, asks GameManager for a loss one time. The button handlers set or clear the
 * brake, throttle and steering, and the jump methods push the bike's rigidbody upward.
 */
using UnityEngine;

public class keyboardControls : MonoBehaviour {


    public bool isAccelerometer;
    public GameObject RightLeftControl;
    controlHub outsideControls;
    public GameObject bikeplayer;
    public Animator anim;

    float time;
    bool levelOverCalled;
    

    // Use this for initialization
    void Start() {
        // controlHub must be on the same GameObject, because every later method writes to it
        // without a null check.
        outsideControls = GetComponent<controlHub>();
        if (isAccelerometer)
        {
            AccelerometerControlOn();
    
        }
        else
        {
            AccelerometerControlOff();
        }
        time = 0;
    }

    void CallLevelOver()
    {

       
        // Skips the loss if the game is already won or lost, so a late timeout cannot replace that
        // result.
        if (GameManager.Instance.CurrentGameState != GameState.GameWin && GameManager.Instance.CurrentGameState != GameState.GameLoose)
        {

            GameManager.Instance.GameLoose(0); //Gameloose

        }
    }

    // Update is called once per frame
    void Update() {


        if (!outsideControls.canJump){
            
            // For example, with canJump false at 60 fps, time reaches 4 after about 240 frames,
            // and a single frame with canJump true resets it to zero.
            if(time >= 4f)
            {

                // The levelOverCalled latch makes CallLevelOver fire only once per scene.
                if (levelOverCalled == false)
                {
                    CallLevelOver();
                    levelOverCalled = true;
                }

            }

            else
            {

                time += Time.deltaTime;

            }

        }

        else
        {

            time = 0;

        }

        if (isAccelerometer)
        {

            // Tilt overwrites Horizontal every frame, so the left and right buttons have no
            // lasting effect while tilt steering is on.
            outsideControls.Horizontal = Input.acceleration.x;

        }

        if (Input.GetKey(KeyCode.R))
        {

            // These flags are true only while the key is held and are cleared on the first frame
            // after release.
            outsideControls.restartBike = true;

        }

        else
        {

            outsideControls.restartBike = false;

        }

        if (Input.GetKey(KeyCode.RightControl))
        {

            outsideControls.fullRestartBike = true;

        }

        else
        {

            outsideControls.fullRestartBike = false;

        }



    }

    public void BreakBtnDown()
    {

        outsideControls.rearBrakeOn = true;

    }

    public void BreakBtnUp()
    {

        outsideControls.rearBrakeOn = false;
    }

    public void AccelrationBtnDown(bool wheelie)
    {
        if (!wheelie)
        {
            outsideControls.Vertical = 0.8992806f;
        }
        else
        {
            // The wheelie press sets a higher throttle than the plain press.
            outsideControls.Vertical = 1.112f;
        }

    }

    public void AccelrationBtnUp()
    {

        outsideControls.Vertical = 0;
    }

    public void LeftBtnDown()
    {

        outsideControls.Horizontal = -1;

    }

    public void TurnBtnUp()
    {

        outsideControls.Horizontal = 0;

    }

    public void RightBtnDown()
    {

        outsideControls.Horizontal = 1;


    }

    public void AccelerometerControlOn()
    {

        isAccelerometer = true;
        // Hides the on-screen steering buttons while tilt steers.
        RightLeftControl.SetActive(false);

    }

    public void AccelerometerControlOff()
    {

        isAccelerometer = false;
        RightLeftControl.SetActive(true);
    }

    public void Jump()
    {

        if (outsideControls.canJump)
        {

            anim.SetTrigger("bunnyHop");
            bikeplayer.GetComponent<Rigidbody>().AddForce(Vector3.up * 60000f);

        }

    }

    public void DoubleJump()
    {

        if (outsideControls.canJump)
        {

            anim.SetTrigger("bunnyHop");
            // Two pushes in the same call add 90000 upward in total, against 60000 in Jump.
            bikeplayer.GetComponent<Rigidbody>().AddForce(Vector3.up * 45000f);
            bikeplayer.GetComponent<Rigidbody>().AddForce(Vector3.up * 45000f);
        }

    }

}
