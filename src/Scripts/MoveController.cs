/*
 * Runs turn order for four seats, 0 to 3, with seat 0 shown under username and seats 1 to 3 as
 * Player 1 to 3. The current seat, the move count and the P1 to P4 flags that say which seat may
 * roll are all kept in PlayerPrefs. GameStart makes seat 0 active, MoveNow enables the mover of
 * the current seat for a rolled count, and MoveEnded moves the turn past skipped seats and
 * highlights the new one. Seats 1 to 3 get their roll started one second later by a coroutine run
 * on the shared instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
namespace Evvirio
{
//this script control the whole flow of the game 
// like who is in turn and number of move and veritfying the player
public class MoveController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so the static methods can start coroutines on it.
    /// </summary>
    public static MoveController instance = null;//the instance refrence variable that store the information
    /// <summary>
    /// Stays true until the turn first wraps back to seat 0, and while it is true MoveNow adds one
    /// to each move count.
    /// </summary>
    public static bool firsttime;
    //player images that show whose turn it is
    public static Image p1;
    public static Image p2;
    public static Image p3;
    public static Image p4;
    //turns a player has to skip
    public static int stop_p1;
    public static int stop_p2;
    public static int stop_p3;
    public static int stop_p4;
    public static int rest_p1;
    public static int rest_p2;
    public static int rest_p3;
    public static int rest_p4;
    public GameObject Donepanel;
    public static Text who_now_msg;
    public static Text turntxtmsg;
    public static string username;
    public XMLDatabase getImg;
    private void Start()
    {

        getImg = GameObject.Find("Main Camera").GetComponent<XMLDatabase>();
        // Schedules GameStart to run after this Start returns instead of calling it directly.
        Invoke("GameStart", 0);
        username = "Business Man";

    }
    private void Awake()
    {

        instance = this;//store the refrencwe of the class objtect in the insatnce variabe
    }
    private void Update()
    {

    }
    void GameStart()
    {
        whonext = 0;
        SetBool("gamecontinue", false);
        SetBool("P1", true);
        SetBool("P2", false);
        SetBool("P3", false);
        SetBool("P4", false);
        p1 = GameObject.Find("UserImg").GetComponent<Image>();
        p2 = GameObject.Find("p1Img").GetComponent<Image>();
        p3 = GameObject.Find("p2Img").GetComponent<Image>();
        p4 = GameObject.Find("p3Img").GetComponent<Image>();
        who_now_msg = GameObject.Find("who_turn").GetComponent<Text>();
        turntxtmsg = GameObject.Find("turntxt").GetComponent<Text>();
        p1.color = new Color32(27, 242, 46, 255);
        Mover.move = true;
        firsttime = true;
        // Static fields keep their values between games in the same run, so they are zeroed here.
        stop_p1 = stop_p2 = stop_p3 = stop_p4 = 0;
        rest_p1 = rest_p2 = rest_p3 = rest_p4 = 0;
    }
    //use player prefs to store the data
    public static int whonext
    {
        get { return PlayerPrefs.GetInt("playerID"); }
        set { PlayerPrefs.SetInt("playerID", value); }
    }
    public static int no_of_move
    {
        get { return PlayerPrefs.GetInt("number"); }
        set { PlayerPrefs.SetInt("number", value); }
    }
    //storing bool data using player prefs
    public static void SetBool(string key, bool state)
    {
        PlayerPrefs.SetInt(key, (state ? 1 : 0));
    }
    /// <summary>
    /// Only a stored 1 counts as true, and a missing key reads as 0, which is false.
    /// </summary>
    public static bool GetBool(string key)
    {
        int value = PlayerPrefs.GetInt(key);
        if (value == 1)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Clears every flag and highlight, then gives both to whonext. Seats 1 to 3 also get a roll
    /// started after one second, while seat 0 is left to roll itself.
    /// </summary>
    public static void who_active_now()
    {//control ids of the player turn staring positon
        SetBool("P1", false);
        SetBool("P2", false);
        SetBool("P3", false);
        SetBool("P4", false);
        p1.color = new Color32(255, 255, 255, 255);
        p2.color = new Color32(255, 255, 255, 255);
        p3.color = new Color32(255, 255, 255, 255);
        p4.color = new Color32(255, 255, 255, 255);
        switch (whonext)
        {
            case 0:
                SetBool("P1", true);
                p1.color = new Color32(27, 242, 46, 255);
                who_now_msg.text = "" + username;
                turntxtmsg.text = "Turn";
                break;
            case 1:
                SetBool("P2", true);
                p2.color = new Color32(27, 242, 46, 255);
                who_now_msg.text = "Player 1";
                turntxtmsg.text = "Turn";
                instance.StartCoroutine(rollintervaltime());
                break;
            case 2:
                SetBool("P3", true);
                p3.color = new Color32(27, 242, 46, 255);
                who_now_msg.text = "Player 2";
                turntxtmsg.text = "Turn";
                instance.StartCoroutine(rollintervaltime());
                break;
            case 3:
                SetBool("P4", true);
                p4.color = new Color32(27, 242, 46, 255);
                who_now_msg.text = "Player 3";
                turntxtmsg.text = "Turn";
                instance.StartCoroutine(rollintervaltime());
                break;


        }

    }
    public static void MainContoller()
    {

    }
    //functionm which enable the class script which will move user and store the number of move
    public static void MoveNow(int noofmove)
    {
        no_of_move = noofmove;
        if (firsttime)
        {
            no_of_move = noofmove + 1;
        }
        Mover.move = false;
        P1Mover.move = false;
        P2Mover.move = false;
        P3Mover.move = false;

        Debug.Log("mv" + whonext + "no" + no_of_move);
        switch (whonext)
        {
            case 0:
                Mover.move = true;
                break;
            case 1:
                P1Mover.move = true;
                break;
            case 2:
                P2Mover.move = true;
                break;
            case 3:
                P3Mover.move = true;
                break;
        }

    }


    /// <summary>
    /// Seats whose live flag is true are skipped. livep1 is never checked, so seat 0 is skipped
    /// only by its stop or rest counter. Reaching standingUser wraps the turn to seat 0 and ends
    /// the first round.
    /// </summary>
    public static void MoveEnded()
    {
        whonext += 1;
        if (whonext >= (MyTotalAmount.standingUser))
        {
            firsttime = false;
            whonext = 0;
        }
        if ((MyTotalAmount.livep2) && (whonext == 1))
            whonext += 1;
        if ((MyTotalAmount.livep3) && (whonext == 2))
            whonext += 1;
        if ((MyTotalAmount.livep4) && (whonext == 3))
            whonext += 1;
        if (whonext >= (MyTotalAmount.standingUser))
        {
            firsttime = false;
            whonext = 0;
        }
        
        //the hold checks run again while they move the turn, so it goes to the next player who is in and not held
        int held;
        // Example with four standing: whonext becomes 1, stop_p2 drops from 1 to 0 and whonext
        // moves to 2. Because that pass changed the seat, another pass runs, finds nothing at seat
        // 2 and stops there. A skipped seat uses only one counter, since the stop check moves
        // whonext on before its rest check.
        do
        {
            held = whonext;
        //stop if block movement
        if ((stop_p1 > 0) && (whonext == 0)) 
        {
            stop_p1 -= 1;
            whonext += 1;
        }
        if ((stop_p2 > 0) && (whonext == 1))
        {
            stop_p2 -= 1;
            whonext += 1;
        }
        if ((stop_p3 > 0) && (whonext == 2))
        {
            stop_p3 -= 1;
            whonext += 1;
        }
        if ((stop_p4 > 0) && (whonext == 3))
        {
            stop_p4 -= 1;
            whonext += 1;
        }
        
        //Rest if block
        if ((rest_p1 > 0) && (whonext == 0))
        {
            rest_p1 -= 1;
            whonext += 1;
        }
        if ((rest_p2 > 0) && (whonext == 1))
        {
            rest_p2 -= 1;
            whonext += 1;
        }
        if ((rest_p3 > 0) && (whonext == 2))
        {
            rest_p3 -= 1;
            whonext += 1;
        }
        if ((rest_p4 > 0) && (whonext == 3))
        {
            rest_p4 -= 1;
            whonext += 1;
        }
        
        if ((MyTotalAmount.livep2) && (whonext == 1))
            whonext += 1;
        if ((MyTotalAmount.livep3) && (whonext == 2))
            whonext += 1;
        if ((MyTotalAmount.livep4) && (whonext == 3))
            whonext += 1;
        
        Debug.Log("stop me"+stop_p1);
        // Wrapping happens inside the loop, so a seat pushed past the last one lands on seat 0 and
        // is checked again on the next pass.
        if (whonext >= (MyTotalAmount.standingUser))
        {
            firsttime = false;
            whonext = 0;
        }
        } while (whonext != held);
        SetBool("P1", false);
        SetBool("P2", false);
        SetBool("P3", false);
        SetBool("P4", false);
        p1.color = new Color32(255, 255, 255, 255);
        p2.color = new Color32(255, 255, 255, 255);
        p3.color = new Color32(255, 255, 255, 255);
        p4.color = new Color32(255, 255, 255, 255);
        switch (whonext)
        {
            case 0:
                SetBool("P1", true);
                p1.color = new Color32(27, 242, 46, 255);
                who_now_msg.text = "" + username;
                turntxtmsg.text = "Turn";
                break;
            case 1:
                SetBool("P2", true);
                p2.color = new Color32(27, 242, 46, 255);
                who_now_msg.text = "Player 1";
                turntxtmsg.text = "Turn";
                instance.StartCoroutine(rollintervaltime());
                break;
            case 2:
                SetBool("P3", true);
                p3.color = new Color32(27, 242, 46, 255);
                who_now_msg.text = "Player 2";
                turntxtmsg.text = "Turn";
                instance.StartCoroutine(rollintervaltime());
                break;
            case 3:
                SetBool("P4", true);
                p4.color = new Color32(27, 242, 46, 255);
                who_now_msg.text = "Player 3";
                turntxtmsg.text = "Turn";
                instance.StartCoroutine(rollintervaltime());
                break;
        }

    }

    /// <summary>
    /// Gives back the current seat's flag without clearing the others, and starts the delayed roll
    /// for any seat, seat 0 included.
    /// </summary>
    public static void Rollagain()
    {
        switch (whonext)
        {
            case 0:
                
                SetBool("P1", true);
                break;
            case 1:
                
                SetBool("P2", true);
                break;
            case 2:
                
                SetBool("P3", true);
                break;
            case 3:
                
                SetBool("P4", true);
                break;


        }
        instance.StartCoroutine(rollintervaltime());
    }
/// <summary>
/// Waits one second and then sets DiceRolling.rollstart. It has to be started through instance
/// because the method is static.
/// </summary>
public static IEnumerator rollintervaltime()
    {
        yield return new WaitForSeconds(1.0f);
        DiceRolling.rollstart = true;
    }
   /// <summary>
   /// Leaves no seat allowed to roll.
   /// </summary>
   public static void disableroll()
    {
        SetBool("P1", false);
        SetBool("P2", false);
        SetBool("P3", false);
        SetBool("P4", false);
    }
}
}
