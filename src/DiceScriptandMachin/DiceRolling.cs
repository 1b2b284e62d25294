using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Evvirio
{
    public class DiceRolling : MonoBehaviour
    {
        //for swipe
        Vector2 firstPressPos;
        Vector2 secondPressPos;
        Vector2 currentSwipe;

        //dice roll and throw speed
        int cout;//frames of throw force applied...
        public float movespeed = 150f;

        //sprite images...
        public Sprite[] Dice;//total dice face images...

        bool _isRolling = false;
        float _totalTime;

        float _intervalTime;

        int _curDie;

        public bool hitme = false;

        public int rollspeed = 0;
       
        Image die1;//die game object...
        SpriteRenderer die;

        //for die number, image change...
        bool _dieRolled;//speed roll

        //speed value
        public Rigidbody2D rigidbody;
        public static bool move_stop;

        //game start on ...
        public static bool gamestart = false;

        //confirm dice tap yes/no
        public static bool rollstart = false;//random die rot

        //audio...
        private AudioManager audioplay;

        //win popup
        public Buy winbuy;
        public static bool gamefinish;//user win

        // Use this for initialization
        void Start()
        {
            Init();
            hitme = false;
            audioplay = GameObject.Find("soundManage").GetComponent<AudioManager>();
            winbuy = GameObject.Find("MainController").GetComponent<Buy>();
            gamefinish = true;
        }

        private void Init()
        {
            _totalTime = 0;
            _intervalTime = 0;
            _curDie = 0;
            _dieRolled = false;

            die = GameObject.Find("Dice").GetComponent<SpriteRenderer>();//original dice object...
            die.sprite = Dice[_curDie];
            rollstart = true;
        }

        public static Vector2 cur_dir;
        public static bool move_true = false;//ball rolling out start

        void FixedUpdate()
        {
                // gamefinish works as a one-shot latch. Start sets it, and clearing it here keeps
                // UserWin from firing on every later step.
                if (MyTotalAmount.livep2 == true && MyTotalAmount.livep3 == true && MyTotalAmount.livep4 == true && gamefinish == true)
                {
                    gamefinish = false;
                    winbuy.UserWin();//win message....
                }
                    if (MoveController.GetBool("gamecontinue") == true)
                    {
                            if (MoveController.GetBool("P1") == true)
                            {
                            if (Input.touchCount > 0)//user tap...
                                {
                                        Touch touch = Input.touches[0];

                                        if (touch.phase == TouchPhase.Began)//tap detect...
                                        {
                                            RaycastHit hit;
                                            Ray ray = Camera.main.ScreenPointToRay(touch.position);

                                            // Physics.Raycast only tests 3D colliders, so a swipe
                                            // counts only if it starts over an object with a 3D
                                            // Rigidbody.
                                            if (Physics.Raycast(ray, out hit))
                                            {
                                                if (hit.rigidbody != null)//touch position confirm...from sphere's...
                                                {
                                                    hitme = true;
                                                                                                      
                                                }
                                            }

                                            firstPressPos = new Vector2(touch.position.x, touch.position.y);//user go with direction...
                                        }

                                        if (touch.phase == TouchPhase.Ended && hitme == true)
                                        {
                                            audioplay.dice_sound();//dice rolling voice...
                                            secondPressPos = new Vector2(touch.position.x, touch.position.y);
                                            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);//throw direction status...

                                            // A tap released where it began gives a zero-length
                                            // swipe. Normalize leaves it zero, so the die gets no
                                            // push.
                                            currentSwipe.Normalize();

                                            cur_dir = currentSwipe;
                                        
                                            move_true = true;//make force on die result out start...
                                            move_stop = false;//make force on die result out start...


                                            DieImage_Click();//allow dice roll speedy...

                                            hitme = false;
                                    }
                                }//user tab finish...
                            }///player1 finish
                            else if (MoveController.GetBool("P2") == true || MoveController.GetBool("P3") == true || MoveController.GetBool("P4") == true)
                            {
                                    // rollstart acts as a one-roll permit for bot turns and is
                                    // cleared at once. Init is what sets it.
                                    if (rollstart == true)
                                {
                                    audioplay.dice_sound();//dice rolling voice...
                                    rollstart = false;
                                    Debug.Log("player Turn da");

                                    currentSwipe = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));//throw direction status...
                                    currentSwipe.Normalize();

                                    cur_dir = currentSwipe;

                                    move_true = true;//make force on die result out start...
                                    move_stop = false;//make force on die result out start...

                                    DieImage_Click();//allow dice roll speedy...
                                }
                                 
                            }

                            if (_isRolling)
                            {
                                _intervalTime += Time.deltaTime;
                                _totalTime += Time.deltaTime;
                                // Subtracting instead of zeroing keeps the leftover time, so faces
                                // change about 25 times a second. Inside FixedUpdate, deltaTime is
                                // the fixed step, so with a 0.02 s step the face changes every
                                // second step.
                                if (_intervalTime >= 0.04f)
                                {
                                    // Random.Range with ints excludes the upper bound, so this
                                    // picks 0 to 10 and Dice must hold at least 11 sprites. These
                                    // faces are only animation; the real result comes later from
                                    // user_dic_roll_out.
                                    _curDie = Random.Range(0, 11);//original die image change...
                                    die.sprite = Dice[_curDie];
                                    _intervalTime -= 0.04f;
                                }
                                if (_totalTime >= 2)
                                {
                                    _isRolling = false;
                                    _dieRolled = true;
                                    move_stop = true;//b force make once only..

                                    

                                    // gamestart is cleared before moving, so MoveNow runs once per
                                    // roll even though _totalTime stays past 2.
                                    if (gamestart == true)//move control green ball...
                                    {
                                        gamestart = false;//move control green ball...

                                        user_dic_roll_out();

                                        // dicevalue is stored before MoveNow so the bot can read
                                        // this roll.
                                        XMLDatabase.dicevalue = _curDie;//for bot...

                                        Debug.Log("cur" + _curDie);

                                        MoveController.MoveNow(_curDie);
                                    }
                                }
                     }
                else
                {
                    // Only this branch clears _dieRolled, so a finished roll blocks the next
                    // DieImage_Click until "gamecontinue" has been false for a step.
                    _dieRolled = false;
                    _totalTime = 0;
                    _intervalTime = 0;
                }//dice roll loop...

                 //dice throw...
                if (move_true == true)
                {
                 // Force is pushed for the first 35 fixed steps only. Velocity is cut to 2.5% each
                 // step, so the throw stays short. cout keeps counting until move_stop resets it.
                 if (cout < 35)
                    {
                        rigidbody.bodyType = RigidbodyType2D.Dynamic;
                        rigidbody.simulated = true;
                        rigidbody.AddForce(cur_dir * (50f + rollspeed));
                        rigidbody.velocity *= 0.025f;
                    }
                    cout++;
                }

                // move_stop stays true between rolls, so the body stays kinematic and unsimulated
                // every step until the next throw clears it.
                if (move_stop == true)
                {
                 move_true = false;
                  rigidbody.bodyType = RigidbodyType2D.Kinematic;
                  rigidbody.simulated = false;
                  cout = 0;
                }
                    }
        }//fixed update

        public void user_dic_roll_out()
        {
            // The result is 0 to 5, picked apart from the last animated face. This index is what
            // the bot and MoveController receive.
            _curDie = Random.Range(0, 6);//original die image change...
            die.sprite = Dice[_curDie];//dice intial position...
        }

        public void DieImage_Click()//allow dice roll speedy...
        {
            if (!_dieRolled)
            {
                _isRolling = true;
                gamestart = true;
            }
        }
    }
}
