/*
 * Keeps each player's bets and winnings for one round of dice and lets the list read them back.
 * Players are added by name, bets are set per animal, and afterRoll is called once per die,
 * recomputing every player's winnings from all the dice kept so far. changeCounter rises on every
 * change except clearTemDices, so a reader can compare it with an earlier value to spot updates.
 * clearTemDices must be called between rounds, or the next roll also counts the old dice.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour {
    // goes up on every change the list must show
    public int changeCounter;

    private List<String> playerNames = new List<String>();
    private Dictionary<String, List<String>> betNames = new Dictionary<String, List<String>>();
    private Dictionary<String, Dictionary<String, int>> betMoney = new Dictionary<String, Dictionary<String, int>>();
    private Dictionary<String, int> winMoney = new Dictionary<String, int>();
    // the dice just rolled
    private List<String> temDices = new List<String>();

    public void addPlayer(String playerName) {
        // Adding a name twice lists it twice, but both entries share one set of bets and winnings,
        // and that set is reset.
        playerNames.Add(playerName);
        betNames[playerName] = new List<String>();
        betMoney[playerName] = new Dictionary<String, int>();
        winMoney[playerName] = 0;
        changeCounter++;
    }

    public String[] getPlayerNames() {
        return playerNames.ToArray();
    }

    public int getWinMoney(String playerName) {
        // An unknown name throws KeyNotFoundException, as it does in the other getters and in
        // setBet.
        return winMoney[playerName];
    }

    public String[] getBetNames(String playerName) {
        return betNames[playerName].ToArray();
    }

    public int getBetMoney(String playerName, String betName) {
        return betMoney[playerName][betName];
    }

    public void setBet(String playerName, String betName, int money) {
        if (!betNames[playerName].Contains(betName)) {
            betNames[playerName].Add(betName);
        }
        betMoney[playerName][betName] = money;
        changeCounter++;
    }

    public void clearBet(String playerName) {
        betNames[playerName].Clear();
        betMoney[playerName].Clear();
        changeCounter++;
    }

    public void clearWinMoney() {
        foreach (String playerName in playerNames) {
            winMoney[playerName] = 0;
        }
        changeCounter++;
    }

    // called once for each die: a bet wins its money once for each die that shows its animal, else it is lost
    public void afterRoll(String diceValue) {
        temDices.Add(diceValue);
        foreach (String playerName in playerNames) {
            int win = 0;
            foreach (String b in betNames[playerName]) {
                int count = temDices.FindAll(d => d.Equals(b)).Count;
                // Example, after all three calls for dice ca, ca, ga: 10 on ca wins 2 × 10 = 20, 5
                // on tom loses 5, so the player has 15.
                win += count > 0 ? count * betMoney[playerName][b] : -betMoney[playerName][b];
            }
            // Overwritten rather than added, because the sum already covers every die so far.
            winMoney[playerName] = win;
        }
        changeCounter++;
    }

    public bool highLightList(String betName) {
        return temDices.Contains(betName);
    }

    public void clearTemDices() {
        temDices.Clear();
    }
}
