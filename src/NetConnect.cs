/*
 * Scene entry point for online matches. It caches the connection panel, the StartGame canvas
 * component and the background audio in static fields, so that MainNetController can hide the
 * panel and ask for participant ids from its static callbacks. The quick-match and invitation
 * buttons leave any current room before starting a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using NetworkBB;

public class NetConnect : MonoBehaviour
{
    /// <summary>
    /// Static references are filled in Start, so showPanel, hidepanel and getplayerID need that
    /// Start to have run.
    /// </summary>
    public static GameObject ConnectionPanel;
    public static StartGame CallStart;

    public static Audiobg audiocall;
    // Start is called before the first frame update
    void Start()
    {
        audiocall = GameObject.Find("adiomg").GetComponent<Audiobg>();
        closetoMain.opencon = false;
        ConnectionPanel = GameObject.Find("mypan"); 
        CallStart = GameObject.Find("Canvas").GetComponent<StartGame>();

        
    }

    public void QuickMatch()
    {
        // Leaving first and clearing the waiting-room flag lets a new attempt start cleanly and
        // show its waiting room again.
        MainNetController.leftnow();
        MainNetController.showingWaitingRoom = false;
       
        MainNetController.RandomQuickGame();
    }

    public void CreateInvi()
    {
        MainNetController.leftnow();
        MainNetController.showingWaitingRoom = false;
        MainNetController.CreateInviScr();
    }
    public void InboxScr()
    {
        // Unlike the other two buttons, this does not leave a room or reset the waiting-room flag
        // first.
        MainNetController.InboxTOAccept();
    }

    public static void showPanel()
    {
        ConnectionPanel.SetActive(true);
        closetoMain.opencon = false;
    }

    public static void hidepanel()
    {
        audiocall.stopBgPlay();
        ConnectionPanel.SetActive(false);
        // closetoMain.opencon is false while the panel is shown and true once it is hidden.
        closetoMain.opencon = true;
    }
    public static void getplayerID()
    {
        CallStart.GetAllParticpantid();
    }
}
