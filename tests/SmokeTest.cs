using Xunit;

public class SmokeTest
{
    [Fact]
    public void DealtHandLetsThePlayerBetACard()
    {
        using var h = new Harness();
        h.Run(Flows.Dealt);
        string output = h.Run("click /Canvas/Game/ObjCard_My/Slot2");
        Assert.Contains("emit requestCardBet {\"card_id_array\":[\"3_100\"],\"bet_type\":1}", output);
    }
}
