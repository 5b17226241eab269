/*
 * Checks the per-frame updates to the user's level, points, mood, login streak and birthday. Each
 * test writes a field or a date in the past and then runs frames, and some run a second frame to
 * show that an update does not repeat.
 */
using System;
using Xunit;

public class UserTests {

    [Fact]
    public void PointsRaiseOneLevelAFrameAndFillTheMood () {
        Play.Start();
        // Level 1 needs 10 points, so 35 becomes level 2 with 25 points and the mood is refilled
        // to 10. Level 2 needs 20, which leaves 5 points at level 3.
        Play.User.Level = 1;
        Play.User.Point = 35;
        Play.User.Gokigen = 3;
        Play.Frames(1);
        Assert.Equal((2, 25, 10), (Play.User.Level, Play.User.Point, Play.User.Gokigen));
        Assert.True(MEvent.Instance.bLevelUp);
        Play.Frames(2);
        Assert.Equal((3, 5), (Play.User.Level, Play.User.Point));
    }

    [Theory]
    [InlineData(0, 10, 1, 0)]
    [InlineData(5, 49, 5, 49)]
    [InlineData(5, 50, 6, 0)]
    [InlineData(15, 100, 16, 0)]
    [InlineData(30, 119, 30, 119)]
    [InlineData(Global.LevelMax, 500, Global.LevelMax, 500)]
    public void PointsNeededFollowTheLevel (int level, int point, int newLevel, int newPoint) {
        Play.Start();
        Play.User.Level = level;
        Play.User.Point = point;
        Play.Frames(1);
        Assert.Equal((newLevel, newPoint), (Play.User.Level, Play.User.Point));
    }

    [Fact]
    public void MoodDropsOncePerWholeIntervalAndStaysInRange () {
        Play.Start();
        // Seventy minutes back lowers Gokigen to 8. A second frame leaves it there, so the update
        // date was moved forward.
        Play.User.LastGokigenUpdateDate = DateTime.Now.AddMinutes(-70).ToString();
        Play.Frames(1);
        Assert.Equal(8, Play.User.Gokigen);
        Play.Frames(1);
        Assert.Equal(8, Play.User.Gokigen);

        // Ten hours back stops at 0 rather than going below.
        Play.User.LastGokigenUpdateDate = DateTime.Now.AddHours(-10).ToString();
        Play.Frames(1);
        Assert.Equal(0, Play.User.Gokigen);
    }

    [Fact]
    public void LoginExtendsTheStreakAfterOneDayAndRestartsItAfterMore () {
        Play.Start();
        Play.User.ContinuousLoginCount = 3;
        Play.User.DailyNadenade = 5;
        // 25 hours since the last count adds one to the streak and resets DailyNadenade. A gap of
        // 3 days restarts the streak at 1.
        Play.User.LastLoginCountDate = DateTime.Now.AddHours(-25).ToString();
        Play.Frames(1);
        Assert.Equal((4, 0), (Play.User.ContinuousLoginCount, Play.User.DailyNadenade));
        Play.Frames(1);
        Assert.Equal(4, Play.User.ContinuousLoginCount);

        Play.User.LastLoginCountDate = DateTime.Now.AddDays(-3).ToString();
        Play.Frames(1);
        Assert.Equal(1, Play.User.ContinuousLoginCount);
    }

    [Fact]
    public void BirthdayIsSeenOnTheDayOnceAYear () {
        Play.Start();
        DateTime now = DateTime.Now;
        Play.User.Birthday = new DateTime(2000, now.Month, now.Day).ToString();
        // A birthday already seen today does not count again. A last sighting one year ago lets
        // today's date set bBirthday.
        Play.User.LastBirthday = now.ToString();
        Play.Frames(1);
        Assert.False(MUser.Instance.bBirthday);

        Play.User.LastBirthday = now.AddYears(-1).ToString();
        Play.Frames(1);
        Assert.True(MUser.Instance.bBirthday);
    }
}
