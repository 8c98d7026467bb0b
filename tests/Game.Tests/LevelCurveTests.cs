/*
 * Checks CommonFunction's level curve at fixed points and across a sweep of xp values. GetLevel
 * must change only just past each threshold. GetMaxOldXP and GetMaxXP must bracket the xp and lead
 * back to the same, previous and next level. GetCurPerXP must give the share of the current
 * level's span, between 0 and 1.
 */
using Xunit;

// CommonFunction's level curve (menu.md §7): level 1 up to 1000 xp, then level L up to
// (5L + L(L+1)/2 - 1)·200, i.e. 2400, 4000, 5800 …; reaching a threshold exactly keeps the lower level.
public class LevelCurveTests
{
    [Fact]
    public void Level_rises_only_above_each_threshold()
    {
        Assert.Equal(1, CommonFunction.GetLevel(0));
        Assert.Equal(1, CommonFunction.GetLevel(1000));
        Assert.Equal(2, CommonFunction.GetLevel(1001));
        Assert.Equal(2, CommonFunction.GetLevel(2400));
        Assert.Equal(3, CommonFunction.GetLevel(2401));
        Assert.Equal(3, CommonFunction.GetLevel(4000));
        Assert.Equal(4, CommonFunction.GetLevel(4001));
    }

    [Fact]
    public void Level_bounds_lead_back_to_the_level()
    {
        // Steps of 97 from 0 up to 400 000 cover many levels without hitting only round numbers.
        for (double xp = 0; xp < 400000; xp += 97)
        {
            int level = CommonFunction.GetLevel(xp);
            long lo = CommonFunction.GetMaxOldXP(xp), hi = CommonFunction.GetMaxXP(xp);
            Assert.True(lo <= xp && xp <= hi, $"xp {xp}: {lo}..{hi}");
            Assert.Equal(level, CommonFunction.GetLevel(hi));
            Assert.Equal(level + 1, CommonFunction.GetLevel(hi + 1));
            // Level 1 has no lower level, so its lower bound is 0.
            if (level == 1) Assert.Equal(0, lo); else Assert.Equal(level - 1, CommonFunction.GetLevel(lo));
            Assert.InRange(CommonFunction.GetCurPerXP(xp), 0f, 1f);
        }
    }

    [Fact]
    public void Progress_is_the_share_of_the_current_level()
    {
        Assert.Equal(0f, CommonFunction.GetCurPerXP(0));
        // 500 is half of level 1's span from 0 to 1 000.
        Assert.Equal(0.5f, CommonFunction.GetCurPerXP(500));
        Assert.Equal(0.5f, CommonFunction.GetCurPerXP(3200));   // halfway from 2400 to 4000
        // At exactly 4 000 the level is still 3, so progress is a full 1, not 0 of level 4.
        Assert.Equal(1f, CommonFunction.GetCurPerXP(4000));
    }
}
