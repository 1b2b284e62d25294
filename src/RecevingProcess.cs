/*
 * Holds the static handlers that MainNetController calls for incoming messages. Each handler reads
 * fixed byte positions and updates the turn, the die, purchases or player lists. Start caches
 * scene components in static fields, and RP points at the component on "controllNet", so that
 * static handlers can reach the jail panels, which are instance fields. Turn changes also start
 * the countdown, enable or block rolling, and handle jail and rest-house days.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkBB;
using GooglePlayGames;

public class RecevingProcess : MonoBehaviour
{
    /// <summary>
    /// Id of the player whose turn it is; DiceRolling compares it with StartGame.playerid to allow
    /// touch rolls.
    /// </summary>
    public static int whohaveturnID = 0;
    public static int dicenumber;
    static ByteConverter bc;
    public static Text msg;
    public static StatusManager st;
    static Scripts.NetworkBB.CountDown cdcall;
    public static BuyAmount buycall;
    /// <summary>
    /// Both are set true when a turn message names this player and false when it names someone
    /// else.
    /// </summary>
    public static bool myturn=false, myturnIthing=false;
    public static StartGame stg;

    //Card Panel
    public static RecevingProcess RP;
    public GameObject jailFreepanel, jailFreeinstruct;
    public Text jailfreemsg, instructmsg;
    // Start is called before the first frame update
    void Start()
    {
        
        msg = GameObject.Find("who_turn").GetComponent<Text>();
        st = GameObject.Find("STmanager").GetComponent<StatusManager>();
        cdcall = GameObject.Find("controllNet").GetComponent<Scripts.NetworkBB.CountDown>();
        buycall = GameObject.Find("BuyManager").GetComponent<BuyAmount>();
        stg = GameObject.Find("Canvas").GetComponent<StartGame>();
        RP = GameObject.Find("controllNet").GetComponent<RecevingProcess>();
        myturn=false;
        myturnIthing=false;
        jailFreepanel.SetActive(false);
        jailFreeinstruct.SetActive(false);
    }

    /// <summary>
    /// Layout is code, player id and die value. Setting rollstart makes DiceRolling animate this
    /// roll on its next fixed step, and othermove makes it use dicenumber as the result.
    /// </summary>
    public static void DiceRollReceived(byte[] dataDice)
    {
        Scripts.NetworkBB.CountDown.instance.Count_Stop();
        //Take All Details and gine the update
        whohaveturnID = dataDice[1];
        dicenumber = dataDice[2];
        DiceRolling.othermove = 1;
        DiceRolling.rollstart = true;
    }

    public static void TurnChange(byte[] otherdata)
    {
       
        whohaveturnID = otherdata[1];
        if (StartGame.playerid == whohaveturnID)
        {
            // Opens the win panel when StartGame reports fewer than 2 users, and the turn setup
            // below still runs.
            if(stg.gettherusercount() < 2)
            {
                st.playwinopen();
            }
            myturn = true;
            myturnIthing = true;
            Scripts.NetworkBB.CountDown.instance.StartCount();
            msg.text = ("Play Your");
            DiceRolling.rollnow = true;
            // A positive Jailday blocks rolling. With a jail-free card the player is offered the
            // card; without one, a jail day is used up now.
            if (TotalAmountProperty.Jailday > 0)
            {
                DiceRolling.rollnow = false;
                    if (MainMaintains.MainMenuScense.TotalJailFreeCard > 0)
                    {
                        RP.OpenJailFreePanel();
                    }
                    else
                    {
                        RP.instructmsg.text = "You Dont have jail free card so stay Here if you want get the Rewards";
                        TotalAmountProperty.Jailday--;
                        RP.OpenJailFreeInstruct();
                    }
            }


            // Only a clubday of exactly 1 blocks this turn, and it is decremented so the next turn
            // plays. This shares the instruction panel and text with the jail case.
            if(TotalAmountProperty.clubday ==1)
            {
                DiceRolling.rollnow = false;
                RP.instructmsg.text = "You are In RestHouse Next Round You Can Play";
                TotalAmountProperty.clubday--;
                RP.OpenJailFreeInstruct();
            }

        }
        else
        {
            myturn = false;
            myturnIthing = false;
            // Uses the turn id as an index into playersnames, so the id must be below its length.
            msg.text = ("" + stg.playersnames[whohaveturnID]);
        }
        GameObject.Find("boardbgColor").GetComponent<SpriteRenderer>().color = new Color32(54, 227, 39, 255);
    }


    public static void LandBuyRecived(byte[] otherdata)
    {
        whohaveturnID = otherdata[1];
        BidProcess.AuctionFalse();
        // Only the buyer id comes from the message; the land and price come from this device's
        // XMLNetDB statics, so both sides must hold the same current land.
        buycall.buy(whohaveturnID, XMLNetDB.cur_land_name, XMLNetDB.landamount);
        
    }
    public static void BitBuyRecived(byte[] data)
    {
        // Layout matches SendingProcess.BitBuySend: buyer id at byte 4 and one decimal digit per
        // byte from byte 5. For bytes 7,0,3,0,2,1,5,0 the buyer is 2 and the amount is 150.
        int whoBuyTheProperty = data[4], amount;
        string digits = string.Empty;
        int co = 0;
        foreach (int id in data)
        {
            if (co >= 5)
            {
                digits += id.ToString();
            }
            co++;
        }
        // If no digits follow, TryParse fails and amount stays 0.
        int.TryParse(digits, out amount);
        BidProcess.AuctionFalse();
        buycall.buy(whoBuyTheProperty, XMLNetDB.cur_land_name, amount);
    }
    public static void FineBuyRecived(byte[] otherdata)
    {
        int fineamount = 0;
        int fineid = 0;
        whohaveturnID = otherdata[1];
        fineid = otherdata[2];
        // Codes 1, 2, 3 and 5 give 100, 200, 300 and 500; any other code leaves the fine at 0.
        if (fineid == 1)
        {
            fineamount = 100;
        }
        else if (fineid == 2)
        {
            fineamount = 200;
        }
        else if (fineid == 3)
        {
            fineamount = 300;
        }
        else if (fineid == 5)
        {
            fineamount = 500;
        }

        buycall.fine_buy(whohaveturnID, fineamount);
    }

    //////////////////////JAILL FREE card panel
    public void OpenJailFreePanel()
    {
        jailfreemsg.text = "You have " + MainMaintains.MainMenuScense.TotalJailFreeCard + " card if you use this card \nJail Free Now Otherwise stay here";
        jailFreepanel.SetActive(true);
    }
    /// <summary>
    /// Declining the card still uses up one jail day and shows the done panel.
    /// </summary>
    public void closejailpanel()
    {
        jailFreepanel.SetActive(false);
        TotalAmountProperty.Jailday--;
        buycall.Donepanelshow();
    }
    /// <summary>
    /// Using a card clears every remaining jail day and allows rolling this turn.
    /// </summary>
    public void jailFreeNow()
    {
        MainMaintains.MainMenuScense.TotalJailFreeCard--;
        TotalAmountProperty.Jailday = 0;
        DiceRolling.rollnow = true;
        jailFreepanel.SetActive(false);
    }

    public void OpenJailFreeInstruct()
    {
        jailFreeinstruct.SetActive(true);
    }
    public void CloseJailFreeInstruct()
    {
        jailFreeinstruct.SetActive(false);
        buycall.Donepanelshow();
    }

    /// <summary>
    /// SendingProcess.lossthematch puts the leaving player's id in byte 1, and that one value is
    /// passed both to StartGame and to TradeSell.RemoveProperty.
    /// </summary>
    public static void leavematchone(byte[] data)
    {
        int totalp = data[1];
        stg.GetAllParticpantL(totalp);

        TradeSell.RemoveProperty(totalp);
    }

}
