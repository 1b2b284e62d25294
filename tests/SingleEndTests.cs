using Evvirio;
using UnityEngine;
using Xunit;

// board 1: special tiles, passing START, trade, mortgage, bankruptcy and the end of the game
public class SingleEndTests
{
    // a started game on a fresh board
    static Play Start()
    {
        var play = new Play(1);
        // The wait lets the first frame run after the start.
        play.Run("click Canvas GameStart\nwait 0.1");
        return play;
    }

    static void Landing(int who, int tile)
    {
        // Resolves a tile for the given player directly, with no throw or walk.
        MoveController.disableroll();
        MoveController.whonext = who;
        Play.Find<XMLDatabase>("Main Camera").gettheCard(tile);
    }

    [Fact]
    public void SpecialTilesFineHoldAndRollAgain()
    {
        Play play = Start();
        MoveController.MoveNow(8); // the user's first throw ends on JAIL: a fine and two turns held
        string jail = play.Run("wait 8\nshow");
        // The jail fine of 500 comes off 12000.
        Assert.Contains("useramount: $11500", jail);
        Assert.Contains("panels: Donepanel", jail);
        Assert.Equal(2, MoveController.stop_p1);
        Landing(2, 27); // bot 2 in the rest house: a fine and one turn held
        // The rest-house fine is 300.
        Assert.Equal(11700, MyTotalAmount.p2amount);
        Assert.Equal(1, MoveController.rest_p3);
        play = Start();
        XMLDatabase.dicevalue = 4;
        Landing(1, 20); // bot 1 on ROLL AGAIN after a 4 throws again for nothing
        Assert.Equal(12000, MyTotalAmount.p1amount);
        // The free throw must not take bot 1 back to START.
        Assert.DoesNotContain("token p2 at 0 START", play.Run("wait 5\nshow"));
    }

    [Fact]
    public void PassingStartPaysAThousandButNotTheFirstTime()
    {
        Play play = Start();
        MoveController.MoveNow(3); // leaves START for AMERICA
        play.Run("wait 4\nclick \"Main Camera\" showhidecard");
        // Leaving START earns nothing.
        Assert.Equal(12000, MyTotalAmount.useramount);
        MoveController.MoveNow(33); // round the board past START to RAILWAY
        Assert.Contains("cardname: RAILWAY", play.Run("wait 25\nshow"));
        // One pass of START adds 1000.
        Assert.Equal(13000, MyTotalAmount.useramount);
        MoveController.whonext = 1;
        MoveController.MoveNow(36); // bot 1 leaves START and comes round to AUSTRALIA, which it buys
        play.Run("wait 25");
        Assert.Equal(12000 + 1000 - 600, MyTotalAmount.p1amount);
    }

    [Fact]
    public void TradeABotsLandAtOrAboveItsAskedPrice()
    {
        Play play = Start();
        MyTotalAmount.whohaveproperty["RAILWAY"] = 2;
        string low = play.Run("click MainController TradeMe\ntap RAILWAY\nset amount_slider 850\nclick MainController OKtrade\nshow");
        // RAILWAY costs 850.
        Assert.Contains("OwnerMsg: Denied Your Offer", low); // the land's own price is under any price asked
        Assert.Equal(12000, MyTotalAmount.useramount);
        string sold = play.Run("set amount_slider 12000\nclick MainController OKtrade\nshow");
        Assert.Contains("OwnerMsg: Accept Your Offer", sold);
        Assert.Equal(0, MyTotalAmount.whohaveproperty["RAILWAY"]);
        int paid = 12000 - MyTotalAmount.useramount;
        // The whole price paid goes to the owner, bot 2.
        Assert.Equal(12000 + paid, MyTotalAmount.p2amount);
        Assert.Contains("useramount: $" + MyTotalAmount.useramount, sold);
        Assert.Contains("p2amount: $" + MyTotalAmount.p2amount, sold);
        // land nobody owns is not for trade
        int left = MyTotalAmount.useramount;
        // With no owner, neither OKtrade moves land or money.
        play.Run("tap KOREA\nset amount_slider 6000\nclick MainController OKtrade\nclick MainController OKtrade");
        Assert.False(MyTotalAmount.whohaveproperty.ContainsKey("KOREA"));
        Assert.Equal(left, MyTotalAmount.useramount);
    }

    [Fact]
    public void ABotAsksAMarkupThatGrowsWithItsMoney()
    {
        Play play = Start();
        MyTotalAmount.whohaveproperty["KOREA"] = 1;
        // Each money level is tried five times, as the markup is random. The bounds are the bot's
        // money, then the least and most added to KOREA's 4000.
        play.Run("click MainController TradeMe");
        // the bot's money, and the least and most it adds to KOREA's 4000
        foreach (int[] c in new[] { new[] { 500, 60, 400 }, new[] { 3000, 180, 800 }, new[] { 20000, 800, 1200 } })
            for (int i = 0; i < 5; i++)
            {
                // Each sale hands KOREA to the user, so ownership is reset every round.
                MyTotalAmount.whohaveproperty["KOREA"] = 1;
                MyTotalAmount.p1amount = c[0];
                MyTotalAmount.useramount = 100000;
                play.Run("tap KOREA\nclick MainController OKtrade\nset amount_slider 100000\nclick MainController OKtrade");
                // The asked markup is the bot's gain over its money, less KOREA's price.
                int asked = MyTotalAmount.p1amount - c[0] - 4000;
                Assert.InRange(asked, c[1], c[2]);
            }
    }

    [Fact]
    public void MortgageAndRedeemAndARichBotRedeems()
    {
        Play play = Start();
        MyTotalAmount.whohaveproperty["AMERICA"] = 0;
        MyTotalAmount.whohaveproperty["WATERWORKS"] = 1;
        // The first MortBtn has bot 1's land selected, the second the bank's KOREA, so neither
        // pays out.
        play.Run("click MainController MortgageMe\ntap WATERWORKS\nclick MainController MortBtn\ntap AMERICA\ntap KOREA\nclick MainController MortBtn");
        Assert.Equal(12000, MyTotalAmount.useramount); // neither the bot's land nor the bank's
        play.Run("tap AMERICA\nclick MainController MortBtn");
        // Mortgaging AMERICA pays half its 1000.
        Assert.Equal(12500, MyTotalAmount.useramount);
        Assert.Equal(0, MyTotalAmount.Mortproperty["AMERICA"]);
        play.Run("click MainController cancelMortgage\nclick MainController RedeemMe\ntap AMERICA\nclick MainController MortBtn");
        // Redeeming costs the same 500, with nothing added.
        Assert.Equal(12000, MyTotalAmount.useramount);
        Assert.Empty(MyTotalAmount.Mortproperty);
        MyTotalAmount.Mortproperty["WATERWORKS"] = 1;
        MyTotalAmount.p1amount = 5000;
        MoveController.whonext = 1;
        MoveController.MoveNow(0); // bot 1 buys AUSTRALIA, then redeems WATERWORKS
        play.Run("wait 3");
        // 600 for AUSTRALIA, and 375 (half of 750) to redeem WATERWORKS.
        Assert.Equal(5000 - 600 - 375, MyTotalAmount.p1amount);
        Assert.Empty(MyTotalAmount.Mortproperty);
    }

    [Fact]
    public void ABotInDebtMortgagesThenDropsOut()
    {
        Start();
        MyTotalAmount.whohaveproperty["KOREA"] = 1;
        MyTotalAmount.whohaveproperty["CHINA"] = 1;
        MyTotalAmount.whohaveproperty["AMERICA"] = 0;
        MyTotalAmount.Mortproperty["AMERICA"] = 0;
        MyTotalAmount.p1amount = 100;
        Landing(1, 29); // a fine of 500: KOREA's mortgage pays it
        // KOREA's mortgage pays half of 4000. AMERICA, already mortgaged, stays so.
        Assert.Equal(100 - 500 + 2000, MyTotalAmount.p1amount);
        Assert.Equal(new[] { "AMERICA", "KOREA" }, MyTotalAmount.Mortproperty.Keys);
        // False means bot 1 is still in.
        Assert.False(MyTotalAmount.livep2);
        MyTotalAmount.p1amount = -2500;
        // -2500 less 500 is -3000, which CHINA's mortgage cannot cover.
        Landing(1, 29); // CHINA's mortgage is not enough: bot 1 is out and its lands go back to the bank
        Assert.True(MyTotalAmount.livep2);
        Assert.Equal(new[] { "AMERICA" }, MyTotalAmount.whohaveproperty.Keys);
        Assert.Equal(new[] { "AMERICA" }, MyTotalAmount.Mortproperty.Keys);
        // A land back with the bank shows TransfImg.
        Assert.Equal("TransfImg", Play.Find<SpriteRenderer>("CHINA").sprite.name);
        MoveController.whonext = 0;
        MoveController.MoveEnded();
        // Bot 1 is out, so the turn goes from the user to bot 2.
        Assert.Equal(2, MoveController.whonext);
    }

    [Fact]
    public void TheUserInDebtGivesUpOrWinsWhenAllBotsAreOut()
    {
        Play play = Start();
        MyTotalAmount.p2amount = 20000;
        MyTotalAmount.useramount = -100;
        // A user in debt is offered Declare on Done.
        Assert.Contains("Declare", play.Run("click MainController UserDone\nshow"));
        string lost = play.Run("click MainController Giveup\nshow");
        // The winner shown is bot 2, holding 20000.
        Assert.Contains("wintitle: Player 2 Won", lost);
        Assert.Contains("winamount: $20000", lost);
        Assert.Equal(1, MainController.Totalloss);

        play = Start();
        // Signing in lets the win post its score and achievement.
        GooglePlayGames.PlayGamesPlatform.Activate().localUser.Authenticate(signedIn => { }); // signed in on board 2
        MyTotalAmount.whohaveproperty["AMERICA"] = 0;
        // All three bots are out, so the next frame ends the game.
        MyTotalAmount.livep2 = MyTotalAmount.livep3 = MyTotalAmount.livep4 = true;
        string won = play.Run("wait 0.1\nshow");
        Assert.Contains("wintitle: You Won", won);
        // The user owns one land, AMERICA.
        Assert.Contains("asset_count_txt: 1", won);
        Assert.Contains("score 12000 to YOUR_TOTAL_AMOUNT_LEADERBOARD_ID", play.output.ToString());
        Assert.Contains("achievement WinAchiveId[0] 100", play.output.ToString());
        // After a restart, the win is counted.
        Assert.Contains("m_totwin: 1", play.Run("click MainController Restartmat\nwait 0.1\nshow"));
    }
}
