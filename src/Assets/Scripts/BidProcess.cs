/*
 * Runs a four-seat auction for a plot of land, with seat 0 as the user and seats 1 to 3 as
 * computer bidders. playerBidpanelcall resets the panel and works out each computer seat's ceiling
 * from landamount and its MyTotalAmount balance. It then sets movenext so that Update plays one
 * turn per signal, choosing the seat from tradenext. The user bids through the slider with
 * p1liveorDeath or drops out with bidProceFold, while the computer seats draw random bids and drop
 * out once a draw passes their ceiling. After each turn, movenexthelper waits briefly and, when
 * exactly one seat is still live, passes that seat index, landnamereg and the high bid to
 * Buy.Bid_buy_amount and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Evvirio
{
    // this class is for bidding process
    public class BidProcess : MonoBehaviour
    {
        // bid panel
        public GameObject Bidpanel;
        // player bidding images
        public Image p1Img, p2Img, p3Img, p4Img;
        // player bidding values
        public Text p1_doller, p2_doller, p3_doller, p4_doller;
        /// <summary>
        /// Shows the land price that the bidding starts from, set in chckbidamountyouhave.
        /// </summary>
        public Text Target_doller;
        // all player legend image
        public Sprite[] ldimg;
        /// <summary>
        /// Price that chckbidamountyouhave displays and bases all three computer ceilings on.
        /// </summary>
        public static int landamount;
        // userpanel show hide
        private bool shohide;
        /// <summary>
        /// Turn signal: Update plays one turn only when this is true and clears it first, so each
        /// set plays exactly one turn.
        /// </summary>
        public static bool movenext;
        // dynamic image load
        XMLDatabase dbc;
        // userMIN bid 
        public Slider minivalue;
        // bid move
        public static int tradenext;
        /// <summary>
        /// Highest bid seat 1 will accept, computed in chckbidamountyouhave; p3max and p4max do the
        /// same for seats 2 and 3.
        /// </summary>
        public int p2max;
        public int p3max;
        public int p4max;
        // player bid alive or dead
        private bool p1live, p2live, p3live, p4live;
        // to reg user bid own the land
        public static string landnamereg;

        /// <summary>
        /// Current highest bid for every seat, despite the name; each accepted bid overwrites it
        /// and it is the amount paid by the winner.
        /// </summary>
        public int p1minbidvalue = 1;
        public static int landdoller = 0;
        public int playerId;

        /// <summary>
        /// Set when the user's turn opens, so p1liveorDeath acts only once per turn.
        /// </summary>
        private bool userCtr;

		// call on scene start
		void Start ()
        {
			// set default user panel false
			Bidpanel.SetActive (shohide);
			// dbc for character images
			dbc = GameObject.Find ("Main Camera").GetComponent<XMLDatabase> ();
		}
        /// <summary>
        /// Plays at most one turn per frame, and only after movenext has been raised by
        /// chckbidamountyouhave, movenexthelper or a skipped seat.
        /// </summary>
        void Update()
        {
            if (movenext == true)
            {
                // Cleared before dispatch; a branch that skips a seat sets it again so the next
                // seat plays on the following frame.
                movenext = false;
                Debug.Log("move" + tradenext);
                switch (tradenext)
                {
                    // player 1
                    case 0:
                        // The user may raise only if their balance covers one more than the
                        // current bid, e.g. bid 120 and useramount 150 give a slider minimum of
                        // 121; the turn then waits for p1liveorDeath.
                        if ((p1minbidvalue + 1) <= MyTotalAmount.useramount && MyTotalAmount.useramount >= 0)
                        {
                            // user value define
                            minivalue.minValue = (p1minbidvalue + 1);
                            userCtr = true;
                        }
                        else
                        {
                            // User cannot afford a raise but every opponent is out, so p1live is
                            // set before movenexthelper finishes its wait and its winner check
                            // then awards seat 0.
                            if (p2live == false && p3live == false && p4live == false)
                            {
                                StartCoroutine(movenexthelper());
                                p1live = true;
                            }
                            else
                            {
                                // Alpha 133 dims the portrait to mark a seat that is out of the
                                // bidding.
                                p1Img.color = new Color32(255, 255, 255, 133);
                                p1live = false;
                                movenext = true;
                                tradenext++;
                            }
                        }
                        break;
                    // player 2 
					case 1:
						// Seat 1 is checked against MyTotalAmount.p1amount, seat 2 against
						// p2amount and seat 3 against p3amount, matching the balances used for
						// their ceilings.
						if ((p1minbidvalue + 1) <= MyTotalAmount.p1amount && MyTotalAmount.p1amount >= 0)
						{
                            player2bid();
						}
						else
						{
							p2Img.color = new Color32 (255, 255, 255, 133);
							p2live = false;
							movenext = true;
							tradenext++;
						}
						break;
                    // player  3
					case 2:
						if ((p1minbidvalue + 1) <= MyTotalAmount.p2amount && MyTotalAmount.p2amount >= 0)
						{
						
                            player3bid();
						}
						else
						{
							p3Img.color = new Color32 (255, 255, 255, 133);
							p3live = false;
							movenext = true;
							tradenext++;
						}
						break;
                    // player 4
					case 3:
						if ((p1minbidvalue + 1) <= MyTotalAmount.p3amount && MyTotalAmount.p3amount >= 0)
						{
						
                            // Shows the next valid bid before player4bid runs, which overwrites it
                            // if seat 3 raises.
                            p4_doller.text = "$" + (p1minbidvalue + 1);
                            player4bid();
						}
						else
						{
							p4Img.color = new Color32 (255, 255, 255, 133);
							p4live = false;
							movenext = true;
							tradenext++;
						}
						break;
                    
                }
                Debug.Log("move move");
                // Wraps the turn after seat 3; when seat 3 starts movenexthelper, this runs during
                // its wait, so the helper sees 0.
                if (tradenext >= 4)
                {
                    tradenext = 0;
                }
            }
        }
        // user panel show and hide
        public void showhidbidpanel()
        {
            shohide = !shohide;
            Bidpanel.SetActive(shohide);
        }
        // load all images
        public void loadallImages()
        {
            // Resets the high bid so the first raise can be as low as 1.
            p1minbidvalue = 0;
            minivalue.minValue = 0;
            minivalue.value = p1minbidvalue;
            // chckbidamountyouhave later replaces this maximum with the user's balance, so it must
            // run after this method.
            minivalue.maxValue = 1;

            // Seats 0 and 2 take their portraits from avatarImg1, seats 1 and 3 from avatarImg.
            p1Img.sprite = dbc.avatarImg1[0];
            p2Img.sprite = dbc.avatarImg[1];
            p3Img.sprite = dbc.avatarImg1[2];
            p4Img.sprite = dbc.avatarImg[3];

            p1Img.color = new Color32(255, 255, 255, 255);
            p2Img.color = new Color32(255, 255, 255, 255);
            p3Img.color = new Color32(255, 255, 255, 255);
            p4Img.color = new Color32(255, 255, 255, 255);

            Debug.Log("Image loaded");

            p1live = true;
            p2live = true;
            p3live = true;
            p4live = true;
            p2max = 0;
            p3max = 0;
            p4max = 0;
            p1_doller.text = "$1";
            p2_doller.text = "$1";
            p3_doller.text = "$1";
            p4_doller.text = "$1";
            // The user always opens the bidding.
            tradenext = 0;
        }
        public void chckbidamountyouhave()
        {
            Target_doller.text = "$" + landamount;
            landdoller = landamount;
            minivalue.maxValue = MyTotalAmount.useramount;
            if (landamount <= MyTotalAmount.p1amount)
            {
                // A seat that can afford the price bids up to 5% over it, truncated, e.g. 200
                // gives 210; if its balance is below that, e.g. 205, the ceiling falls back to
                // 200.
                p2max = landamount + (int)(landamount * 0.05f);
                if (p2max > MyTotalAmount.p1amount)
                {
                    p2max = landamount;
                }
            }
            else
            {
                // A seat that cannot afford the price caps at 85% of its balance, e.g. balance 100
                // gives 85.
                p2max = (int)(MyTotalAmount.p1amount * 0.85f);
                Debug.Log ("amount loadedp22" + p2max + "p3" + p3max + "p4" + p4max);
            }

            if (landamount <= MyTotalAmount.p2amount)
            {
                p3max = landamount + (int)(landamount * 0.05f);
                if (p3max > MyTotalAmount.p2amount)
                {
                    p3max = landamount;
                }
            }
            else
            {
                p3max = (int)(MyTotalAmount.p2amount * 0.85f);
            }

            if (landamount <= MyTotalAmount.p3amount)
            {
                p4max = landamount + (int)(landamount * 0.05f);
                if (p4max > MyTotalAmount.p3amount)
                {
                    p4max = landamount;
                }
            }
            else
            {
                p4max = (int)(MyTotalAmount.p3amount * 0.85f);
            }
            Debug.Log("amount loadedp2: " + p2max + "p3: " + p3max + "p4: " + p4max);
            // Starts the first turn on the next Update.
            movenext = true;
        }
        // player bid live or dies
        public void p1liveorDeath()
        {
            if (userCtr == true)
            {
                userCtr = false;
                if (p1live == true)
                {
                    if( p2live == true || p3live == true || p4live == true)
                    { 
					// The slider's value becomes the new high bid for every seat.
					p1minbidvalue = (int)minivalue.value;
					if (p1minbidvalue <= MyTotalAmount.useramount)
					{
						p1live = true;
                        StartCoroutine(movenexthelper());
					}
					else
					{
						p1Img.color = new Color32(255, 255, 255, 133);
						p1live = false;
                        StartCoroutine(movenexthelper());
					}


				}
                    else
                    {
                        // user win for sure
                        Debug.Log("land for you");
                         // No opponents remain, so movenexthelper finds the user as sole survivor
                         // and awards the land.
                         StartCoroutine(movenexthelper());
                    }
                }
                else
                {
                    p1Img.color = new Color32(255, 255, 255, 133);
                    StartCoroutine(movenexthelper());
                }
            }
        }


        /// <summary>
        /// Fold works only while an opponent remains; if the user and all opponents are already
        /// out, it just hides the panel.
        /// </summary>
        public void bidProceFold()
        {
            if (p1live == true)
            {
                if(p2live == true || p3live == true || p4live == true)
                {
           				 p1live = false;
           				 p1Img.color = new Color32(255, 255, 255, 133);
           				 // Passes the turn straight to the next seat through Update, with no
           				 // winner check until the next movenexthelper runs.
           				 movenext = true;
          				 tradenext++;
                }
            }
            else
            {
                if (p2live == false && p3live == false && p4live == false)
                {
                    showhidbidpanel();
                }
            }
        }

        public void player2bid()
        {
            if (p2live == true)
            {
                if (p3live == true || p4live == true || p1live == true)
                {
                    // Random.Range with integers excludes the maximum, so the draw runs from bid+1
                    // to p2max+99; e.g. bid 150 and p2max 210 accept 151 to 210 and drop out on
                    // 211 to 309.
                    int maxvalue = UnityEngine.Random.Range(p1minbidvalue + 1, p2max+100);
                    if (maxvalue <= p2max)
                    {
                        p1minbidvalue = maxvalue;
                        p2live = true;
                        p2_doller.text = "$" + p1minbidvalue;
                        Debug.Log("p2-->" + p1minbidvalue);
                        StartCoroutine(movenexthelper());
                    }
                    else
                    {
                        Debug.Log("player 2 give up");
                        p2Img.color = new Color32(255, 255, 255, 133);
                        p2live = false;
                        StartCoroutine(movenexthelper());
                    }
                }
                else
                {
                    // Seat 1 is the only one left, so movenexthelper awards it the land.
                    StartCoroutine(movenexthelper());
                    Debug.Log("you property p2");
                }
            }
            else
            {
                Debug.Log("player 2 give up");
                p2Img.color = new Color32(255, 255, 255, 133);
                StartCoroutine(movenexthelper());
            }
        }
        public void player3bid()
        {
            if (p3live == true)
            {
                if (p1live == true || p2live == true || p4live == true)
                {
                    // Seat 2 draws up to 200 past its ceiling, so it drops out more often than
                    // seat 1.
                    int maxvalue = UnityEngine.Random.Range(p1minbidvalue + 1, p3max+200);
                    if (maxvalue <= p3max)
                    {
                        p1minbidvalue = maxvalue;
                        p3live = true;
                        p3_doller.text = "$" + p1minbidvalue.ToString();
                        Debug.Log("p3-->" + p1minbidvalue);
                        StartCoroutine(movenexthelper());
                    }
                    else
                    {
                        Debug.Log("player 3 give up");
                        p3Img.color = new Color32(255, 255, 255, 133);
                        p3live = false;
                        StartCoroutine(movenexthelper());
                    }
                }
                else
                {
                    StartCoroutine(movenexthelper());
                    Debug.Log("you property p3");
                }
            }
            else
            {
                Debug.Log("player 3 give up");
                p3Img.color = new Color32(255, 255, 255, 133);
                StartCoroutine(movenexthelper());
            }
        }
        public void player4bid()
        {
            if (p4live == true)
            {
                if (p1live == true || p2live == true || p3live == true)
                {
                    // Seat 3 draws up to 400 past its ceiling, the widest margin of the three.
                    int maxvalue = UnityEngine.Random.Range(p1minbidvalue + 1, p4max+400);
                    if (maxvalue <= p4max)
                    {
                        p1minbidvalue = maxvalue;
                        p4live = true;
                        p4_doller.text = "$" + p1minbidvalue.ToString();
                        Debug.Log("p4-->" + p1minbidvalue);
                        StartCoroutine(movenexthelper());
                    }
                    else
                    {
                        Debug.Log("player 4 give up");
                        p4Img.color = new Color32(255, 255, 255, 133);
                        p4live = false;
                        StartCoroutine(movenexthelper());
                    }
                }
                else
                {
                    StartCoroutine(movenexthelper());
                    Debug.Log("you property for p4");
                }
            }
            else
            {
                Debug.Log("player 4 give up");
                p4Img.color = new Color32(255, 255, 255, 133);
                StartCoroutine(movenexthelper());
            }
        }

        /// <summary>
        /// Ends a turn: advances tradenext, waits 0.55 seconds, then either awards the land to a
        /// sole survivor or signals the next turn.
        /// </summary>
        IEnumerator movenexthelper()
        {

            // Incremented before the yield, so it runs at once inside StartCoroutine, ahead of any
            // code that follows the call.
            tradenext++;
			yield return new WaitForSeconds(0.55f);
            // Seat indices passed to Buy.Bid_buy_amount are 0 for the user through 3.
            if (p1live == true && p2live == false && p3live == false && p4live == false)
            {
                // Leaving movenext false stops Update from playing further turns until a new
                // auction starts.
                movenext = false;
                Buy.Bid_buy_amount(0, landnamereg, p1minbidvalue);
                showhidbidpanel();
                Debug.Log("User own the property");

            }
            else if (p2live == true && p1live == false && p3live == false && p4live == false)
            {
                movenext = false;
                Buy.Bid_buy_amount(1, landnamereg, p1minbidvalue);
                showhidbidpanel();
                Debug.Log("p2 own the property");
            }
            else if (p3live == true && p1live == false && p2live == false && p4live == false)
            {
                movenext = false;
                Buy.Bid_buy_amount(2, landnamereg, p1minbidvalue);
                showhidbidpanel();
                Debug.Log("p3 own the property");
            }
            else if (p4live == true && p1live == false && p3live == false && p2live == false)
            {
                movenext = false;
                Buy.Bid_buy_amount(3, landnamereg, p1minbidvalue);
                showhidbidpanel();
                Debug.Log("p4 own the property");
            }
            else
            {
                if (p1live == true)
                {
                    movenext = true;
                }
                else
                {
                    // A 0 here means Update wrapped the turn during the wait; with the user out,
                    // seat 0 is skipped and seat 1 plays next.
                    if (tradenext == 0)
                    {
                        tradenext++;
                    }
                    movenext = true;
                }
            }
		}
        public void slidevaluechange()
        {
            // Mirrors the slider into the user's bid label while dragging; the bid itself is taken
            // in p1liveorDeath.
            p1_doller.text = "$" + minivalue.value.ToString();
        }
        public void playerBidpanelcall()
        {
            // Order matters: the reset clears bids and the slider, chckbidamountyouhave then sets
            // the slider maximum and raises movenext, and the toggle shows a panel that is assumed
            // hidden.
            loadallImages();
            chckbidamountyouhave();
            showhidbidpanel();
        }
    }
}
