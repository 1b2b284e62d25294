/*
 * Drives the trade, mortgage and redeem panels of a board game and relays those actions to the
 * other clients. The button handlers TradeMe, MortgageMe and RedeemMe set ID_ProcessHappent to 1,
 * 2 or 3, dim the properties that cannot be picked, and open a panel. ChangeInstance then fills
 * that panel from GetPropertyDetails according to the mode, and OKtrade or MortBtn commits the
 * action. Static receivers apply incoming byte-array messages, turning a one-byte location code
 * back into a property name through the location table. Ownership and mortgage state live in
 * shared TotalAmountProperty dictionaries, and the static references set in Start must be assigned
 * before any static receiver runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TradeSell : MonoBehaviour
{
    /// <summary>
    /// Mode selector read by ChangeInstance and MortBtn: 0 none, 1 trade, 2 mortgage, 3 redeem.
    /// Start resets it to 0.
    /// </summary>
    public static int ID_ProcessHappent = 0;
    /// <summary>
    /// Id of the player who sent the latest incoming offer, taken from data[4] in TradePanelopen
    /// and echoed back by AcceptTrade and DenideTrade.
    /// </summary>
    public static int TRID = 0;
    /// <summary>
    /// While false, OKtrade sends an offer. Once AorRReceive sets it true, the next OKtrade
    /// completes the purchase. Selecting a new property in trade mode sets it false again.
    /// </summary>
    public static bool tradeAccept = false;
    public GameObject Tradpanel;
    public Image traderImg;
    public Image OwnerImg;
    public Image HouseImg;
    public Text pro_name;
    public Text pro_amount;
    public Slider amount_slider;
    public Text OwnerMsg;
    public Text cashTamount;
    public static XMLNetDB xmlcall;
    public static TradeSell TScall;
    /// <summary>
    /// Sprite placed on properties that cannot be chosen in the current mode.
    /// </summary>
    public Sprite TransfImg;
    public static int openent_amount;
    private int wantA;
    public Sprite[] house_ID;
    public GameObject Mortgagepanel;
    public Text title_MR;
    public Image H_Img;
    public Image O_image;
    /// <summary>
    /// Static sprite read in Start, so the static RemoveProperty can use it without an instance.
    /// </summary>
    public static Sprite TransImg;
    public Text p_name;
    public Text p_amount;
    public Text Mort_amount;
    public GameObject Tradepanel;
    public Text Tademsg;
    /// <summary>
    /// Maps property names to the one-byte codes 1 to 26 sent over the network; getProname reverses
    /// it. A name used with the indexer must match a key exactly, or a KeyNotFoundException is
    /// thrown. The same names are passed to GameObject.Find, so they double as scene object names.
    /// </summary>
    Dictionary<string, byte> location = new Dictionary<string, byte>
    {
        {"AUSTRALIA", 1},
        { "WATERWORKS", 2 },
        { "RAILWAY", 3 },
        { "AMERICA", 4 },
        { "BELGIUM", 5 },
        { "BRASIL", 6 },
        { "CANADA", 7 },
        { "CHINA", 8 },
        { "ELECTRIC COMPANY", 9 },
        { "B.E.S.T", 10 },
        { "SRILANKA", 11 },
        { "JAPAN", 12 },
        { "INDIA", 13 },
        { "FRANCE", 14 },
        { "GERMANY", 15 },
        { "ICELAND", 16 },
        { "MALAYSIA", 17 },
        { "AIR INDIA", 18 },
        { "NEWZLAND", 19 },
        { "ITALY", 20 },
        { "PORTUGAL", 21 },
        { "RUSHYA", 22 },
        { "SPAIN", 23 },
        { "SINGAPORE", 24 },
        { "MOTOR BOAT", 25 },
        { "KOREA", 26 },
    };

    public SendingProcess sp;
    public static BuyAmount buycall;
    public static StartGame stg;
    /// <summary>
    /// sliderV, ownerID and proname hold the offer captured by the first OKtrade, so the completing
    /// OKtrade reuses exactly the values that were offered.
    /// </summary>
    private int sliderV;
    private int ownerID;
    private byte proname;

    // Use this for initialization
    void Start()
    {
        wantA = 0;
        ID_ProcessHappent = 0;
        // These lookups find objects by name, so each named object must exist in the scene when
        // Start runs.
        xmlcall = GameObject.Find("Main Camera").GetComponent<XMLNetDB>();  //All the values are
        sp = GameObject.Find("controllNet").GetComponent<SendingProcess>(); //get the XLM from database
        TScall = GameObject.Find("BuyManager").GetComponent<TradeSell>();   //Trade Sell instance get
        stg = GameObject.Find("Canvas").GetComponent<StartGame>();
        buycall = GameObject.Find("BuyManager").GetComponent<BuyAmount>();
        TransImg = GameObject.Find("transIMg").GetComponent<SpriteRenderer>().sprite; //get the sprite for changing property image.
        tradeAccept = false;
    }

    public void TradeMe()  //Trade button click
    {
        // Shows the local player's own avatar and house until a property is selected.
        OwnerImg.sprite = xmlcall.avatarImg1[StartGame.playerid];
        pro_name.text = "Select the Property";
        pro_amount.text = "$0";
        HouseImg.sprite = house_ID[StartGame.playerid];

        // Trading needs at least one owned property in the game and local cash above 1500; with
        // exactly 1500 the panel does not open.
        if (TotalAmountProperty.whohaveproperty.Count > 0
            && TotalAmountProperty.GetThemyamount() > 1500) //should have the atleast one property for exchange. 
        {
            ID_ProcessHappent = 1;
            // X counts properties owned by other players; if every owned property is the local
            // player's, nothing can be bought.
            int X = 0;
            foreach (KeyValuePair<string, int> kvp in TotalAmountProperty.whohaveproperty)
            {
                if (kvp.Value != StartGame.playerid) { X = X + 1; }
            }

            if (X > 0) //if any one have the property for exchange
            {
                foreach (var keyValuePair in TotalAmountProperty.whohaveproperty) //get the properties details
                {
                    // The local player's own properties are dimmed because a player cannot buy
                    // from themselves.
                    if (keyValuePair.Value == StartGame.playerid)
                        GameObject.Find(keyValuePair.Key).GetComponent<SpriteRenderer>().sprite = TransfImg;
                }

                traderImg.sprite = xmlcall.avatarImg[StartGame.playerid]; //Trader have happy Image
                Tradpanel.SetActive(true);  //panel open. 
            }

        }

    }

    public void MortgageMe()  //mortgage Button click
    {


        // Mortgaging needs the local player to own at least one property. Every property owned by
        // someone else is dimmed.
        if (TotalAmountProperty.whohaveproperty.Count > 0 && TotalAmountProperty.whohaveproperty.ContainsValue(StartGame.playerid))
        {
            ID_ProcessHappent = 2;
            foreach (var keyValuePair in TotalAmountProperty.whohaveproperty)
            {
                if (keyValuePair.Value != StartGame.playerid)
                    GameObject.Find(keyValuePair.Key).GetComponent<SpriteRenderer>().sprite = TransfImg;
            }

            title_MR.text = "Mortgage";
            O_image.sprite = xmlcall.avatarImg1[StartGame.playerid];
            H_Img.sprite = house_ID[StartGame.playerid];
            p_name.text = "Select The Property";
            p_amount.text = "$0";
            Mort_amount.text = string.Empty;
            Mortgagepanel.SetActive(true);
        }

    }

    public void RedeemMe()              //redeem Button
    {
        // Needs at least one mortgaged property (by anyone) and positive cash.
        if (TotalAmountProperty.Mortproperty.Count > 0 && TotalAmountProperty.GetThemyamount() > 0)
        {
            ID_ProcessHappent = 3;
            foreach (var keyValuePair in TotalAmountProperty.whohaveproperty)
            {
                // Together these two checks dim unmortgaged properties and mortgaged ones owned by
                // others. Only the local player's mortgaged properties stay selectable.
                if (!TotalAmountProperty.Mortproperty.ContainsKey(keyValuePair.Key))
                    GameObject.Find(keyValuePair.Key).GetComponent<SpriteRenderer>().sprite = TransfImg;
                if (TotalAmountProperty.Mortproperty.ContainsKey(keyValuePair.Key) && keyValuePair.Value != StartGame.playerid)
                    GameObject.Find(keyValuePair.Key).GetComponent<SpriteRenderer>().sprite = TransfImg;
            }

            title_MR.text = "Redeem";
            O_image.sprite = xmlcall.avatarImg1[StartGame.playerid];
            H_Img.sprite = house_ID[StartGame.playerid];
            p_name.text = "Select The Property";
            p_amount.text = "$0";
            Mort_amount.text = string.Empty;
            Mortgagepanel.SetActive(true);
        }
    }


    public void cancelTrade()
    {
        // Restores only the sprites TradeMe dimmed, using house_ID indexed by the owner's id.
        foreach (var keyValuePair in TotalAmountProperty.whohaveproperty)  //cancel the Trade Process
        {
            if (keyValuePair.Value == StartGame.playerid)
                GameObject.Find(keyValuePair.Key).GetComponent<SpriteRenderer>().sprite = house_ID[keyValuePair.Value];
        }
        Tradpanel.SetActive(false);
    }
    public void cancelMortgage()  //cancel the Mortgage Process
    {
        // Restores every owned property because MortgageMe and RedeemMe can dim properties of any
        // owner; this serves both the mortgage and redeem panels.
        foreach (var keyValuePair in TotalAmountProperty.whohaveproperty)
            GameObject.Find(keyValuePair.Key).GetComponent<SpriteRenderer>().sprite = house_ID[keyValuePair.Value];
        Mortgagepanel.SetActive(false);
    }
    public void ChangeInstance()  //changed the UI
    {
        // Runs after a property is picked; GetPropertyDetails holds that selection.
        switch (ID_ProcessHappent)
        {
            case 1:
                // Only properties of other players can be traded. The slider runs from $1 up to
                // the local player's cash. The offer snapshot and tradeAccept are cleared so an
                // acceptance for an earlier property cannot carry over.
                if (GetPropertyDetails.ownerId != StartGame.playerid)
                {
                    amount_slider.minValue = 1f;
                    amount_slider.value = 1f;
                    cashTamount.text = "$1";
                    amount_slider.maxValue = TotalAmountProperty.GetThemyamount();
                    OwnerImg.sprite = xmlcall.avatarImg[GetPropertyDetails.ownerId];
                    pro_name.text = GetPropertyDetails.pro_name;
                    pro_amount.text = GetPropertyDetails.pro_amount.ToString();
                    HouseImg.sprite = house_ID[GetPropertyDetails.ownerId];
                    sliderV = 0;
                    ownerID = 0;
                    proname = 0;
                    tradeAccept = false;
                }
                break;
            case 2:
                // Mortgage and redeem show details only for the local player's own properties;
                // other picks leave the panel as it was.
                if (GetPropertyDetails.ownerId == StartGame.playerid)
                {

                    p_name.text = GetPropertyDetails.pro_name;
                    p_amount.text = "$" + GetPropertyDetails.pro_amount.ToString();
                    Mort_amount.text = "Mortgage value $" + GetPropertyDetails.Mort_value.ToString();
                }

                break;
            case 3:
                if (GetPropertyDetails.ownerId == StartGame.playerid)
                {

                    p_name.text = GetPropertyDetails.pro_name;
                    p_amount.text = "$" + GetPropertyDetails.pro_amount.ToString();
                    Mort_amount.text = "Buy Redeem value $" + GetPropertyDetails.Mort_value.ToString();
                }
                break;
        }
    }

    /// <summary>
    /// Two-phase OK button: first it sends the offer, then, after the owner accepts, it completes
    /// the purchase.
    /// </summary>
    public void OKtrade()  //OK Button for trade process
    {
        if (!tradeAccept)
        {
            sliderV = (int)amount_slider.value;  //initial 
            OwnerMsg.text = "Processing...";
            ownerID = GetPropertyDetails.ownerId;
            // Throws if the selected name is not in the location table.
            proname = location[GetPropertyDetails.pro_name];

            sp.TradeSend(sliderV, ownerID, proname);   //server connect
        }

        else
        {
            // Uses the stored snapshot, not the current slider. It notifies the server and applies
            // the purchase locally with the local player as buyer and ownerID as seller.
            sp.getThatProperty(sliderV, ownerID, proname);
            buycall.tradbuy(StartGame.playerid,  GetPropertyDetails.pro_name, sliderV, ownerID);
        }
    }
    public static void ReceiveTrade(byte[] data)
    {
    }
    public void MortBtn()  //mortgage process handle
    {
        // Acts only on the local player's own property. If the property is already mortgaged, it
        // is redeemed in mode 3 when cash covers Mort_value. If it is not mortgaged, mode 2
        // mortgages it. Example: Mort_value 100 and cash 250 redeem the property and leave 150.
        if (GetPropertyDetails.ownerId == StartGame.playerid)
        {
            if (TotalAmountProperty.Mortproperty.ContainsKey(GetPropertyDetails.pro_name))  //redeem process
            {
                if (ID_ProcessHappent == 3 && TotalAmountProperty.GetThemyamount() >= GetPropertyDetails.Mort_value)
                {
                    // A white tint restores the normal look; the tint 141,120,120 marks a property
                    // as mortgaged.
                    GameObject.Find(GetPropertyDetails.pro_name).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    TotalAmountProperty.Mortproperty.Remove(GetPropertyDetails.pro_name);

                    // Cash is tracked only for player ids 0 to 3.
                    if (StartGame.playerid == 0) TotalAmountProperty.p0amount -= GetPropertyDetails.Mort_value;
                    else if (StartGame.playerid == 1) TotalAmountProperty.p1amount -= GetPropertyDetails.Mort_value;
                    else if (StartGame.playerid == 2) TotalAmountProperty.p2amount -= GetPropertyDetails.Mort_value;
                    else if (StartGame.playerid == 3) TotalAmountProperty.p3amount -= GetPropertyDetails.Mort_value;

                    byte loc = location[GetPropertyDetails.pro_name];
                    // Message code 9 means redeem and 8 means mortgage, each sent with the
                    // property's location byte.
                    sp.MortReedemSend(loc, 9);   //server connect
                    TotalAmountProperty.alluseramount_update();
                }
            }

            else if (ID_ProcessHappent == 2)  //mortgage process
            {
                GameObject.Find(GetPropertyDetails.pro_name).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
                // Add cannot hit a duplicate key here, because this branch runs only when the name
                // is not already in Mortproperty.
                TotalAmountProperty.Mortproperty.Add(GetPropertyDetails.pro_name, StartGame.playerid);

                if (StartGame.playerid == 0) TotalAmountProperty.p0amount += GetPropertyDetails.Mort_value;
                else if (StartGame.playerid == 1) TotalAmountProperty.p1amount += GetPropertyDetails.Mort_value;
                else if (StartGame.playerid == 2) TotalAmountProperty.p2amount += GetPropertyDetails.Mort_value;
                else if (StartGame.playerid == 3) TotalAmountProperty.p3amount += GetPropertyDetails.Mort_value;

                byte loc = location[GetPropertyDetails.pro_name];
                sp.MortReedemSend(loc, 8);   //server connect
                TotalAmountProperty.alluseramount_update();
            }

        }

    }

    public void slidevaluechange()
    {
        cashTamount.text = "$" + amount_slider.value.ToString();
    }
    /// <summary>
    /// Mirrors the mortgage branch of MortBtn for another client's message. data[1] is the player
    /// id and data[2] the location code. The mortgage value comes from xmlcall's lookup, not from
    /// the message.
    /// </summary>
    public static void ReceiveMort(byte[] data)
    {
        int playersid = data[1];
        string pro_name = TScall.getProname(data[2]);
        int pro_value = xmlcall.getMortProperty(pro_name);
        GameObject.Find(pro_name).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
        TotalAmountProperty.Mortproperty.Add(pro_name, playersid);

        if (playersid == 0) TotalAmountProperty.p0amount += pro_value;
        else if (playersid == 1) TotalAmountProperty.p1amount += pro_value;
        else if (playersid == 2) TotalAmountProperty.p2amount += pro_value;
        else if (playersid == 3) TotalAmountProperty.p3amount += pro_value;
        TotalAmountProperty.alluseramount_update();
    }

    /// <summary>
    /// Mirrors the redeem branch of MortBtn: data[1] is the player id, data[2] the location code,
    /// and the value is subtracted from that player's cash.
    /// </summary>
    public static void ReceiveRedeem(byte[] data)
    {
        int playersid = data[1];
        string pro_name = TScall.getProname(data[2]);
        int pro_value = xmlcall.getMortProperty(pro_name);
        GameObject.Find(pro_name).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        TotalAmountProperty.Mortproperty.Remove(pro_name);
        if (playersid == 0) TotalAmountProperty.p0amount -= pro_value;
        else if (playersid == 1) TotalAmountProperty.p1amount -= pro_value;
        else if (playersid == 2) TotalAmountProperty.p2amount -= pro_value;
        else if (playersid == 3) TotalAmountProperty.p3amount -= pro_value;
        TotalAmountProperty.alluseramount_update();
    }

    /// <summary>
    /// Linear search of the location table. Because the codes are unique, at most one key matches.
    /// Codes outside 1 to 26, such as 0 or 27, return null.
    /// </summary>
    public string getProname(byte loc)
    {
        foreach (KeyValuePair<string, byte> a in location)
        {
            if (a.Value.Equals(loc))
            {
                return a.Key;
            }
        }

        return null;
    }
    /// <summary>
    /// Message layout: data[3] is the location code and data[4] the offering player. Each byte from
    /// index 5 on is appended as decimal text. Example: bytes 2, 5, 0 give "250", which parses to
    /// 250.
    /// </summary>
    public static void TradePanelopen(byte[] data)  //Get the Trade process data from all client
    {
        int ownerid = data[4];
        TRID = ownerid;
        string digits = string.Empty;
        int i = 0;
        foreach (int tamt in data)
        {
            if (i >= 5)
                digits += tamt.ToString();
            i++;
        }

        int value;
        // If no digit bytes follow, or the text overflows an int, TryParse leaves value at 0.
        int.TryParse(digits, out value);

        // Uses the offering player's id as the index into the player-name list.
        string name = stg.playersnames[ownerid];
        string pro_name = TScall.getProname(data[3]);

        TScall.Tademsg.text = string.Empty + name + " give offer you buy $" + value + " for your " + pro_name;
        TScall.Tradepanel.SetActive(true);

    }

    /// <summary>
    /// data[2] equal to 1 means accepted; any other value counts as rejected and clears
    /// tradeAccept.
    /// </summary>
    public static void AorRReceive(byte[] data) //accepT or denied from player want to sell your property.
    {
        int c = data[2];
        if (c == 1)
        {
            tradeAccept = true;
            TScall.OwnerMsg.color = new Color32(22, 255, 13, 255);
            TScall.OwnerMsg.text = "Accept your offer";
        }
        else
        {
            tradeAccept = false;
            TScall.OwnerMsg.color = new Color32(255, 0, 0, 255);
            TScall.OwnerMsg.text = "Not Accept your offer";
        }
    }

    public void AcceptTrade() //trader accept value from the server
    {
        // Sends 1 for accept or 0 for deny, addressed with TRID so the reply reaches the player
        // who made the offer.
        sp.sendAccorDenied(1, TRID); //accept
        TScall.Tradepanel.SetActive(false);  //trader panel close
    }

    public void DenideTrade() //trader denied but server process must be have to do
    {
        sp.sendAccorDenied(0, TRID); //denied
        TScall.Tradepanel.SetActive(false);
    }

    /// <summary>
    /// Same layout as TradePanelopen. tradbuy receives data[4] as buyer, the price from the digit
    /// bytes, and data[1] in the owner position, matching the argument order OKtrade uses.
    /// </summary>
    public static void buytradeproperty(byte[] data) //server get the buy details for trader operation
    {
        int b = data[4];
        int c = data[1];
        string digits = string.Empty;
        int i = 0;
        foreach (int tamt in data)
        {
            if (i >= 5)
                digits += tamt.ToString();
            i++;
        }

        int value;
        int.TryParse(digits, out value);
        string pro_name = TScall.getProname(data[3]);

        buycall.tradbuy(b, pro_name, value, c);   // buy same process
    }
    /// <summary>
    /// Scratch copies used by RemoveProperty, cleared at each call so repeated calls do not add
    /// duplicate keys.
    /// </summary>
    public static Dictionary<string, int> CCM = new Dictionary<string, int>();
    public static Dictionary<string, int> CCP = new Dictionary<string, int>();
    /// <summary>
    /// Removes every entry belonging to player pid from both shared dictionaries. Their mortgaged
    /// tints go back to white and their owned sprites become TransImg. The survivors are copied out
    /// first because a Dictionary cannot be modified while it is being enumerated.
    /// </summary>
    public static void RemoveProperty(int pid)
    {
        CCM.Clear();
        CCP.Clear();
        foreach (var keyValuePair in TotalAmountProperty.Mortproperty)
        {
            if (keyValuePair.Value == pid)
                GameObject.Find(keyValuePair.Key).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            else
                CCM.Add(keyValuePair.Key, keyValuePair.Value);
        }

        // Mortproperty is rebuilt from CCM, which holds only the entries of other players.
        TotalAmountProperty.Mortproperty.Clear();

        foreach (var keyValuePair in CCM)
        {
            TotalAmountProperty.Mortproperty.Add(keyValuePair.Key, keyValuePair.Value);
        }


        foreach (var keyValuePair in TotalAmountProperty.whohaveproperty)
        {
            if (keyValuePair.Value == pid)
                GameObject.Find(keyValuePair.Key).GetComponent<SpriteRenderer>().sprite = TransImg;
            else
                CCP.Add(keyValuePair.Key, keyValuePair.Value);
        }

        // whohaveproperty is rebuilt from CCP, so only properties of the remaining players stay
        // owned.
        TotalAmountProperty.whohaveproperty.Clear();

        foreach (var keyValuePair in CCP)
        {
            TotalAmountProperty.whohaveproperty.Add(keyValuePair.Key, keyValuePair.Value);
        }
    }
}
