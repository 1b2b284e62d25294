/*
 * Holds the match's shared state: a static GameStatus set from strings, and four static live
 * flags, one per seat, that StartGame writes and this class reads. MoveNext hands the turn to the
 * next live seat and broadcasts it through SendingProcess. leavenowmat marks the local seat dead,
 * reports the loss, then passes the turn and shows the loss panel. playwinopen pays out the win
 * into the main-menu balances, updates the leaderboard and shows the win panel. Both panels try an
 * interstitial ad, and a late-loading one is shown from onInterstitialEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using NetworkBB;
using MainMaintains;
using admob;

public class StatusManager : MonoBehaviour
{
    public static SendingProcess sendp = null;
    public static LeadAchive lead = null;
    public GameObject winpanelshow;
    public Image houseIm, PlayerIm;
    public Text wintitle;
    public Text winamount;
    public Text Asset_count_txt;
    /// <summary>
    /// Reset to 0 by playwinopen; the count shown on the panels comes from TotalAmountProperty
    /// instead.
    /// </summary>
    public int Asset_count;
    public Sprite[] hom;
    public Sprite[] pho;
    /// <summary>
    /// Winnings above the starting stake. Only playwinopen sets it, and only when the final amount
    /// exceeds 12000; otherwise it keeps its earlier value, which is 0 after Start.
    /// </summary>
    int Money;
    
    public bool nextturnhave;
    public enum GameStatus
    {
        Idle,
        StartNow,
        Playing,
        Abort,
        Win
    };
    public static GameStatus report;
    /// <summary>
    /// One flag per seat, now1live for seat 0 through now4live for seat 3. StartGame sets these on
    /// join and leave, and MoveNext reads them.
    /// </summary>
    public static bool now1live, now2live, now3live, now4live;
    private Admob ad;
    void Start()
    {      
        ad = Admob.Instance();
        ad.bannerEventHandler += onBannerEvent;
        ad.interstitialEventHandler += onInterstitialEvent;
        ad.rewardedVideoEventHandler += onRewardedVideoEvent;
        ad.nativeBannerEventHandler += onNativeBannerEvent;
        ad.initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/0000000001");
        ad.loadRewardedVideo("ca-app-pub-0000000000000000/0000000002");

            // report is static, so each new scene instance starts it over at Idle.
            report = GameStatus.Idle;
        sendp = GameObject.Find("controllNet").GetComponent<SendingProcess>();
        lead = GameObject.Find("leadboardhere").GetComponent<LeadAchive>();
        winpanelshow.SetActive(false);
        Money = 0;
    }

    void OnDestroy()
    {
        Admob.Instance().bannerEventHandler -= onBannerEvent;
        Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
        Admob.Instance().rewardedVideoEventHandler -= onRewardedVideoEvent;
        Admob.Instance().nativeBannerEventHandler -= onNativeBannerEvent;
    }

    /// <summary>
    /// Matching is exact and case-sensitive; an unknown string leaves report as it was.
    /// </summary>
    public void ReportStatus(string rep)
    {
        switch (rep)
        {
            case "idle":
                report = GameStatus.Idle;
                break;
            case "startnow":
                report = GameStatus.StartNow;
                break;
            case "playing":
                report = GameStatus.Playing;
                break;
            case "abort":
                report = GameStatus.Abort;
                break;
            case "win":
                report = GameStatus.Win;
                break;
            default:
                break;
        }
    }
    public GameStatus getStatus()
    {
        return report;
    }
    /// <summary>
    /// ParticipantAll must hold at least one seat, since Max throws on an empty key set. The search
    /// starts at the next seat and wraps to 0 past the highest remaining key. Example: playerid 3
    /// with keys 0–3 gives nextid 4, which wraps to 0, and seat 0 gets the turn if now1live is set.
    /// If no other seat is live, the loop stops on the player's own seat.
    /// </summary>
    public void MoveNext()
    {
        RecevingProcess.myturn = false;
        // This is the highest seat key, not the count, so the wrap still works after a middle seat
        // is removed.
        int len = StartGame.ParticipantAll.Keys.Max();
        int nextid = StartGame.playerid + 1;
        nextturnhave = true;
        while (nextturnhave && nextid != StartGame.playerid)
        {
            switch (nextid)
            {
                case 0:
                    if (!now1live)
                        nextid = nextid + 1;
                    else
                        nextturnhave = false;
                    break;
                case 1:
                    if (!now2live)
                        nextid = nextid + 1;
                    else
                        nextturnhave = false;
                    break;
                case 2:
                    if (!now3live)
                        nextid = nextid + 1;
                    else
                        nextturnhave = false;
                    break;
                case 3:
                    if (!now4live)
                        nextid = nextid + 1;
                    else
                        nextturnhave = false;
                    break;
                default:
                    break;
            }
            if (nextid > len)
            {
                nextid = 0;
            }
        }
        RecevingProcess.whohaveturnID = nextid;
        sendp.Sendwhoturn(nextid);
    }
    /// <summary>
    /// The local seat is marked dead first so the MoveNext call in sendtheturn skips it.
    /// </summary>
    public void leavenowmat()
    {
        switch (StartGame.playerid)
        {
            case 0:
                now1live = false;
                break;
            case 1:
                now2live = false;
                break;
            case 2:
                now3live = false;
                break;
            case 3:
                now4live = false;
                break;
            default:
                break;
        }
        sendp.lossthematch();
        StartCoroutine(sendtheturn());
    }
    public static void SetBool(string key, bool state) { PlayerPrefs.SetInt(key, state ? 1 : 0); }
    public static bool GetBool(string key)
    {

        // An unset key reads 0, and any value other than 1 counts as false.
        int result = PlayerPrefs.GetInt(key);
        if (result == 1)
        {
            return true;
        }
        else
        {
            return false;
        }


    }

    /// <summary>
    /// After half a second, passes the turn on and shows the loss panel.
    /// </summary>
    IEnumerator sendtheturn()
    {
        yield return new WaitForSeconds(0.5f);
        MoveNext();
        loospanelopen();
    }
    public void loospanelopen()
    {
        // Sprites are indexed by seat, so hom and pho need at least playerid + 1 entries.
        houseIm.sprite = hom[StartGame.playerid];
        PlayerIm.sprite = pho[StartGame.playerid];
        wintitle.text = "You Loss";
        // Shows the same 6000 that StartGame.GetAllParticpantid charges on joining.
        winamount.text = "$6000";
        Asset_count_txt.text = "" + TotalAmountProperty.gettheNoofHome();
        winpanelshow.SetActive(true);
        if (PlayerPrefs.GetString("ads", "vjads").Equals("vjads"))
        {
            if (ad.isInterstitialReady())
            {
                ad.showInterstitial();
                Debug.Log("adIntes");
            }
            else
                ad.loadInterstitial();
        }
    }
    /// <summary>
    /// Example: a final amount of 15000 sets Money to 9000. The bank gains 12000, EarnMoney gains
    /// 9000, EarnHome gains the unmortgaged property count, and the panel shows "$15000".
    /// </summary>
    public void playwinopen()
    {
        Asset_count = 0;
        if (TotalAmountProperty.GetThemyamount() > 12000) {
            Money = TotalAmountProperty.GetThemyamount() - 6000;
        }
         MainMaintains.MainMenuScense.BankBalance += 12000;
        MainMaintains.MainMenuScense.EarnMoney += Money;
        MainMaintains.MainMenuScense.EarnHome += TotalAmountProperty.gettheNoofHome();
        lead.Updatedscore();
        lead.UpToDateAchive();
        houseIm.sprite = hom[StartGame.playerid];
        PlayerIm.sprite = pho[StartGame.playerid];
        wintitle.text = "You Win";
        winamount.text = "$" + TotalAmountProperty.GetThemyamount();
        Asset_count_txt.text = "" + TotalAmountProperty.gettheNoofHome();
        winpanelshow.SetActive(true);
        if (PlayerPrefs.GetString("ads","vjads").Equals("vjads"))
        {
            if (ad.isInterstitialReady())
            {
                ad.showInterstitial();
                Debug.Log("adIntes");
            }
            else
                ad.loadInterstitial();
        }
    }
    /// <summary>
    /// Because loospanelopen and playwinopen call loadInterstitial when no ad is ready, an ad that
    /// finishes loading later is shown from here.
    /// </summary>
    void onInterstitialEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
        if (eventName == AdmobEvent.onAdLoaded)
        {
            Admob.Instance().showInterstitial();
        }
    }

    void onBannerEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobBannerEvent---" + eventName + "   " + msg);
    }

    void onRewardedVideoEvent(string eventName, string msg)
    {
        Debug.Log("handler onRewardedVideoEvent---" + eventName + "   " + msg);
    }

    void onNativeBannerEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobNativeBannerEvent---" + eventName + "   " + msg);
    }
}
