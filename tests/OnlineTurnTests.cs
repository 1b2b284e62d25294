/*
 * Drives board 2 from this device through sign-in, the room, turns and landings, and plays the
 * other devices through `peer` messages. Assertions read the `show` dump, the messages sent and
 * the presence of named GameObjects. They cover sign-in failure and sign-out, the match entry fee,
 * invitations, the 30-second turn countdown, token movement for other seats, buying, rent, fines,
 * jail and the rest house. The last tests check the message formats and the next-live-seat rule
 * for Done.
 */
using GooglePlayGames;
using MainMaintains;
using UnityEngine;
using Xunit;

// board 2 as this device: sign-in, the room, turns and landings, the other devices played by `peer`
public class OnlineTurnTests
{
    /// <summary>
    /// A panel counts as open when a GameObject with that name can be found.
    /// </summary>
    static bool Open(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void SignInSignOutHomeAndLeaveWithTheBalances()
    {
        var play = new Play(2);
        // With sign-in failing, the panelwin panel is showing after the 1.1-second wait.
        PlayGamesPlatform.signInFails = true;
        play.Run("wait 1.1");
        Assert.True(Open("panelwin"));

        MainMenuScense.BankBalance = 9000;
        MainMenuScense.EarnMoney = 700;
        Assert.Contains("BanBal: $9000\nEarnBal: $700", play.Run("click Canvas BalanceCheckUI\nshow"));
        // Signing out reloads board 1 after the short wait.
        Assert.Contains("signed out\n> wait 0.1\nloading board 1", play.Run("click Canvas SignOut\nwait 0.1"));

        play = new Play(2);
        play.Run("wait 1.1\nclick mypan QuickMatch\npeer 2 0");
        Assert.False(Open("panelwin"));
        Assert.Contains("loading board 2", play.Run("click Canvas leavematch\nwait 0.1"));
        Assert.True(Open("mypan"));
        // After leaving and rejoining, 31 seconds pass without a turn hand-off, so no countdown
        // carries over from the left match.
        Assert.DoesNotContain("sent to all: 2 1", play.Run("wait 1.1\nclick mypan QuickMatch\nwait 31")); // no count from the last match
        Assert.Contains("loading board 1", play.Run("click Canvas HomePage\nwait 0.1"));
    }

    [Fact]
    public void QuickMatchInvitationAcceptedOrDeclinedGiveSeatsNamesAndFee()
    {
        var play = new Play(2);
        string quick = play.Run("wait 2\nclick mypan QuickMatch\nshow");
        Assert.Contains("sent to all: 2 0", quick);
        Assert.Contains("p0name: Me\np1name: Ann\np2name: Ben\np3name: Cat", quick);
        Assert.Equal(0, StartGame.playerid);
        // Joining a quick match takes a 6000 entry fee from the bank balance.
        Assert.Equal(-6000, MainMenuScense.BankBalance);
        Assert.False(Open("mypan"));

        play = new Play(2);
        Assert.Contains("challtxt: Zed is challenging you", play.Run("wait 2\ninvite Zed\nshow"));
        string accepted = play.Run("click Canvas challegeAccept\nshow");
        // Accepting an invitation seats the inviter at 0 and this player at 1.
        Assert.Contains("p0name: Zed\np1name: Me", accepted);
        Assert.Equal(1, StartGame.playerid);
        Assert.False(Open("challegepanel") || Open("mypan"));

        play = new Play(2);
        Assert.Contains("declined invitation", play.Run("wait 2\ninvite Zed\nclick Canvas challegeDecline"));
        Assert.True(Open("mypan") && !Open("challegepanel"));
        // A declined invitation charges no fee.
        Assert.Equal(0, MainMenuScense.BankBalance);
    }

    [Fact]
    public void TurnsRollsCountdownAndDone()
    {
        var play = new Play(2);
        // this player's turn: the 30 s count, the roll sent and the token moved
        string turn = play.Run("wait 2\nclick mypan QuickMatch\npeer 2 0\nwait 10\nshow");
        Assert.Contains("who_turn: Play Your", turn);
        // The countdown shows 20 after 10 of its 30 seconds.
        Assert.Contains("text: 20", turn);
        string mine = play.Run("roll 0 80\nwait 8\nshow");
        Assert.Contains("sent to all: 1 0 1", mine);
        Assert.Contains("token p1 at 1 AUSTRALIA", mine);
        // Done in debt only shows the declare button; then Done passes to Ann
        TotalAmountProperty.p0amount = -1;
        Assert.DoesNotContain("sent", play.Run("click BuyManager Donepanelshow\nclick BuyManager DonepanelHide"));
        Assert.True(Open("declarebtn"));
        TotalAmountProperty.p0amount = 100;
        Assert.Contains("sent to all: 2 1", play.Run("click BuyManager DonepanelHide"));
        // another's roll: Ann's token walks 3 tiles
        string ann = play.Run("peer 1 1 3\nwait 8\nshow");
        Assert.Contains("who_turn: Ann", ann);
        Assert.Contains("token p2 at 3 RAILWAY", ann);
        // Another seat's roll sets the shared dice value, which her landing on this device then
        // uses.
        Assert.Equal(3, XMLNetDB.dicevalue); // her number decides her landing here too
        // the turn passes when this player does nothing for 30 s
        Assert.DoesNotContain("sent", play.Run("peer 2 0\nwait 29"));
        Assert.Contains("sent to all: 2 1", play.Run("wait 2"));
    }

    [Fact]
    public void OthersTokensWalkAnOpenPathAndStopWhereTheMoveEndsOnAWaitingPoint()
    {
        var play = new Play(2);
        play.Run("wait 2\nclick mypan QuickMatch");
        var ann = Play.Find<Mover1>("p2"); var ben = Play.Find<Mover2>("p3"); var cat = Play.Find<Mover3>("p4");
        // The paths are made non-circular and reversed, and wp3 gets a 1-second wait, to check
        // that each token still stops on RAILWAY after three tiles without errors.
        ann.isCircular = ben.isCircular = cat.isCircular = false; // the path's ends, walked from its start backwards
        ann.inReverse = ben.inReverse = cat.inReverse = true;
        GameObject.Find("wp3").GetComponent<Waypoint>().waitSeconds = 1;
        string moved = play.Run("peer 2 1\npeer 1 1 3\nwait 10\npeer 2 2\npeer 1 2 3\nwait 10\npeer 2 3\npeer 1 3 3\nwait 10\nshow");
        foreach (string token in new[] { "p2", "p3", "p4" }) Assert.Contains("token " + token + " at 3 RAILWAY", moved);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void LandingBuyRentFinesAndJail()
    {
        var play = new Play(2);
        var db = Play.Find<XMLNetDB>("Main Camera");
        // Ann lands on RAILWAY and passes (no message): this player's next landing still shows the card
        play.Run("wait 2\nclick mypan QuickMatch\npeer 2 1\npeer 1 1 3\nwait 8\npeer 2 0\nroll 0 80\nwait 8");
        Assert.True(Open("cardpanel") && Open("buy"));
        string bought = play.Run("click \"Main Camera\" BuyLandByUser\nshow");
        Assert.Contains("sent to all: 3 0", bought);
        // WATERWORKS costs 750: 12000 less 750 is 11250.
        Assert.Contains("p0amount: $11250", bought);
        Assert.Contains("tile WATERWORKS: house_ID[0]", bought);
        Assert.False(Open("cardpanel"));
        // Ben pays rent to this player; Cat buys AMERICA, then pays a fine
        play.Run("click BuyManager DonepanelHide\npeer 2 2\npeer 1 2 2\nwait 8\npeer 2 3\npeer 1 3 4\nwait 8\npeer 3 3\npeer 6 3 5");
        // Ben's 75 rent moves from his 12000 to my 11250, which gives 11925 and 11325.
        Assert.Contains("p0amount: $11325\np1amount: $12000\np2amount: $11925\np3amount: $10500\n", play.Run("show"));
        Assert.Contains("tile AMERICA: house_ID[3]", play.Run("show"));
        // too little money: no buy button
        play.Run("peer 2 0");
        TotalAmountProperty.p0amount = 500;
        // With 500 the land can't be afforded, so the disabled button replaces buy.
        db.gettheCard(1);
        Assert.True(Open("disablebtn") && !Open("buy"));
        // jail: fine sent, two held turns, a kept jail-free card counts a held turn, a used one frees
        TotalAmountProperty.p0amount = 11325;
        db.gettheCard(9);
        // Landing on jail broadcasts a fine and holds two turns.
        Assert.Contains("sent to all: 6 0 5", play.Run("wait 2"));
        Assert.Equal(2, TotalAmountProperty.Jailday);
        Assert.Contains("You Dont have jail free card", play.Run("click BuyManager DonepanelHide\npeer 2 0\nshow"));
        MainMenuScense.TotalJailFreeCard = 1;
        play.Run("click controllNet CloseJailFreeInstruct\nclick BuyManager DonepanelHide\npeer 2 0\nclick controllNet closejailpanel");
        Assert.Equal(0, TotalAmountProperty.Jailday);
        TotalAmountProperty.Jailday = 2;
        play.Run("click BuyManager DonepanelHide\npeer 2 0\nclick controllNet jailFreeNow");
        // Using the card spends it and allows an immediate roll.
        Assert.Equal(0, MainMenuScense.TotalJailFreeCard);
        Assert.True(DiceRolling.rollnow);
        // rest house holds one turn; roll again for 3..5
        db.gettheCard(27);
        Assert.Contains("You are In RestHouse", play.Run("wait 2\nclick BuyManager DonepanelHide\npeer 2 0\nshow"));
        // A 4 is in the 3..5 range, so landing on tile 20 grants another roll.
        XMLNetDB.dicevalue = 4;
        DiceRolling.rollnow = false;
        db.gettheCard(20);
        Assert.True(DiceRolling.rollnow);
    }

    [Fact]
    public void MessagesAreWrittenAndReadInOneFormat()
    {
        var play = new Play(2);
        play.Run("wait 2\nclick mypan QuickMatch");
        var send = Play.Find<SendingProcess>("controllNet");
        StartGame.playerid = 2;
        // The player id is set to 2 so that each message carries seat 2 as its sender.
        send.SendDiceRoll(2, 4);
        send.Sendwhoturn(3);
        send.SaidOtherBuyed();
        send.SaidFineBuyed(3);
        send.lossthematch();
        string sent = play.output.ToString();
        foreach (string m in new[] { "1 2 4", "2 3 ", "3 2 ", "6 2 3", "13 2 " }) Assert.Contains("sent to all: " + m, sent);
        // fines read by their code: 1, 2, 3, 5 hundred
        play.Run("peer 6 1 1\npeer 6 1 2\npeer 6 3 3\npeer 6 3 5\npeer 2 1\npeer 1 1 4\nwait 8\npeer 3 1");
        // Ann's fine codes 1 and 2 cost 100 and 200; she then walks four tiles and buys AMERICA
        // for 1000.
        Assert.Equal(12000 - 300 - 1000, TotalAmountProperty.p1amount);
        // Cat's fine codes 3 and 5 cost 300 and 500, 800 in all.
        Assert.Equal(12000 - 800, TotalAmountProperty.p3amount);
        Assert.Equal(1, TotalAmountProperty.whohaveproperty["AMERICA"]);
    }

    [Fact]
    public void DoneGoesToTheNextLiveSeat()
    {
        var play = new Play(2);
        play.Run("wait 2\nclick mypan QuickMatch");
        string Next(int me) { StartGame.playerid = me; return play.Run("click BuyManager DonepanelHide"); }
        Assert.Contains("sent to all: 2 1", Next(0));
        Assert.Contains("sent to all: 2 0", Next(3));
        play.Run("peer 13 2");
        // Seat 2 has left, so Done from seat 1 goes to 3.
        Assert.Contains("sent to all: 2 3", Next(1));
        play.Run("peer 13 3");
        // Seats 2 and 3 have both left, so Done from 1 wraps round to 0.
        Assert.Contains("sent to all: 2 0", Next(1));
        Assert.Contains("sent to all: 2 1", Next(0));
    }
}
