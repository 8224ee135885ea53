/*
 * SplitString on '|' tokens puts links and icons into separate lists, skipping the empty token and
 * dropping the trailing link that has no icon.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StringUtilTests
{
    [Fact]
    public void SplitStringSortsLinksFromIconsSkipsEmptyTokensAndDropsTheUnendedTail()
    {
        Host.Reset();
        var lists = new GameObject("util").AddComponent<StringUtil>().SplitString("mA|iconA||mB|iconB|mTail");

        Assert.Equal(new[] { "mA", "mB" }, lists.appUrls);
        Assert.Equal(new[] { "iconA", "iconB" }, lists.imageUrls);
    }
}
