using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// both boards: shop, ads, sound, effects
public class CommonTests
{
    [Fact]
    public void RemoveAdsIsUnpaidHereAndTurnsAdsOffOnlyWhenPaid()
    {
        var play = new Play(1);
        play.Run("click Purchaser Buyaddremove");
        // The default vjads comes back while nothing else is stored; the first click must leave it
        // so, because purchases fail until purchasesSucceed is set.
        Assert.Equal("vjads", PlayerPrefs.GetString("ads", "vjads"));
        UnityPurchasing.purchasesSucceed = true;
        play.Run("click Purchaser Buyaddremove");
        Assert.Equal("renlarix", PlayerPrefs.GetString("ads", "vjads"));
    }

    [Fact]
    public void AdsShowOnMenusAndWinsUntilTheyAreRemoved()
    {
        var play = new Play(1);
        string menus = play.Run("click Canvas Rulesopen\nclick Canvas Rulesclose\nclick Canvas setting_ani_controll");
        Assert.Contains("ad shown: native banner defaultNativeBanner", menus);
        Assert.Contains("ad shown: banner defaultBanner", menus);
        Play.Find<Evvirio.Buy>("MainController").UserWin();
        Assert.Contains("ad shown: rewarded video", play.output.ToString());
        Assert.Equal(1, MainMaintains.MainMenuScense.RewardRoll);

        var online = new Play(2);
        string shown = online.Run("wait 2\nclick mypan QuickMatch\nclick Canvas setting_ani_controll");
        Assert.Contains("ad shown: native banner defaultNativeBanner", shown);
        Play.Find<StatusManager>("STmanager").loospanelopen();
        Assert.Contains("ad shown: interstitial", online.output.ToString());

        // Writing renlarix, the value the paid purchase stores, is enough to stop the later ads.
        PlayerPrefs.SetString("ads", "renlarix");
        Assert.DoesNotContain("ad shown", online.Run("click Canvas setting_ani_controll\nclick Canvas setting_ani_controll"));
    }

    [Fact]
    public void MusicPlaysAsOneCopyUntilAGameStartsAndSoundsFollowTheSetting()
    {
        var play = new Play(2);
        play.Run("click Canvas HomePage\nwait 0.1");
        // After going home, exactly one object named adiomg exists.
        Assert.Single(Host.Objects, o => o.name == "adiomg");
        Assert.True(Play.Find<AudioSource>("adiomg").isPlaying);
        play.Run("click adiomg pauseBGplay");
        Assert.False(Play.Find<AudioSource>("adiomg").isPlaying);
        play.Run("click adiomg ResumeAudio\nclick Canvas GameStart\nroll 0 80\nwait 3");
        Assert.Null(GameObject.Find("adiomg"));
        Assert.Equal(1, Play.Find<AudioSource>("dice").plays);

        // With soundcoin true, AudioManager skips dice.Play, so the new game's dice sound must
        // stay at 0 plays.
        Evvirio.MoveController.SetBool("soundcoin", true);
        play.Run("click MainController Restartmat\nwait 0.1");
        Assert.False(Play.Find<AudioSource>("adiomg").isPlaying);
        play.Run("click Canvas GameStart\nroll 0 80\nwait 3");
        Assert.Equal(0, Play.Find<AudioSource>("dice").plays);
    }

    [Fact]
    public void RayPanelColourAndTileHighlightPlay()
    {
        var play = new Play(1);
        Assert.Equal("Ray_ani", Play.Find<Animator>("ani").state);
        play.Run("wait 0.5");
        Assert.Equal("idle", Play.Find<Animator>("ani").state);
        play.Run("key Space");
        Assert.Equal("Ray_ani", Play.Find<Animator>("ani1").state);
        play.Run("key C");
        Assert.Equal("idle", Play.Find<Animator>("ani1").state);

        Color32 before = Play.Find<SpriteRenderer>("boardbg").color;
        play.Run("click Canvas GameStart\nroll 0 80\nwait 5");
        // The colours are compared as Color32 strings, so they are compared as 0 to 255 channels.
        Assert.NotEqual(before.ToString(), ((Color32)Play.Find<SpriteRenderer>("boardbg").color).ToString());
        Assert.Contains("colour Color5", play.Run("show"));
        Assert.NotEqual(0f, Play.Find<Transform>("roundedImg[0]").eulerAngles.z);
    }
}
