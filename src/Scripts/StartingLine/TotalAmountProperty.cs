/*
 * Keeps the money and property state for a four-seat match. The cash for each seat, plus the jail
 * and club day counters, are stored in PlayerPrefs through static properties. Two static maps
 * record which seat owns each property and which properties are mortgaged. Start resets every
 * balance to 12000, clears the state and finds the four amount labels. The static helpers need
 * Start to have run first, because the maps and labels are created or found there. The helpers
 * report the local player's cash and unmortgaged property count, using StartGame.playerid as the
 * seat.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TotalAmountProperty : MonoBehaviour {
    /// <summary>
    /// Maps a property key to the seat index that owns it.
    /// </summary>
    public static Dictionary<string,int> whohaveproperty;
    /// <summary>
    /// Holds the keys of mortgaged properties; only the keys are checked here.
    /// </summary>
    public static Dictionary<string, int> Mortproperty;
    public static Text p0_doller, p1_doller, p2_doller, p3_doller;
    public static bool livep1=true, livep2 = true, livep3= true, livep4=true;
    // Use this for initialization
    void Start () {
        whohaveproperty = new Dictionary<string, int>();
        Mortproperty = new Dictionary<string, int>();
        p0_doller = GameObject.Find("p0amount").GetComponent<Text>();
        p1_doller = GameObject.Find("p1amount").GetComponent<Text>();
        p2_doller = GameObject.Find("p2amount").GetComponent<Text>();
        p3_doller = GameObject.Find("p3amount").GetComponent<Text>();
        p0amount = 12000;
        p1amount = 12000;
        p2amount = 12000;
        p3amount = 12000;
        clubday = 0;
        Jailday = 0;
        // All four flags end up false after Start, whatever their initializers were.
        livep1 = false;
        livep2 = false;
        livep3 = false;
        livep4 = false;
    }

    /// <summary>
    /// Seat 0 uses the key "useamount", while seats 1–3 use "np1amount" to "np3amount".
    /// </summary>
    public static int p0amount  {
        set { PlayerPrefs.SetInt("useamount",value); }
        get { return PlayerPrefs.GetInt("useamount"); }
    }
    public static int p1amount
    {
        set { PlayerPrefs.SetInt("np1amount", value); }
        get { return PlayerPrefs.GetInt("np1amount"); }
    }
    public static int p2amount
    {
        set { PlayerPrefs.SetInt("np2amount", value); }
        get { return PlayerPrefs.GetInt("np2amount"); }
    }
    public static int p3amount
    {
        set { PlayerPrefs.SetInt("np3amount", value); }
        get { return PlayerPrefs.GetInt("np3amount"); }
    }
    public static int Jailday
    {
        set { PlayerPrefs.SetInt("jail", value); }
        get { return PlayerPrefs.GetInt("jail"); }
    }
    public static int clubday
    {
        set { PlayerPrefs.SetInt("clubday", value); }
        get { return PlayerPrefs.GetInt("clubday"); }
    }

    public static void alluseramount_update()
    {
        p0_doller.text = "$" + p0amount.ToString();
        p1_doller.text = "$" + p1amount.ToString();
        p2_doller.text = "$" + p2amount.ToString();
        p3_doller.text = "$" + p3amount.ToString();
    }

    /// <summary>
    /// Returns 0 for any playerid outside 0–3.
    /// </summary>
    public static int GetThemyamount()
    {
        switch (StartGame.playerid)
        {
            case 0:
                return p0amount;
            case 1:
                return p1amount;
            case 2:
                return p2amount;
            case 3:
                return p3amount;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Counts properties owned by the local seat and skips mortgaged ones. Example: with three
    /// owned and one of them mortgaged, it returns 2.
    /// </summary>
    public static int gettheNoofHome()
    {
        int asstno = 0;
        foreach (KeyValuePair<string, int> item in whohaveproperty)
        {
            if (Mortproperty.ContainsKey(item.Key))
            {

            }
            else if (item.Value == StartGame.playerid)
            {
                asstno++;
            }
        }       
          

        return asstno;
    }
}
