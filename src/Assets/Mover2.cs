/*
 * Moves a second token by the same rules as Mover1, with its own static move and firstmove2 flags,
 * and credits TotalAmountProperty.p2amount when passing onto index 1. A set move flag toggles
 * isWaiting, so the first Update after Start parks the token, and each later set starts a walk of
 * DiceRolling.numbermove + 1 arrivals that ends in another Pause.
 */
using UnityEngine;

public class Mover2 : MonoBehaviour {
	
	public Waypoint[] wayPoints;
	public bool isCircular;
	private Waypoint currentWaypoint = null;
	private int currentIndex = 0;
	private bool isWaiting = false;
	private float speedStorage = 0f;
	
	public float speed = 3f;
	public bool inReverse = true;
	public int number_of_move = 5;
	public static bool move = true;
	public static bool firstmove2 = true;
	private int currIn = 1;
	public SpriteRenderer playerFlip;
    private XMLNetDB dbcall;
    private MoveColorChanger mccCall;

    void Start () {
        firstmove2 = false;
        move = true;
        dbcall = GameObject.Find("Main Camera").GetComponent<XMLNetDB>();
        mccCall = GameObject.Find("Colorchanger").GetComponent<MoveColorChanger>();
		if(wayPoints.Length > 0)
		{
			currentWaypoint = wayPoints[0];
		}
	}
	
	void Update () 
	{
		if (move == true) 
		{
			move = false;
			// One extra arrival is counted for the waypoint left targeted by the previous stop, so
			// a roll of 3 walks 4 arrivals.
			number_of_move=DiceRolling.numbermove+1;
			Pause ();
        }
		if(currentWaypoint != null && isWaiting == false) 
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
		Vector3 startPosition = transform.position;
		Vector3 endPosition = currentWaypoint.transform.position;
		
		if(Vector3.Distance(startPosition, endPosition) > 0.1f)
		{Debug.Log ("now");
			// Closes 7.8% of the remaining distance per frame until within 0.1 units.
			transform.position = Vector3.Lerp(startPosition, endPosition, 0.078f);
		}
		else
		{
			// On the last arrival no wait is taken; otherwise two Pause toggles stop the token for
			// waitSeconds.
			if(currentWaypoint.waitSeconds > 0 && number_of_move > 1)
			{
				Pause ();
				Invoke("Pause", currentWaypoint.waitSeconds);
			}
			
			if(currentWaypoint.speedOut > 0f)
			{
				//storage
				speedStorage = speed;
				speed = currentWaypoint.speedOut;
			}
			else
			{
				if(speedStorage != 0f)
				{
					//restore speed
					speed = speedStorage;
					speedStorage = 0f;
				}
			}
			
			NextWaypoint();
		}
	}
	
	public void NextWaypoint()
	{
		if(isCircular)
		{
			Debug.Log ("length"+wayPoints.Length);
			if(inReverse == false)
			{
				currentIndex = (currentIndex + 1) >= wayPoints.Length ? 0 : currentIndex+1;
			}
			
			else
			{
				currentIndex = (currentIndex == 0) ? (wayPoints.Length - 1) : currentIndex-1;
			}
		}
		else
		{			
			// A non-circular track flips direction at the first or last index before stepping.
			if(!inReverse && (currentIndex + 1) >= wayPoints.Length || inReverse && currentIndex == 0)
				inReverse = !inReverse;
			
			currentIndex = !inReverse ? (currentIndex + 1) : (currentIndex - 1);
		}
		
		number_of_move--;
		
		// Indexes 10 to 27 mirror the sprite horizontally.
		if (currentIndex >= 10 && currentIndex <= 27) {
			playerFlip.flipX = true;
		} else {
			playerFlip.flipX = false;
		}
		
		
		
		currentWaypoint = wayPoints[currentIndex];
		
		// firstmove2 starts false from Start, so the first time the index reaches 1 nothing is
		// paid; each later time adds 1000 to p2amount and refreshes the displayed amounts.
		if (currentIndex == 1) {
            if (Mover2.firstmove2)
            {
                TotalAmountProperty.p2amount   = TotalAmountProperty.p2amount + 1000;
                TotalAmountProperty.alluseramount_update();
                dbcall.callmeStartEff();
            }
            else
            {
                Mover2.firstmove2 = true;
            }

		}

		if (number_of_move <= 0) {
			
			Pause ();
			currIn = currentIndex;	
            
            // The stop's card is at currIn - 1 because the index was advanced before stopping;
            // index 0 is treated as 36, giving card 35, and a stop with currIn 1 allows a new roll
            // instead.
            if (currIn == 0)
            {
                currIn = 36;
            }

            if (currIn == 1)
            {
                DiceRolling.rollnow = true;
            }
            else
            {
                dbcall.gettheCard(currIn - 1);
            }
            mccCall.colorChangeNow(currentIndex);
            Debug.Log ("my current index is" + currentIndex);		
		}
	}
}
