using UnityEngine;
using UnityEngine.UI;
namespace Evvirio
{
//this script is to control the trade and how property work on the selected object if we dont have trade this scrip will not work
public class TradeSell : MonoBehaviour {

    public static int ID_ProcessHappent=0; // which panel is open: 1 trade, 2 mortgage, 3 redeem

    public GameObject Tradpanel; // this is trade panel display object
    public Image traderImg; // this is trades man image
    public Image OwnerImg; //this is the owner of land image
    public Image HouseImg; // this is the house image he owner have or user have
    public Text pro_name; // this the property name 
    public Text pro_amount; // thid is the property amount
    public Slider amount_slider; // the amount the player offers to the opponent
    public Text OwnerMsg; // this is the message display by the ropenent
    public Text cashTamount; // this is the text of cash we give the opponnet
    public XMLDatabase xmlcall; // this is the xml data for import image
    public Sprite TransfImg; // when trade panel open we made the image on land transcprent

    public static int openent_amount=0;
    int wantA = 0; // amount owner want


    public GameObject Mortgagepanel; //morgage trade panel refrence
    public Text title_MR; // mortage and redeem title
    public Image H_Img; // house image display house or mortgage
    public Image O_image; // display the owner normal sorry bankerman
    public Text p_name; // the property name on land
    public Text p_amount; // how much the property cost
    public Text Mort_amount;// how much we gave when we mort the property

    void Start () {
        wantA = 0;
        ID_ProcessHappent = 0;
        xmlcall = GameObject.Find("Main Camera").GetComponent<XMLDatabase>();
    }
    public void showProperty()
    {//show every owned property with its owner's house image
        foreach (var item in MyTotalAmount.whohaveproperty) // go the all property and cotnrol 
        {
            // house_ID is indexed by the owner's seat, so every owner value must be a valid index.
            GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = xmlcall.house_ID[item.Value]; //manke image
            if (MyTotalAmount.Mortproperty.ContainsKey(item.Key)) // if the property is mortgaged grey it out
            {
                GameObject.Find(item.Key).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120,255);
            }
        }
    }
    public void TradeMe()
    {
        OwnerImg.sprite = xmlcall.avatarImg[0];
        pro_name.text = "Select the Property";
        pro_amount.text = "$0";
        HouseImg.sprite = xmlcall.house_ID[0];
        // Trading needs at least one owned property and more than 1500 in the user's cash.
        if((MyTotalAmount.whohaveproperty.Count > 0) && (MyTotalAmount.useramount>1500))
        {
            // Set before the count below, so it stays 1 even when the panel does not open.
            ID_ProcessHappent = 1;
            int countothers = 0;
            foreach (var item in MyTotalAmount.whohaveproperty)
            {
                if (item.Value != MoveController.whonext)
                {
                    countothers++;
                }
            }
            // Opens only if some property belongs to a seat other than the current one. The
            // current seat's own properties are drawn with TransfImg.
            if (countothers > 0)
            {
                foreach (var item in MyTotalAmount.whohaveproperty)
                {
                    if (item.Value == MoveController.whonext)
                    {
                        GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = TransfImg;
                    }

                }
                traderImg.sprite = xmlcall.avatarImg1[0];
                Tradpanel.SetActive(true);

            }
            
        }
        
    }

    public void MortgageMe()
    {//work mortgage
        // Opens only when seat 0 owns at least one property.
        if ((MyTotalAmount.whohaveproperty.Count > 0) && (MyTotalAmount.whohaveproperty.ContainsValue(0)))
        {
            ID_ProcessHappent = 2;
            foreach (var item in MyTotalAmount.whohaveproperty)
            {
                // Every property of a seat other than the current one is drawn with TransfImg.
                if (item.Value != MoveController.whonext)
                {
                    GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = TransfImg;
                }

            }
            title_MR.text = "Mortgage";
            O_image.sprite = xmlcall.avatarImg1[0];
            H_Img.sprite = xmlcall.house_ID[0];
            p_name.text = "Select The Property";
            p_amount.text = "$0";
            Mort_amount.text = "";
            Mortgagepanel.SetActive(true);
        }
    }
    public void RedeemMe()
    {
        if ((MyTotalAmount.Mortproperty.Count > 0) && (MyTotalAmount.useramount > 0))
        {
            ID_ProcessHappent = 3;
            // Only seat 0's mortgaged properties stay drawn normally; everything else gets
            // TransfImg.
            foreach (var item in MyTotalAmount.whohaveproperty)
            {
                if(!MyTotalAmount.Mortproperty.ContainsKey(item.Key))
                {
                    GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = TransfImg;
                }
                if ((MyTotalAmount.Mortproperty.ContainsKey(item.Key))&&(item.Value!=0))
                {
                    GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = TransfImg;
                }

            }
            title_MR.text = "Redeem";
            O_image.sprite = xmlcall.avatarImg1[0];
            H_Img.sprite = xmlcall.house_ID[0];
            p_name.text = "Select The Property";
            p_amount.text = "$0";
            Mort_amount.text = "";
            Mortgagepanel.SetActive(true);
        }
    }
    /// <summary>
    /// Restores only the current seat's properties, the ones TradeMe hid. ID_ProcessHappent and any
    /// grey colour stay as they are.
    /// </summary>
    public void cancelTrade()
    {
        foreach (var item in MyTotalAmount.whohaveproperty)
        {
            if (item.Value == MoveController.whonext)
            {
                GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = xmlcall.house_ID[item.Value];
            }

        }
        Tradpanel.SetActive(false);
    }
    /// <summary>
    /// Redraws every owned property with its owner's house image. The colour is not touched, so
    /// mortgaged grey stays.
    /// </summary>
    public void cancelMortgage()
    {

        foreach (var item in MyTotalAmount.whohaveproperty)
        {
            GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = xmlcall.house_ID[item.Value];
           
        }
        Mortgagepanel.SetActive(false);
    }
    public void ChangeInstance()
    {
        
            switch (ID_ProcessHappent)
            { //trade panel
                case 1:
                    // Only another seat's property can be traded. The slider is capped at the
                    // user's cash, so an offer never exceeds it.
                    if (MenuController.ownerId != 0)
                    {
                        amount_slider.minValue = 0;
                        amount_slider.value = 0;
                        amount_slider.maxValue = MyTotalAmount.useramount;
                        if (MenuController.ownerId == 1)
                        {
                            openent_amount = MyTotalAmount.p1amount;
                        }
                        else if (MenuController.ownerId == 2)
                        {
                            openent_amount = MyTotalAmount.p2amount;
                        }
                        else if (MenuController.ownerId == 3)
                        {
                            openent_amount = MyTotalAmount.p3amount;
                        }
                        // avatarImg and house_ID are indexed by the owner's seat.
                        OwnerImg.sprite = xmlcall.avatarImg[MenuController.ownerId];
                        pro_name.text = MenuController.pro_name;
                        pro_amount.text = MenuController.pro_amount.ToString();
                        HouseImg.sprite = xmlcall.house_ID[MenuController.ownerId];
                    }
                    
                    break;
                case 2: //mortgage
                    // Mortgage and redeem only fill in the user's own properties.
                    if (MenuController.ownerId == 0)
                    {
                        p_name.text = MenuController.pro_name;
                        p_amount.text = "$" + MenuController.pro_amount.ToString();
                        Mort_amount.text = "Mortgage value $" + MenuController.Mort_value.ToString();
                    }
                    break;
                case 3: //redeem
                    if (MenuController.ownerId == 0)
                    {
                        p_name.text = MenuController.pro_name;
                        p_amount.text = "$" + MenuController.pro_amount.ToString();
                        Mort_amount.text = "Buy Redeem value $" + MenuController.Mort_value.ToString();
                    }
                    break;
            }
        

    }
    public void OKtrade()// the owner asks a random markup on the property price, depending on how much money he has, and accepts the offer only if it reaches that amount
    {
        if ((MenuController.ownerId != 0) && (MenuController.ownerId != 7)) // check the id of the owner if its not the owner do this 
        {
            if (MenuController.pro_selected) // a newly selected property gets a new asked amount
            {
                wantA = 0;
                MenuController.pro_selected = false;
                // Markup by the owner's cash: under 1000 gives 1.5 to 10%, 1000 to 5000 gives 4.5
                // to 20%, above 5000 and above the price gives 20 to 30%, and otherwise 7.5 to
                // 20%.
                if (openent_amount < 1000)
                {
                    wantA = (int)(MenuController.pro_amount * UnityEngine.Random.Range(0.015f, 0.1f));
                    Debug.Log("amount less" + wantA);
                }
                else if ((openent_amount >= 1000) && (openent_amount <= 5000))
                {
                    wantA = (int)(MenuController.pro_amount * UnityEngine.Random.Range(0.045f, 0.2f));
                    Debug.Log("amount medium" + wantA);
                }
                else if (openent_amount > MenuController.pro_amount)
                {
                    wantA = (int)(MenuController.pro_amount * UnityEngine.Random.Range(0.2f, 0.3f));
                    Debug.Log("amount high" + wantA);
                }
                else
                {
                    wantA = (int)(MenuController.pro_amount * UnityEngine.Random.Range(0.075f, 0.2f));
                    Debug.Log("amount other" + wantA);
                }
                // With a price of 2000 and a draw of 0.05 the markup is 100, so wantA becomes
                // 2100. The int cast drops any fraction.
                wantA += MenuController.pro_amount; //the asked amount is the price plus the random markup
                Debug.Log("amount other" + wantA);
                // The recursive call runs the else branch at once, so one press both sets the
                // asked amount and judges the current offer.
                OKtrade();
            }
            else
            {
                // wantA is 0 until an asked amount has been set, so nothing is sold before that.
                if ((amount_slider.value >= wantA) && (wantA != 0))
                {//reply message it will help you
                    OwnerMsg.color = Color.green;
                    OwnerMsg.text = "Accept Your Offer";
                    // Both the owner and the user move by wantA, not by the slider value. The
                    // slider's maximum was the user's cash when the panel was filled, so wantA
                    // stays within that cash.
                    MyTotalAmount.whohaveproperty[MenuController.pro_name] = 0;
                    GameObject.Find(MenuController.pro_name).GetComponent<SpriteRenderer>().sprite = xmlcall.house_ID[0];
                    // With ownerId at 0, the outer check fails on later presses, so the same sale
                    // cannot run twice. ChangeInstance then leaves the trade fields alone.
                    if (MenuController.ownerId == 1)
                    {
                        MyTotalAmount.p1amount += wantA;
                        MenuController.ownerId = 0;
                        ChangeInstance();
                    }
                    else if (MenuController.ownerId == 2)
                    {
                        MyTotalAmount.p2amount += wantA;
                        MenuController.ownerId = 0;
                        ChangeInstance();
                    }
                    else if (MenuController.ownerId == 3)
                    {
                        MyTotalAmount.p3amount += wantA;
                        MenuController.ownerId = 0;
                        ChangeInstance();
                    }
                    MyTotalAmount.useramount -= wantA;
                    MyTotalAmount.alluseramount_update();
                }
                else
                {//deny messaggge
                    OwnerMsg.color = Color.red;
                    OwnerMsg.text = "Denied Your Offer";
                }
                Debug.Log("myvalue" + amount_slider.value);
            }
        }

    }

    public void MortBtn()//mortgae algo
    {
        // Which action runs depends on both the mortgage state and the open panel. Picking a
        // mortgaged property in the mortgage panel, or an unmortgaged one in the redeem panel,
        // does nothing.
        if(MenuController.ownerId == 0)
        {
            if(MyTotalAmount.Mortproperty.ContainsKey(MenuController.pro_name))
            {
                // Redeeming costs the same Mort_value that mortgaging pays out, and it needs at
                // least that much cash.
                if(ID_ProcessHappent==3 && MyTotalAmount.useramount >= MenuController.Mort_value)
                {
                    GameObject.Find(MenuController.pro_name).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255,255);
                    MyTotalAmount.Mortproperty.Remove(MenuController.pro_name);
                    MyTotalAmount.useramount -= MenuController.Mort_value;
                    MyTotalAmount.alluseramount_update();
                }
            }
            else if (ID_ProcessHappent == 2)
            {
                GameObject.Find(MenuController.pro_name).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
                // Reached only when the key is absent, so Add never meets a duplicate. The value 0
                // is not read.
                MyTotalAmount.Mortproperty.Add(MenuController.pro_name,0);
                MyTotalAmount.useramount += MenuController.Mort_value;
                MyTotalAmount.alluseramount_update();
                // Buy.GiveUpRemove runs only once the user's cash is zero or more after the
                // payout.
                if (MyTotalAmount.useramount >= 0)
                {
                    Buy.GiveUpRemove();
                }

            }
        }
    }
    public void slidevaluechange()
    {//mannual amount change
        cashTamount.text = "$" + amount_slider.value;
    }
    /// <summary>
    /// Adds the count of seat 0's properties to whatever MainController.TotalHome already holds and
    /// returns the new total.
    /// </summary>
    public static int howmanyland()
    {
        foreach (var item in MyTotalAmount.whohaveproperty)
        {
            if(item.Value==0)
            {
                MainController.TotalHome++;
            }
        }
        return MainController.TotalHome;
    }
    
}
}
