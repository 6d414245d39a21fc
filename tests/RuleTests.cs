/*
 * Checks the points ScoreHelper.Calculate adds for each type, and the integer ranges that
 * AxisHelper draws spawn coordinates from.
 */
using System;
using System.Linq;
using Assets.Scripts.Helpers;
using Xunit;

// The score is static and shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    [Fact]
    public void CalculateAddsEachTypesPointsAndLeavesUnknownTypesAlone()
    {
        ScoreHelper.points = 0;
        ScoreHelper.Calculate(PointsType.AllyG);
        Assert.Equal(1, ScoreHelper.points);
        ScoreHelper.Calculate(PointsType.AllyY);
        Assert.Equal(3, ScoreHelper.points);
        ScoreHelper.Calculate(PointsType.Enemy);
        Assert.Equal(0, ScoreHelper.points);
        ScoreHelper.Calculate((PointsType)99);
        Assert.Equal(0, ScoreHelper.points);
    }

    [Fact]
    public void SpawnPointsCoverBothSidesOutsideTheBandAndNoMore()
    {
        var random = new Random();
        // 3000 draws make it very likely that every value appears, so Distinct yields the whole
        // range.
        var xs = Enumerable.Range(0, 3000).Select(_ => AxisHelper.GetX(random)).Distinct().OrderBy(x => x);
        var ys = Enumerable.Range(0, 3000).Select(_ => AxisHelper.GetY(random)).Distinct().OrderBy(y => y);
        // This is -30 to -13 and 12 to 29, so no x falls between -12 and 11.
        Assert.Equal(Enumerable.Range(-30, 18).Concat(Enumerable.Range(12, 18)), xs);
        Assert.Equal(Enumerable.Range(-13, 26), ys);
    }
}
