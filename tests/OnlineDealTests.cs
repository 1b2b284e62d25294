/*
 * Each test starts board 2 in a four-seat quick match and runs scripted commands. The other seats
 * are driven by `peer` lines that inject their messages, and the assertions check what this device
 * broadcasts ("sent to all") or sends to one device ("sent to Pn"). They also check the ownership,
 * mortgage and balance statics in TotalAmountProperty after auctions, trades, mortgages and
 * players leaving. Tests share these statics, so each test sets the values it checks instead of
 * relying on an earlier test.
 */
using Xunit;

// board 2: auction, trade, mortgage, leaving and winning, with the other players played by peer messages
public class OnlineDealTests
{
    /// <summary>
    /// Waits long enough for sign-in, then joins a quick match, which seats this device at 0.
    /// </summary>
    const string Match = "wait 2\nclick mypan QuickMatch\n";
    /// <summary>
    /// Gives seat 0 the turn and rolls, and the 8-second wait lets the token finish walking so it
    /// lands on AUSTRALIA.
    /// </summary>
    const string MyRollOnAustralia = "peer 2 0\nroll 0 80\nwait 8\n";

    /// <summary>
    /// Builds a fresh board-2 session already in a match, then runs the test's own setup commands
    /// after the match script.
    /// </summary>
    static Play Online(string commands)
    {
        var play = new Play(2);
        play.Run(Match + commands);
        return play;
    }

    [Fact]
    public void AnAuctionOpenedHereGoesRoundTheLiveBiddersAndTheLastOneBuys()
    {
        Play play = Online(MyRollOnAustralia);
        // Opening the auction is broadcast, so every device sees the same auction start.
        Assert.Contains("sent to all: 4 0 0 0", play.Run("click controllNet AcutionBuy"));
        // A bid of 700 is broadcast as a bid message from seat 0.
        Assert.Contains("sent to all: 5 1 3 0 0 1 1 1 1 7 0 0", play.Run("set myamount 700\nclick STmanager Biditsend"));
        // Ann bids 800, Ben and Cat fold, I bid 900, Ann folds: I alone am left
        string bids = play.Run("peer 5 2 3 0 1 1 1 1 1 8 0 0\npeer 5 3 3 1 2 1 1 0 1 8 0 0\npeer 5 0 3 1 3 1 1 0 0 8 0 0\n" +
            "set myamount 900\nclick STmanager Biditsend\npeer 5 0 3 1 1 1 0 0 0 9 0 0\nclick STmanager Biditsend\nshow");
        Assert.Contains("sent to all: 5 1 3 0 0 1 1 0 0 9 0 0", bids);
        Assert.Contains("sent to all: 7 0 3 0 0 9 0 1", bids);
        Assert.DoesNotContain("Bidpanel", bids.Substring(bids.LastIndexOf("panels:")));
        // After winning the auction, seat 0 owns AUSTRALIA.
        Assert.Equal(0, TotalAmountProperty.whohaveproperty["AUSTRALIA"]);
        Assert.Equal(12000 - 901, TotalAmountProperty.p0amount);
        // Ann bids above my money and buys; in my next auction I may bid again
        play.Run("peer 4 1 0\npeer 5 0 3 0 1 1 1 1 1 1 1 5 0 0\nclick STmanager folditsend\npeer 7 0 5 0 1 1 1 5 0 0");
        Assert.Contains("sent to all: 5 1", play.Run("click controllNet AcutionBuy\nset myamount 1200\nclick STmanager Biditsend"));
    }

    [Fact]
    public void AnOfferForAnotherPlayersLandIsAnsweredAndTheBuyerTakesIt()
    {
        Play play = Online("peer 2 1\npeer 1 1 1\nwait 8\npeer 3 1\npeer 2 0\nclick BuyManager TradeMe\ntap AUSTRALIA\n");
        // The offer goes only to Ann's device (P2), not to every device.
        Assert.Contains("sent to P2: 10 1 3 1 0 8 0 0", play.Run("set amount_slider 800\nclick BuyManager OKtrade"));
        Assert.Contains("OwnerMsg: Not Accept your offer", play.Run("peer 11 0 0\nshow"));
        // A refused offer leaves the land with Ann.
        Assert.Equal(1, TotalAmountProperty.whohaveproperty["AUSTRALIA"]);
        // After Ann accepts, completing the trade is broadcast to all.
        Assert.Contains("sent to all: 12 1 3 1 0 8 0 0", play.Run("click BuyManager OKtrade\npeer 11 0 1\nclick BuyManager OKtrade"));
        Assert.Equal(0, TotalAmountProperty.whohaveproperty["AUSTRALIA"]);
        Assert.Equal(11200, TotalAmountProperty.p0amount);
        Assert.Equal(11400 + 800, TotalAmountProperty.p1amount);
    }

    [Fact]
    public void MortgageAndRedeemAreSentAndAppliedWhenReceived()
    {
        // Buys AUSTRALIA on my landing, then opens the mortgage picker on it.
        Play play = Online(MyRollOnAustralia + "click \"Main Camera\" BuyLandByUser\nclick BuyManager MortgageMe\ntap AUSTRALIA\n");
        Assert.Contains("sent to all: 8 0 1 0", play.Run("click BuyManager MortBtn\nclick BuyManager cancelMortgage"));
        // Buying AUSTRALIA for 600 leaves 11400, and the 300 mortgage is added to that.
        Assert.Equal(11400 + 300, TotalAmountProperty.p0amount);
        TotalAmountProperty.p0amount = 200; // less than the redeem value: it stays mortgaged
        Assert.DoesNotContain("sent", play.Run("click BuyManager RedeemMe\ntap AUSTRALIA\nclick BuyManager MortBtn\nclick BuyManager cancelMortgage"));
        TotalAmountProperty.p0amount = 11400 + 300;
        // With enough money, redeeming AUSTRALIA is broadcast and costs the same 300.
        Assert.Contains("sent to all: 9 0 1 0", play.Run("click BuyManager RedeemMe\ntap AUSTRALIA\nclick BuyManager MortBtn"));
        Assert.Equal(11400, TotalAmountProperty.p0amount);
        Assert.Empty(TotalAmountProperty.Mortproperty);
        // KOREA, nobody's, tapped after my land: nothing to mortgage
        Assert.DoesNotContain("sent", play.Run("click BuyManager MortgageMe\ntap AUSTRALIA\ntap KOREA\nclick BuyManager MortBtn"));
        Assert.Equal(11400, TotalAmountProperty.p0amount);
        // Ann mortgages and redeems her WATERWORKS (mortgage value 375)
        TotalAmountProperty.whohaveproperty["WATERWORKS"] = 1;
        play.Run("peer 8 1 2");
        Assert.Equal(1, TotalAmountProperty.Mortproperty["WATERWORKS"]);
        // Ann's 12000 grows by WATERWORKS' mortgage value of 375.
        Assert.Equal(12375, TotalAmountProperty.p1amount);
        play.Run("peer 9 1 2");
        Assert.Empty(TotalAmountProperty.Mortproperty);
        Assert.Equal(12000, TotalAmountProperty.p1amount);
    }

    [Fact]
    public void PlayersLeaveTheLeaverLosesAndTheLastOneLeftWins()
    {
        Play play = Online("");
        TotalAmountProperty.whohaveproperty["AUSTRALIA"] = 1;
        TotalAmountProperty.Mortproperty["AUSTRALIA"] = 1;
        MainMaintains.MainMenuScense.EarnHome = 9;
        // Ann and Ben leave: Ann's land is dropped, my Done passes the turn to Cat
        string turn = play.Run("peer 13 1\npeer 13 2\n" + MyRollOnAustralia + "click \"Main Camera\" BuyLandByUser\nclick BuyManager DonepanelHide");
        // The trailing space makes the turn message match seat 3 exactly, skipping seats 1 and 2,
        // which have left.
        Assert.Contains("sent to all: 2 3 ", turn);
        Assert.Equal(0, TotalAmountProperty.whohaveproperty["AUSTRALIA"]);
        Assert.Empty(TotalAmountProperty.Mortproperty);
        TotalAmountProperty.p0amount = 20000;
        TotalAmountProperty.whohaveproperty["WATERWORKS"] = 0; // mortgaged: not counted
        TotalAmountProperty.Mortproperty["WATERWORKS"] = 0;
        // Cat's leave message makes me the last player left, which triggers the win screen and the
        // leaderboard and achievement calls.
        string win = play.Run("peer 13 3\npeer 2 0\nshow\nclick leadboardhere OnShowLeaderBoard\nclick leadboardhere showleaderboardUI\n" +
            "click leadboardhere showAchiveUI");
        Assert.Contains("wintitle: You Win", win);
        // The count is 1: AUSTRALIA counts, and the mortgaged WATERWORKS does not.
        Assert.Contains("Asset_count_txt: 1", win);
        Assert.Contains("score 14000 to leaderboardID", win);
        // The score must be posted to the real leaderboard id, not the placeholder string.
        Assert.DoesNotContain("YOUR_LEADERBOARD_ID", win);
        Assert.Contains("achievement AchiveId[1] 100", win);
        Assert.Contains("leaderboard screen leaderboardID", win);
        Assert.Contains("achievements screen", win);
        Assert.Equal(12000 - 6000, MainMaintains.MainMenuScense.BankBalance);

        play = Online("peer 2 0\n");
        // Leaving broadcasts a leave message from seat 0 and passes the turn to seat 1; the board
        // then shows the loss and reloads.
        string lose = play.Run("click STmanager leavenowmat\nwait 1\nshow\nclick Canvas leavematchcurr\nwait 2");
        Assert.Contains("sent to all: 13 0 0 0", lose);
        Assert.Contains("sent to all: 2 1 ", lose);
        Assert.Contains("wintitle: You Loss", lose);
        Assert.Contains("loading board 2", lose);

        // Runs the leave on a background thread with a 10-second join, so a leave that never
        // returns fails the test instead of hanging it, and IsBackground keeps a stuck thread from
        // holding the test process open.
        play = Online("peer 13 1\npeer 13 2\npeer 13 3\n"); // the others have left: leaving ends, no turn to pass on
        var leave = new System.Threading.Thread(() => play.Run("click STmanager leavenowmat\nwait 1")) { IsBackground = true };
        leave.Start();
        Assert.True(leave.Join(10000));
    }

    [Fact]
    public void TheBidPassesToTheNextLiveSeatedBidder()
    {
        Online("peer 13 2\n");
        BidProcess bid = Play.Find<BidProcess>("STmanager");
        StartGame.playerid = 1;
        BidProcess.AcutionOpen();
        // From seat 1 the next bidder skips seat 2, whose player left, and gives 3.
        Assert.Equal(3, bid.whoaretheyinBid()); // Ben left the match
        StartGame.playerid = 3;
        Assert.Equal(0, bid.whoaretheyinBid());
        BidProcess.otherFoldReceived(0);
        // After seat 0 folds, the next bidder from seat 3 skips both 0 and 2, which gives 1.
        Assert.Equal(1, bid.whoaretheyinBid());
    }

    [Fact]
    public void BidAndTradeMessagesFromOthersReadAsTheyAreWritten()
    {
        Play play = Online("");
        Play.Find<SendingProcess>("controllNet").BitAmountSend(1250, 2, 1, 1, 0, 1);
        // The bid of 1250 is written as four separate digits, "1 2 5 0".
        Assert.Contains("sent to all: 5 2 4 0 0 1 1 0 1 1 2 5 0", play.output.ToString());
        XMLNetDB.cur_land_name = "AUSTRALIA";
        // Ann opens and bids 1250 to me, Ben wins at 1300
        string auction = play.Run("peer 4 1 0\npeer 5 0 4 0 1 1 1 1 1 1 2 5 0\nshow");
        Assert.Contains("mytextvalue[1]: $1250", auction);
        // The next bid must be at least one more than the 1250 shown, and at most the 12000 held.
        Assert.Contains("myamount: 1251 (1251..12000)", auction);
        Assert.Contains("sent to all: 5 1 4 1 0 0 1 1 1 1 2 5 0", play.Run("click STmanager folditsend")); // 4 digits
        play.Run("peer 7 0 4 0 2 1 3 0 0");
        Assert.Equal(2, TotalAmountProperty.whohaveproperty["AUSTRALIA"]);
        // Ben pays 1300, so 12000 becomes 10700.
        Assert.Equal(10700, TotalAmountProperty.p2amount);
        // Cat offers me 2500 for it once it is mine, I accept, Cat takes it
        TotalAmountProperty.whohaveproperty["AUSTRALIA"] = 0;
        string offer = play.Run("peer 10 0 4 1 3 2 5 0 0\nshow\nclick BuyManager AcceptTrade");
        Assert.Contains("Tademsg: Cat give offer you buy $2500 for your AUSTRALIA", offer);
        // The accept reply goes only to Cat's device (P4).
        Assert.Contains("sent to P4: 11 3 1", offer);
        play.Run("peer 12 0 4 1 3 2 5 0 0");
        Assert.Equal(3, TotalAmountProperty.whohaveproperty["AUSTRALIA"]);
        // Cat's 2500 is added to my 12000.
        Assert.Equal(14500, TotalAmountProperty.p0amount);
    }
}
