/*
 * Runs one gameplay level: it builds a random track of platforms and hurdles, counts the level
 * clock down once a second, and drives the win, loss, revive and scene-loading flows. Start calls
 * SetGameVars before SetPlatforms because the track length is derived from the level read there. A
 * finished level goes through a delayed coroutine that pays coins, saves progress and nearly
 * freezes time. A loss may first offer one second try through a rewarded ad, whose completion
 * event calls SetReviveValue. FixedUpdate keeps lastplatform current so a revive can put the
 * player back on the track.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class GameHandler : MonoBehaviour
{

    [Header("UI-Objects")]
    public GameObject GameFinishPanel;                 // Prefab of the game finish pop-up 
    public GameObject GameOverPanel;
    public GameObject LevelRewardPanel;
    public GameObject PausePanel;
    public Text CompletionTime;              // Element to display time upon game completion                      
    public Button Pause;                      // Override this Prefab with the UI element to pause the game
    public Text GameTime;                    // Displays the current game time (always counting down)
    public Text Reward;


    /// <summary>
    /// Level time at the start; WaitFinish subtracts the remaining LevelTime from it to get the
    /// elapsed time.
    /// </summary>
    private float startedtime;                
    private float CompletedTime;

    /// <summary>
    /// LateUpdate divides rider's z position by the track distance and writes the result into
    /// imageFill as a progress bar.
    /// </summary>
    [SerializeField] private GameObject rider;
    [SerializeField] private Image imageFill;
    /// <summary>
    /// Origin of the downward raycast in FixedUpdate, and the object moved back onto the track by a
    /// revive.
    /// </summary>
    public GameObject _player;

    /// <summary>
    /// Set in Start and cleared by SetReviveValue, so each level load allows at most one revive.
    /// </summary>
    private bool SecondTryAvailable;
    /// <summary>
    /// Raised by ShowRewardedVideo and cleared by every Retry tick, so it only holds the offer open
    /// for the one tick after an ad starts.
    /// </summary>
    private bool revive;
    public Image ReviveFiller;
    public GameObject SecondTryPanel;

    /// <summary>
    /// Last non-trigger collider on the Psurface layer found below the player; SetReviveValue
    /// respawns the player on it, so until the raycast first hits it keeps its inspector value.
    /// </summary>
    [SerializeField] GameObject lastplatform;


    /// <summary>
    /// SetReviveValue clears its crashed flag and sets restartBike when the player is revived.
    /// </summary>
    public controlHub ctrlhub;
    public GameObject Character;


    /// <summary>
    /// Filled in by SetGameVars from GDKSettings for the GamePlay scene.
    /// </summary>
    [Header("Scene and ad vars")]
    private Scenes CurrentScene;
    private float FadeDuration;
    private AdTypes AdType;
    /// <summary>
    /// Passed to the interstitial shown on every third try at the end of a level.
    /// </summary>
    private int SequenceID;
    private bool EnableAd;

    [Header("Time vars")]
    public float LevelTime;      // Timer to decrement time from. Can be local
    private int minutes;                               // For internal time calcutations    
    private int seconds;





    /// <summary>
    /// Set by the first LoadMainMenu or LoadCurrentLevel call, so repeated button presses start
    /// only one scene load.
    /// </summary>
    [Header("scenevars")]
    private bool StartLoadNextScene;

    /// <summary>
    /// When true, scene loads go through the loading scene, with the real target stored in
    /// GameManager.NextSceneToLoad.
    /// </summary>
    public bool EnableLoadingScreen;
    public Scenes NextScene;

    
   
    /// <summary>
    /// SetPlatforms moves StartCollider to a fixed spot, and moves EndCollider and Flag to the end
    /// of the generated track.
    /// </summary>
    [Space] public GameObject StartCollider;
    public GameObject EndCollider;
    public GameObject Flag;
    /// <summary>
    /// SetPlatforms picks indices 0 to 4 from platform and 0 to 8 from hurdles, so the arrays need
    /// at least five and nine entries.
    /// </summary>
    public GameObject[] platform;
    public GameObject[] hurdles;


    /// <summary>
    /// Placed near the end of the track on about half of the level loads; picking it up sets
    /// collected.
    /// </summary>
    public GameObject Coin;

    [SerializeField] int _levelReward;



    /// <summary>
    /// Parent for every generated platform and hurdle.
    /// </summary>
    public Transform platformAndObstacles;
    Vector3 pos;
    /// <summary>
    /// Set by the coin trigger in startendscript; WaitFinish adds 100 coins to the reward when it
    /// is true.
    /// </summary>
    public bool collected;        
    int currentlvl;


    /// <summary>
    /// Track length along z, set by SetPlatforms and used as the divisor of the progress bar.
    /// </summary>
    float distance;        


    /// <summary>
    /// stdlvlDist is the track length per level and Gap the z spacing of platform slots;
    /// SetPlatforms overwrites intervals with the slot count derived from them.
    /// </summary>
    [SerializeField] float stdlvlDist;
    [SerializeField] int Gap;           
    [SerializeField] int intervals;                      

    /// <summary>
    /// retryCounter counts Retry ticks; gameOverRoutine is built in GameOver so that Retry can
    /// later start the same game-over sequence.
    /// </summary>
    int retryCounter;
    IEnumerator gameOverRoutine;





    /// <summary>
    /// Setting revive before the ad keeps the next Retry tick, which on Android comes once the ad
    /// has closed, from closing the revive panel; stopping coroutines halts a pending game-over
    /// sequence.
    /// </summary>
    public void ShowRewardedVideo()
    {
        revive = true;
        StopAllCoroutines();
        BrireLio.EasyMonetizer.EasyMonetizer.Instance.ShowRewardedVideoAd();
    } 




    /// <summary>
    /// Subscribes to the static completion event so a finished rewarded ad revives the player;
    /// OnDisable removes the handler so a disabled or destroyed handler is not called.
    /// </summary>
    private void OnEnable()
    {
        BrireLio.EasyMonetizer.EasyMonetizer.OnRewardedVideoCompleted += SetReviveValue;
    }

    private void OnDisable()
    {
        BrireLio.EasyMonetizer.EasyMonetizer.OnRewardedVideoCompleted -= SetReviveValue;
    }


    /// <summary>
    /// Casts 3 units downward relative to this object's orientation, starting at the player's
    /// position; turning forward 90 degrees about the right axis points it down. Hits on trigger
    /// colliders or on the player itself are ignored.
    /// </summary>
    void FixedUpdate()
    {
        Vector3 top = _player.transform.position;
        RaycastHit hit;
        if (Physics.Raycast(top, Quaternion.AngleAxis(90, transform.right) * transform.forward, out hit, 3f, 1 << LayerMask.NameToLayer("Psurface")) && !hit.collider.isTrigger && hit.transform != _player.transform)
        {
            lastplatform = hit.collider.gameObject;
        }
    }

    // Use this for initialization
    void Start()
    {
        SecondTryAvailable = true;
        revive = false;
        // Tries grows on every level load; the result coroutines show an interstitial when it is a
        // multiple of 3.
        GameManager.Instance.Tries++;
        // SetGameVars must run first because it sets currentlvl, which SetPlatforms uses for the
        // track length.
        SetGameVars();

        SetPlatforms();
        GameManager.Instance.CurrentGameState = GameState.None;
        // First tick after 2 seconds, then one per second of scaled time.
        InvokeRepeating("GameTimer", 2, 1);

    }


    public void SetGameOnPause()
    {
        ButtonPressedSFX();
        GameManager.Instance.PauseTimer();
        PausePanel.SetActive(true);
        // Slows time to 1% instead of stopping it, so scaled-time timers such as GameTimer tick a
        // hundred times slower while the panel is open.
        Time.timeScale = 0.01f;
        Pause.gameObject.SetActive(false);

        AdsManager.ShowAdvertisement(2, CurrentScene.ToString());
    }

    
    public void ResumeGame()
    {
        ButtonPressedSFX();
        // Restores the normal time scale that SetGameOnPause lowered.
        Time.timeScale = 1;
        GameManager.Instance.ResumeTimer();
        PausePanel.SetActive(false);

        Pause.gameObject.SetActive(true);
    }


    void ButtonPressedSFX()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }
    

    void LateUpdate()
    {
            // Fraction of the track covered; for example, z 300 on a 600-unit track fills half the
            // bar.
            imageFill.fillAmount = rider.transform.position.z / distance;
    }



    void SetGameVars()
    {
        GameManager.Instance.InitializeGC();
        GameManager.Instance.InitializeGame();


        // The level comes from saved data, so every load plays the saved level rather than
        // GameManager's previous CurrentLevel.
        GameManager.Instance.CurrentLevel = SaveData.Instance.Level;

        currentlvl = GameManager.Instance.CurrentLevel;
        LevelTime = 60 + currentlvl*5;
        startedtime = LevelTime;

        // Time scale is global and can still be low from a previous pause or result screen.
        Time.timeScale = 1;
        AdsManager.HideBanner();
        GameManager.Instance.CurrentGameState = GameState.None;

        CurrentScene = Scenes.GamePlay;
        FadeDuration = GDKSettings.GetFadeDuration();

        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);

        AdsManager.SceneLoadEvent(CurrentScene.ToString());
    }

    /// <summary>
    /// Lays the track as intervals slots, Gap units apart along z. Each slot gets one platform
    /// whose height wanders by up to one unit from the previous slot and whose z is usually shifted
    /// back by 0 or 1. The first and last slots are handled specially. Every middle slot picks one
    /// of five platforms with equal chance and drops one hurdle on it, in a z range that depends on
    /// the platform.
    /// </summary>
    void SetPlatforms()
    {
        //Fixed first platform
        StartCollider.transform.position = new Vector3(-1, 1.5f, 0);

        //first platform selection flag as per the previous platform
        int prev_platform = 0, random_platform;


        //platform deviation level if the height or z-axis
        float deviation = 0;


        // Starts at the origin, so the first platform's height falls between -1 and 1.
        Vector3 spawnpoint = Vector3.zero;


        //Map length settings
        distance = stdlvlDist * currentlvl;
        // Example: stdlvlDist 100 at level 15 gives 1500, which is capped to 1200.
        if (distance >= 1200)
            distance = 1200;
        // Truncating division: 1200 / 20 gives 60 slots at z 0 to 1180. With a single interval the
        // slot is both first and last and gets two platforms; with none, no track or end point is
        // placed.
        intervals = (int)(distance / Gap);




        //Loop to set the platforms as per the conditions present in the loop
        for (int i = 0; i < intervals; i++)
        {

            //condition to spawn the starting and ending platforms
            if (i == 0 || i == (intervals - 1))
            {
                // Integer Random.Range excludes the upper bound, so this is 0 to 2; only the first
                // slot uses it, because the last always uses platform[0].
                random_platform = Random.Range(0, 3);
                // Integer overload again, so deviation is -1 or 0.
                deviation = Random.Range(-1, 1);


                // indicator to spawn the slpecial pre-defined higher ground to start and end the map
                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                if (i == 0)
                {
                    Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                }
                if (i == (intervals - 1))
                {
                    GameObject CurrentPlatform = Instantiate(platform[0], spawnpoint, Quaternion.identity, platformAndObstacles);

                    // placing the end  point and check point
                    EndCollider.transform.position = new Vector3(0, CurrentPlatform.transform.position.y, distance - .5f);
                    Flag.SetActive(true);
                    Flag.transform.position = EndCollider.transform.position + new Vector3(0, 1.25f, deviation);


                    // Integer range 0 to 1, so the coin appears on about half of the loads, one
                    // unit above and five units before the end trigger, and outside
                    // platformAndObstacles.
                    int rand = Random.Range(0, 2);
                    if (rand == 1)
                    {
                        Instantiate(Coin, EndCollider.transform.position - new Vector3(0, -1, 5), Quaternion.identity, null);

                    }
                }


            }

            else
            {
                //random chooser of the platforms with their probabilities
                random_platform = Random.Range(0, 5);
                // Each of the five values is equally likely. Every outer case places its platform
                // the same way whatever prev_platform is, except index 3 following index 2.
                switch (random_platform)
                {                                                  
                    //platform 1---------------------------------------------------------------------------------------------
                    case 0:
                        // All five prev_platform branches here are identical: height within one
                        // unit of the last slot, z shifted back by 0 or 1.
                        switch (prev_platform)
                        {
                            case 0:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 1:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 2:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 3:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 4:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                        }                        
                        // Float range: with deviation -1 the hurdle lands between 3 and 18 units
                        // past the platform's spawn point.
                        Instantiate(hurdles[Random.Range(0, 9)], new Vector3(0, spawnpoint.y, Random.Range(2f + spawnpoint.z - deviation, spawnpoint.z + 18)), Quaternion.identity, platformAndObstacles);
                        break;



                    //platform 2---------------------------------------------------------------------------------------------
                    case 1:
                        // As for index 0, the prev_platform branches do not differ.
                        switch (prev_platform)
                        {
                            case 0:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 1:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 2:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 3:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 4:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                        }

                        // Half the time the hurdle goes near the platform's start, 2 minus
                        // deviation to 4 units in; otherwise it goes 16 to 18 units in.
                        int spawner = Random.Range(0, 2);
                        if (spawner == 0)
                        {
                            Instantiate(hurdles[Random.Range(0, 9)], new Vector3(0, spawnpoint.y, Random.Range(spawnpoint.z - deviation + 2, spawnpoint.z + 4)), Quaternion.identity, platformAndObstacles);
                        }
                        else
                        {
                            Instantiate(hurdles[Random.Range(0, 9)], new Vector3(0, spawnpoint.y, Random.Range(spawnpoint.z + 16, spawnpoint.z + 18)), Quaternion.identity, platformAndObstacles);
                        }
                        
                        break;


                    //platform 3---------------------------------------------------------------------------------------------
                    case 2:
                        switch (prev_platform)
                        {
                            case 0:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 1:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 2:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 3:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 4:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                        }
                        // The hurdle lands between 2 minus deviation and 15 units past the spawn
                        // point.
                        Instantiate(hurdles[Random.Range(0, 9)], new Vector3(0, spawnpoint.y, Random.Range(spawnpoint.z - deviation + 2, spawnpoint.z + 15)), Quaternion.identity, platformAndObstacles);
                        break;



                    //platform 4---------------------------------------------------------------------------------------------
                    case 3:
                        // This platform may drop a full unit but rise at most a quarter unit.
                        switch (prev_platform)
                        {
                            case 0:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 0.25f), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 1:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 0.25f), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 2:
                                // After index 2 it keeps the same height and moves one unit
                                // forward instead.
                                deviation = 1;
                                spawnpoint = new Vector3(0, spawnpoint.y, (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 3:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 0.25f), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 4:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 0.25f), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                        }
                        // The hurdle lands between 6 minus deviation and 14 units in.
                        Instantiate(hurdles[Random.Range(0, 9)], new Vector3(0, spawnpoint.y, Random.Range(spawnpoint.z - deviation + 6, spawnpoint.z + 14)), Quaternion.identity, platformAndObstacles);
                        break;



                    //platform 5---------------------------------------------------------------------------------------------
                    case 4:
                        switch (prev_platform)
                        {
                            case 0:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 1:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 2:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 3:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                            case 4:
                                deviation = Random.Range(-1, 1);
                                spawnpoint = new Vector3(0, Random.Range(spawnpoint.y - 1, spawnpoint.y + 1), (i * Gap + deviation));
                                Instantiate(platform[random_platform], spawnpoint, Quaternion.identity, platformAndObstacles);
                                break;
                        }

                        // Half the time the hurdle goes near the start, 2 minus deviation to 5
                        // units in; otherwise it goes 15 to 18 units in.
                        int spawner1 = Random.Range(0, 2);
                        if(spawner1==0)
                        {
                            Instantiate(hurdles[Random.Range(0, 9)], new Vector3(0, spawnpoint.y, Random.Range(spawnpoint.z - deviation + 2, spawnpoint.z + 5)), Quaternion.identity, platformAndObstacles);                            
                        }
                        else
                        {
                            Instantiate(hurdles[Random.Range(0, 9)], new Vector3(0, spawnpoint.y, Random.Range(spawnpoint.z + 15, spawnpoint.z + 18)), Quaternion.identity, platformAndObstacles);
                        }

                        break;
                }
            }
            // Only index 3 reads this in the next slot; after the first slot it holds the 0 to 2
            // pick.
            prev_platform = random_platform;
        }
    }


    public void GameComplete()
    {
        // The result panels appear after 2 seconds of scaled time.
        StartCoroutine(WaitFinish(2));
    }

    public void GameOver()
    {

        GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelFailed);

        // Built without being started, so either the else branch below or a later Retry tick can
        // run the sequence.
        gameOverRoutine = WaitOver(1f);
        retryCounter = 0;

        // A second try is offered only if none was used in this load and an ad is ready.
        if (SecondTryAvailable && BrireLio.EasyMonetizer.EasyMonetizer.Instance.IsRewardedVideoAvailable())
        {
            SecondTryPanel.SetActive(true);
            // First tick after half a second, then one per second.
            InvokeRepeating("Retry", 0.5f, 1f);
        }
        else
        {
            SecondTryPanel.SetActive(false);
            StartCoroutine(gameOverRoutine);
        }

    }

    void Retry()
    {
        // Six one-second ticks close the offer. A started ad holds it for one more tick, so an ad
        // closed without its reward lets the offer lapse.
        if (retryCounter >= 6 && !revive)
        {
            // Cancels every Invoke on this component, GameTimer included, so the clock stops while
            // the game-over screen shows.
            CancelInvoke();
            revive = false;
            SecondTryPanel.SetActive(false);
            StartCoroutine(gameOverRoutine);
        }
        else
        {
            revive = false;
            retryCounter++;
            // For example, after 3 ticks the filler is half full.
            ReviveFiller.fillAmount = retryCounter / 6f;
        }
    }



    public void SetReviveValue()
    {
        // Stops the pending game-over sequence and, with CancelInvoke, both Retry and GameTimer;
        // the timer is then restarted and counts on from the remaining LevelTime.
        StopAllCoroutines();
        CancelInvoke();
        InvokeRepeating("GameTimer", 2, 1);
        GameManager.Instance.CurrentGameState = GameState.None;
        // Puts the player, upright, one unit above and one unit ahead of the last platform it
        // stood on.
        _player.transform.position = new Vector3(lastplatform.transform.position.x, lastplatform.transform.position.y+1, lastplatform.transform.position.z+1);
        _player.transform.rotation = Quaternion.identity;
        Time.timeScale = 1;
        SecondTryAvailable = false;
        SecondTryPanel.SetActive(false);
        ctrlhub.crashed = false;
        ctrlhub.restartBike = true;
        Character.SetActive(true);

    }



    IEnumerator WaitFinish(float time)
    {
        // Stops GameTimer so LevelTime holds the time left at the finish.
        CancelInvoke();
        GDK_SFXController.Instance.PlaySingleSFX(SoundType.LevelComplete);

        yield return new WaitForSeconds(time);
        // Example: level 4 starts at 80 seconds; finishing with 17 left gives 63 seconds, shown as
        // 01:03.
        CompletedTime = startedtime - LevelTime;
        int min = (int)(CompletedTime / 60);
        int sec = (int)(CompletedTime % 60);

        // At level 4 the reward is 140 coins with the coin collected and 40 without.
        if (collected)
        {
            _levelReward = currentlvl * 10 + 100;
        }
        else
        {
            _levelReward = currentlvl * 10;
        }
        SaveData.Instance.Coins = SaveData.Instance.Coins + _levelReward;
        Reward.text = _levelReward.ToString();
        LevelRewardPanel.SetActive(true);

        // Shows the elapsed time worked out above.
        string currentTime = string.Format("{0:00}:{1:00}", min, sec);
        CompletionTime.text = currentTime;
        GameManager.Instance.CurrentGameState = GameState.GameWin;
        GameFinishPanel.SetActive(true);

        // The saved level advances only while it still equals the level just played; CurrentLevel
        // advances either way.
        if (currentlvl == SaveData.Instance.Level)
        {
            SaveData.Instance.Level = SaveData.Instance.Level + 1;
        }
        GameManager.Instance.CurrentLevel = GameManager.Instance.CurrentLevel + 1;
        GDK_SaveLoad.SaveProgress();
        AdsManager.LevelCompletedEvent(currentlvl);

        // Near-freezes the game behind the result panels; LoadMainMenu and LoadCurrentLevel
        // restore the time scale.
        Time.timeScale = .001f;

        // Every third try shows an interstitial and restarts the count; WaitOver shows one on the
        // same rule but leaves Tries unchanged.
        if (GameManager.Instance.Tries % 3 == 0)
        {
            AdsManager.ShowAdvertisement(SequenceID, CurrentScene.ToString());
            GameManager.Instance.Tries = 0;
        }
    }



    IEnumerator WaitOver(float time)
    {


        // Set before the wait so GameTimer stops counting down during the delay.
        GameManager.Instance.CurrentGameState = GameState.GameLoose;
        yield return new WaitForSeconds(time);

        Reward.text = "0";
        CompletionTime.text = "--:--";
        LevelRewardPanel.SetActive(true);
        GameOverPanel.SetActive(true);
        // Stops GameTimer and any remaining Retry ticks.
        this.CancelInvoke();
        Time.timeScale = .001f;
        AdsManager.LevelFailedEvent(currentlvl);


        if (GameManager.Instance.Tries % 3 == 0)
        {
            AdsManager.ShowAdvertisement(SequenceID, CurrentScene.ToString());
        }

    }



    /// <summary>
    /// This is the timer which counts down the game seconds (displayed as seconds on the GameTime Text)
    /// </summary>
    void GameTimer()
    {
        // Skips the tick while the game is paused or lost.
        if (!GameManager.Instance.CurrentGameState.Equals(GameState.GamePaused) &&
            !GameManager.Instance.CurrentGameState.Equals(GameState.GamePaused) &&
            !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
        {
            // Example: 75 seconds left becomes 74 and shows as 01:14.
            if (LevelTime >= 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
            {
                LevelTime--;
            }
            minutes = (int)(LevelTime / 60);
            seconds = (int)(LevelTime % 60);

            string currentTime = string.Format("{0:00}:{1:00}", minutes, seconds);

            GameTime.text = currentTime;

            // During the last 15 seconds the clock turns red and a countdown sound plays on each
            // tick.
            if (LevelTime <= 15 && LevelTime > 0)
            {
                GameTime.color = Color.red;
                if (GameManager.Instance.IsSFXControllerAvailable())
                {
                    GDK_SFXController.Instance.PlaySingleSFX(SoundType.CountDown);
                }
            }

            else if (LevelTime == 0 && !GameManager.Instance.CurrentGameState.Equals(GameState.GameLoose))
            {
                var gameMode = GameManager.Instance.CurrentGameMode;
                switch (gameMode)
                {
                    case GameMode.TimeLimit:
                        GameManager.Instance.GameLoose();
                        break;

                    case GameMode.MovesLimit:
                        break;

                    default:
                        break;
                }
            }
        }

    }
    #region LoadLevels

    /// <summary>
    /// Loads the main menu
    /// </summary>
    public void LoadMainMenu()
    {
        if (!StartLoadNextScene)
        {
            StopAllCoroutines();
            // Restores normal time, which the pause and result screens lower.
            Time.timeScale = 1;
            ButtonPressedSFX();
            StartLoadNextScene = true;
            // If we use the Loading screen this will be turn off we will use instead a scene like the Intro Scene
            if (EnableLoadingScreen)
            {
                // The target is stored and the loading scene is loaded in its place.
                GameManager.Instance.NextSceneToLoad = Scenes.MainMenu;
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
            }
            else
            {
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.MainMenu.ToString()).FadeOut(FadeDuration);
            }
        }
    }


    /// <summary>
    /// Loads the current level
    /// </summary>
    public void LoadCurrentLevel()
    {
        if (!StartLoadNextScene)
        {
            StopAllCoroutines();
            Time.timeScale = 1;
            ButtonPressedSFX();
            StartLoadNextScene = true;
            // If we use the Loading screen this will be turn off we will use instead a scene like the Intro Scene
            if (EnableLoadingScreen)
            {
                // Reloads the gameplay scene through the loading scene when that is enabled, or
                // the active scene directly otherwise.
                GameManager.Instance.NextSceneToLoad = CurrentScene;
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
            }
            else
            {
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(SceneManager.GetActiveScene().name).FadeOut(FadeDuration);
            }
        }
    }
    #endregion
}
