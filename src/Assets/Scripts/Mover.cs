/*
 * Walks a token along waypoints one arrival at a time, for a step count set when Update sees the
 * static move flag. MoveTowardsWaypoint closes in on currentWaypoint each frame and calls
 * NextWaypoint on arrival. NextWaypoint picks the next index and counts down. At zero it saves the
 * position in current_p, pauses, and reports the landing through XMLDatabase and MoveController.
 */
using UnityEngine;

public class Mover : MonoBehaviour {

    public float speed = 3.0f;
    public Evvirio.XMLDatabase dbcall;
    public Waypoint[] wayPoints;
    public bool inReverse = true;
    public bool isCircular;
    /// <summary>
    /// Static, so one flag serves every Mover instance, and the first Update to see it clears it.
    /// </summary>
    public static bool move = true;
    public static bool firstmove = true;
    public float[] current_p;
    public Waypoint currentWaypoint;
    public SpriteRenderer playerFlip;
    public int currentIndex,currentIndexLast;
    bool isWaiting;
    float speedStorage;
    public int number_of_move;
    Vector3 currentPosition;
    int currIn = 1;
    public GameObject[] rigging_ani ;

    void Start () {
        this.rigging_ani[0].SetActive(false);
        this.rigging_ani[1].SetActive(false);
        firstmove = false;
        // With move true and isWaiting false, the first Update toggles waiting on, so the token
        // stays put until move is set again.
        move = true;
        dbcall = GameObject.Find("Main Camera").GetComponent<Evvirio.XMLDatabase>();
        this.mccCall = GameObject.Find("Colorchanger").GetComponent<MoveColorChanger>();
        if (wayPoints.Length > 0)
        {
            currentWaypoint = wayPoints[0];
        }
	}
	void Update () {
        if (Mover.move)
        {
            Mover.move = false;
            // Counts arrivals: no_of_move 3 allows four NextWaypoint calls before the pause.
            number_of_move = Evvirio.MoveController.no_of_move + 1;
            Pause();
        }
        if (currentWaypoint != null && isWaiting == false )
        {
            MoveTowardsWaypoint();
        }
    }

    void Pause()
    {
        isWaiting = !isWaiting;
    }

    public void MoveTowardsWaypoint()
    {
        currentPosition = transform.position;
        Vector3 destination = currentWaypoint.transform.position;
        if (Vector3.Distance(currentPosition, destination) > 0.1f)
        {
            Debug.Log("now");
            // Covers 7.8% of the remaining gap per frame, so 10 units becomes 9.22, and the 0.1
            // cutoff is what ends the approach.
            transform.position = Vector3.Lerp(currentPosition, destination, 0.078f);
        }
        else
        {
            // Skipped on the final arrival, where NextWaypoint toggles into waiting itself. On
            // other arrivals, the invoked Pause resumes movement after waitSeconds.
            if (currentWaypoint.waitSeconds > 0 && number_of_move > 1)
            {
                Pause();
                Invoke("Pause", currentWaypoint.waitSeconds);
            }

            if (currentWaypoint.speedOut > 0)
            {
                speedStorage = speed;
                speed = currentWaypoint.speedOut;
            }
            else
            {
                if (speedStorage != 0)
                {
                    speed = speedStorage;
                    speedStorage = 0f;
                }
            }
            NextWaypoint();
        }
    }
    public void current_pos_now()
    {
        currentWaypoint = wayPoints[currentIndex];
        transform.position = new Vector3(current_p[0], current_p[1], current_p[2]);
        currentPosition = transform.position;
    }

    public void NextWaypoint()
    {
       // Circular paths wrap at both ends, so index 0 in reverse becomes the last index.
       if (isCircular)//circular
        {
            if (inReverse == false)
            {
                currentIndex = (currentIndex + 1 >= wayPoints.Length) ? 0 : currentIndex + 1;
            }
            else
            {
                currentIndex = (currentIndex == 0) ? wayPoints.Length - 1 : currentIndex - 1;
            }
        }
        else//non circular
        {
            // Open paths bounce: with 5 waypoints, index 4 going forward flips inReverse and steps
            // to 3.
            if (inReverse == false)//1
            {
                if (currentIndex + 1 >= wayPoints.Length)
                {
                     inReverse = !inReverse;
                }
            }
            else//2
            {
                if (currentIndex == 0)
                {
                     inReverse = !inReverse;
                }
            }
            currentIndex = (inReverse == false) ? currentIndex + 1 : currentIndex - 1;                     
        }

        number_of_move -= 1;
        Debug.Log("length" + currentIndex);
        if (currentIndex >=10 && currentIndex <= 27)
        {
            playerFlip.flipX = true;
            rigging_ani[0].SetActive(false);
            rigging_ani[1].SetActive(true);
        }
        else
        {
            playerFlip.flipX = false;
            rigging_ani[0].SetActive(true);
            rigging_ani[1].SetActive(false);
        }
        currentWaypoint = wayPoints[currentIndex];
        // Pays 1000 on each move to index 1, except the first one after Start, which only sets
        // firstmove.
        if (currentIndex == 1)
        {
            if (firstmove == true)
            {
                MyTotalAmount.useramount += 1000;
                MyTotalAmount.alluseramount_update();
                dbcall.callmeStartEff();
            }
            else
            {
                firstmove = true;
                
            }
        }
        // Here the token rests on the waypoint just reached, while currentIndex already names the
        // next one, hence currIn - 1 below.
        if (number_of_move <= 0)
        {
            currentIndexLast = currentIndex;
            current_p[0] = transform.position.x;
            current_p[1] = transform.position.y;
            current_p[2] = transform.position.z;
            Evvirio.Buy.Donepanelopened = true;
            Pause();
            currIn = currentIndex;
            // On a 36-waypoint ring, resting on waypoint 35 gives index 0, so currIn is 36 and
            // gettheCard receives 35.
            if (currIn == 0)
            {
                currIn = 36;
            }
            if (currIn == 1)
            {
                Evvirio.MoveController.MoveEnded();
            }
            else
            {
                dbcall.gettheCard(currIn - 1);
            }
            // Only index 10 sets stop_p1 to 2 and only index 28 sets rest_p1 to 1, and other
            // indices reset both to 0.
            if (currentIndex != 10)
            {
                Evvirio.MoveController.stop_p1 = 0;
            }
            else
            {
                Evvirio.MoveController.stop_p1 = 2;
            }
            if (currentIndex != 28)
            {
                Evvirio.MoveController.rest_p1 = 0;
            }
            else
            {
                Evvirio.MoveController.rest_p1 = 1;
            }
            mccCall.colorChangeNow(currentIndex);
            Debug.Log("my current index is" + currentIndex);
        }
    }
    MoveColorChanger mccCall;
}
