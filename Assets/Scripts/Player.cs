using UnityEngine;

/// <summary>
/// Score = 5 - turns + 3 per coin + 5 per talisman - deductions, plus 50 once the Wumpus is
/// defeated, floored at 0. A new player has 5 + 5 * 1 = 10.
/// </summary>
public class Player
{

    private int talismans;
    private int coins;
    private int turns;
    private int essenceDeduction;

    public Player()
    {
        reset();
    }

    public void reset()
    {
        talismans = 1;
        coins = 0;
        turns = 0;
        essenceDeduction = 0;
    }

    //return a cumulative score for the player for the game so far
    public int getEssence(bool isWumpusDefeated)
    {
        return calculateScore(isWumpusDefeated);
    }

    public int getTalismans()
    {
        return talismans;
    }

    public bool setTalismanDecrement(bool isWumpusDefeated)
    {
        //player has enough talismans to get away from a monster at least once
        //also must have enough essence to use the talisman and have essence remaining to avoid dying
        if(canUseTalisman(isWumpusDefeated))
        {
            talismans--;
            //indicates whether or not the talisman was successfully consumed
            return true;
        }
        //indicates the talisman could not be used
        return false;
    }
    public void setProjectileHit()
    {
        essenceDeduction += PROJECTILE_ESSENCE;
    }
    public int getCoins()
    {
        return coins;
    }

    public void setCoinsIncrement()
    {
        coins++;
    }
    
    public int getTurns()
    {
        return turns;
    }

    public void setTurnsIncrement()
    {
        //increment the player's turns
        turns++;
    }

    //increments the talisman value
    public bool makeTalisman(bool isWumpusDefeated)
    {
        // The extra talisman adds 5 to the score and this deduction takes 5, so crafting leaves
        // the score unchanged. Using a talisman later costs 5.
        essenceDeduction += TALISMAN_ESSENCE;
        talismans++;
        return true;
    }

    //checks if the player can use a talisman
    //the player's essence (including the wumpus orb if the wumpus is defeated) must be greater than a talisman essence
    //plus one and the player must have at least one talisman
    public bool canUseTalisman(bool isWumpusDefeated)
    {
        // With the strict > 6, the score must be at least 7. That leaves at least 2 after the 5
        // lost with the talisman.
        return calculateScore(isWumpusDefeated) > TALISMAN_ESSENCE + 1 && talismans > 0;
    }

    //this method is what is returned from the method getEssence()
    public int calculateScore(bool isWumpusDefeated)
    {
        //add all the Essence together first
        int essence = STARTING_ESSENCE - TURN_ESSENCE * turns + COIN_ESSENCE * coins + TALISMAN_ESSENCE 
                            * talismans - essenceDeduction;
        //add the wumpus's orb to the player if they have defeated the wumpus
        if (isWumpusDefeated)
        {
            // This is added before the floor, so a raw total of -10 becomes 40 rather than 50.
            essence += WUMPUS_ORB_ESSENCE;
        }

        //if negative reset the player's score to zero
        if (essence < 0)
        {
            essence = 0;
        }

        //return the player's essence
        return essence;
    }

    //the score you get for defeating a wumpus is the same as the essence for defeating the wumpus'
    //manifestation in the game
    private static readonly int STARTING_ESSENCE = 5;
    private static readonly int TALISMAN_ESSENCE = 5;
    private static readonly int WUMPUS_ORB_ESSENCE = 50;
    private static readonly int COIN_ESSENCE = 3;
    private static readonly int TURN_ESSENCE = 1;
    private static readonly int PROJECTILE_ESSENCE = 8;
}
