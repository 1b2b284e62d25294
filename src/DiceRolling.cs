/*
 * Handles the dice roll for both the local player and remote players. On the local player's turn,
 * a touch that starts on a physics body and then ends sets a swipe direction, picks the die value
 * and broadcasts it through SendingProcess. A remote roll arrives as rollstart set by
 * RecevingProcess and uses a random direction. Both paths call DieImage_Click, after which
 * FixedUpdate flips random faces for two seconds and then shows the final value, either the local
 * dicev or the received number. It then sets the matching Mover move flag. The same FixedUpdate
 * pushes the die body for its first 35 steps and freezes it when the roll ends.
 */
using NetworkBB;
using UnityEngine;
using UnityEngine.UI;

public class DiceRolling : MonoBehaviour
{
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    /// <summary>
    /// move_true makes FixedUpdate push the die body and move_stop freezes it; both are static so
    /// other classes can see the die's state.
    /// </summary>
    public static bool move_true;
    public static bool move_stop;
    /// <summary>
    /// Counts fixed steps while the die moves; only the first 35 push it, and it is reset when the
    /// die stops.
    /// </summary>
    private int cout = 0;
    public static bool gamestart;
    public Sprite[] Dice;
    public static bool rollstart;
    private bool _isRolling;
    private float _totalTime;
    private float _intervalTime;
    private int _curDie;
    public bool hitme ;
    public int rollspeed;
    Image die1;
    SpriteRenderer die;
    public static bool gamefinish;
    private bool _dieRolled;
    /// <summary>
    /// Final face index of the last resolved roll, used as the number of moves.
    /// </summary>
    public static int numbermove;
    /// <summary>
    /// 1 marks that the roll in progress came from another player, so the result is taken from
    /// RecevingProcess.dicenumber; it is reset to 0 once read.
    /// </summary>
    public static int othermove = 0;
    public SendingProcess sendp;
    /// <summary>
    /// Local die result, 0 to 5 from Random.Range with an exclusive upper bound, used as a Dice
    /// sprite index.
    /// </summary>
    public static int dicev = 2;
    /// <summary>
    /// Stays false between sending a roll and resolving it, so one roll is broadcast only once.
    /// </summary>
    public static bool sendroll = true;
    public Rigidbody2D rigidbody;
    /// <summary>
    /// Set by RecevingProcess at the start of the local player's turn and cleared when the die is
    /// released, so each turn accepts one touch roll.
    /// </summary>
    public static bool rollnow = true;
    public static bool first_time = false;
    public float movespeed = 150;
    public static AudioManager audiopLy;
    public static Vector2 cur_dir;
    public static float rolltime = 2f;
    // Use this for initialization
    void Start()
    {
        Init();
        hitme = false;
        gamefinish = true;
        rollnow = true;
        sendp = GameObject.Find("controllNet").GetComponent<SendingProcess>();
        audiopLy = GameObject.Find("soundManage").GetComponent<AudioManager>();
        sendroll = true;
    }

    void Init()
    {

        _totalTime = 0;
        _intervalTime = 0;
        _curDie = 0;
        _dieRolled = false;
        // The Dice array must be filled before this, since index 0 is shown at once.
        die = GameObject.Find("Dice").GetComponent<SpriteRenderer>();

        die.sprite = Dice[_curDie];
        rollstart = false;

    }
    private void FixedUpdate()
    {
      // Touch input counts only when this device's player id equals the id of the player who has
      // the turn, and only while rollnow allows a roll.
      if (StartGame.playerid == RecevingProcess.whohaveturnID && rollnow)
    {
            if (Input.touchCount > 0)
            {
                Touch firstTouch = Input.touches[0];
                if (firstTouch.phase == TouchPhase.Began)
                {
                    RaycastHit hit;
                    // This is a 3D raycast, and only a hit with an attached Rigidbody arms the
                    // roll through hitme.
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(firstTouch.position), out hit))
                    {
                        if (hit.rigidbody != null)
                        {
                            hitme = true;
                            Debug.Log("yeah hit me");
                            rolltime = 2;
                        }
                    }
                    firstPressPos = new Vector2(firstTouch.position.x, firstTouch.position.y);
                }
                if (firstTouch.phase == TouchPhase.Ended)
                {
                    if (hitme == true)
                    {
                        hitme = false;
                        rollnow = false;
                        audiopLy.dice_sound();
                        secondPressPos = new Vector2(firstTouch.position.x, firstTouch.position.y);
                        // The swipe from press to release is normalized, so only its direction
                        // matters; a press and release at the same point gives a zero vector.
                        currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                        currentSwipe.Normalize();
                        cur_dir = currentSwipe;
                        move_true = true;
                        move_stop = false;
                        if (sendroll == true)
                        {
                            sendroll = false;
                            //Sending the Dice Value
                            dicev = UnityEngine.Random.Range(0, 6);
                            // Only player ids 0 to 3 send a roll; any other id skips the broadcast
                            // but still animates locally.
                            if (StartGame.playerid == 0)
                            {
                                sendp.SendDiceRoll(0, dicev);
                            }
                            else if (StartGame.playerid == 1)
                            {
                                sendp.SendDiceRoll(1, dicev);
                            }
                            else if (StartGame.playerid == 2)
                            {
                                sendp.SendDiceRoll(2, dicev);
                            }
                            else if (StartGame.playerid == 3)
                            {
                                sendp.SendDiceRoll(3, dicev);
                            }

                        }
                        DieImage_Click();
                    }
                }

            }
            
        }

        // RecevingProcess sets rollstart when another player's roll arrives, so the die is
        // animated here with a random direction instead of a swipe.
        if (rollstart == true)
        {
            rollstart = false;
            audiopLy.dice_sound();
            Debug.Log("player Turn da");
            currentSwipe = new Vector2(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(-5f, 5f));
            currentSwipe.Normalize();
            cur_dir = currentSwipe;
            move_true = true;
            move_stop = false;
            DieImage_Click();
        }
        // While idle, the timers and _dieRolled are cleared every step, so the next DieImage_Click
        // can start a new roll.
        if (!_isRolling)
        {
            _dieRolled = false;
            _totalTime = 0;
            _intervalTime = 0;
        }
        else
        {
            _intervalTime += Time.deltaTime;
            _totalTime += Time.deltaTime;


            // Subtracting 0.04 instead of zeroing keeps the overshoot, so the faces change at a
            // steady rate. A step of 0.05 leaves 0.01 toward the next change.
            if (_intervalTime >= .04f)
            {
                // Random.Range(0, 11) returns 0 to 10, so Dice must hold at least 11 sprites
                // during the animation.
                _curDie = UnityEngine.Random.Range(0, 11);
                die.sprite = Dice[_curDie];
                _intervalTime = _intervalTime - .04f;
            }
            if (_totalTime >= 2f)
            {
                _isRolling = false;
                _dieRolled = true;
                move_stop = true;
                // gamestart is set only by DieImage_Click, so the result is applied once for each
                // started roll.
                if (gamestart == true)
                {
                    gamestart = false;
                    if (othermove == 0)
                    {
                        user_dic_roll_out();
                    }
                    else
                    {
                        othermove = 0;
                        other_dic_roll_out();
                    }
                    // Both outcome methods have already set _curDie and XMLNetDB.dicevalue, so
                    // this stores the same value again.
                    XMLNetDB.dicevalue = _curDie;
                    Debug.Log("cur" + _curDie);
                }

            }
        }
        if (move_true)
        {
            // Force of 50 + rollspeed is added along the unit direction, and the velocity is then
            // scaled down to 2.5% each step. With rollspeed 0 that is a force of 50 for each of
            // the 35 steps.
            if (cout < 35)
            {
                rigidbody.bodyType = RigidbodyType2D.Dynamic;
                rigidbody.simulated = true;
                rigidbody.AddForce(cur_dir * (50 + rollspeed));
                rigidbody.velocity *= 0.025F;
            }
            cout++;
        }
        // When the roll ends, the body is made kinematic and unsimulated so it stays where it
        // landed until the next push.
        if (move_stop)
        {
            move_true = false;
            rigidbody.bodyType = RigidbodyType2D.Kinematic;
            rigidbody.simulated = false;
            cout = 0;
        }
    }

    /// <summary>
    /// Applies the locally chosen value, starts the Mover for this player id, and re-arms sendroll
    /// so the next turn can broadcast again.
    /// </summary>
    public void user_dic_roll_out()
    {
        _curDie = dicev;
        die.sprite = Dice[_curDie];
        XMLNetDB.dicevalue = _curDie;
        numbermove = _curDie;
        if (StartGame.playerid == 0)
        {
            Mover0.move = true;
        }
        else if (StartGame.playerid == 1)
        {
            Mover1.move = true;
        }
        else if (StartGame.playerid == 2)
        {
            Mover2.move = true;
        }
        else if (StartGame.playerid == 3)
        {
            Mover3.move = true;
        }
        sendroll = true;
    }
    /// <summary>
    /// Applies the received value and starts the Mover that belongs to the player whose turn it is,
    /// not the local player.
    /// </summary>
    public void other_dic_roll_out()
    {
        _curDie = RecevingProcess.dicenumber;
        die.sprite = Dice[RecevingProcess.dicenumber];
        XMLNetDB.dicevalue = RecevingProcess.dicenumber;
        numbermove = RecevingProcess.dicenumber;
        if (RecevingProcess.whohaveturnID == 0)
        {
            Mover0.move = true;
        }
        else if (RecevingProcess.whohaveturnID == 1)
        {
            Mover1.move = true;
        }
        else if (RecevingProcess.whohaveturnID == 2)
        {
            Mover2.move = true;
        }
        else if (RecevingProcess.whohaveturnID == 3)
        {
            Mover3.move = true;
        }
    }
    /// <summary>
    /// Starts the animation unless _dieRolled is set, which only happens in the step where a roll
    /// ends.
    /// </summary>
    public void DieImage_Click()
    {
        if (!_dieRolled)
        {
            _isRolling = true;
            gamestart = true;
        }
    }
}
