/*
 * Steps a token along waypoints one arrival at a time, triggered by its own static move flag, for
 * MoveController.no_of_move + 1 arrivals. Moving to index 1 adds 1000 to MyTotalAmount.p1amount,
 * except the first time. When a move ends, it saves the position in p1_current_p, pauses and
 * reports the landing. If p1amount is above 4000, it then pays off the Mortproperty entries tagged
 * 1 that it can afford and removes them.
 */
using System.Collections.Generic;
using UnityEngine;

public class P1Mover : MonoBehaviour {

    public float speed = 3.0f;
    public bool inReverse = true;
    public bool isCircular;
    public Waypoint[] wayPoints;
    public static bool move = true;
    /// <summary>
    /// Cleared by Start, so the first move to index 1 only sets it.
    /// </summary>
    public static bool p1firstmove = true;
    public float[] p1_current_p;

    Evvirio.XMLDatabase dbcall1;
    Waypoint currentWaypoint;
    public SpriteRenderer playerFlip;
    public int currentIndex,currentIndexLast;
    bool isWaiting;
    float speedStorage;
    public int number_of_move;
    int currIn;
    /// <summary>
    /// Scratch copy of the Mortproperty entries that survive a payoff pass, used to rebuild that
    /// dictionary.
    /// </summary>
    public Dictionary<string, int> CCM = new Dictionary<string, int>();

    void Start () {
        p1firstmove = false;
        move = true;
        dbcall1 = GameObject.Find("Main Camera").GetComponent<Evvirio.XMLDatabase>();
        if (wayPoints.Length > 0)
        {
            currentWaypoint = wayPoints[0];
        }
    }

	void Update () {
        if (P1Mover.move)
        {
            P1Mover.move = false;
            number_of_move = Evvirio.MoveController.no_of_move + 1;
            // Toggles waiting: Start leaves the token waiting, so each later trigger starts a move
            // and the final arrival stops it.
            Pause();
        }
        if (currentWaypoint != null && isWaiting == false)
        {
            MoveTowardsWaypoint();
        }
    }

    void Pause()
    {
        isWaiting = !isWaiting;
    }

    void MoveTowardsWaypoint()
    {
        Vector3 currentPosition = transform.position;
        Vector3 destination = currentWaypoint.transform.position;
        if (Vector3.Distance(currentPosition, destination) > 0.1f)
        {
            Debug.Log("now");
            // Eases 7.8% of the way per frame, so the 0.1 distance test decides arrival.
            transform.position = Vector3.Lerp(currentPosition, destination, 0.078f);
        }
        else
        {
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
    /// <summary>
    /// Restores the saved end-of-move position and re-targets wayPoints[currentIndex], leaving
    /// currentIndex unchanged.
    /// </summary>
    public void p1_current_pos_now()
    {
        currentWaypoint = wayPoints[currentIndex];
        transform.position = new Vector3(p1_current_p[0], p1_current_p[1], p1_current_p[2]);
    }
    void NextWaypoint()
    {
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
            // Open paths bounce at either end, so index 0 in reverse flips inReverse and steps to
            // 1.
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
        if (currentIndex >= 10 && currentIndex <= 27)
        {
            playerFlip.flipX = true;
        }
        else
        {
            playerFlip.flipX = false;
        }
        currentWaypoint = wayPoints[currentIndex];
        if (currentIndex == 1)
        {
            if (p1firstmove == true)
            {
                MyTotalAmount.p1amount += 1000;
                MyTotalAmount.alluseramount_update();
                dbcall1.callmeStartEff();
            }
            else
            {
                p1firstmove = true;
            }
        }
        if (number_of_move <= 0)
        {
            currentIndexLast = currentIndex;
            p1_current_p[0] = transform.position.x;
            p1_current_p[1] = transform.position.y;
            p1_current_p[2] = transform.position.z;
            Pause();
            currIn = currentIndex;
            // Index 0 maps to 36 so that currIn - 1 names the waypoint the token rests on, and
            // index 1 means resting on waypoint 0.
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
                dbcall1.gettheCard(currIn - 1);
            }
            
            // Only resets stop_p2 and rest_p2, so landing at 10 or 28 leaves their values as they
            // were.
            if (currIn != 10)
            {
                Evvirio.MoveController.stop_p2 = 0;
            } 
            if (currIn != 28)
            {
                Evvirio.MoveController.rest_p2 = 0;
            }

            Debug.Log("my current index is" + currentIndex);
            // Runs only when the balance is over 4000 and at least one entry is tagged 1.
            if (MyTotalAmount.p1amount > 4000 && MyTotalAmount.Mortproperty.ContainsValue(1))
            {
                CCM.Clear();
                foreach (KeyValuePair<string, int> kvp in MyTotalAmount.Mortproperty)
                {
                    int value_amnt = dbcall1.getMortProperty(kvp.Key);
                    // Checked against the balance as it shrinks, in dictionary order: starting at
                    // 5000, costs of 1500 then 4000 pay the first (leaving 3500) and keep the
                    // second.
                    if (kvp.Value == 1 && value_amnt < MyTotalAmount.p1amount)
                    {
                        MyTotalAmount.p1amount -= value_amnt;
                        // The game object named by a paid entry's key is reset to opaque white.
                        GameObject.Find(kvp.Key).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                        MyTotalAmount.alluseramount_update();
                    }
                    else
                    {
                        CCM.Add(kvp.Key, kvp.Value);
                    }
                }
                // Rebuilt from CCM after the loop because a Dictionary cannot be changed while it
                // is enumerated, so paid entries drop out and the others stay.
                MyTotalAmount.Mortproperty.Clear();
                foreach (KeyValuePair<string, int> kvp in CCM)
                {
                    MyTotalAmount.Mortproperty.Add(kvp.Key, kvp.Value);
                }
            }
        }
    }
}
