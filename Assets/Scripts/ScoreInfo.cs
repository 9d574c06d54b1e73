/*
 * Carries a finished game's results; the end screen checks getTotalScore above zero to pick a win
 * message. The parameterless constructor leaves every field at its default (null name, zeros,
 * false) until setScoreInfo overwrites them all at once.
 */
using System;
using UnityEngine;

public class ScoreInfo
{
    //constructor
    public ScoreInfo() { }

    public String username;
    public int totalScore;
    public int turns;
    public int coins;
    public int talismans;
    public bool defeatedWumpus;
    public int caveNumber;
    
    /// <summary>
    /// The argument order differs from the field order: totalScore comes last, after caveNumber.
    /// </summary>
    public void setScoreInfo(String username, int turns, int coins, int talismans, bool defeatedWumpus, int caveNumber, int totalScore)
    {
        this.username = username;
        this.turns = turns;
        this.coins = coins;
        this.talismans = talismans;
        this.defeatedWumpus = defeatedWumpus;
        this.caveNumber = caveNumber;
        this.totalScore = totalScore;
    }

    public String getUsername()
    {
        return username;
    }

    public int getTotalScore()
    {
        return totalScore;
    }

    public int getTurns()
    {
        return turns;
    }
    public int getCoins()
    {
        return coins;
    }

    public int getTalismans()
    {
        return talismans;
    }
    public bool getKilledWumpus()
    {
        return defeatedWumpus;
    }
    public int getCaveNumber()
    {
        return caveNumber;
    }
}
