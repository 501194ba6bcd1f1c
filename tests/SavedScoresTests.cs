/*
 * Checks that no score is saved at first, that a sixth score replaces the entry with the earliest
 * date in its own slot, and that the average covers the five scores kept.
 */
using System;
using Xunit;

// Saved scores, at most 5, the oldest replaced; their average.
public class SavedScoresTests : GameTest
{
    static readonly DateTime Day = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    [Fact]
    public void KeepsFiveReplacingTheOldestAndAveragesThem()
    {
        Assert.Null(PersistenceManager.Load());
        Assert.False(PersistenceManager.HasScore());
        int[] days = { 5, 4, 1, 3, 2 };
        for (int i = 0; i < days.Length; i++) PersistenceManager.Persist(new Score(Day.AddDays(days[i]), 100 * (i + 1)));

        // The third entry, dated one day in and holding 300, is the oldest, so 1000 takes its
        // slot: (100+200+1000+400+500) / 5 = 440.
        PersistenceManager.Persist(new Score(Day.AddDays(6), 1000));

        ScoreCollection saved = PersistenceManager.Load();
        Assert.True(PersistenceManager.HasScore());
        Assert.Equal(new[] { 100, 200, 1000, 400, 500 }, saved.list.ConvertAll(s => s.point));
        Assert.Equal(440, saved.CalculateAverage());
    }
}
