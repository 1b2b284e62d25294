using System;
using UnityEngine;
namespace Evvirio
{
//this script contol the object the player has selected
public class MenuController : MonoBehaviour

{
    public static string pro_name;
    public static int pro_amount;
    public static bool pro_selected;
    public static int Mort_value;
    public static XMLDatabase xmlobj;
    public static TradeSell trade;
    /// <summary>
    /// Also used as a fallback: OKtrade does nothing while this is 7, and OnMouseDown puts it back
    /// to 7 on every click.
    /// </summary>
    public static int ownerId = 7;// the id is used to say that we dont have any owner 
    void Start()//intialize the xml and trade script 
    {
        xmlobj = GameObject.Find("Main Camera").GetComponent<XMLDatabase>();
        trade = GameObject.Find("MainController").GetComponent<TradeSell>();
    }
    void OnMouseDown()
    {
        pro_amount = xmlobj.getTherProperty(gameObject.name);//getting the amount of the object we selected
        Mort_value = xmlobj.getMortProperty(gameObject.name);
        pro_name = gameObject.name;   //getting the name of the object to which the script is attached
        // Makes OKtrade work out a fresh asked amount.
        pro_selected = true;
        // Reset on every click so the previous selection's owner never carries over to an unowned
        // property.
        ownerId = 7;
        // Keys are unique, so at most one entry matches; the trade panel is refreshed only for a
        // property that has an owner.
        foreach (var item in MyTotalAmount.whohaveproperty)//loop to check who the property belongs
        {
            if (item.Key.Equals(gameObject.name))
            {
                ownerId = item.Value;//store the idd
                Debug.Log("amount" + pro_amount + "owner_Id" + ownerId);
                trade.ChangeInstance();//call that function do to update the trade panel
            }
        }
        Debug.Log("clicked me" + gameObject.name);//to check which button the player clicked
    }
 
}
}
