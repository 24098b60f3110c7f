using UnityEngine;

/// <summary>
/// Inputs of the bike, written by keyboardControls and read by the bike's physics. The physics
/// sets canJump and crashed.
/// </summary>
public class controlHub : MonoBehaviour {
    public float Horizontal;
    public float Vertical;

    public bool rearBrakeOn;
    public bool restartBike;
    public bool fullRestartBike;

    public bool canJump;
    public bool crashed;
}
