/*
 * Keeps the cash of the four seats and the number of standing seats in PlayerPrefs, and writes the
 * cash to four on-screen texts as "$" followed by the number, for example "$12000". Start resets
 * every balance to 12000 and the standing count to 4. Other scripts change the amounts through the
 * properties and then call alluseramount_update. The two dictionaries hold property ownership and
 * mortgages that the trade and menu scripts read and change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//this script stores the amounts of money of the players in the preference data
// & updates the amounts shown in the game world
public class MyTotalAmount : MonoBehaviour {
//these variable are used to checked the player are alive or not
    public static bool livep1 = true;
    public static bool livep2 = true  ;
    public static bool livep3 = true  ;
    public static bool livep4 = true  ;
    /// <summary>
    /// Maps a property's object name to its owner's seat. Mortgaged names are the keys of
    /// Mortproperty. Both are created fresh in Start.
    /// </summary>
    public static Dictionary<string, int> whohaveproperty;
    public static Dictionary<string, int> Mortproperty;
    public static Text user_doller; 
    public static Text p1_doller; 
    public static Text p2_doller; 
    public static Text p3_doller;
    void Start () {
        whohaveproperty = new Dictionary<string, int>();
        Mortproperty = new Dictionary<string, int>();
        user_doller = GameObject.Find("useramount").GetComponent<Text>();
        p1_doller   = GameObject.Find("p1amount").GetComponent<Text>();
        p2_doller   = GameObject.Find("p2amount").GetComponent<Text>();
        p3_doller   = GameObject.Find("p3amount").GetComponent<Text>();
        useramount = 12000;
        p1amount = 12000;
        p2amount = 12000;
        p3amount = 12000;
        standingUser = 4;
        livep1 = false;
        livep2 = false;
        livep3 = false;
        livep4 = false;
    }
    //amounts of players

    public static int useramount
    {
        get { return PlayerPrefs.GetInt("useramount"); }
        set { PlayerPrefs.SetInt("useramount", value); }
    }
    public static int p1amount
    {
        get { return PlayerPrefs.GetInt("p1amount"); }
        set { PlayerPrefs.SetInt("p1amount", value); }
    }
    public static int p2amount
    {
        get { return PlayerPrefs.GetInt("p2amount"); }
        set { PlayerPrefs.SetInt("p2amount", value); }
    }
    public static int p3amount
    {
        get { return PlayerPrefs.GetInt("p3amount"); }
        set { PlayerPrefs.SetInt("p3amount", value); }
    }
    /// <summary>
    /// Number of seats in play, stored under livingplayer. MoveController wraps the turn back to
    /// seat 0 when whonext reaches this value.
    /// </summary>
    public static int standingUser
    {
        get { return PlayerPrefs.GetInt("livingplayer"); }
        set { PlayerPrefs.SetInt("livingplayer", value); }
    }
    public static void alluseramount_update()
    {//function update amounts in the game world
        user_doller.text = "$"+useramount.ToString();
        p1_doller.text = "$" + p1amount.ToString();
        p2_doller.text = "$" + p2amount.ToString();
        p3_doller.text = "$" + p3amount.ToString();
    }
   
}
