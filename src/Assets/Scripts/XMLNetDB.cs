/*
 * Loads the board's land table from XML and, when a player stops on a square, shows that square's
 * card and starts the purchase, fine or rent flow for it. LoadBoard resets the state, reads the
 * XML into xmlDoc and then parses it. gettheCard looks up a land by id, stores its price and rent
 * in static fields, and shows either the special-square panel or the property card. Card colors
 * come from invoking the method of this class whose name matches the land's landcolor text.
 * Payments go through the BuyAmount and SendingProcess components found in Start.
 */
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XMLNetDB : MonoBehaviour
{
    

    /// <summary>
    /// Holds one land element's values as parsed by readXml.
    /// </summary>
    private struct Land
    {
        public int Id;
        public string name;
        public int amount;
        public int rent;
        public int mortgage;
        public string color;
        public string owner;
    }
    
    string path;
    string fileInfo;
    protected XmlDocument xmlDoc;
    TextAsset textXml;
    /// <summary>
    /// Price of the land last found by gettheCard. BuyLandByUser and BuyFineByUser read this value,
    /// so it must be set before they run.
    /// </summary>
    public static int landamount = 0;


    List<Land> Lands;



    /// <summary>
    /// Used both as the Resources asset name and as the name appended to the persistent data path.
    /// </summary>
    string fileName = "Banker";



    public GameObject cardpanel;
    public Text cardname;
    public Text rentrupee;
    public Text mortgagerupee;
    public Text totalamount;
    public Image headImg;
    public Image footImg;
    protected bool showhide = false;

    public GameObject cardpanelother;
    public Text cardnameother;
    public Text rentrupeeother;
    public Text totalamountother;
    public Image headImg_o;
    public Image footImg_o;
    public Image bodyImg_o;
    bool showhide_o = false;

    public GameObject Acutionbtn;
    public GameObject disablebtn;
    public GameObject buy;
    public GameObject buydisa;



    /// <summary>
    /// When this is true at the end of chanceothercards, BuyFineByUser runs for the local player
    /// with landamount.
    /// </summary>
    public bool cardonly = false;


    public bool conformation = false;

    public static int fineamount = 0;
    public static int rentamount = 0;
    public static string cur_land_name;
    /// <summary>
    /// Read by the square-20 branch, where 3, 4 or 5 grants another roll. LoadBoard sets it to 0.
    /// </summary>
    public static int dicevalue = 0;

    public GameObject EffectjailObj;
    public GameObject EffectClubObj;
    public GameObject EffectRestObj;
    public GameObject EffectstartObj;



    public GameObject moneyTrans;
    public Image fromIm;
    public Image toIm;
    public Sprite[] avatarImg;
    public Sprite[] avatarImg1;
    public Text transAmount;
    bool showMT = false;




    /// <summary>
    /// Player indices for a rent transfer. They also index the avatar sprite arrays.
    /// </summary>
    int AmountReceiver;
    int AmountSender;

    byte r;
    byte g;
    byte b;
    byte t;


    void Start()
    { 
        // GameObject.Find returns null when no object has that name, so both objects must be in
        // the scene or these lines throw.
        buycall = GameObject.Find("BuyManager").GetComponent<BuyAmount>();
        stbuy = GameObject.Find("controllNet").GetComponent<SendingProcess>();
        LoadBoard();
    }

    //the lands, cards and effects, also loaded by the single-player board's XMLDatabase
    protected void LoadBoard()
    {
        // Each panel is set from its flag, and the flags start false, so all three panels begin
        // hidden. The show/hide toggles rely on each flag matching its panel's real state.
        cardonly = false;
        dicevalue = 0;
        fileName = "Banker";
        Lands = new List<Land>();
        EffectjailObj.GetComponent<ParticleSystem>().Stop();
        EffectClubObj.GetComponent<ParticleSystem>().Stop();
        EffectRestObj.GetComponent<ParticleSystem>().Stop();
        EffectstartObj.GetComponent<ParticleSystem>().Stop();
        cardpanel.SetActive(showhide);
        cardpanelother.SetActive(showhide_o);
        moneyTrans.SetActive(showMT);
        // The document must be loaded before readXml parses xmlDoc.
        loadXMLFromAssest();
        readXml();

    }


    void loadXMLFromAssest()
    {
        xmlDoc = new XmlDocument();
        // With no resolver, DTDs and external entities named in the file are not fetched.
        xmlDoc.XmlResolver = null;
        // A copy in the persistent data path, if present, is used in place of the bundled asset.
        if (File.Exists(getPath()))
        {
            xmlDoc.LoadXml(System.IO.File.ReadAllText(getPath()));
        }
        else
        {
            textXml = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
            xmlDoc.LoadXml(textXml.text);

        }

    }



    //读取xml
    public void readXml()
    {
        //SelectNodes 选择节点列表 相当于查找操作（可以控制xml的节点名称进行查找）
        foreach (XmlElement element in xmlDoc.SelectNodes("Lands/land"))//xml的节点
        {
            // Each land element needs a numeric id attribute and all six child elements. A missing
            // child makes SelectSingleNode return null, and a non-numeric value makes int.Parse
            // throw. Calling readXml again appends a second copy of every land to Lands.
            Land tempLand;
            tempLand = new Land();
            tempLand.Id = int.Parse(element.GetAttribute("id"));//获取ID
            tempLand.name = element.SelectSingleNode("landname").InnerText;
            tempLand.amount = int.Parse(element.SelectSingleNode("landamount").InnerText); 
            tempLand.rent = int.Parse(element.SelectSingleNode("landrentamount").InnerText);
            tempLand.mortgage = int.Parse(element.SelectSingleNode("landmortgage").InnerText);
            tempLand.color = element.SelectSingleNode("landcolor").InnerText;
            tempLand.owner = element.SelectSingleNode("landowner").InnerText;
            Lands.Add(tempLand);
            displayPlayeData(tempLand);
        }
    }

    //显示单个player信息
    void displayPlayeData(Land tempLand)
    {
        Debug.Log(tempLand.Id + "\t" + tempLand.name + "\t" + tempLand.amount + "\t" + tempLand.rent + "\t" + tempLand.mortgage+ "\t" + tempLand.color + "\t" + tempLand.owner);
    }


    /// <summary>
    /// Names are compared exactly and case-sensitively. The first matching land wins, and 0 is
    /// returned when none matches.
    /// </summary>
    public int getTherProperty(string ln)
    {
        foreach (XmlElement element in xmlDoc.SelectNodes("Lands/land"))//xml的节点
        {
            if (ln.Equals(element.SelectSingleNode("landname").InnerText))
            {
                return int.Parse(element.SelectSingleNode("landamount").InnerText);
            }
        }
        return 0;
    }

    /// <summary>
    /// Same lookup as getTherProperty, but returns the mortgage value.
    /// </summary>
    public int getMortProperty(string ln)
    {
        foreach (XmlElement element in xmlDoc.SelectNodes("Lands/land"))//xml的节点
        {
            if (ln.Equals(element.SelectSingleNode("landname").InnerText))
            {
                return int.Parse(element.SelectSingleNode("landmortgage").InnerText);
            }
        }
        return 0;
    }

    public void gettheCard(int curindex)
    {
        foreach (XmlElement element in xmlDoc.SelectNodes("Lands/land"))//xml的节点
        {

            // Every element is checked, so duplicate ids each run the whole branch. The else
            // branch below logs once for every element that does not match.
            int id = int.Parse(element.GetAttribute("id"));
            if (id == curindex)
            {
                // These statics are set before branching because the card text, fines, purchases
                // and rent transfer, here and in later calls, all read them.
                landamount = int.Parse(element.SelectSingleNode("landamount").InnerText);
                rentamount = int.Parse(element.SelectSingleNode("landrentamount").InnerText);

                // These nine ids are special squares shown on the other-card panel. Every other id
                // gets a property card.
                if (id == 5 || id == 7 || id == 9||id==16 ||id==18 ||id==20|| id==27 ||id==29|| id == 31)
                {
               
                    cardnameother.text = element.SelectSingleNode("landname").InnerText;


                    if (id == 7)
                    {
                        totalamountother.text = "Repeate";
                        rentrupeeother.text = "Take The Same Number of Move Repeate";
                        cardnameother.color = new Color32(255, 255, 255, 255);
                        totalamountother.color = new Color32(255, 255, 255, 255);
                        // Runs the method whose name is the landcolor text, such as lightgreen,
                        // brown or commoncolor. It comes after the white text colors so those
                        // methods can switch the text to black.
                        Invoke(element.SelectSingleNode("landcolor").InnerText, 0.0f);
                        cardonly = false;
                        StartCoroutine(chanceothercards());

                        // Repeat square: the mover that moves again belongs to the local player on
                        // this client's turn, otherwise to the turn holder. An index outside 0 to
                        // 3 moves nobody.
                        if (RecevingProcess.myturnIthing)
                        {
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

                        }
                        else
                        {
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

                    }

                    else if (id == 20)
                    {
                        // A roll of 3, 4 or 5 grants another roll with no fine. Any other value
                        // shows a price and sets cardonly, so the fine is taken when the card
                        // hides.
                        if (dicevalue == 5 || dicevalue == 4||dicevalue==3)
                        {

                            totalamountother.text = "Roll Again";
                            rentrupeeother.text = "You Have Chance For Roll";
                            cardnameother.color = new Color32(255, 255, 255, 255);
                            totalamountother.color = new Color32(255, 255, 255, 255);
                            Invoke(element.SelectSingleNode("landcolor").InnerText, 0.0f);
                            cardonly = false;
                            DiceRolling.rollnow = true;
                            StartCoroutine(chanceothercards());

                        }
                        else
                        {
                            totalamountother.text = "$" + landamount;
                            rentrupeeother.text = "Buy $" + rentamount;
                            cardnameother.color = new Color32(255, 255, 255, 255);
                            totalamountother.color = new Color32(255, 255, 255, 255);
                            Invoke(element.SelectSingleNode("landcolor").InnerText, 0.0f);
                            cardonly = true;
                            StartCoroutine(chanceothercards());

                        }

                    }
                    else if (id == 9)
                    {

                        totalamountother.text = "Fine $" + landamount;
                        rentrupeeother.text = "You Can't Roll Two Rounds \n If want Roll use Jail free Card";
                        cardnameother.color = new Color32(255, 255, 255, 255);
                        totalamountother.color = new Color32(255, 255, 255, 255);
                        Invoke(element.SelectSingleNode("landcolor").InnerText, 0.0f);

                        cardonly = true;

                        // Jail days are recorded only on the client whose turn it is.
                        if (RecevingProcess.myturnIthing)
                        {
                            TotalAmountProperty.Jailday = 2;

                        }

                        StartCoroutine(jailShowAndHide());
                        StartCoroutine(chanceothercards());
                    }
                    else if (id == 27)
                    {
                        
                        totalamountother.text = "RestHouse $"+landamount;
                        rentrupeeother.text = "you can't Roll One Rounds";
                        cardnameother.color = new Color32(255, 255, 255, 255);
                        totalamountother.color = new Color32(255, 255, 255, 255);
                        Invoke(element.SelectSingleNode("landcolor").InnerText, 0.0f);

                        if (RecevingProcess.myturnIthing)
                        {
                            TotalAmountProperty.clubday = 1;
                        }

                        cardonly = true;

                        StartCoroutine(RestShowAndHide());
                        StartCoroutine(chanceothercards());


                       
                    }
                    else
                    {
                        totalamountother.text = "$" + landamount;
                        rentrupeeother.text = "Buy $" + rentamount;
                        cardnameother.color = new Color32(255, 255, 255, 255);
                        totalamountother.color = new Color32(255, 255, 255, 255);
                        Invoke(element.SelectSingleNode("landcolor").InnerText, 0.0f);

                        cardonly = true;
                       
                        // Square 18 also plays the club effect. Squares 5, 16, 29 and 31 only show
                        // the card and take the fine.
                        if(id==18)
                        {
                            StartCoroutine(ClubShowAndHide());
                        }
                        StartCoroutine(chanceothercards());
                    }

                   

                }

                else
                {
                   


                    // ShowLandCard sets cur_land_name, which the ownership lookup below needs, so
                    // it must run first.
                    ShowLandCard(element);

                    bool start;

                    // whohaveproperty maps a land name to its owner's player index. An entry means
                    // rent is due instead of a purchase.
                    if (TotalAmountProperty.whohaveproperty.ContainsKey(cur_land_name))
                    {
                        AmountReceiver = TotalAmountProperty.whohaveproperty[cur_land_name];
                        Debug.Log("curent index is " + curindex + "value" + AmountReceiver);

                        if (RecevingProcess.myturnIthing)
                        {
                            AmountSender = StartGame.playerid;
                        }
                        else
                        {
                            // A whohaveturnID outside 0 to 3 leaves AmountSender at its previous
                            // value.
                            if (RecevingProcess.whohaveturnID == 0)
                            {
                                AmountSender = 0;
                            }

                            else if (RecevingProcess.whohaveturnID == 1)
                            {
                                AmountSender = 1;
                            }

                            else if (RecevingProcess.whohaveturnID == 2)
                            {
                                AmountSender = 2;
                            }

                            else if (RecevingProcess.whohaveturnID == 3)
                            {
                                AmountSender = 3;
                            }
                        }

                        start = false;
                    }
                    else
                    {
                        start = true;
                    }

                    if (start)
                    {
                       

                        if (RecevingProcess.myturn)
                        {
                            // Buying is offered only when the price fits the player's money. With
                            // landamount 300 and 250 in hand, the disabled button shows and buy
                            // stays hidden. When it is not this client's turn, auction is hidden
                            // as well.
                            if (landamount <= TotalAmountProperty.GetThemyamount())
                            {

                                disablebtn.SetActive(false);
                                buy.SetActive(true);
                                buydisa.SetActive(true);
                                Acutionbtn.SetActive(true);

                            }
                            else
                            {

                                disablebtn.SetActive(true);
                                buy.SetActive(false);
                                buydisa.SetActive(true);
                                Acutionbtn.SetActive(true);

                            }
                        }
                        else
                        {
                            disablebtn.SetActive(true);
                            buy.SetActive(false);
                            buydisa.SetActive(true);
                            Acutionbtn.SetActive(false);
                        }
                        // Clearing the flag first means the toggle always leaves the card shown.
                        showhide = false;
                        showhidecard();


                    }
                    else
                    {
                        conformation = false;

                        // Landing on one's own land skips the animation and passes conformation
                        // false. Otherwise the transfer runs after the 1.5 second animation with
                        // conformation true.
                        if (AmountReceiver == AmountSender)
                        {
                            conformation = false;
                            buycall.fine_buy_moneytrans(AmountSender, AmountReceiver, rentamount, conformation);
                        }
                        else
                        {
                            conformation = true;
                            fromIm.sprite = avatarImg1[AmountSender];
                            toIm.sprite = avatarImg[AmountReceiver];
                            transAmount.text = "$" + rentamount.ToString();
                            StartCoroutine(showhidemoneytrans());

                        }



                    }

                }

            }
            else
            {
                Debug.Log("No Data here");
            }

        }
    }




    //the card of a land, also shown by the single-player board's XMLDatabase
    protected void ShowLandCard(XmlElement element)
    {
        // Fills the card from landamount and rentamount, so gettheCard must set them first. The
        // mortgage text is copied from the XML without parsing.
        cur_land_name = element.SelectSingleNode("landname").InnerText;
        cardname.text = cur_land_name;
        totalamount.text = "$" + landamount;
        rentrupee.text = "Rent By $" + rentamount;
        mortgagerupee.text = "Bank Mortgage value " + "$" + element.SelectSingleNode("landmortgage").InnerText;
        cardname.color = new Color32(255, 255, 255, 255);
        totalamount.color = new Color32(255, 255, 255, 255);
        Invoke(element.SelectSingleNode("landcolor").InnerText, 0.0f);
    }

    //字符串拼接
    string getPath()
    {
        return Application.persistentDataPath + fileName;
    }
    string GetiPhoneDocumentsPath()
    {
        // Drops the last five characters, then the last path segment, then adds Documents. For
        // example, "/a/b/App.app/Data" becomes "/a/b/App.app" and then "/a/b/Documents".
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        path = path.Substring(0, path.LastIndexOf('/')) + "/Documents";
        return path;
    }



    /// <summary>
    /// Property-card colors, reached by name through Invoke, so a landcolor value must match one of
    /// these method names exactly. They tint only the header and footer, and white also turns the
    /// name and price text black.
    /// </summary>
    public void orange()
    {
        r = 255;
        g = 101;
        b = 2;
        t = 255;
        headImg.color = new Color32(r, g, b, t);
        footImg.color = new Color32(r, g, b, t);
    }
    public void white()
    {
        r = 255;
        g = 255;
        b = 255;
        t = 255;
        headImg.color = new Color32(r, g, b, t);
        footImg.color = new Color32(r, g, b, t);

        cardname.color = new Color32(0, 0, 0, 255);
        totalamount.color = new Color32(0, 0, 0, 255);
    }

    public void green()
    {
        r = 39;
        g = 169;
        b = 6;
        t = 255;
        headImg.color = new Color32(r, g, b, t);
        footImg.color = new Color32(r, g, b, t);
    }

    public void pink()
    {
        r = 229;
        g = 42;
        b = 92;
        t = 255;
        headImg.color = new Color32(r, g, b, t);
        footImg.color = new Color32(r, g, b, t);
    }

    public void blue()
    {
        r = 15;
        g = 94;
        b = 249;
        t = 255;
        headImg.color = new Color32(r, g, b, t);
        footImg.color = new Color32(r, g, b, t);
    }


    /// <summary>
    /// Special-card colors: the header and footer stay white or grey while the body takes the tint,
    /// and the text is set to black or white to match.
    /// </summary>
    public void lightgreen()
    {
        r = 255;
        g = 255;
        b = 255;
        t = 255;
        headImg_o.color = new Color32(r, g, b, t);
        footImg_o.color = new Color32(r, g, b, t);
        bodyImg_o.color = new Color32(27, 244, 64, 255);


        cardnameother.color = new Color32(0, 0, 0, 255);
        totalamountother.color = new Color32(0, 0, 0, 255);

    }

    public void brown()
    {
        r = 255;
        g = 255;
        b = 255;
        t = 255;
        headImg_o.color = new Color32(r, g, b, t);
        footImg_o.color = new Color32(r, g, b, t);
        bodyImg_o.color = new Color32(255, 150, 161, 255);

        cardnameother.color = new Color32(0, 0, 0, 255);
        totalamountother.color = new Color32(0, 0, 0, 255);
    }


    public void commoncolor()
    {

        r = 174;
        g = 174;
        b = 174;
        t = 255;
        headImg_o.color = new Color32(r, g, b, t);
        footImg_o.color = new Color32(r, g, b, t);
        bodyImg_o.color = new Color32(255, 255, 255, 255);



        cardnameother.color = new Color32(255, 255, 255, 255);
        totalamountother.color = new Color32(255, 255, 255, 255);

    }


    /// <summary>
    /// These toggles flip a flag and set the panel from it, so calls must come in pairs to return
    /// to the earlier state.
    /// </summary>
    public void showhidecard()
    {
        showhide = !showhide;
        cardpanel.SetActive(showhide);
    }
    public void showhidecard_other()
    {
        showhide_o = !showhide_o;
        cardpanelother.SetActive(showhide_o);
    }

    public void showhideMT()
    {
        showMT = !showMT;
        moneyTrans.SetActive(showMT);
    }



    /// <summary>
    /// cardonly and the turn flag are read after the 1.5 second wait, so a card shown during that
    /// window changes whether this one leads to a fine.
    /// </summary>
    protected IEnumerator chanceothercards()
    {
        showhidecard_other();

        yield return new WaitForSeconds(1.5f);

        showhidecard_other();

       

        if (RecevingProcess.myturnIthing)
        {
            if (cardonly)
            {
                BuyFineByUser();
            }

        }

        cardonly = false;


    }

    /// <summary>
    /// The transfer uses AmountSender, AmountReceiver and rentamount as they stand after the wait,
    /// not as they were when the animation started.
    /// </summary>
    IEnumerator showhidemoneytrans()
    {
        showhideMT();

        yield return new WaitForSeconds(1.5f);

        showhideMT();

        buycall.fine_buy_moneytrans(AmountSender, AmountReceiver, rentamount, conformation);


    }


    /// <summary>
    /// Set in Start and shared through a static field.
    /// </summary>
    public static SendingProcess stbuy;
    BuyAmount buycall;
    public void BuyLandByUser()
    {
        // Passes the local player, cur_land_name and landamount to BuyAmount.buy, then notifies
        // through SaidOtherBuyed.
        buycall.buy(StartGame.playerid, cur_land_name, landamount);
        stbuy.SaidOtherBuyed();
    }

    public void BitBuyLandByUser(int bitamount)
    {
        // Same as BuyLandByUser, but passes the auction bid instead of the listed price.
        buycall.buy(StartGame.playerid, cur_land_name, bitamount);
        stbuy.BitBuySend(bitamount);

    }

    public void BuyFineByUser()
    {
        // The code sent is the fine divided by 100 for 100, 200, 300 and 500. Any other fine, such
        // as 400, sends 0.
        int sendid=0;
        buycall.fine_buy(StartGame.playerid, landamount);
        if(landamount==100)
        {
            sendid = 1;
        }
        else if(landamount==200)
        {
            sendid = 2;
        }
        else if (landamount == 300)
        {
            sendid = 3;
        }
        else if (landamount == 500)
        {
            sendid = 5;
        }
        stbuy.SaidFineBuyed(sendid);

    }


    /// <summary>
    /// Plays the particle effect for 2 seconds. A second call within that time is cut short by the
    /// first call's Stop.
    /// </summary>
    protected IEnumerator jailShowAndHide()
    {

        EffectjailObj.GetComponent<ParticleSystem>().Play();


        yield return new WaitForSeconds(2.0f);

        EffectjailObj.GetComponent<ParticleSystem>().Stop();

    }


    protected IEnumerator ClubShowAndHide()
    {

        EffectClubObj.GetComponent<ParticleSystem>().Play();


        yield return new WaitForSeconds(2.0f);

        EffectClubObj.GetComponent<ParticleSystem>().Stop();

    }

    protected IEnumerator RestShowAndHide()
    {

        EffectRestObj.GetComponent<ParticleSystem>().Play();


        yield return new WaitForSeconds(2.0f);

        EffectRestObj.GetComponent<ParticleSystem>().Stop();

    }

    IEnumerator StartShowAndHide()
    {

        EffectstartObj.GetComponent<ParticleSystem>().Play();


        yield return new WaitForSeconds(2.0f);

        EffectstartObj.GetComponent<ParticleSystem>().Stop();

    }


    public void callmeStartEff()
    {
        // Public entry that starts the start-square effect, since StartShowAndHide is private.
        StartCoroutine(StartShowAndHide());
    }


}
