/*
 * Applies money and ownership changes for seats 0 to 3 to the shared balances in
 * TotalAmountProperty, repaints the affected land tile and plays a coin sound. When it is this
 * player's move (RecevingProcess.myturnIthing), each change ends the move through UserMoveEnd,
 * which opens the done panel. DonepanelHide passes the turn on with sm.MoveNext only once this
 * player's amount is not negative; until then the declare button stays shown.
 */
using UnityEngine;

public class BuyAmount : MonoBehaviour {

    
    /// <summary>
    /// Tile sprites indexed by owner seat.
    /// </summary>
    public Sprite[] house_ID;
    public GameObject donepanel;
    public GameObject declarebtn;

    public static AudioManager audiopLy;
    private XMLNetDB dbcall;
    private SendingProcess st;
    private StatusManager sm;
    
    void Start () 
    {
        dbcall = GameObject.Find("Main Camera").GetComponent<XMLNetDB>();
        st = GameObject.Find("controllNet").GetComponent<SendingProcess>();
        sm = GameObject.Find("STmanager").GetComponent<StatusManager>();
        audiopLy = GameObject.Find("soundManage").GetComponent<AudioManager>();
        declarebtn.SetActive(false);
        donepanel.SetActive(false);
    }

    /// <summary>
    /// Charges seat whowant landamount, records it as the owner of landname and swaps the tile
    /// sprite, which needs a scene object named exactly landname. Seat numbers outside 0 to 3
    /// charge nobody but still record ownership.
    /// </summary>
    public void buy(int whowant,string landname,int landamount)
    {
        switch (whowant)
        {
            case 0:
                TotalAmountProperty.p0amount -= landamount;
                break;
            case 1:
                TotalAmountProperty.p1amount -= landamount;
                break;
            case 2:
                TotalAmountProperty.p2amount -= landamount;
                break;
            case 3:
                TotalAmountProperty.p3amount -= landamount;
                break;
        }
        TotalAmountProperty.whohaveproperty[landname] = whowant;
        GameObject.Find(landname).GetComponent<SpriteRenderer>().sprite = house_ID[whowant];
        GameObject.Find(landname).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        TotalAmountProperty.alluseramount_update();

        // The card is hidden on every client, but only the mover ends the move.
        if (RecevingProcess.myturnIthing)
        {
            dbcall.showhidecard();
            UserMoveEnd();

        }
        else
        {
            dbcall.showhidecard();
        }
       audiopLy.coin_sound();
    }

    /// <summary>
    /// Moves landamount from buyer whowant to seller whowont before reassigning the tile;
    /// tradbuy(1, land, 200, 3) takes 200 from p1amount and adds 200 to p3amount, so the total is
    /// unchanged.
    /// </summary>
    public void tradbuy(int whowant, string landname, int landamount,int whowont)
    {
        switch (whowant)
        {
            case 0:
                TotalAmountProperty.p0amount -= landamount;
                break;
            case 1:
                TotalAmountProperty.p1amount -= landamount;
                break;
            case 2:
                TotalAmountProperty.p2amount -= landamount;
                break;
            case 3:
                TotalAmountProperty.p3amount -= landamount;
                break;
        }
        switch (whowont)
        {
            case 0:
                TotalAmountProperty.p0amount += landamount;
                break;
            case 1:
                TotalAmountProperty.p1amount += landamount;
                break;
            case 2:
                TotalAmountProperty.p2amount += landamount;
                break;
            case 3:
                TotalAmountProperty.p3amount += landamount;
                break;
        }
        TotalAmountProperty.whohaveproperty[landname] = whowant;
        GameObject.Find(landname).GetComponent<SpriteRenderer>().sprite = house_ID[whowant];
        GameObject.Find(landname).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        TotalAmountProperty.alluseramount_update();

        // Unlike buy, this hides no card.
        if (RecevingProcess.myturnIthing)
        {
           
            UserMoveEnd();

        }
        
        audiopLy.coin_sound();
    }

    public void Donepanelshow()
    {
        donepanel.SetActive(true);
    }

    /// <summary>
    /// Keeps the panel open while this player's amount is below zero, so the turn cannot pass until
    /// that is settled; otherwise it advances the turn and clears myturnIthing, so later payments
    /// here do not reopen the panel.
    /// </summary>
    public void DonepanelHide()
    {
        if (TotalAmountProperty.GetThemyamount() < 0)
        {
            declarebtn.SetActive(true);
        }
        else
        {
            declarebtn.SetActive(false);
            sm.MoveNext();
            RecevingProcess.myturnIthing = false;
            donepanel.SetActive(false);
        }
    }

    /// <summary>
    /// Charges a fine to one seat with no receiver, so the money leaves play.
    /// </summary>
    public void fine_buy(int whowant, int fineamount)
    {
        switch (whowant)
        {
            case 0:
                TotalAmountProperty.p0amount -= fineamount;
                break;
            case 1:
                TotalAmountProperty.p1amount -= fineamount;
                break;
            case 2:
                TotalAmountProperty.p2amount -= fineamount;
                break;
            case 3:
                TotalAmountProperty.p3amount -= fineamount;
                break;
        }

        TotalAmountProperty.alluseramount_update();


        if (RecevingProcess.myturnIthing)
        {
            UserMoveEnd();

        }
        audiopLy.coin_sound();
    }

    /// <summary>
    /// Transfers rentamount from sender to receiver only when conf is true; the move still ends and
    /// the coin sound still plays when conf is false.
    /// </summary>
    public void fine_buy_moneytrans(int sender, int receiver, int rentamount, bool conf)
    {
        if (conf)
        {
            switch (sender)
            {
                case 0:
                    TotalAmountProperty.p0amount -= rentamount;
                    break;
                case 1:
                    TotalAmountProperty.p1amount -= rentamount;
                    break;
                case 2:
                    TotalAmountProperty.p2amount -= rentamount;
                    break;
                case 3:
                    TotalAmountProperty.p3amount -= rentamount;
                    break;
            }
            switch (receiver)
            {
                case 0:
                    TotalAmountProperty.p0amount += rentamount;
                    break;
                case 1:
                    TotalAmountProperty.p1amount += rentamount;
                    break;
                case 2:
                    TotalAmountProperty.p2amount += rentamount;
                    break;
                case 3:
                    TotalAmountProperty.p3amount += rentamount;
                    break;
            }
            TotalAmountProperty.alluseramount_update();
        }


        if (RecevingProcess.myturnIthing)
        {
            UserMoveEnd();

        }
        audiopLy.coin_sound();
    }

    /// <summary>
    /// Always opens the done panel, adding the declare button when this player's amount is
    /// negative, e.g. -50 after paying 300 with 250 left.
    /// </summary>
    public void UserMoveEnd()
    {
        if (TotalAmountProperty.GetThemyamount() < 0)
        {
            declarebtn.SetActive(true);
        }
        else
        {
            declarebtn.SetActive(false);
        }
       
        Donepanelshow();
    }

}
