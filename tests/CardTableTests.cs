/*
 * Checks the GlobalStaticData card-id lookups that the game code depends on. Ids 0 to 50 must map
 * to a string and back to the same index and order. Aliases must share an index and their point
 * values. Unknown ids must come back as -1 or an empty string.
 */
using System.Linq;
using Xunit;

/// <summary>The card-id tables that the deal, the piles and the sorted hand rest on.</summary>
public class CardTableTests
{
    [Fact]
    public void EveryIndexRoundTripsWithItsMonthAndOrder()
    {
        for (int i = 0; i <= 50; i++)
        {
            string id = GlobalStaticData.GetCardIndexToString(i);
            Assert.Equal(i, GlobalStaticData.GetCardStringToIndex(id));
            Assert.Equal(i, GlobalStaticData.GetCardOrder(id));
            // Indexes 0 to 47 give months 1 to 12, four to a month, so i = 13 gives 13 / 4 + 1 =
            // 4; 48 and 49 give month 13 and 50 gives month 14.
            Assert.Equal(i < 48 ? i / 4 + 1 : i < 50 ? 13 : 14, GlobalStaticData.GetCardStringToMonth(id));
        }
    }

    [Fact]
    public void AliasesSharePointsAndSlotsAndUnknownIdsAreRefused()
    {
        Assert.Equal(GlobalStaticData.GetCardStringToIndex("3_1_A"), GlobalStaticData.GetCardStringToIndex("3_1"));
        Assert.Equal(GlobalStaticData.GetCardStringToIndex("9_10"), GlobalStaticData.GetCardStringToIndex("9_2"));
        // The expected points pair with the ids in order, so "14" is the one id without points and
        // gives -1.
        Assert.Equal(new[] { 100, 10, 5, 1, 1, -1 }, new[] { "8_100", "9_10", "12_5", "9_2", "13_3", "14" }.Select(GlobalStaticData.GetCardStringToPoint));
        Assert.Equal(-1, GlobalStaticData.GetCardStringToMonth("13_1"));
        Assert.Equal(-1, GlobalStaticData.GetCardStringToIndex("12_1"));
        Assert.Equal("", GlobalStaticData.GetCardIndexToString(51));
    }
}
