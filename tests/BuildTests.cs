/*
 * Checks that on board 2 the land AUSTRALIA reads a price of 600 and a mortgage of 300, and that
 * an unknown land reads 0.
 */
using Xunit;

public class BuildTests
{
    [Fact]
    public void ThePriceAndMortgageOfALandComeFromBankerXml()
    {
        new Play(2);
        XMLNetDB db = Play.Find<XMLNetDB>("Main Camera");
        Assert.Equal(600, db.getTherProperty("AUSTRALIA"));
        Assert.Equal(300, db.getMortProperty("AUSTRALIA"));
        Assert.Equal(0, db.getTherProperty("NOWHERE"));
    }
}
