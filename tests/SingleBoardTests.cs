using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Evvirio;

// board 1, seed 1: the user's first throw walks 4 tiles to AMERICA; then bot 1 to WATERWORKS, bot 2 to RAILWAY
public class SingleBoardTests
{
    /// <summary>
    /// With seed 1 this throw walks 4 tiles to AMERICA. The 8 s wait lets the walk finish.
    /// </summary>
    const string Start = "click Canvas GameStart\nroll 0 80\nwait 8\n";
    /// <summary>
    /// Closes the card and ends the user's turn.
    /// </summary>
    const string Pass = "click \"Main Camera\" showhidecard\nclick MainController UserDone\n";

    static string Panels(string shown)
    {
        // The last panels line is the one from the latest show.
        return shown.Split('\n').Last(l => l.StartsWith("panels:"));
    }

    [Fact]
    public void MenuPicksAvatarsHousesNameAndStartsTheGame()
    {
        var play = new Play(1);
        play.Run("wait 0.1");
        // Set after the first frame, so the refresh shows 3.
        MainController.Totalwin = 3;
        // Picks 2 and 1 show as PlayerIcon[2] and [3] and HouseIcon[1] and [2] below.
        string shown = play.Run("click Canvas RefreshViewText\nclick Canvas selectedmethods 2 1\nset IfUser Alice\n" +
            "click Canvas UsernameTextEdit\nclick Canvas Rulesopen\nclick Canvas setting_ani_controll\nshow");
        Assert.Contains("UserName: Alice", shown);
        Assert.Contains("m_totwin: 3", shown);
        Assert.Contains("Rulespanel", Panels(shown));
        Assert.Contains("Setting_panel_ani", Panels(shown));
        Assert.Equal("PlayerIcon[3]", Play.Find<SpriteRenderer>("p2").sprite.name);
        Assert.Equal("HouseIcon[2]", Play.Find<Image>("p1house").sprite.name);
        // An empty name falls back to Business Man. The waits let both panels finish closing.
        shown = play.Run("click Canvas Rulesclose\nwait 1\nclick Canvas setting_ani_controll\nwait 1.5\nset IfUser\n" +
            "click Canvas UsernameTextEdit\nshow\nclick Canvas GameStart\nshow");
        Assert.Contains("UserName: Business Man", shown);
        Assert.DoesNotContain("Rulespanel", shown);
        Assert.DoesNotContain("Setting_panel_ani", shown);
        Assert.Equal("panels: ", Panels(shown));
        XMLDatabase db = Play.Find<XMLDatabase>("Main Camera");
        Assert.Equal("PlayerIcon[2]", db.avatarImg[0].name); // the picked set is kept
        Assert.Equal("HouseIcon[1]", db.house_ID[0].name);
        // Reloading keeps the statics, yet the player ids come back as 0..3.
        play.session.Load(1); // the board again on this device, no houses picked: the default houses and their ids
        play.Run("wait 0.1\nclick Canvas GameStart");
        Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { MainController.p1id, MainController.p2id, MainController.p3id, MainController.p4id });

        new Play(1).Run("wait 0.1\nclick Canvas GameStart"); // nothing picked: the default sets
        db = Play.Find<XMLDatabase>("Main Camera");
        Assert.Equal("PlayerIcon[6]", db.avatarImg[1].name);
        Assert.Equal("HouseIcon[3]", db.house_ID[3].name);
    }

    [Fact]
    public void UserRollsThenBotsRollInTurnAndTheTurnComesBack()
    {
        var play = new Play(1);
        string shown = play.Run(Start + "show");
        Assert.Contains("token p1 at 4 AMERICA", shown);
        // the user's throw on a bot's turn does nothing
        shown = play.Run(Pass + "wait 2\nshow\nroll 0 80\nwait 18\nshow");
        Assert.Contains("who_turn: Player 1", shown);
        // The last turn label shows the turn back with the user.
        Assert.EndsWith("who_turn: Business Man", shown.Split('\n').Last(l => l.StartsWith("who_turn")));
        Assert.Contains("token p1 at 4 AMERICA", shown);
        Assert.Contains("token p2 at 2 WATERWORKS", shown);
        Assert.Contains("token p3 at 3 RAILWAY", shown);
        Assert.Contains("token p4 at 2 WATERWORKS", shown);

        play = new Play(1);
        var user = Play.Find<Mover>("p1");
        user.isCircular = false; // the path's ends, walked from its start backwards
        user.inReverse = true;
        Assert.Contains("token p1 at 4 AMERICA", play.Run(Start + "show"));
    }

    [Fact]
    public void UserAndBotsBuyWhenTheirMoneyIsAboveThePrice()
    {
        var play = new Play(1);
        string shown = play.Run(Start + "show\nclick MainController userbuyedsucess\n" + "click \"Main Camera\" showhidecard\n" +
            "click MainController UserDone\nwait 4.6\nshow\nwait 15.4\nshow");
        Assert.Contains(" buy,", Panels(shown.Substring(0, shown.IndexOf("> click MainController"))));
        string botCard = shown.Substring(shown.IndexOf("> wait 4.6"));
        Assert.Contains("cardname: WATERWORKS", botCard); // bot 1 buys: its card has the buy and auction buttons off
        Assert.Equal("panels: cardpanel, disablebtn, buydisa", Panels(botCard.Substring(0, botCard.IndexOf("> wait 15.4"))));
        // 12000 less AMERICA's 1000.
        Assert.Contains("useramount: $11000", shown);
        Assert.Contains("tile AMERICA: HouseIcon[0]", shown);
        Assert.Contains("tile RAILWAY: HouseIcon[2]", shown);
        // Bot 2 paid 850 for RAILWAY.
        Assert.Contains("p2amount: $11150", shown);

        // too little money: the user's buy button is off, bot 1 does not buy WATERWORKS (750)
        play = new Play(1);
        // Set after the board loads and before GameStart.
        MyTotalAmount.useramount = 900;
        MyTotalAmount.p1amount = 700;
        shown = play.Run(Start + "show");
        Assert.DoesNotContain(" buy,", Panels(shown));
        Assert.Contains("disablebtn", Panels(shown));
        play.Run(Pass + "wait 10");
        // 700 is under WATERWORKS' 750, so bot 1 keeps its money.
        Assert.Equal(700, MyTotalAmount.p1amount);
        Assert.False(MyTotalAmount.whohaveproperty.ContainsKey("WATERWORKS"));
        Assert.Equal(2, MyTotalAmount.whohaveproperty["RAILWAY"]);

        // a card left open: the next landing, on CANADA, still shows its card
        shown = new Play(1).Run(Start + "click MainController userbuyedsucess\nclick MainController UserDone\nwait 25\nroll 0 80\nwait 8\nshow");
        Assert.Contains("cardname: CANADA", shown);
        Assert.Contains(" buy,", Panels(shown));
    }

    [Fact]
    public void AuctionGoesToTheLastBidderIn()
    {
        var play = new Play(1);
        string shown = play.Run(Start + "click BidManager playerBidpanelcall\nwait 1\nset minivalue 900\n" +
            "click BidManager p1liveorDeath\nwait 3\nshow");
        // The target is AMERICA's price of 1000, and the bots bid up to 5% above it.
        Assert.Contains("Target_doller: $1000", shown);
        Assert.Contains("p3_doller: $1050", shown); // the bots raised the bid
        shown = play.Run("set minivalue 1100\nclick BidManager p1liveorDeath\nwait 3\nshow");
        // The winning bid of 1100 comes off 12000.
        Assert.Contains("useramount: $10900", shown);
        Assert.Contains("tile AMERICA: HouseIcon[0]", shown);
        Assert.Equal("panels: Donepanel", Panels(shown));

        // the user folds: the bots bid on, bot 2 stays in last
        play = new Play(1);
        shown = play.Run(Start + "click BidManager playerBidpanelcall\nwait 1\nclick BidManager bidProceFold\nwait 10\nshow");
        Assert.Contains("tile AMERICA: HouseIcon[2]", shown);
        // Bot 2 won the land at 865.
        Assert.Contains("p2amount: $11135", shown);
        Assert.Contains("useramount: $12000", shown);
    }

    [Fact]
    public void RentGoesFromThePlayerOnTurnToTheOwner()
    {
        var play = new Play(1);
        play.Run("wait 0.1");
        // Set before GameStart, so the user's landing on AMERICA owes bot 3 the rent.
        MyTotalAmount.whohaveproperty["AMERICA"] = 3;
        string shown = play.Run("click Canvas GameStart\nroll 0 80\nwait 5\nshow");
        Assert.Contains("transAmount: $100", shown);
        Assert.Equal("panels: moneyTrans", Panels(shown));
        Assert.Contains("useramount: $11900", shown);
        Assert.Contains("p3amount: $12100", shown);
        // The transfer panel gives way to Donepanel within 2 s.
        Assert.Equal("panels: Donepanel", Panels(play.Run("wait 2\nshow")));
    }

    [Fact]
    public void TurnPassesInOrderSkippingHeldAndBankruptPlayers()
    {
        // The turn still goes to bot 1, so a hold from an earlier game does not carry into a new
        // one.
        MoveController.stop_p2 = 2; // bot 1 in jail when the last game ended
        new Play(1).Run("wait 0.1");
        int Next(int from)
        {
            MoveController.whonext = from;
            MoveController.MoveEnded();
            return MoveController.whonext;
        }
        Assert.Equal(1, Next(0));
        Assert.Equal(0, Next(3));
        // The livep fields are true for a player who is out.
        MyTotalAmount.livep2 = true; // bot 1 is out
        Assert.Equal(2, Next(0));
        MoveController.stop_p3 = 2; // bot 2 in jail
        Assert.Equal(3, Next(0));
        // Each time a held player is passed, one held turn is spent: 2 becomes 1.
        Assert.Equal(1, MoveController.stop_p3);
        MyTotalAmount.livep4 = true;
        Assert.Equal(0, Next(0)); // bot 2 held, bot 3 out: the user again
        MoveController.stop_p1 = 2;
        Assert.Equal(2, Next(2)); // bot 3 out, the user in jail: bot 2 again
        MoveController.stop_p1 = 0;
        // Passed again by Next(2), bot 2's hold ran out.
        Assert.Equal(0, MoveController.stop_p3);
        MoveController.rest_p1 = 1; // the user in the rest house
        Assert.Equal(2, Next(3));
        // The rest house holds for one skip only.
        Assert.Equal(0, MoveController.rest_p1);
        Assert.Equal("Player 2", GameObject.Find("who_turn").GetComponent<Text>().text);
        MyTotalAmount.livep2 = MyTotalAmount.livep4 = false;
        MoveController.stop_p1 = 1; // the user in jail, bot 3 in the rest house: past both to bot 1
        MoveController.rest_p4 = 1;
        Assert.Equal(1, Next(2));
        Assert.Equal(0, MoveController.stop_p1);
        MoveController.rest_p2 = 1; // bot 1 in the rest house, bot 2 in jail: bot 3
        MoveController.stop_p3 = 1;
        Assert.Equal(3, Next(0));
    }

    [Fact]
    public void BotsBidUpToTheirLimits()
    {
        new Play(1).Run("wait 0.1");
        var bid = Play.Find<Evvirio.BidProcess>("BidManager");
        Evvirio.BidProcess.landamount = 1000;
        MyTotalAmount.p1amount = 12000; // 5% above the price
        MyTotalAmount.p2amount = 1020;  // the price, as 5% more is above its money
        MyTotalAmount.p3amount = 800;   // 85% of its money, as the price is above it
        // p2max..p4max belong to bots 1..3, which hold p1amount..p3amount.
        bid.chckbidamountyouhave();
        Evvirio.BidProcess.movenext = false;
        Assert.Equal(1050, bid.p2max);
        Assert.Equal(1000, bid.p3max);
        Assert.Equal(680, bid.p4max);
    }
}
