using System.Xml;
using UnityEngine;

namespace Evvirio
{
    //XMLNetDB for the single-player board: the same lands, cards, colours and effects,
    //with the landing rules of the user (player 0) and the three bots
    public class XMLDatabase : XMLNetDB
    {
        public Sprite[] house_ID; // the house image of each player
        public Sprite TransfImg; // the land image when nobody owns it
        /// <summary>
        /// Every tile not listed here is treated as a property with a land card.
        /// </summary>
        static readonly int[] specialTiles = { 5, 7, 9, 16, 18, 20, 27, 29, 31 };

        void Start()
        {
            LoadBoard();
        }

        //the player on turn (MoveController.whonext: 0 the user, 1..3 the bots) stopped on the tile curindex
        public new void gettheCard(int curindex)
        {
            int who = MoveController.whonext;
            // Every land with this id is handled, and an id absent from the file shows nothing.
            foreach (XmlElement element in xmlDoc.SelectNodes("Lands/land"))
            {
                if (int.Parse(element.GetAttribute("id")) != curindex)
                {
                    continue;
                }
                string land = element.SelectSingleNode("landname").InnerText;
                // landamount and rentamount are fields that Fine, LandCard and the card texts
                // read, so they are set first.
                landamount = int.Parse(element.SelectSingleNode("landamount").InnerText);
                rentamount = int.Parse(element.SelectSingleNode("landrentamount").InnerText);
                if (System.Array.IndexOf(specialTiles, curindex) < 0)
                {
                    ShowLandCard(element);
                    LandCard(land, who);
                    continue;
                }
                cardnameother.text = land;
                cardnameother.color = new Color32(255, 255, 255, 255);
                totalamountother.color = new Color32(255, 255, 255, 255);
                totalamountother.text = "$" + landamount;
                rentrupeeother.text = "Buy $" + rentamount;
                // The landcolor text must name a method of this class. Invoke with delay 0 runs it
                // on a later timer pass, not inside this call.
                Invoke(element.SelectSingleNode("landcolor").InnerText, 0.0f);
                switch (curindex)
                {
                    case 7://repeat: the same number of moves again
                        totalamountother.text = "Repeate";
                        rentrupeeother.text = "Take The Same Number of Move Repeate";
                        cardonly = false;
                        StartCoroutine(chanceothercards());
                        MoveAgain(who);
                        break;
                    case 20://roll again on 3..5, else a fine
                        // Only dice values 3, 4 and 5 roll again; any other value passes
                        // landamount as a fine.
                        if (dicevalue == 5 || dicevalue == 4 || dicevalue == 3)
                        {
                            totalamountother.text = "Roll Again";
                            rentrupeeother.text = "You Have Chance For Roll";
                            cardonly = false;
                            StartCoroutine(chanceothercards());
                            MoveController.Rollagain();
                        }
                        else
                        {
                            Fine(who);
                        }
                        break;
                    case 9://jail: a fine and two turns held
                        totalamountother.text = "Fine $" + landamount;
                        rentrupeeother.text = "You Can't Roll Two Rounds \n If want Roll use Jail free Card";
                        StartCoroutine(jailShowAndHide());
                        // Hold adds to the count, so landing in jail again before the turns are
                        // served adds two more.
                        Hold(who, 2, 0);
                        Fine(who);
                        break;
                    case 27://rest house: a fine and one turn held
                        totalamountother.text = "RestHouse $" + landamount;
                        rentrupeeother.text = "you can't Roll One Rounds";
                        StartCoroutine(RestShowAndHide());
                        Hold(who, 0, 1);
                        Fine(who);
                        break;
                    case 18:
                        StartCoroutine(ClubShowAndHide());
                        Fine(who);
                        break;
                    default://5, 16, 29, 31: taxes
                        Fine(who);
                        break;
                }
            }
        }

        //a property: the owner gets the rent, else the user may buy or auction it and a bot buys it if its money is above the price
        void LandCard(string land, int who)
        {
            if (MyTotalAmount.whohaveproperty.ContainsKey(land))
            {
                int owner = MyTotalAmount.whohaveproperty[land];
                // The rent panel shows only when another player owns the land.
                if (owner != who)
                {
                    fromIm.sprite = avatarImg1[who];
                    toIm.sprite = avatarImg[owner];
                    transAmount.text = "$" + rentamount.ToString();
                    showhideMT();
                }
                Buy.moneytransfer(who, owner, rentamount);
            }
            else if (who == 0 || BotAmount(who) > landamount)
            {
                // A bot needs more money than the price, so a bot holding exactly the price ends
                // its turn. The user's buy button needs only the price to be within the money, so
                // 600 against 600 can buy.
                bool canbuy = who == 0 && landamount <= MyTotalAmount.useramount;
                disablebtn.SetActive(!canbuy);
                buy.SetActive(canbuy);
                buydisa.SetActive(true);
                Acutionbtn.SetActive(who == 0);
                showhide = false;
                showhidecard();
                BidProcess.landamount = landamount;
                BidProcess.landnamereg = land;
                Buy.buy_amount(who, land, landamount); //a bot buys now, the user with the buy button
            }
            else
            {
                MoveController.MoveEnded();
            }
        }

        //the fine of the tile, with the other card shown until it is paid
        void Fine(int who)
        {
            showhidecard_other();
            Buy.finebuy_amount(who, landamount);
        }

        static int BotAmount(int who)
        {
            // Any who other than 1 or 2 reads p3amount; only bots 1..3 reach this.
            return who == 1 ? MyTotalAmount.p1amount : who == 2 ? MyTotalAmount.p2amount : MyTotalAmount.p3amount;
        }

        static void MoveAgain(int who)
        {
            // Seat 0 restarts Mover and seats 1..3 restart their P movers; any other value does
            // nothing.
            switch (who)
            {
                case 0: Mover.move = true; break;
                case 1: P1Mover.move = true; break;
                case 2: P2Mover.move = true; break;
                case 3: P3Mover.move = true; break;
            }
        }

        //turns the player skips: stop in jail, rest in the rest house
        static void Hold(int who, int stop, int rest)
        {
            // who 0..3 maps to the _p1.._p4 counters; any other who changes nothing.
            switch (who)
            {
                case 0: MoveController.stop_p1 += stop; MoveController.rest_p1 += rest; break;
                case 1: MoveController.stop_p2 += stop; MoveController.rest_p2 += rest; break;
                case 2: MoveController.stop_p3 += stop; MoveController.rest_p3 += rest; break;
                case 3: MoveController.stop_p4 += stop; MoveController.rest_p4 += rest; break;
            }
        }
    }
}
