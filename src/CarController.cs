/*
 * Drives a four- or six-wheeled vehicle from on-screen pads. While the game is running, each
 * Update reads the mouse in the editors or touches elsewhere and raycasts from hcamera onto the
 * gas, brake, gear, joystick and horn objects. Hits become the apply_gas and apply_brakes flags
 * and gear toggles. The flags then set power or brake, which is written to the WheelColliders on
 * wheels, and the tyre meshes are spun from each collider's rpm. Start must have run, since it
 * creates the engine audio sources and places the pads. Pause, SoundStop and isGameStarted let
 * other scripts freeze input and torque.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

    /// <summary>
    /// Each element must carry a WheelCollider, which GetCollider looks up by index: 0 and 1 are
    /// steered, 2 and 3 are always driven, and 4 and 5 are read only when isGameHasMoreTires is
    /// set.
    /// </summary>
    public Transform[] wheels;
    /// <summary>
    /// Front wheel visuals whose yaw is set every active frame from the collider steer angle or the
    /// accelerometer.
    /// </summary>
    public Transform[] frdisks;
    /// <summary>
    /// Wheel meshes spun about local x from the matching collider's rpm, so index n here must pair
    /// with wheels[n].
    /// </summary>
    public Transform[] tyre;
    GameObject car;
    /// <summary>
    /// Reapplied to the rigidbody on every active frame, not just in Start, so a runtime change
    /// takes effect on the next frame.
    /// </summary>
    public Vector3 Center_of_Mass;
    /// <summary>
    /// Overwritten with Center_of_Mass each frame before the braking branch reads it, so braking
    /// uses the same centre of mass.
    /// </summary>
    public Vector3 Center_of_Mass_Break;
    /// <summary>
    /// Multiplies the plus or minus 0.6 throttle. Touching a "rot" collider sets it to 90 and
    /// leaving sets it to 30, so forward gas gives 0.6 × 30 = 18 or 0.6 × 90 = 54 motor torque.
    /// </summary>
    public float enginePower;
    public float power;
    public float brake;
    /// <summary>
    /// Written straight to both front colliders every active frame, and nothing in this class
    /// changes it.
    /// </summary>
    public float steer;
    public float maxSteer = 30f;
    public float divider = 30f;
    public float forceStrength;
    float yamount;
    /// <summary>
    /// isForwardGear gives the sign of power and flips on each gear-pad press. isjoystickup only
    /// picks the joystick sprite.
    /// </summary>
    public bool isForwardGear,  isjoystickup;
    private int keypressed;
    public GameObject GasPad, BreakPad, GearPad, joystick,timeTextMesh;
    public GameObject excavatorinsand, sandindumper;
    public Sprite gearForward, gearReverse,joyForward,joyReverse;
    public GameObject excavatorbody;
    public Camera hcamera;
    bool front;

    bool back;
    private bool apply_gas;
    /// <summary>
    /// Static, so every CarController instance reads and writes this one value.
    /// </summary>
    public static bool apply_brakes;
    private bool isPaused;
    bool animat;
    CarController carscript;
    Vector3 v3StartRot;
    Vector2 v2Axis;
    float fStartAngle;
    bool flag;

    private Vector2 lastMousePosition;
    public float totalRotation;
    private bool reachedMaxRotation = false;
    private bool isMouseUp = true;
    private bool isCollisionEnable = true;
    RuntimePlatform platform;
    RaycastHit hitt;
    public int i;
    RaycastHit hit;
    RaycastHit hit2;
    Ray ray;
    private bool isGameOver;
    bool EngineStart = true;
    public bool soundPlay = true;
    public bool soundStopFlag = true;

    WheelHit whit;
    /// <summary>
    /// Update does nothing until this is true. Start sets it, and isGameStarted can clear it again.
    /// </summary>
    public bool isFourWheelDrive = false, isGameStart = false;
    public AudioClip sound_carIdle, sound_raceUp, sound_raceDown, crashsound;
    public AudioSource carIdle_audio, raceUp_audio;

    string gearstring = "Forward";

    /// <summary>
    /// Time of the last collision reset, checked against a 0.5 second window at the end of Update.
    /// </summary>
    float timeToCollide = 0;

    string previousCollider = string.Empty;

    Texture2D handleTexture;
    RaycastHit hitinside;
    bool StartTheCar;
    public AudioClip Carignition;
    public GameObject StartTheCarText;
    public GameObject hornButton;
    public AudioClip hornSound;

	void Start()
    {
		Camera.main.transform.gameObject.GetComponent<AudioSource>().volume=0.5f;
        isGameStart = true;
        yamount = 0;
        rigidbody.interpolation = RigidbodyInterpolation.Interpolate;

        brakeSound = Resources.Load<AudioClip>("Sounds/BRAKE");

        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        iscollided = false;
        rigidbody.centerOfMass = Center_of_Mass;
        isForwardGear = true;
        isjoystickup = true;
        apply_gas = false;
        apply_brakes = false;
        // Only the two editors take the mouse branch in Update. Every other platform goes
        // through the multi-touch loop, so a platform missing from that check is read by touches
        // alone.
        platform = Application.platform;
        carscript = (CarController)transform.GetComponent("CarController");
        flag = false;
        // Only x is replaced, so each pad keeps its height and depth but is pinned at a fixed
        // offset from the right screen edge.
        Vector3 screenPoint = hcamera.WorldToScreenPoint(GasPad.transform.position);
        screenPoint.x = Screen.width - Utils.getX(70f);
        GasPad.transform.position = hcamera.ScreenToWorldPoint(screenPoint);
        screenPoint = hcamera.WorldToScreenPoint(BreakPad.transform.position);
        screenPoint.x = Screen.width - Utils.getX(180f);
        BreakPad.transform.position = hcamera.ScreenToWorldPoint(screenPoint);
        screenPoint = hcamera.WorldToScreenPoint(GearPad.transform.position);
        screenPoint.x = Screen.width - Utils.getX(70f);
        GearPad.transform.position = hcamera.ScreenToWorldPoint(screenPoint);

        divider = 27;


        // A missing key reads as 0, so anything but 1 leaves drive on the rear pair only.
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;

        sound_carIdle = (AudioClip)Resources.Load("Sounds/ENGINE IDLE", typeof(AudioClip));
        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));

        // The looping idle source is the one whose pitch Update raises and lowers. Its sound
        // starts two seconds after Start.
        carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        carIdle_audio.volume = 1f;
        carIdle_audio.loop = true;
        carIdle_audio.PlayDelayed(2f);
        // The engine starts by itself, so the horn answers on both input paths from here on.
        EngineStart = false;
        StartTheCar = true;

        raceUp_audio = transform.gameObject.AddComponent<AudioSource>();
        raceUp_audio.clip = sound_raceUp;
        raceUp_audio.playOnAwake = false;
        // Pitch 0 and no Play call here, so this source is silent unless another script plays it.
        raceUp_audio.pitch = 0f;
    }

    public void SoundPlayOneTime()
    {
        soundPlay = false;
        soundStopFlag = true;
    }

    /// <summary>
    /// Stops only the idle loop and resets the two flags that SoundPlayOneTime sets the other way.
    /// </summary>
    public void  SoundStop()
    {
        carIdle_audio.Stop();
        soundStopFlag = false;
        soundPlay = true;


    }

    public void isGameStarted(bool started)
    {
        isGameStart = started;


    }
    /// <summary>
    /// Resets only the gear sprite and leaves isForwardGear unchanged.
    /// </summary>
    public void Default()
    {
        GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;

    }


    bool iscollided;
	void Update ()
    {
        // Checked before the running-state gate, so Return stops engine sound even while paused or
        // after time runs out.
        if (
                              Input.GetKeyDown(KeyCode.Return))
        {
            SoundStop();
        }

        if (!isPaused && !isGameOver && isGameStart && !TimeController.isTimeOver && !TimeController.isGamePaused)
        {
            // Start from the mouse and switch to the first touch if there is one. Both input
            // branches below recompute the ray anyway.
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }

            // power and brake are rebuilt from the persistent apply flags each frame, and the pads
            // are untilted, so only a held pad shows tilted.
            rigidbody.centerOfMass = Center_of_Mass;
            Center_of_Mass_Break = Center_of_Mass;
            GasPad.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            BreakPad.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

            power = 0f;
            brake = 0f;
                int i = 0, touchcount = Input.touchCount;
                if (touchcount == 0)
                {
                    // On a device, lifting every finger clears both flags on the next frame,
                    // whatever the finger was over when it lifted.
                    if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
                    {
                        power = 0f;
                        brake = 0f;
                        apply_brakes = false;
                        apply_gas = false;
                    }
                }

                touchDown = false;
                if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
                {
                    ray = hcamera.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit))
                    {
                        // Gas uses the held button, so it stays on for every frame of a press.
                        // Brake and gear below use the press edge, so one click toggles or brakes
                        // once.
                        if (Input.GetMouseButton(0))
                        {
                            if (hit.collider.gameObject == hornButton && !EngineStart)
                            {
                                audio.PlayOneShot(hornSound);
                            }

                            if (hit.collider.gameObject == GasPad)
                            {
                                for (int i1 = 0; i1 < sparks.Length; ++i1)
                                {
                                    sparks[i1].SetActive(true);
                                }
                                apply_gas = true;
                                apply_brakes = false;
                                touchDown = true;
                            }
                        }

                        if (Input.GetMouseButtonDown(0))
                        {
                            if (hit.collider.gameObject == BreakPad)
                            {
                                audio.PlayOneShot(brakeSound);
                                apply_brakes = true;
                                apply_gas = false;
                            }
                            // Swaps the sprite to match the gear about to be entered, then flips
                            // the gear, so repeated clicks alternate forward and reverse.
                            if (hit.collider.gameObject == GearPad)
                            {
                                if (isForwardGear)
                                {
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
                                }
                                else
                                {
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
                                }
                                isForwardGear = !isForwardGear;
                            }

                        }
                    }
                    // A release clears the flags wherever the pointer is, so a pointer that slid
                    // off the gas or brake pad leaves neither held.
                    if (Input.GetMouseButtonUp(0))
                    {
                        for (int j = 0; j < sparks.Length; ++j)
                        {
                            sparks[j].SetActive(false);
                        }
                        power = 0f;
                        brake = 0f;
                        apply_brakes = false;
                        apply_gas = false;
                    }

                    //Transition effect
                    if (touchDown)
                    {
                        // Steps are per frame: rising from 1 by 0.01, pitch passes 1.4 after about
                        // 40 frames and stops just above it. It falls by 0.02 per frame until it
                        // is at or below 1.
                        if (carIdle_audio.pitch <= 1.4f)
                        {
                            carIdle_audio.pitch += 0.01f;
                        }
                    }
                    else if(!touchDown)
                    {
                        if (carIdle_audio.pitch > 1f)
                        {
                            carIdle_audio.pitch -= 0.02f;
                        }
                        else if (carIdle_audio.pitch < 0f)
                        {
                            carIdle_audio.pitch = 0f;
                        }
                    }
                }
                else //Multi-touch input
                {

                    bool isTouchOnHandle = false;
                    // First pass handles press and release events for every finger. It reuses i
                    // from the declaration above, which starts at 0.
                    for (; i < touchcount; ++i)
                    {
                        if (isGameOver)
                        {



                            break;
                        }
                        else//when game is not over then only these lines are executed.
                        {
                            Touch touch = Input.GetTouch(i);
                            ray = hcamera.ScreenPointToRay(touch.position);
                            if (Physics.Raycast(ray, out hit))
                            {
                                // Acting only on Began means a finger resting on the gear pad or
                                // joystick toggles once, not every frame.
                                if (touch.phase == TouchPhase.Began)
                                {

                                    if (hit.collider.gameObject == hornButton && StartTheCar)
                                    {
                                        audio.PlayOneShot(hornSound);

                                    }

                                    if (hit.collider.gameObject == GasPad)
                                    {
                                        for (int j = 0; j < sparks.Length; ++j)
                                        {
                                            sparks[j].SetActive(true);
                                        }
                                        apply_gas = true;
                                        apply_brakes = false;
                                        touchDown = true;
                                    }
									if (hit.collider.gameObject == BreakPad)
                                    {
                                        for (int j = 0; j < sparks.Length; ++j)
                                        {
                                            sparks[j].SetActive(false);
                                        }
                                        audio.PlayOneShot(brakeSound);
                                        apply_brakes = true;
                                        apply_gas = false;
                                    }
                                    if (hit.collider.gameObject == joystick)
                                    {
                                        if (isjoystickup)
                                        {
                                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse;

                                        }
                                        else
                                        {
                                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyForward;
                                        }
                                        isjoystickup = !isjoystickup;

                                    }
                                    if (hit.collider.gameObject == GearPad)
                                    {
                                        if (isForwardGear)
                                        {
                                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
                                        }
                                        else
                                        {
                                            hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
                                        }
                                        isForwardGear = !isForwardGear;
                                    }
                                }

                                // Lifting a finger over the gas or brake pad clears both flags at
                                // once. A finger lifted elsewhere relies on the zero-touch clear
                                // on the next frame.
                                if (touch.phase == TouchPhase.Ended)
                                {
                                    if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
                                    {
                                        for (int j = 0; j < sparks.Length; ++j)
                                        {
                                            sparks[j].SetActive(false);
                                        }
                                        power = 0f;
                                        brake = 0f;
                                        apply_brakes = false;
                                        apply_gas = false;
                                    }

                                }
                            }
                        }
                    }

                    //Transition effect
                    touchDown = false;
                    // Second pass marks touchDown if any finger is over the gas pad in any phase,
                    // including held still or moving, and stops at the first such finger.
                    for (i = 0; i < touchcount && !isGameOver; ++i)
                    {
                        Touch touch = Input.GetTouch(i);
                        ray = hcamera.ScreenPointToRay(touch.position);
                        if (Physics.Raycast(ray, out hit))
                        {

                            if (hit.collider.gameObject == GasPad)
                            {
                                touchDown = true;
                                break;
                            }

                        }
                    }

                    // While gas is held and pitch is at most 1.4, this re-asserts gas each frame.
                    // Past 1.4 it stops re-asserting, and the flags keep their earlier values.
                    if (carIdle_audio.isPlaying && touchDown)
                    {
                        if (carIdle_audio.pitch <= 1.4f)
                        {
                            carIdle_audio.pitch += 0.01f;

                            for (int j = 0; j < sparks.Length; ++j)
                            {
                                sparks[j].SetActive(true);
                            }
                            apply_gas = true;
                            apply_brakes = false;
                        }
                    }
                    else if (carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >= 1f)
                    {
                        carIdle_audio.pitch -= 0.02f;

                        for (int j = 0; j < sparks.Length; ++j)
                        {
                            sparks[j].SetActive(false);
                        }


                        power = 0f;
                        brake = 0f;
                        apply_gas = false;
                    }
                }

                // Gas is checked first, so if both flags were set, the car drives and does not
                // brake.
                if (apply_gas)
                {
                    GasPad.transform.localRotation = Quaternion.Euler(30f, 0f, 0f);
                    if (isForwardGear)
                    {
                        power = 0.6f;
                    }
                    else
                    {
                        power = -0.6f;
                    }
                }
                else if (apply_brakes)
                {
                    BreakPad.transform.localRotation = Quaternion.Euler(30f, 0f, 0f);

                    rigidbody.centerOfMass = Center_of_Mass_Break;

                    // Brake torque scales with mass: a 1000 kg body gets 1000 × 0.006 = 6.
                    brake = rigidbody.mass * 0.006f;
                }



                // Forward gas with enginePower 30 gives power 0.6 × 30 = 18. Reverse gives -18.
                power = power * enginePower;
                GetCollider(0).steerAngle = steer;
                GetCollider(1).steerAngle = steer;
                // Braking zeroes motor torque on all four main wheels. Otherwise brakes are
                // released, the rear pair gets power, and the front pair keeps its last motor
                // torque unless four-wheel drive rewrites it.
                if (brake > 0f)
                {
                    GetCollider(0).brakeTorque = brake;
                    GetCollider(1).brakeTorque = brake;
                    GetCollider(2).brakeTorque = brake;
                    GetCollider(3).brakeTorque = brake;

                    GetCollider(0).motorTorque = 0f;
                    GetCollider(1).motorTorque = 0f;
                    GetCollider(2).motorTorque = 0f;
                    GetCollider(3).motorTorque = 0f;
                }
                else
                {
                    GetCollider(0).brakeTorque = 0f;
                    GetCollider(1).brakeTorque = 0f;
                    GetCollider(2).brakeTorque = 0f;
                    GetCollider(3).brakeTorque = 0f;
                    GetCollider(2).motorTorque = power;
                    GetCollider(3).motorTorque = power;
                    if (isFourWheelDrive)
                    {
                        GetCollider(0).motorTorque = power;
                        GetCollider(1).motorTorque = power;
                    }
                }

                if (PlayerPrefs.GetInt("steering") == 0)
                {
                    frdisks[0].localRotation = Quaternion.Euler(0f, GetCollider(0).steerAngle, 0f);
                    frdisks[1].localRotation = Quaternion.Euler(0f, GetCollider(1).steerAngle, 0f);
                }
                else
                {
                    // Tilt mode turns only the visual discs, by acceleration.x × 20 degrees (0.5
                    // gives 10 degrees). The colliders still take steer.
                    frdisks[0].localRotation = Quaternion.Euler(0f, Input.acceleration.x * 20f, 0f);
                    frdisks[1].localRotation = Quaternion.Euler(0f, Input.acceleration.x * 20f, 0f);
                }
                // rpm × 6 converts revolutions per minute to degrees per second (360 / 60). For
                // example, 100 rpm over a 0.02 s frame turns the tyre 12 degrees.
                tyre[0].Rotate(GetCollider(0).rpm * 6f * Time.deltaTime, 0f, 0f);
                tyre[1].Rotate(GetCollider(1).rpm * 6f * Time.deltaTime, 0f, 0f);
                tyre[2].Rotate(GetCollider(2).rpm * 6f * Time.deltaTime, 0f, 0f);
                tyre[3].Rotate(GetCollider(3).rpm * 6f * Time.deltaTime, 0f, 0f);
                // Needs at least six entries in both wheels and tyre when set.
                if (isGameHasMoreTires)
                {
                    tyre[4].Rotate(GetCollider(4).rpm * 6f * Time.deltaTime, 0f, 0f);
                    tyre[5].Rotate(GetCollider(5).rpm * 6f * Time.deltaTime, 0f, 0f);
                }

                // Re-enables collision handling half a second after timeToCollide.
                if (Time.timeSinceLevelLoad - timeToCollide > 0.5f && !isCollisionEnable)
                {
                    isCollisionEnable = true;
                }
        }
    }

    public void stopAllSounds() {

        carIdle_audio.Stop();
    }


    /// <summary>
    /// Looks the component up on every call. A wheel without a WheelCollider yields null, and the
    /// caller's property access then throws.
    /// </summary>
    WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }
    /// <summary>
    /// Only logs and plays the brake sound; it applies no torque.
    /// </summary>
    public void ApplyBreaks()
    {
        Debug.Log(transform.name + " breaks");
        audio.PlayOneShot(brakeSound);


    }
    /// <summary>
    /// Applies a hard brake of 0.9 × mass (900 for a 1000 kg body) and zero motor torque whatever
    /// val is. After Pause(false), the next running Update overwrites these torques.
    /// </summary>
    public void Pause(bool val)
    {
        isGameFinished = val;
        isPaused = val;
        power = 0f;
        brake = 0f;
        apply_brakes = false;
        apply_gas = false;
        GetCollider(0).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(1).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(2).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(3).brakeTorque = rigidbody.mass * 0.9f;

        GetCollider(0).motorTorque = 0f;
        GetCollider(1).motorTorque = 0f;
        GetCollider(2).motorTorque = 0f;
        GetCollider(3).motorTorque = 0f;

    }

    /// <summary>
    /// Setting true stops Update's driving block and the touch loop.
    /// </summary>
    void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;

    }

    bool isGameFinished = false;
    bool status = false;
    public float Brake;
    public bool isGameHasMoreTires;
    private AudioClip brakeSound;
    public GameObject[] sparks;
    private bool touchDown;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "rot")
        {
            enginePower = 90f;
        }

    }

    void OnCollisionStay(Collision collision)
    {
    }



    void OnCollisionExit(Collision collision)
    {
        if (collision.collider.tag == "rot")
        {
            enginePower = 30f;
        }

    }

    /// <summary>
    /// Each of these three helpers looks only at the first touch and reports false when there are
    /// no touches.
    /// </summary>
    bool isTouchDown()
    {

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return true;
            }
        }
        return false;
    }

    bool isTouchMoved()
    {

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                return true;
            }
        }
        return false;
    }

    bool isTouchEnded()
    {

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                return true;
            }
        }
        return false;
    }
}
