/*
 * Drives a ScoreManager directly through two rounds of bets and rolls. It checks that each die
 * showing a bet animal pays that bet once, and that bets on animals not rolled are lost.
 */
using UnityEngine;
using Xunit;

public class ScoreManagerTest {
    [Fact]
    public void RollPaysOncePerDieAndLosesMissedBets() {
        ScoreManager scoreManager = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        scoreManager.addPlayer("Lan");
        scoreManager.addPlayer("Minh");
        scoreManager.setBet("Lan", "cua", 100);
        scoreManager.setBet("Lan", "ga", 20);
        scoreManager.setBet("Minh", "nai", 5);

        // a double on cua, a miss on ga
        scoreManager.afterRoll("cua");
        scoreManager.afterRoll("tom");
        scoreManager.afterRoll("cua");
        // Two cua dice pay 100 each and ga never shows, so 200 - 20 = 180; the tom die touches no
        // bet.
        Assert.Equal(2 * 100 - 20, scoreManager.getWinMoney("Lan"));
        Assert.Equal(-5, scoreManager.getWinMoney("Minh"));
        Assert.True(scoreManager.highLightList("cua"));
        Assert.False(scoreManager.highLightList("ga"));
        scoreManager.clearTemDices();
        Assert.False(scoreManager.highLightList("cua"));

        // a new roll: win money back to 0, then a triple on nai
        scoreManager.clearWinMoney();
        Assert.Equal(0, scoreManager.getWinMoney("Lan"));
        scoreManager.afterRoll("nai");
        scoreManager.afterRoll("nai");
        scoreManager.afterRoll("nai");
        // Bets survive clearWinMoney, so Lan misses both and loses 100 + 20.
        Assert.Equal(-120, scoreManager.getWinMoney("Lan"));
        Assert.Equal(3 * 5, scoreManager.getWinMoney("Minh"));
    }
}
