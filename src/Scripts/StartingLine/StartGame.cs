/*
 * Sets up the Play Games platform and the pre-match lobby screen, then drives the screen's
 * buttons: sign-in, leaving, accepting or declining invitations, and toggling the settings panel.
 * When a room is ready, GetAllParticpantid turns the room's participant list into seat indexes
 * 0–3. It records the local player's seat in playerid and charges the entry fee. It also
 * broadcasts that seat 0 moves first and lights up the occupied seats. The static ParticipantAll
 * map and the StatusManager live flags written here are what StatusManager later uses to pick
 * turns, and GetAllParticpantL updates both when a seat leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using System.Collections;
using NetworkBB;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

public class StartGame : MonoBehaviour
{

    MainNetController listener;
    private Invitation mIncomingInvitation;
    public GameObject panelwin;
    public GameObject challegepanel;
    public Text challtxt;
    public Text getAll;
    public Text myidtxt;
    public Text p0name, p1name, p2name, p3name;
    public Text p0rs, p1rs, p2rs, p3rs;
    public Image Img0, Img1, Img2, Img3;
    public Image Imgcross0, Imgcross1, Imgcross2, Imgcross3;
    public Image Home0Img, Home1Img, Home2Img, Home3Img;
    public string[] playersnames;
    public GameObject viewidpanel;
    private Participant p1;
    /// <summary>
    /// Maps seat index to participant id. It is static so StatusManager can read it. Leaving seats
    /// are removed, so the keys can have gaps, e.g. {0, 2, 3} after seat 1 leaves.
    /// </summary>
    public static Dictionary<int, string> ParticipantAll = new Dictionary<int, string>();
    private static SendingProcess sp;
    public Text BanBal, EarnBal;
    //Setting Animator
    [Header("Animator For Setting Control")]
    public GameObject Setting_panel_ani;
    /// <summary>
    /// True while the settings panel is closed, so the next toggle opens it.
    /// </summary>
    bool status_obj;
    public Animator sett_Ani_obj;
    /// <summary>
    /// True when a toggle is allowed; it stays false for the one second the closing animation runs.
    /// </summary>
    bool st_obj;

    // Use this for initialization
    void Start()
    {
        // Registering OnInvitationReceived here routes invitations that arrive while this scene is
        // running to this object.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .WithInvitationDelegate(OnInvitationReceived)
            .RequireGooglePlus()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        challegepanel.SetActive(false);
        viewidpanel.SetActive(false);
        panelwin.SetActive(false);
        playersnames=new string[4];
        // Needs a scene object named "controllNet" that carries a SendingProcess; otherwise the
        // GetComponent call fails and Start stops here.
        sp = GameObject.Find("controllNet").GetComponent<SendingProcess>();
        //animator controll
        st_obj = true;
        status_obj = true;
        Setting_panel_ani.SetActive(false);
        // Authentication runs one second after activation. A failed sign-in only reveals panelwin;
        // success does nothing further here.
        Invoke("StartGameInit", 1f);
        Invoke("BalanceCheckUI", 0f);
    }
    public void BalanceCheckUI()
    {
        BanBal.text = "$" + MainMaintains.MainMenuScense.BankBalance;
        EarnBal.text = "$" + MainMaintains.MainMenuScense.EarnMoney;
    }
    /// <summary>
    /// Kept in PlayerPrefs so the seat survives scene loads. An unset key reads as 0, so it
    /// defaults to seat 0.
    /// </summary>
    public static int playerid
    {
        set { PlayerPrefs.SetInt("playerID", value); }
        get { return PlayerPrefs.GetInt("playerID"); }
    }

    public void StartGameInit()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
            }
            else
            {
                panelwin.SetActive(true);
            }
        });
    }
    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
        Application.LoadLevel(1);
    }
    public void HomePage()
    {
        Application.LoadLevel(1);
    }
    public void leavematch()
    {
        MainNetController.leftnow();
        Application.LoadLevel(2);
    }

    /// <summary>
    /// Sends the loss before leaving. Running loadnextlevel one second later puts the scene change
    /// after the loss call instead of in the same frame.
    /// </summary>
    public void leavematchcurr()
    {
        MainNetController.leftnow();
        sp.lossthematch();
        StartCoroutine(loadnextlevel());
    }

    IEnumerator loadnextlevel()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(2);
    }

    /// <summary>
    /// Auto-accepted invitations join at once. Others are stored in mIncomingInvitation and shown
    /// on the challenge panel until challegeAccept or challegeDecline reads them back.
    /// </summary>
    public void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept)
    {
        if (shouldAutoAccept)
        {
            listener = new MainNetController();
            PlayGamesPlatform.Instance.RealTime.AcceptInvitation(invitation.InvitationId, listener);// start the game instantly
        }
        else
        {

            mIncomingInvitation = invitation;
            if (mIncomingInvitation != null)
            {
                string inviter;
                if (mIncomingInvitation.Inviter != null && mIncomingInvitation.Inviter.DisplayName != null)
                {
                    inviter = mIncomingInvitation.Inviter.DisplayName;
                }
                else
                {
                    inviter = "Someone";
                }
                challtxt.text = inviter + " is challenging you to a play the Game!";
                challegepanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Relies on mIncomingInvitation having been stored by the non-auto path of
    /// OnInvitationReceived; before that it is null.
    /// </summary>
    public void challegeAccept()
    {
        listener = new MainNetController();
        PlayGamesPlatform.Instance.RealTime.AcceptInvitation(mIncomingInvitation.InvitationId, listener);
        challegepanel.SetActive(false);
    }
    public void challegeDecline()
    {
        listener = new MainNetController();
        PlayGamesPlatform.Instance.RealTime.DeclineInvitation(mIncomingInvitation.InvitationId);
        challegepanel.SetActive(false);
    }
    //Get all Player ID
    public void GetAllParticpantid()
    {
        // Rebuilds the seat map from scratch and resets playerid to 0. Seats then follow the order
        // GetGamePlayers returns, e.g. the third participant listed becomes seat 2.
        ParticipantAll.Clear();
        int ids = 0;
        playerid = 0;
        listener = new MainNetController();
        p1=listener.GetSelf();
        string paid = p1.ParticipantId;
        List<Participant> Allp=listener.GetGamePlayers();
        foreach(Participant p in Allp)
        {
            ParticipantAll.Add(ids, p.ParticipantId);
            playersnames[ids] = p.DisplayName;
            // Only the entry whose id matches the local participant sets playerid, so the 6000 fee
            // is charged once per call.
            if (ParticipantAll[ids]==paid)
            {
                playerid = ids;
                MainMaintains.MainMenuScense.BankBalance -= 6000;
            }
            ids++;
        }
        // Announces that seat 0 takes the first turn.
        sp.Sendwhoturn(0);
        showuser();
        // Seats with no participant keep a null name, and "" + null gives an empty label.
        p0name.text = "" + playersnames[0];
        p1name.text = "" + playersnames[1];
        p2name.text = "" + playersnames[2];
        p3name.text = "" + playersnames[3];
    }

    //Giving Color User Display
    public void showuser()
    {
        foreach (KeyValuePair<int, string> item in ParticipantAll)
        {
            switch (item.Key)
            {
                case 0:
                    Img0.color = new Color32(255, 255, 255, 255);
                    Home0Img.color = new Color32(255, 255, 255, 255);
                    p0rs.color = new Color32(141, 69, 21, 255);
                    StatusManager.now1live = true;
                    break;
                case 1:
                    Img1.color = new Color32(255, 255, 255, 255);
                    Home1Img.color = new Color32(255, 255, 255, 255);
                    p1rs.color = new Color32(141, 69, 21, 255);
                    StatusManager.now2live = true;
                    break;
                case 2:
                    Img2.color = new Color32(255, 255, 255, 255);
                    Home2Img.color = new Color32(255, 255, 255, 255);
                    p2rs.color = new Color32(141, 69, 21, 255);
                    StatusManager.now3live = true;
                    break;
                case 3:
                    Img3.color = new Color32(255, 255, 255, 255);
                    Home3Img.color = new Color32(255, 255, 255, 255);
                    p3rs.color = new Color32(141, 69, 21, 255);
                    StatusManager.now4live = true;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Removes a departed seat and shows its cross in red. Clearing its live flag makes
    /// StatusManager.MoveNext skip the seat. Removing a seat that is already gone leaves the map
    /// unchanged.
    /// </summary>
    public void GetAllParticpantL(int leavewho)
    {
        ParticipantAll.Remove(leavewho);
        switch (leavewho)
        {
            case 0:
                Img0.color = new Color32(255, 255, 255, 255);
                Imgcross0.color = new Color32(255, 255, 255, 255);
                p0rs.color = new Color32(246,0,0,255);
                StatusManager.now1live = false;
                break;
            case 1:
                Img1.color = new Color32(255, 255, 255, 255);
                Imgcross1.color = new Color32(255, 255, 255, 255);
                p1rs.color = new Color32(246, 0, 0, 255);
                StatusManager.now2live = false;
                break;
            case 2:
                Img2.color = new Color32(255, 255, 255, 255);
                Imgcross2.color = new Color32(255, 255, 255, 255);
                p2rs.color = new Color32(246, 0, 0, 255);
                StatusManager.now3live = false;
                break;
            case 3:
                Img3.color = new Color32(255, 255, 255, 255);
                Imgcross3.color = new Color32(255, 255, 255, 255);
                p3rs.color = new Color32(246, 0, 0, 255);
                StatusManager.now4live = false;
                break;
            default:
                break;
        }
    }

    //Get number of user
    public int gettherusercount()
    {
        // Counts the seats still present, so it drops as players leave.
        return ParticipantAll.Count;
    }
    public void RuleOpen()
    {
        viewidpanel.SetActive(true);
    }
    public void closerule()
    {
        viewidpanel.SetActive(false);
    }

    //Setting Animation Controller

    public void setting_ani_controll()
    {
        // Ignored while sett_animation_out is running. Otherwise it alternates between opening the
        // panel with the native ad and closing it with the ad removed.
        if (st_obj)
        {
            if (status_obj)
            {
                status_obj = false;
                Setting_panel_ani.SetActive(true);
                sett_Ani_obj.Play("sett_ani_innew");
                // The ad shows only while the stored "ads" preference still equals its default
                // value.
                if (PlayerPrefs.GetString("ads", "vjads").Equals("vjads"))
                {
                    string adunitid = "ca-app-pub-0000000000000000/0000000003";
                    admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(320, 135), admob.AdPosition.MIDDLE_CENTER, 0, adunitid, "defaultNativeBanner" );
                }
            }
            else
            {
                admob.Admob.Instance().removeNativeBanner("defaultNativeBanner");
                status_obj = true;
                StartCoroutine("sett_animation_out");
                sett_Ani_obj.Play("SettingPanel_ani_Out");
            }
        }
    }
    /// <summary>
    /// Hides the panel one second after the closing animation starts and blocks further toggles
    /// until then.
    /// </summary>
    IEnumerator sett_animation_out()
    {
        st_obj = false;
        yield return new WaitForSeconds(1f);
        st_obj = true;
        Setting_panel_ani.SetActive(false);
    }
}
