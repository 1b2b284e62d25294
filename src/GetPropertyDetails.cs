/*
 * Runs when a board square's collider is clicked. It loads that square's amount and mortgage value
 * from XMLNetDB by the GameObject's name and publishes them in static fields for other classes. It
 * also searches the ownership map for the same name.
 */
using NetworkBB;
using System.Collections.Generic;
using UnityEngine;

public class GetPropertyDetails : MonoBehaviour
{
    public static string pro_name;
    public static int pro_amount;
    public static bool pro_selected;
    public static int Mort_value;
    public static XMLNetDB xmlobj;
    public static TradeSell trade;
    /// <summary>
    /// Reset to 7 before each search and left at 7 when the ownership map has no entry for the
    /// clicked name.
    /// </summary>
    public static int ownerId = 7;
    void Start()
    {
        xmlobj = GameObject.Find("Main Camera").GetComponent<XMLNetDB>();
        trade  = GameObject.Find("BuyManager").GetComponent<TradeSell>();
    }
    void OnMouseDown()
    {
        pro_amount = xmlobj.getTherProperty(gameObject.name);
        Mort_value = xmlobj.getMortProperty(gameObject.name);
        pro_name = gameObject.name;
        pro_selected = true;
        ownerId = 7;
        // The match is by exact GameObject name, so a square's object name must equal its key in
        // whohaveproperty. TradeSell.ChangeInstance runs only when an owner is found.
        foreach(KeyValuePair<string, int> lo in TotalAmountProperty.whohaveproperty)
        {
            if (lo.Key.Equals(gameObject.name))
            {
                ownerId = lo.Value;
                Debug.Log("amount" + pro_amount + "owner_Id" + ownerId);
                trade.ChangeInstance();
            }
        }
        Debug.Log("clicked me" + gameObject.name);
    }
    
}
