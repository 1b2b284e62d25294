/*
 * Runs the money side of a four-seat property board game, where seat 0 is the local user and seats
 * 1 to 3 are the other players. The static entry points buy_amount, Bid_buy_amount, finebuy_amount
 * and moneytransfer change the balances held in MyTotalAmount and record tile ownership in
 * whohaveproperty. They repaint the board tile found by name, then start a timed coroutine that
 * ends the turn: through MoveController.MoveEnded for the other seats, or through UserMoveEnd,
 * which shows the Done panel, for seat 0. Start must run first, because it fills the static
 * references (ins, dbfuncall, audiopLy, Donepanel, Declare) that the static methods depend on.
 * When a balance for seats 1 to 3 goes negative, PlayerMortage1/2/3 mortgage that seat's tiles
 * and, if it is still negative, take away all of its holdings. Giveup and UserWin fill the win
 * panel, update the MainController counters and may show a rewarded video.
 */
namespace Evvirio
{
    using admob;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;
    using UnityEngine.UI;

    public class Buy : MonoBehaviour
    {
        /// <summary>
        /// AdMob singleton taken in Start; Giveup and UserWin use it to show the rewarded video or
        /// to request a new one.
        /// </summary>
        private Admob ad;
        /// <summary>
        /// Animator for the floating "+n"/"-n" label; MinusAmount and PlusAmount drive it only for
        /// balance changes of seat 0.
        /// </summary>
        public Animator amout_ani;
        public Text amount_txt;
        public static AudioManager audiopLy;
        public Text asset_count_txt;
        /// <summary>
        /// Recounted from zero in UserWin as the number of whohaveproperty entries owned by seat 0.
        /// </summary>
        public int asset_count_val;
        /// <summary>
        /// Scratch map used by PlayerMortage1-3 to hold the Mortproperty entries of the other seats
        /// while that map is rebuilt; it is cleared at the start of each rebuild.
        /// </summary>
        public static Dictionary<string, int> CCM = new Dictionary<string, int>();
        /// <summary>
        /// Scratch map used the same way for the whohaveproperty entries that survive when a seat
        /// is removed.
        /// </summary>
        public static Dictionary<string, int> CCP = new Dictionary<string, int>();
        public static XMLDatabase dbfuncall;
        /// <summary>
        /// Found in Start while still active and then hidden; the reference is kept because
        /// GameObject.Find does not return inactive objects.
        /// </summary>
        public static GameObject Declare;
        public static GameObject Donepanel;
        /// <summary>
        /// True while the Done panel is up after a user move; UserMoveEnd sets it and UserDone
        /// clears it.
        /// </summary>
        public static bool Donepanelopened = false;
        public GameObject[] effectbuy;
        public Image houseIm;
        /// <summary>
        /// The Buy whose Start ran last; the static methods reach instance work (MinusAmount,
        /// StartCoroutine) through it, so they need Start to have run.
        /// </summary>
        public static Buy ins;
        public leaderboard leadcall;
        /// <summary>
        /// Held with placeID and playerID as a pending purchase by seat 0, stored by buy_amount and
        /// committed by userbuyedsucess.
        /// </summary>
        public static int land_amount;
        public static MainController maincall;
        public static Image MortgageBtn;
        public static int playerID;
        public static string placeID;
        /// <summary>
        /// Set by the purchase methods and reset by the next Update of this component, so other
        /// code only sees it true until then.
        /// </summary>
        public static bool playerbuyed = false;
        public Image PlayerIm;
        public static Image Redeem;
        public GameObject RayAni_obj;
        /// <summary>
        /// Winner's balance and seat index, set by Giveup and UserWin and read back by WonfromLoad
        /// to rebuild the win panel.
        /// </summary>
        public static int sl_winamount;
        public static Image TradeBtn;
        public Text wintitle;
        public Text winamount;
        public static int winindexnum;
        public GameObject winpanel;
        public static bool winpanelOpened = false;

        /// <summary>
        /// The four ad handlers attached here are removed in OnDestroy, so a destroyed Buy is not
        /// called back by the Admob singleton.
        /// </summary>
        private void Start()
        {
            this.ad = Admob.Instance();
            this.ad.bannerEventHandler += this.onBannerEvent;
            this.ad.interstitialEventHandler += this.onInterstitialEvent;
            this.ad.rewardedVideoEventHandler += this.onRewardedVideoEvent;
            this.ad.nativeBannerEventHandler += this.onNativeBannerEvent;
            this.ad.initAdmob("YOUR_ADMOB_BANNER_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
            this.ad.loadRewardedVideo("YOUR_ADMOB_REWARDED_UNIT_ID");
            this.ad.setGender(AdmobGender.MALE);
            string[] keywords = new string[] { "game", "crash", "male game" };
            this.ad.setKeywords(keywords);
            // Static fields keep their values across scene loads, so Start resets winpanelOpened
            // and playerbuyed for a fresh board.
            winpanelOpened = false;
            // Each lookup goes by object name and needs the object to be active at this point; a
            // missing name makes GetComponent fail here.
            dbfuncall = GameObject.Find("Main Camera").GetComponent<XMLDatabase>();
            Donepanel = GameObject.Find("Donepanel");
            audiopLy = GameObject.Find("soundManage").GetComponent<AudioManager>();
            maincall = GameObject.Find("Canvas").GetComponent<MainController>();
            this.leadcall = GameObject.Find("screen_res").GetComponent<leaderboard>();
            Declare = GameObject.Find("Declare");
            // Hidden only after both were found, because GameObject.Find cannot locate them once
            // they are inactive.
            Donepanel.SetActive(false);
            Declare.SetActive(false);
            // Registered after the lookups so that static callers using ins find the references
            // already filled.
            ins = this;
            playerbuyed = false;
        }

        private void OnDestroy()
        {
            // Asks Admob.Instance() again instead of reading this.ad, and removes the same four
            // handlers that Start added.
            Admob ad = Admob.Instance();
            ad.bannerEventHandler -= this.onBannerEvent;
            ad.interstitialEventHandler -= this.onInterstitialEvent;
            ad.rewardedVideoEventHandler -= this.onRewardedVideoEvent;
            ad.nativeBannerEventHandler -= this.onNativeBannerEvent;
        }

        /// <summary>
        /// Commits the purchase stored by buy_amount for seat 0: shows the Done panel, debits
        /// land_amount, records placeID for playerID, paints the tile with house_ID[0] and spawns
        /// the ray effect on it. UserMoveEnd runs before the debit, so the Declare check there sees
        /// the balance from before the purchase. Dictionary.Add throws if placeID already has an
        /// owner.
        /// </summary>
        public void userbuyedsucess()
        {
            UserMoveEnd();
            MyTotalAmount.useramount -= land_amount;
            ins.MinusAmount(land_amount);
            MyTotalAmount.whohaveproperty.Add(placeID, playerID);
            audiopLy.coin_sound();
            GameObject.Find(placeID).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[0];
            Instantiate(this.RayAni_obj, GameObject.Find(placeID).GetComponent<Transform>().position, Quaternion.identity);
            MyTotalAmount.alluseramount_update();
            playerbuyed = true;
        }

        /// <summary>
        /// Spawns the ray effect at the position of the tile object named placeid; Bid_buy_amount
        /// uses it when seat 0 wins a bid.
        /// </summary>
        public void Ray_ani_create(string placeid)
        {
            Instantiate(this.RayAni_obj, GameObject.Find(placeid).GetComponent<Transform>().position, Quaternion.identity);
        }

        /// <summary>
        /// Charges amount to seat id. Seat 0 shows the red label and ends through show_card_1sec_U.
        /// Seats 1 to 3 run their mortgage check and then end through show_card_1sec. For example,
        /// id 2 with amount 150 and p2amount 100 leaves -50, so PlayerMortage2 starts mortgaging.
        /// An id outside 0 to 3 changes nothing and starts no turn end.
        /// </summary>
        public static void finebuy_amount(int id, int amount)
        {
            Debug.Log("palyer Id" + id);
            switch (id)
            {
                case 0:
                    MyTotalAmount.useramount -= amount;
                    ins.MinusAmount(amount);
                    MyTotalAmount.alluseramount_update();
                    ins.StartCoroutine(show_card_1sec_U());
                    break;

                case 1:
                    MyTotalAmount.p1amount -= amount;
                    MyTotalAmount.alluseramount_update();
                    PlayerMortage1();
                    ins.StartCoroutine(show_card_1sec());
                    break;

                case 2:
                    MyTotalAmount.p2amount -= amount;
                    MyTotalAmount.alluseramount_update();
                    PlayerMortage2();
                    ins.StartCoroutine(show_card_1sec());
                    break;

                case 3:
                    MyTotalAmount.p3amount -= amount;
                    MyTotalAmount.alluseramount_update();
                    PlayerMortage3();
                    ins.StartCoroutine(show_card_1sec());
                    break;
            }
        }

        /// <summary>
        /// Shows a red "-m_amount" label, plays the amount animation and returns it to idle one
        /// second later through stop_to_idle.
        /// </summary>
        public void MinusAmount(int m_amount)
        {
            this.amount_txt.text = "-" + m_amount;
            this.amount_txt.color = new Color32(255, 0, 0, 255);
            this.amout_ani.Play("amount_ani");
            // Started by name; a second call within the second starts another timer, and the first
            // one to finish returns the label to idle.
            StartCoroutine("stop_to_idle");
        }

        /// <summary>
        /// Green counterpart of MinusAmount, used when seat 0 receives money in moneytransfer.
        /// </summary>
        public void PlusAmount(int p_amount)
        {
            this.amount_txt.text = "+" + p_amount;
            this.amount_txt.color = new Color32(0, 255, 12, 255);
            this.amout_ani.Play("amount_ani");
            StartCoroutine("stop_to_idle");
        }

        private IEnumerator stop_to_idle()
        {
            yield return new WaitForSeconds(1f);
            this.amout_ani.Play("idle");
        }

        /// <summary>
        /// Seat 0 does not pay here: amount, tile and seat are only stored for userbuyedsucess to
        /// commit later. Seats 1 to 3 pay at once, take the tile, repaint it with house_ID[id], run
        /// the mortgage check and end the turn through showcard_1sec. The tile is added before the
        /// check, so a just-bought tile can itself be mortgaged when the price drives the balance
        /// negative.
        /// </summary>
        public static void buy_amount(int id, string place_id, int amount)
        {
            Debug.Log("palyer Id" + id);
            switch (id)
            {
                case 0:
                    land_amount = amount;
                    placeID = place_id;
                    playerID = id;
                    break;

                case 1:
                    MyTotalAmount.p1amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[1];
                    MyTotalAmount.alluseramount_update();
                    PlayerMortage1();
                    ins.StartCoroutine(showcard_1sec());
                    break;

                case 2:
                    MyTotalAmount.p2amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[2];
                    MyTotalAmount.alluseramount_update();
                    PlayerMortage2();
                    ins.StartCoroutine(showcard_1sec());
                    break;

                case 3:
                    MyTotalAmount.p3amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[3];
                    MyTotalAmount.alluseramount_update();
                    PlayerMortage3();
                    ins.StartCoroutine(showcard_1sec());
                    break;
            }
        }

        /// <summary>
        /// Every seat, seat 0 included, pays at once and takes the tile, and no seat runs a
        /// mortgage check. The turn-ending coroutine is chosen by MoveController.whonext, not by
        /// the buyer. For example, when seat 2 wins while whonext is 0, the _U variant shows the
        /// user's Done panel.
        /// </summary>
        public static void Bid_buy_amount(int id, string place_id, int amount)
        {
            Debug.Log("palyer Id Bid" + id);
            switch (id)
            {
                case 0:
                    MyTotalAmount.useramount -= amount;
                    ins.MinusAmount(amount);
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[0];
                    ins.Ray_ani_create(place_id);
                    MyTotalAmount.alluseramount_update();
                    if (MoveController.whonext != 0)
                    {
                        ins.StartCoroutine(showcard_45sec());
                    }
                    else
                    {
                        ins.StartCoroutine(showcard_45sec_U());
                    }
                    break;

                case 1:
                    MyTotalAmount.p1amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[1];
                    MyTotalAmount.alluseramount_update();
                    if (MoveController.whonext != 0)
                    {
                        ins.StartCoroutine(showcard_45sec());
                    }
                    else
                    {
                        ins.StartCoroutine(showcard_45sec_U());
                    }
                    break;

                case 2:
                    MyTotalAmount.p2amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[2];
                    MyTotalAmount.alluseramount_update();
                    if (MoveController.whonext != 0)
                    {
                        ins.StartCoroutine(showcard_45sec());
                    }
                    else
                    {
                        ins.StartCoroutine(showcard_45sec_U());
                    }
                    break;

                case 3:
                    MyTotalAmount.p3amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[3];
                    MyTotalAmount.alluseramount_update();
                    if (MoveController.whonext != 0)
                    {
                        ins.StartCoroutine(showcard_45sec());
                    }
                    else
                    {
                        ins.StartCoroutine(showcard_45sec_U());
                    }
                    break;
            }
        }

        /// <summary>
        /// Moves amount from seat fromA to seat toA. The payer is debited first, and its mortgage
        /// check runs before anyone is credited. The receiver gets the full amount whatever the
        /// payer had. Example: fromA 1, toA 0, amount 200, p1amount 50 gives p1amount -150, so
        /// PlayerMortage1 mortgages tiles of seat 1, and useramount then rises by 200 with a green
        /// label. When fromA equals toA, no money moves and the turn ends after 0.35 s.
        /// </summary>
        public static void moneytransfer(int fromA, int toA, int amount)
        {
            Debug.Log("fund  trans from" + fromA + "to" + toA + "Amount is" + amount);
            if (fromA != toA)
            {
                switch (fromA)
                {
                    case 0:
                        MyTotalAmount.useramount -= amount;
                        ins.MinusAmount(amount);
                        break;

                    case 1:
                        MyTotalAmount.p1amount -= amount;
                        PlayerMortage1();
                        break;

                    case 2:
                        MyTotalAmount.p2amount -= amount;
                        PlayerMortage2();
                        break;

                    case 3:
                        MyTotalAmount.p3amount -= amount;
                        PlayerMortage3();
                        break;
                }
                switch (toA)
                {
                    case 0:
                        MyTotalAmount.useramount += amount;
                        ins.PlusAmount(amount);
                        break;

                    case 1:
                        MyTotalAmount.p1amount += amount;
                        break;

                    case 2:
                        MyTotalAmount.p2amount += amount;
                        break;

                    case 3:
                        MyTotalAmount.p3amount += amount;
                        break;
                }
                // Runs once after both sides have changed, so the displayed totals reflect the
                // debit and the credit together.
                MyTotalAmount.alluseramount_update();
                if (MoveController.whonext != 0)
                {
                    ins.StartCoroutine(showmoneyT_1sec());
                }
                else
                {
                    ins.StartCoroutine(showmoneyT_1sec_U());
                }
            }
            else if (MoveController.whonext != 0)
            {
                ins.StartCoroutine(without_45sec());
            }
            else
            {
                ins.StartCoroutine(without_45sec_U());
            }
        }

        /// <summary>
        /// Gives a 0.55 s pause before the turn passes; UserDone starts it once the user's balance
        /// is not negative.
        /// </summary>
        private IEnumerator NextPlayer()
        {
            yield return new WaitForSeconds(0.55f);
            MoveController.MoveEnded();
        }

        /// <summary>
        /// Stops rolling, clears the continue flag, gives the first turn back to seat 0 and loads
        /// scene index 1.
        /// </summary>
        public void Restartmat()
        {
            winpanelOpened = false;
            MoveController.disableroll();
            MoveController.SetBool("gamecontinue", false);
            MoveController.whonext = 0;
            Application.LoadLevel(1);
        }

        public static void playerbuyedsucess()
        {
            MoveController.MoveEnded();
            playerbuyed = true;
        }

        /// <summary>
        /// First phase: while p1amount is negative, each seat-1 tile not yet in Mortproperty adds
        /// its getMortProperty value to the balance, is tinted and is recorded. The balance is
        /// checked again for every entry, so mortgaging stops once it reaches zero or more.
        /// Example: -120 with tiles worth 100 and 80 gives -20 after the first tile and 60 after
        /// the second. Tiles are taken in the dictionary's enumeration order.
        /// </summary>
        public static void PlayerMortage1()
        {
            foreach (KeyValuePair<string, int> pair in MyTotalAmount.whohaveproperty)
            {
                if (((MyTotalAmount.p1amount < 0) && (pair.Value == 1)) && !MyTotalAmount.Mortproperty.ContainsKey(pair.Key))
                {
                    MyTotalAmount.p1amount += dbfuncall.getMortProperty(pair.Key);
                    GameObject.Find(pair.Key).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
                    // The stored value records which seat mortgaged the tile; the removal phase
                    // below matches on it.
                    MyTotalAmount.Mortproperty.Add(pair.Key, 1);
                    MyTotalAmount.alluseramount_update();
                    Debug.Log("already have");
                }
            }
            // Still negative after every available mortgage: seat 1 leaves the game, and its tiles
            // and mortgage records are removed.
            if (MyTotalAmount.p1amount < 0)
            {
                GameObject.Find("p1Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                // livep2 is the flag paired with seat 1 throughout this class; Giveup and
                // ContinueLoadLife also read it for p1amount and p1Img_c.
                MyTotalAmount.livep2 = true;
                CCM.Clear();
                CCP.Clear();
                // Tiles that seat 1 mortgaged go back to white and take TransfImg; the entries of
                // other seats are kept in CCM.
                foreach (KeyValuePair<string, int> pair2 in MyTotalAmount.Mortproperty)
                {
                    if (pair2.Value == 1)
                    {
                        GameObject.Find(pair2.Key).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                        GameObject.Find(pair2.Key).GetComponent<SpriteRenderer>().sprite = dbfuncall.TransfImg;
                    }
                    else
                    {
                        CCM.Add(pair2.Key, pair2.Value);
                    }
                }
                // The map is rebuilt from the copy because a Dictionary cannot be changed while a
                // foreach is enumerating it.
                MyTotalAmount.Mortproperty.Clear();
                foreach (KeyValuePair<string, int> pair3 in CCM)
                {
                    MyTotalAmount.Mortproperty.Add(pair3.Key, pair3.Value);
                }
                // Keeps every tile not owned by seat 1, so those tiles lose their owner entry once
                // the map is rebuilt from CCP.
                foreach (KeyValuePair<string, int> pair4 in MyTotalAmount.whohaveproperty)
                {
                    if (pair4.Value != 1)
                    {
                        CCP.Add(pair4.Key, pair4.Value);
                    }
                }
                MyTotalAmount.whohaveproperty.Clear();
                foreach (KeyValuePair<string, int> pair5 in CCP)
                {
                    MyTotalAmount.whohaveproperty.Add(pair5.Key, pair5.Value);
                }
            }
        }

        /// <summary>
        /// Same two phases as PlayerMortage1 for seat 2, using p2amount, the value 2 in
        /// Mortproperty, p2Img_c and the livep3 flag.
        /// </summary>
        public static void PlayerMortage2()
        {
            foreach (KeyValuePair<string, int> pair in MyTotalAmount.whohaveproperty)
            {
                if (((MyTotalAmount.p2amount < 0) && (pair.Value == 2)) && !MyTotalAmount.Mortproperty.ContainsKey(pair.Key))
                {
                    MyTotalAmount.p2amount += dbfuncall.getMortProperty(pair.Key);
                    GameObject.Find(pair.Key).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
                    MyTotalAmount.Mortproperty.Add(pair.Key, 2);
                    MyTotalAmount.alluseramount_update();
                    Debug.Log("already have p2");
                }
            }
            if (MyTotalAmount.p2amount < 0)
            {
                GameObject.Find("p2Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                MyTotalAmount.livep3 = true;
                CCM.Clear();
                CCP.Clear();
                foreach (KeyValuePair<string, int> pair2 in MyTotalAmount.Mortproperty)
                {
                    if (pair2.Value == 2)
                    {
                        GameObject.Find(pair2.Key).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                        GameObject.Find(pair2.Key).GetComponent<SpriteRenderer>().sprite = dbfuncall.TransfImg;
                    }
                    else
                    {
                        CCM.Add(pair2.Key, pair2.Value);
                    }
                }
                MyTotalAmount.Mortproperty.Clear();
                foreach (KeyValuePair<string, int> pair3 in CCM)
                {
                    MyTotalAmount.Mortproperty.Add(pair3.Key, pair3.Value);
                }
                foreach (KeyValuePair<string, int> pair4 in MyTotalAmount.whohaveproperty)
                {
                    if (pair4.Value != 2)
                    {
                        CCP.Add(pair4.Key, pair4.Value);
                    }
                }
                MyTotalAmount.whohaveproperty.Clear();
                foreach (KeyValuePair<string, int> pair5 in CCP)
                {
                    MyTotalAmount.whohaveproperty.Add(pair5.Key, pair5.Value);
                }
            }
        }

        /// <summary>
        /// Same two phases as PlayerMortage1 for seat 3, using p3amount, the value 3 in
        /// Mortproperty, p3Img_c and the livep4 flag.
        /// </summary>
        public static void PlayerMortage3()
        {
            foreach (KeyValuePair<string, int> pair in MyTotalAmount.whohaveproperty)
            {
                if (((MyTotalAmount.p3amount < 0) && (pair.Value == 3)) && !MyTotalAmount.Mortproperty.ContainsKey(pair.Key))
                {
                    MyTotalAmount.p3amount += dbfuncall.getMortProperty(pair.Key);
                    GameObject.Find(pair.Key).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
                    MyTotalAmount.Mortproperty.Add(pair.Key, 3);
                    MyTotalAmount.alluseramount_update();
                    Debug.Log("already have");
                }
            }
            if (MyTotalAmount.p3amount < 0)
            {
                GameObject.Find("p3Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                MyTotalAmount.livep4 = true;
                CCM.Clear();
                CCP.Clear();
                foreach (KeyValuePair<string, int> pair2 in MyTotalAmount.Mortproperty)
                {
                    if (pair2.Value == 3)
                    {
                        GameObject.Find(pair2.Key).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                        GameObject.Find(pair2.Key).GetComponent<SpriteRenderer>().sprite = dbfuncall.TransfImg;
                    }
                    else
                    {
                        CCM.Add(pair2.Key, pair2.Value);
                    }
                }
                MyTotalAmount.Mortproperty.Clear();
                foreach (KeyValuePair<string, int> pair3 in CCM)
                {
                    MyTotalAmount.Mortproperty.Add(pair3.Key, pair3.Value);
                }
                foreach (KeyValuePair<string, int> pair4 in MyTotalAmount.whohaveproperty)
                {
                    if (pair4.Value != 3)
                    {
                        CCP.Add(pair4.Key, pair4.Value);
                    }
                }
                MyTotalAmount.whohaveproperty.Clear();
                foreach (KeyValuePair<string, int> pair5 in CCP)
                {
                    MyTotalAmount.whohaveproperty.Add(pair5.Key, pair5.Value);
                }
            }
        }

        /// <summary>
        /// Plays the coin sound, waits 1 s, calls showhidecard_other and passes the turn;
        /// finebuy_amount uses it for seats 1 to 3. Like every coroutine here, it runs on ins and
        /// stops if that object is disabled or destroyed.
        /// </summary>
        private static IEnumerator show_card_1sec()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1f);
            dbfuncall.showhidecard_other();
            MoveController.MoveEnded();
        }

        /// <summary>
        /// Coin sound, 1 s wait, showhidecard and then the turn passes; buy_amount uses it for
        /// seats 1 to 3.
        /// </summary>
        private static IEnumerator showcard_1sec()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1f);
            dbfuncall.showhidecard();
            MoveController.MoveEnded();
        }

        /// <summary>
        /// Waits 1.5 s before showhideMT and passing the turn; moneytransfer uses it when whonext
        /// is not 0.
        /// </summary>
        private static IEnumerator showmoneyT_1sec()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1.5f);
            dbfuncall.showhideMT();
            MoveController.MoveEnded();
        }

        /// <summary>
        /// Waits 0.75 s before showhidecard and passing the turn; Bid_buy_amount uses it when
        /// whonext is not 0.
        /// </summary>
        private static IEnumerator showcard_45sec()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(0.75f);
            dbfuncall.showhidecard();
            MoveController.MoveEnded();
        }

        /// <summary>
        /// No sound or card; moneytransfer uses it when payer and receiver are the same seat and
        /// whonext is not 0.
        /// </summary>
        private static IEnumerator without_45sec()
        {
            yield return new WaitForSeconds(0.35f);
            MoveController.MoveEnded();
        }

        /// <summary>
        /// Each _U variant matches its counterpart above but ends with UserMoveEnd, so the turn
        /// stays open until the user presses Done.
        /// </summary>
        private static IEnumerator show_card_1sec_U()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1f);
            dbfuncall.showhidecard_other();
            Buy.UserMoveEnd();
        }

        private static IEnumerator showcard_1sec_U()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1f);
            dbfuncall.showhidecard();
            Buy.UserMoveEnd();
        }

        private static IEnumerator showmoneyT_1sec_U()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1.5f);
            dbfuncall.showhideMT();
            Buy.UserMoveEnd();
        }

        private static IEnumerator showcard_45sec_U()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(0.75f);
            dbfuncall.showhidecard();
            Buy.UserMoveEnd();
        }

        private static IEnumerator without_45sec_U()
        {
            yield return new WaitForSeconds(0.35f);
            Buy.UserMoveEnd();
        }

        /// <summary>
        /// Passes the turn only when useramount is not negative. For example, -30 shows Declare
        /// again and leaves the Done panel up. Otherwise both panels hide and NextPlayer passes the
        /// turn after 0.55 s.
        /// </summary>
        public void UserDone()
        {
            Donepanelopened = false;
            if (MyTotalAmount.useramount < 0)
            {
                Declare.SetActive(true);
            }
            else
            {
                Declare.SetActive(false);
                Donepanel.SetActive(false);
                StartCoroutine(this.NextPlayer());
            }
        }

        /// <summary>
        /// Always shows the Done panel; Declare is shown with it only while useramount is below
        /// zero.
        /// </summary>
        public static void UserMoveEnd()
        {
            Donepanelopened = true;
            if (MyTotalAmount.useramount < 0)
            {
                Declare.SetActive(true);
            }
            else
            {
                Declare.SetActive(false);
            }
            Donepanel.SetActive(true);
        }

        /// <summary>
        /// Clears playerbuyed on the frame after it was set, so it acts as a one-frame signal.
        /// </summary>
        private void Update()
        {
            if (playerbuyed)
            {
                playerbuyed = false;
            }
        }

        /// <summary>
        /// Rebuilds the win panel from the stored winindexnum and sl_winamount and stops rolling.
        /// winindexnum indexes avatarImg and house_ID, so it must be a valid index for both.
        /// </summary>
        public void WonfromLoad()
        {
            winpanelOpened = false;
            Declare.SetActive(false);
            Donepanel.SetActive(false);
            MoveController.disableroll();
            MoveController.SetBool("gamecontinue", false);
            this.PlayerIm.sprite = dbfuncall.avatarImg[winindexnum];
            this.houseIm.sprite = dbfuncall.house_ID[winindexnum];
            if (winindexnum == 0)
            {
                this.wintitle.text = "You Won";
            }
            else
            {
                this.wintitle.text = "Player Won";
            }
            this.winamount.text = "$" + sl_winamount;
            this.winpanel.SetActive(true);
        }

        /// <summary>
        /// The user gives up, and the winner is picked from seats 1 to 3. A seat whose live flag is
        /// set counts as 0 in maxWorth, and the first seat in the order 1, 2, 3 whose balance
        /// equals maxWorth wins. Example: p1 300 with livep2 set, p2 500, p3 200 gives maxWorth
        /// 500, so seat 2 wins. When no balance equals maxWorth, no panel is filled, but
        /// winpanelOpened is still true.
        /// </summary>
        public void Giveup()
        {
            winpanelOpened = true;
            Debug.Log("Hello every day");
            int p1Worth = 0;
            int p2Worth = 0;
            int p3Worth = 0;
            if (!MyTotalAmount.livep2)
            {
                p1Worth = MyTotalAmount.p1amount;
            }
            if (!MyTotalAmount.livep3)
            {
                p2Worth = MyTotalAmount.p2amount;
            }
            if (!MyTotalAmount.livep4)
            {
                p3Worth = MyTotalAmount.p3amount;
            }
            int maxWorth = Math.Max(Math.Max(p1Worth, p2Worth), p3Worth);
            if (MyTotalAmount.p1amount == maxWorth)
            {
                winindexnum = 1;
                sl_winamount = MyTotalAmount.p1amount;
                Declare.SetActive(false);
                Donepanel.SetActive(false);
                this.PlayerIm.sprite = dbfuncall.avatarImg[1];
                this.houseIm.sprite = dbfuncall.house_ID[1];
                this.wintitle.text = "Player 1 Won";
                this.winamount.text = "$" + MyTotalAmount.p1amount;
                // Giving up counts as one loss and one match for the user.
                MainController.Totalloss++;
                MainController.Totalmat++;
                this.winpanel.SetActive(true);
            }
            else if (MyTotalAmount.p2amount == maxWorth)
            {
                winindexnum = 2;
                sl_winamount = MyTotalAmount.p2amount;
                Declare.SetActive(false);
                Donepanel.SetActive(false);
                this.PlayerIm.sprite = dbfuncall.avatarImg[2];
                this.houseIm.sprite = dbfuncall.house_ID[2];
                this.wintitle.text = "Player 2 Won";
                this.winamount.text = "$" + MyTotalAmount.p2amount;
                MainController.Totalloss++;
                MainController.Totalmat++;
                this.winpanel.SetActive(true);
            }
            else if (MyTotalAmount.p3amount == maxWorth)
            {
                winindexnum = 3;
                sl_winamount = MyTotalAmount.p3amount;
                Declare.SetActive(false);
                Donepanel.SetActive(false);
                this.PlayerIm.sprite = dbfuncall.avatarImg[3];
                this.houseIm.sprite = dbfuncall.house_ID[3];
                this.wintitle.text = "Player 3 Won";
                this.winamount.text = "$" + MyTotalAmount.p3amount;
                MainController.Totalloss++;
                MainController.Totalmat++;
                this.winpanel.SetActive(true);
            }
            Debug.Log("player loss the match" + maxWorth);
            // Ads run only when the stored "ads" string equals the value used as its default,
            // which includes the case where the key was never saved.
            if (PlayerPrefs.GetString("ads", "vjads").Equals("vjads"))
            {
                if (this.ad.isRewardedVideoReady())
                {
                    this.ad.showRewardedVideo();
                    // RewardRoll grows only when a video is actually shown; otherwise a new
                    // rewarded video is requested for the next time.
                    MainMaintains.MainMenuScense.RewardRoll++;
                }
                else
                {
                    this.ad.loadRewardedVideo("YOUR_ADMOB_REWARDED_UNIT_ID");
                }
            }
        }

        /// <summary>
        /// Fills the win panel for seat 0, counts the user's tiles, adds the final balance to
        /// MainController.TotalAmount and records a win and a match. When the user is signed in, it
        /// reports TotalAmount and TotalHome to two leaderboards before updating achievements.
        /// </summary>
        public void UserWin()
        {
            winindexnum = 0;
            this.asset_count_val = 0;
            sl_winamount = MyTotalAmount.useramount;
            winpanelOpened = true;
            TradeSell.howmanyland();
            this.PlayerIm.sprite = dbfuncall.avatarImg[0];
            this.houseIm.sprite = dbfuncall.house_ID[0];
            this.wintitle.text = "You Won";
            this.winamount.text = "$" + MyTotalAmount.useramount;
            foreach (KeyValuePair<string, int> pair in MyTotalAmount.whohaveproperty)
            {
                if (pair.Value == 0)
                {
                    this.asset_count_val++;
                }
            }
            // Concatenating with string.Empty turns the count into the label text.
            this.asset_count_txt.text = string.Empty + this.asset_count_val;
            MainController.TotalAmount += MyTotalAmount.useramount;
            MainController.Totalwin++;
            MainController.Totalmat++;
            if (Social.localUser.authenticated)
            {
                // The callbacks only log the outcome; a failed report is not retried.
                Social.ReportScore(MainController.TotalAmount, "YOUR_TOTAL_AMOUNT_LEADERBOARD_ID", delegate (bool success) {
                    if (success)
                    {
                        Debug.Log("Update Score Success");
                    }
                    else
                    {
                        Debug.Log("Update Score Fail");
                    }
                });
                Social.ReportScore(MainController.TotalHome, "YOUR_TOTAL_HOME_LEADERBOARD_ID", delegate (bool success) {
                    if (success)
                    {
                        Debug.Log("Update Score Success");
                    }
                    else
                    {
                        Debug.Log("Update Score Fail");
                    }
                });
            }
            this.leadcall.updateachive();
            this.leadcall.Incremental_achive();
            this.winpanel.SetActive(true);
            // Same ad rule as in Giveup: the video is shown when it is ready, and a new one is
            // requested otherwise.
            if (PlayerPrefs.GetString("ads", "vjads").Equals("vjads"))
            {
                if (this.ad.isRewardedVideoReady())
                {
                    this.ad.showRewardedVideo();
                    MainMaintains.MainMenuScense.RewardRoll++;
                }
                else
                {
                    this.ad.loadRewardedVideo("YOUR_ADMOB_REWARDED_UNIT_ID");
                }
            }
        }

        public static void GiveUpRemove()
        {
            Declare.SetActive(false);
        }

        /// <summary>
        /// Applies the same white avatar tint that PlayerMortage1-3 use when a seat leaves, for
        /// each seat whose flag is set.
        /// </summary>
        public static void ContinueLoadLife()
        {
            if (MyTotalAmount.livep2)
            {
                GameObject.Find("p1Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (MyTotalAmount.livep3)
            {
                GameObject.Find("p2Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (MyTotalAmount.livep4)
            {
                GameObject.Find("p3Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
        }

        private void onBannerEvent(string eventName, string msg)
        {
            Debug.Log("handler onAdmobBannerEvent---" + eventName + "   " + msg);
        }

        /// <summary>
        /// The only handler that acts: any interstitial that finishes loading is shown at once. The
        /// other handlers only log.
        /// </summary>
        private void onInterstitialEvent(string eventName, string msg)
        {
            Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
            if (eventName == AdmobEvent.onAdLoaded)
            {
                Admob.Instance().showInterstitial();
            }
        }

        private void onNativeBannerEvent(string eventName, string msg)
        {
            Debug.Log("handler onAdmobNativeBannerEvent---" + eventName + "   " + msg);
        }

        private void onRewardedVideoEvent(string eventName, string msg)
        {
            Debug.Log("handler onRewardedVideoEvent---" + eventName + "   " + msg);
        }
    }
}
