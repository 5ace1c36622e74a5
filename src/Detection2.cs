/*
 * Runs a two-stop haul for a vehicle towing a trolly, and Update keeps DirectionalArrow aimed at
 * target. Entering a "parking" trigger snaps both bodies onto the stop, freezes them, plays a coin
 * sound, shows counter × 100 and advances counter. The first stop loads sand, unfreezes after
 * seven seconds and retargets the arrow to unloadParking. The second stop empties the trolly,
 * switches tractor and opens the success dialog after a delay. parked blocks re-entry until
 * OnTriggerExit or parkingChange clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Detection2 : MonoBehaviour
{
    RaycastHit hit;
    public GameObject Parking, unloadParking, trolly, unloadParkingSandFlow, Tractor2SandInTrolly, GroundSand;
    public TextMesh txtScore;
    public GameObject sand;
    public GameObject trollySand;
    public AudioClip coin;
    public Transform target;
    public Transform DirectionalArrow;
    private bool parked;
    private bool active;
    private int counter = 1;

    private bool isSandTrue;
    public GameObject fireworks, sandInTruck, sandOutTruck;
    private Camera cam;
    private AudioClip crash;
    private AudioClip sandThrow;
    private bool isParked;
    void Start()
    {
        // The tagged object must exist, and it stays hidden until sandFill shows it.
        sandInTruck = GameObject.FindWithTag("sandInTruck");
        sandInTruck.SetActive(false);
        txtScore.text = 0.ToString();
        parked = false;
        cam = GameObject.FindWithTag("MainCamera").camera;

        crash = Resources.Load<AudioClip>("collides");
        coin = Resources.Load<AudioClip>("Sounds/coin sound");
        sandThrow = Resources.Load<AudioClip>("Sounds/SAND THROW");
    }
    int life = 150;
    void Update()
    {
        DirectionalArrow.LookAt(target);
    }



    public GameObject parkEnd;
    private bool isSuccess = false;
    bool  isCollided = false;
    public int lifeCount;
    /// <summary>
    /// Acts only when isSuccess is set. With t = 3 it waits 2 s, stops engine sound, waits 3 s
    /// more, then shows success, keeping Rotation disabled meanwhile.
    /// </summary>
    IEnumerator Delay(float t)
    {
        if (isSuccess)
        {
            GetComponent<Rotation>().enabled = false;
            yield return new WaitForSeconds(t - 1);
            GetComponent<CarController>().SoundStop();
            yield return new WaitForSeconds(t);

            cam.GetComponent<GameDialogs>().Dia_Success();
            GetComponent<Rotation>().enabled = true;
            isSuccess = false;
        }
    }


    IEnumerator Delaygreen(float t)
    {
        // Pauses the time controller first, so driving input is halted during the wait.
        TimeController.isGamePaused = true;
        yield return new WaitForSeconds(t);
        cam.GetComponent<GameDialogs>().Dia_Success();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "parking")
        {
            // Fireworks appear at the first contact point, with their up axis along the contact
            // normal.
            ContactPoint contact = collision.contacts[0];
            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
            Vector3 position = contact.point;
            Instantiate(fireworks, position, rotation);

        }
    }


    void OnCollisionExit(Collision col)
    {
       

        if (col.collider.tag != "ground")
        {
            isCollided = false;
        }
    }

    void OnTriggerExit(Collider col)
    {
        parked = false;
    }

    void OnTriggerEnter(Collider col)
    {

        if (col.collider.tag == "parking" && !parked)
        {
            isParked = true;
            // Keeps the vehicle's height and yaw but levels it and centres it on the stop in x and
            // z.
            transform.position = new Vector3(col.transform.position.x, transform.position.y, col.transform.position.z);
            transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y, 0f));
            rigidbody.isKinematic = true;

            // The trolly goes 40 units back along world z, regardless of vehicle heading.
            trolly.transform.position = new Vector3(col.transform.position.x, trolly.transform.position.y, col.transform.position.z-40f);
            trolly.transform.rotation = Quaternion.Euler(new Vector3(0f, trolly.transform.rotation.eulerAngles.y, 0f));

            trolly.rigidbody.isKinematic = true;
            Debug.Log("ruk jao");
            audio.PlayOneShot(coin);

            // The score is replaced, not added: stop 1 shows 100 and stop 2 shows 200.
            txtScore.text = (counter * 100).ToString();
            parked = true;

            if (parked)
            {
                parkingChange(counter);
                print("counter= " + counter);


                // Every stop schedules sandFill 3.5 s later.
                Invoke("sandFill", 3.5f);
                trollySand.SetActive(true);

                if (counter == 1)
                    StartCoroutine(ActiveFalse(sand));

                // Second stop timeline: emptying starts at once, ground sand regrows at 2.5 s, the
                // flow hides at 4.5 s and success shows at about 5 s.
                if (counter == 2)
                {
                    unloadParking.SetActive(false);
                    isSuccess = true;
                    StartCoroutine(Delay(3));
                    Camera.main.gameObject.GetComponent<TractorSwitcher>().SwitchTractor();
                    sandEmpty();

                    Invoke("sandReFill", 2.5f);

                    unloadParkingSandFlow.SetActive(true);
                    Invoke("unloadSandFlow", 4.5f);
                }

            }
            // Keeps counting past 2. Later stops score 300 and up, and neither branch runs.
            counter++;

        }
    }

    void unloadSandFlow()
    {
        unloadParkingSandFlow.SetActive(false);


    }

    void sandFill()
    {
        audio.PlayOneShot(sandThrow);
        sandInTruck.SetActive(true);
        iTween.ScaleTo(sandInTruck,
                   iTween.Hash("scale",
                   new Vector3(0.2200606f, 0.529983f, 0.4897573f),
                   "time", 3f,
                   "easeType",
                   iTween.EaseType.easeOutSine));
    }

    void sandEmpty()
    {

        iTween.ScaleTo(Tractor2SandInTrolly,
                   iTween.Hash("scale",
                   new Vector3(0.6716217f, 0.05826267f, 0.2832519f),
                   "time", 3f,
                   "easeType",
                   iTween.EaseType.easeOutSine));



    }

    void sandReFill()
    {

        iTween.ScaleTo(GroundSand,
                   iTween.Hash("scale",
                   new Vector3(0.6356621f, 0.6356621f, 0.6356621f),
                   "time", 3f,
                   "easeType",
                   iTween.EaseType.easeOutSine));



    }

    /// <summary>
    /// Swaps the active stop, retargets the arrow and clears parked, so the unload trigger can be
    /// entered.
    /// </summary>
    void parkingChange(int counter)
    {
        if (counter == 1)
        {
            sand.SetActive(true);
            audio.PlayOneShot(sandThrow);
            Parking.SetActive(false);
            unloadParking.SetActive(true);
            target = unloadParking.transform;
            parked = false;
        }
    }

    /// <summary>
    /// After seven seconds, hides sand and unfreezes the vehicle and then the trolly.
    /// </summary>
    IEnumerator ActiveFalse(GameObject sand)
    {
        yield return new WaitForSeconds(7);
        sand.SetActive(false);
     
        transform.rigidbody.isKinematic = false;
        if (transform.rigidbody.isKinematic == false)
        {
            trolly.transform.rigidbody.isKinematic = false;
        }
    }
}
