using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StatsTests
{
    [Fact]
    public void StatNamesReachTheirStats()
    {
        StatsHandler.skill = 10;
        StatsHandler.confidence = 6;
        StatsHandler.attack = 5;

        StatsHandler.ChangeStat(StatsHandler.courage, 1);
        StatsHandler.ChangeStat(StatsHandler.intuition, -2);
        StatsHandler.ChangeStat(StatsHandler.spite, 3);

        Assert.Equal(new[] { 11, 4, 8 }, new[] { StatsHandler.GetStat(0), StatsHandler.GetStat(1), StatsHandler.GetStat(2) });
    }
}
