using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    [Fact]
    public void Smoke() => Assert.Equal("A", new UnityEngine.GameObject().AddComponent<SYS>().sGetSer("Army"));
}
