/*
 * Runs the property auction panel for up to four seats. AcutionOpen starts an auction here and
 * AcutionStart starts one from a received packet. otherBidvalueReceived applies each incoming bid,
 * and Biditsend or folditsend send this player's move and pass the turn to the next live seat.
 * Live seats are tracked twice: the StatusManager flags p0live to p3live drive turn order and
 * counting, and the static ints p1 to p4 (seats 0 to 3) go out with every bid. Static methods
 * reach the UI through the Bid instance, so Start must run before any auction call.
 */
using UnityEngine;
using UnityEngine.UI;

public class BidProcess : MonoBehaviour {
    
    public Image bidbtnGO;  
    public Image foldGO;
    /// <summary>
    /// Instance found on the STmanager object in Start; every static method goes through it to
    /// reach the slider, labels and images.
    /// </summary>
    private static BidProcess Bid;
    /// <summary>
    /// Bid slider for this player; its minimum is raised to one above the last received bid, so a
    /// new bid must top it.
    /// </summary>
    public Slider myamount;
    public Text propertyvalue;
    /// <summary>
    /// Last amount this player sent, taken as the whole-number slider value.
    /// </summary>
    public static int bidamount;
    /// <summary>
    /// Bid labels indexed by seat 0 to 3.
    /// </summary>
    public Text[] mytextvalue;
	public static StartGame sgcall;
    public static SendingProcess spcall;
    public static GameObject AcutionPanel;
    /// <summary>
    /// True while it is this player's turn; Biditsend and folditsend do nothing unless it is set,
    /// and DisableEnableBtn shows it as button opacity.
    /// </summary>
    public static bool bitBtn = false;
    /// <summary>
    /// Set when an auction starts and cleared once this player folds, after which received bids no
    /// longer move the slider or labels.
    /// </summary>
    public static bool FoldBtn;
    /// <summary>
    /// False when this player's amount from GetThemyamount is not above the current bid; Biditsend
    /// then refuses to send.
    /// </summary>
    public static bool eligbleforbit=true;
    public static GameObject turnplayer;
    public static XMLNetDB xmlbuy;
    public static GameObject Logmsg;
    
    /// <summary>
    /// Live flags for seats 0, 1, 2 and 3 in that order (1 live, 0 out), copied from every received
    /// bid and sent back with each bid or fold.
    /// </summary>
    public static int p1, p2, p3, p4;

    public Image PHO0;
    public Image PHO1;
    public Image PHO2;
    public Image PHO3;

    public Text p0doltxt;
    public Text p1doltxt;
    public Text p2doltxt;
    public Text p3doltxt;

    /// <summary>
    /// Highest bid read from the last packet; reset to 0 when an auction starts.
    /// </summary>
    public static int result;


    // Use this for initialization
    void Start() {
        Bid = GameObject.Find("STmanager").GetComponent<BidProcess>();
        spcall = GameObject.Find("controllNet").GetComponent<SendingProcess>();
		sgcall = GameObject.Find("Canvas").GetComponent<StartGame> ();
        AcutionPanel = GameObject.Find("Bidpanel");
        turnplayer=GameObject.Find("whoturn");
        xmlbuy=GameObject.Find("Main Camera").GetComponent<XMLNetDB>();
        Logmsg = GameObject.Find("conmsg");
        eligbleforbit = true;
        // The panel stays hidden until an auction starts.
        AcutionPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Opens the panel from a received packet: AcData[1] is the seat to act and AcData[2] is 0 to
    /// leave this player's buttons dimmed, or any other value to enable them.
    /// </summary>
    public static void AcutionStart(byte[] AcData)
    {result = 0;
        eligbleforbit = true;
        Bid.propertyvalue.text = string.Empty+ XMLNetDB.landamount;
        int bidstatus = AcData[2];
        int receiveplayerid = AcData[1];
        AcutionPanel.SetActive(true);
        WhohaveBit(receiveplayerid);
        // Slider runs from 1 to this player's amount, and the opening bid shows as $1 on every
        // seat label.
        Bid.myamount.minValue = 1;
        Bid.myamount.value = 1;
        FoldBtn = true;
        Bid.myamount.maxValue = TotalAmountProperty.GetThemyamount();
        Bid.BidamountSettxt();
        if (bidstatus == 0)
        {
            bitBtn = false;
            Bid.DisableEnableBtn();
        }
        else
        {
            bitBtn = true;
            Bid.DisableEnableBtn();
        }
        // All four live flags are cleared first so that whotheylive marks only the seats in
        // StartGame.ParticipantAll.
        StatusManager.SetBool("p0live", false);
        StatusManager.SetBool("p1live", false);
        StatusManager.SetBool("p2live", false);
        StatusManager.SetBool("p3live", false);
        whotheylive();
    }

    /// <summary>
    /// Starts the auction here with this player bidding first; unlike AcutionStart it always
    /// enables the buttons and sets oneexe, so the first received bid re-marks the participants
    /// once.
    /// </summary>
    public static void AcutionOpen()
    {result = 0;
        eligbleforbit = true;
        Bid.propertyvalue.text = string.Empty+XMLNetDB.landamount;
        AcutionPanel.SetActive(true);
        WhohaveBit(StartGame.playerid);
        Bid.myamount.minValue = 1;
        Bid.myamount.value = 1;
        Bid.myamount.maxValue = TotalAmountProperty.GetThemyamount();
        bitBtn = true;
        FoldBtn = true;
        Bid.DisableEnableBtn();
        Bid.BidamountSettxt();
        StatusManager.SetBool("p0live", false);
        StatusManager.SetBool("p1live", false);
        StatusManager.SetBool("p2live", false);
        StatusManager.SetBool("p3live", false);
        StatusManager.SetBool("oneexe", true);
        whotheylive();   
    }

    public void BidamountSettxt()
    {
        mytextvalue[0].text = "$1";
        mytextvalue[1].text = "$1";
        mytextvalue[2].text = "$1";
        mytextvalue[3].text = "$1";
    }

    /// <summary>
    /// Shows the name of seat pid from sgcall.playersnames in the turn label.
    /// </summary>
    public static void WhohaveBit(int pid)
    {
		turnplayer.GetComponent<Text> ().text = string.Empty+sgcall.playersnames[pid];
    }

    /// <summary>
    /// Only changes looks: alpha 255 when bitBtn is set and 85 (about one third opaque) otherwise;
    /// input is gated inside Biditsend and folditsend.
    /// </summary>
    public void DisableEnableBtn()
    {
        if (bitBtn)
        {
            bidbtnGO.color = new Color32(255, 255, 255, 255);
            foldGO.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            bidbtnGO.color = new Color32(255, 255, 255, 85);
            foldGO.color = new Color32(255, 255, 255, 85);
        }
    }

    /// <summary>
    /// Mirrors the slider value into this player's own seat label as it moves.
    /// </summary>
    public void sliderchange()
    {
        mytextvalue[StartGame.playerid].text = string.Empty+myamount.value.ToString();
    }

    /// <summary>
    /// Packet layout as read here: [1] seat to act next, [3] 1 if the sender folded, [4] sender's
    /// seat, [5] to [8] live flags for seats 0 to 3, and from [9] on one decimal digit per byte of
    /// the bid amount.
    /// </summary>
    public static void otherBidvalueReceived(byte[] data)
    {
        p1 = data[5];
        p2 = data[6];
        p3 = data[7];
        p4 = data[8];
        string digits = string.Empty;
        // oneexe is set only by AcutionOpen, so the seat that opened the auction re-marks
        // participants on the first bid it receives and not again until the next auction.
        if (StatusManager.GetBool("oneexe"))
        {
            whotheylive();
            
            StatusManager.SetBool("oneexe", false);
        }
        
        int bidstatus = data[2];
        int j = 0;
        // Each byte from index 9 is appended as its decimal text, so bytes 1, 5, 0 give "150" and
        // result 150; with no bytes past index 8 TryParse fails and result becomes 0.
        foreach(int m in data)
        {
            if(j >= 9)
            {
                digits += m.ToString();
            }
            j++;
            
        }
        int.TryParse(digits, out result);
        
        int receiveplayerid = data[1];
        int receiveid = data[4];
        // Skipped after this player has folded; otherwise the next bid must be at least result + 1
        // (151 after a bid of 150), and the sender's label shows $150.
        if (FoldBtn == true)
        {
            Bid.myamount.minValue = result + 1;
            Bid.myamount.maxValue = TotalAmountProperty.GetThemyamount();
            Bid.mytextvalue[receiveid].text = "$"+result;
        }
        WhohaveBit(receiveplayerid);
        // Buttons are enabled only on the seat named as next to act.
        if (StartGame.playerid == receiveplayerid)
        {
            bitBtn = true;
            Bid.DisableEnableBtn();
        }
        else
        {
            bitBtn = false;
            Bid.DisableEnableBtn();
        }

        // If this player's amount is not above the current bid they may only fold, so the bid
        // button is dimmed and the fold button kept at full opacity even on their turn.
        if (TotalAmountProperty.GetThemyamount() > result)
        {
            eligbleforbit = true;
        }
        else
        {
            eligbleforbit = false;
            Bid.bidbtnGO.color = new Color32(255, 255, 255, 85);
            Bid.foldGO.color = new Color32(255, 255, 255, 255);
        }
        // A fold flag removes the sender from the live seats after the bid fields have been
        // applied.
        int fold = data[3];
        if (fold == 1)
        {
            otherFoldReceived(receiveid);
        }
    }

    /// <summary>
    /// Sets each seat's live flag and image from the four values, where 1 means live and any other
    /// value means out; pl1 maps to seat 0 and pl4 to seat 3.
    /// </summary>
    public static void checkliveornot(int pl1, int pl2, int pl3, int pl4)
    {
        if (pl1 == 1)
        {
            StatusManager.SetBool("p0live", true);
            Bid.ImageopenAmount(0);
        }
        else
        {
            StatusManager.SetBool("p0live", false);
            Bid.ImageHideAmount(0);
        }
        if (pl2 == 1)
        {
            StatusManager.SetBool("p1live", true);
            Bid.ImageopenAmount(1);
        }
        else
        {
            StatusManager.SetBool("p1live", false);
            Bid.ImageHideAmount(1);
        }
        if (pl3 == 1)
        {
            StatusManager.SetBool("p2live", true);
            Bid.ImageopenAmount(2);
        }
        else
        {
            StatusManager.SetBool("p2live", false);
            Bid.ImageHideAmount(2);
        }
        if (pl4 == 1)
        {
            StatusManager.SetBool("p3live", true);
            Bid.ImageopenAmount(3); 
        }
        else
        {
            StatusManager.SetBool("p3live", false);
            Bid.ImageHideAmount(3);
        }
    }

    /// <summary>
    /// Marks one seat out and dims its image; ids outside 0 to 3 change nothing.
    /// </summary>
    public static void otherFoldReceived(int id)
    {
        if (id == 0)
        {
            StatusManager.SetBool("p0live", false);
            Bid.ImageHideAmount(0);
        }
        else if (id == 1)
        {
            StatusManager.SetBool("p1live", false);
            Bid.ImageHideAmount(1);
        }
        else if (id == 2)
        {
            StatusManager.SetBool("p2live", false);
            Bid.ImageHideAmount(2);
        }
        else if (id == 3)
        {
            StatusManager.SetBool("p3live", false);
            Bid.ImageHideAmount(3);
        }
    }

    /// <summary>
    /// Counts seats whose live flag is set, from 0 to 4; Biditsend and folditsend end the auction
    /// when it is 1 or less.
    /// </summary>
    public static int getlivecount()
    {
        int newcount = 0;
        if (StatusManager.GetBool("p0live")) { newcount++; }
        if (StatusManager.GetBool("p1live")) { newcount++; }
        if (StatusManager.GetBool("p2live")) { newcount++;}
        if (StatusManager.GetBool("p3live")) { newcount++;}
        return newcount;
    }

    /// <summary>
    /// Does nothing unless this player may bid and it is their turn.
    /// </summary>
    public void Biditsend()
    {
        
        if (eligbleforbit) 
        {
            if (bitBtn)
            {
                
                bidamount = (int)myamount.value;
                // With another live seat left, the bid goes out with the next seat to act and the
                // current p1 to p4 flags, and the turn leaves this player at once; otherwise this
                // player is the last bidder and buys the land at the slider amount.
                if (getlivecount() > 1)
                {
                    int nextplayerid = whoaretheyinBid();
                    spcall.BitAmountSend(bidamount, nextplayerid,p1,p2,p3,p4);
                    bitBtn = false;
                    WhohaveBit(nextplayerid);
                    DisableEnableBtn();
                }
                else
                {
                    AuctionFalse();
                    xmlbuy.BitBuyLandByUser(bidamount);
                }
            }
        }
    }


    public void folditsend()
    {
        if (bitBtn)
        {
            
            bidamount = (int)myamount.value;
            if (getlivecount() > 1)
            {
                int nextplayerid = whoaretheyinBid();
                // This player's seat is cleared from p1 to p4 before sending, so the packet
                // carries the fold.
                Deathwho(StartGame.playerid);
                // Sends one below the slider value; with the slider left at its minimum of result
                // + 1, that equals the standing bid, e.g. 150 when the slider shows 151.
                spcall.FoldAmountSend(bidamount - 1, nextplayerid,p1,p2,p3,p4);
                FoldBtn = false;
                bitBtn = false;
                WhohaveBit(nextplayerid);
                DisableEnableBtn();
            }
            else
            {
                // Folding as the only live seat still ends the auction, with this player buying at
                // the slider amount.
                AuctionFalse();
                xmlbuy.BitBuyLandByUser(bidamount);
            }


        }
    }

    /// <summary>
    /// Zeroes the outgoing live flag for seat who (p1 is seat 0); the StatusManager flags are left
    /// unchanged.
    /// </summary>
    public static void Deathwho(int who)
    {
        switch (who)
        {
            case 0:
                p1 = 0;
                break;
            case 1:
                p2 = 0;
                break;
            case 2:
                p3 = 0;
                break;
            case 3:
                p4 = 0;
                break;
        }
    }

    /// <summary>
    /// Steps upward from the seat after this player, wrapping 4 to 0, and returns the first seat
    /// whose live flag is set. Example: this player is seat 2, seat 3 is out and seat 0 is live, so
    /// 3 is skipped, 4 wraps to 0, and 0 is returned. Callers first check getlivecount() &gt; 1, so
    /// a live seat exists and the loop stops.
    /// </summary>
    public int whoaretheyinBid()
    {   
        int nextplayer = StartGame.playerid + 1;
        int liveplayer = getlivecount();
        bool flg = true;
        while (flg)
        {
            if (nextplayer > 3)
            {
                nextplayer = 0;
            }
            switch (nextplayer)
            {
                case 0:
                    if (nextplayer == 0 && StatusManager.GetBool("p0live"))
                    {
                        flg = false;
                    }
                    else
                    {
                        nextplayer++;
                    }
                    break;
                case 1:
                    if (nextplayer == 1 && StatusManager.GetBool("p1live"))
                    {
                        flg = false;
                    }
                    else
                    {
                        nextplayer++;
                    }
                    break;
                case 2:
                    if (nextplayer == 2 && StatusManager.GetBool("p2live"))
                    {
                        flg = false;
                    }
                    else
                    {
                        nextplayer++;
                    }
                    break;
                case 3:
                    if (nextplayer == 3 && StatusManager.GetBool("p3live"))
                    {
                        flg = false;
                    }
                    else
                    {
                        nextplayer++;
                    }
                    break;
            }
        }
                
        return nextplayer;
    }

    /// <summary>
    /// Marks each participant key 0 to 3 as live in both StatusManager and p1 to p4 and brightens
    /// its image; other keys are ignored, and seats absent from ParticipantAll are not touched.
    /// </summary>
    public static void whotheylive()
    {
        foreach (System.Collections.Generic.KeyValuePair<int,string>
            actual in StartGame.ParticipantAll)
        {
            switch (actual.Key)
           {
            case 0:
                    StatusManager.SetBool("p0live", true);
                    p1 = 1;
                    Bid.ImageopenAmount(0);
                    break;
                case 1:
                StatusManager.SetBool("p1live", true);
                    p2 = 1;
                    Bid.ImageopenAmount(1);
                    break;
                case 2:
                StatusManager.SetBool("p2live", true);
                    p3 = 1;
                    Bid.ImageopenAmount(2);
                    break;
                case 3:
                StatusManager.SetBool("p3live", true);
                    p4 = 1;
                    Bid.ImageopenAmount(3);
                    break;
            }
        }
    }

    /// <summary>
    /// Only hides the panel; flags and labels are reset by the next AcutionStart or AcutionOpen.
    /// </summary>
    public static void AuctionFalse()
    {
        AcutionPanel.SetActive(false);
    }

    /// <summary>
    /// Dims a seat's picture and amount text to alpha 85 and keeps the text's RGB; ImageopenAmount
    /// restores alpha 255.
    /// </summary>
    public void ImageHideAmount(int id)
    {
        switch (id)
        {
            case 0:
                PHO0.color = new Color32(255,255,255,85);
                p0doltxt.color = new Color32(47, 90, 97, 85);
                break;
            case 1:
                PHO1.color = new Color32(255, 255, 255, 85);
                p1doltxt.color = new Color32(47, 90, 97, 85);
                break;
            case 2:
                PHO2.color = new Color32(255, 255, 255, 85);
                p2doltxt.color = new Color32(47, 90, 97, 85);
                break;
            case 3:
                PHO3.color = new Color32(255, 255, 255, 85);
                p3doltxt.color = new Color32(47, 90, 97, 85);
                break;
        }
    }

    public void ImageopenAmount(int id)
    {
        switch (id)
        {
            case 0:
                PHO0.color = new Color32(255, 255, 255, 255);
                p0doltxt.color = new Color32(47, 90, 97, 255);
                break;
            case 1:
                PHO1.color = new Color32(255, 255, 255, 255);
                p1doltxt.color = new Color32(47, 90, 97, 255);
                break;
            case 2:
                PHO2.color = new Color32(255, 255, 255, 255);
                p2doltxt.color = new Color32(47, 90, 97, 255);
                break;
            case 3:
                PHO3.color = new Color32(255, 255, 255, 255);
                p3doltxt.color = new Color32(47, 90, 97, 255);
                break;
        }
    }
}
