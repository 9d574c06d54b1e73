using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class HighScore
{
    private static readonly int NUM_SCORES_STORED = 10;

    [XmlArray]
    private static List<ScoreInfo> playerScores = new List<ScoreInfo>();
    private static string filename = "Assets/Scripts/HighScoreFiles/HighScore.xml";

    public HighScore()
    {
        reset();
    }

    /* Returns the array of existing high scores */
    public ScoreInfo[] getPlayerHighScores()
    {
        ScoreInfo[] temp = new ScoreInfo[playerScores.Count];
        // A copy is returned so callers cannot change the stored list.
        playerScores.CopyTo(temp);
        return temp;
    }

    /* Creates a new ScoreInfo, sets it and adds it to the high scores 
     * then update the highscore file to include the new values */
    public void addNewScoreInfo(string username, int turns, int coins, int talismans, 
        bool defeatedWumpus, int caveNumber, int totalScore)
    {
        ScoreInfo newScore = new ScoreInfo();
        newScore.setScoreInfo(username, turns, coins, talismans, defeatedWumpus, caveNumber, totalScore);
        playerScores.Add(newScore);
        sortPlayerScores();
        updateHighScoreFile();
    }

    /* Adds a new score to the list and updates the high score file to
     * include those values */
    public void addNewScoreInfo(ScoreInfo score)
    {
        playerScores.Add(score);
        sortPlayerScores();
        updateHighScoreFile();
    }

    /* Clears player scores list and reloads from file */
    private void reset()
    {
        playerScores.Clear();
        loadPlayerScoresList();
    }

    /* Gets the scores stored in file by loading the player scores list */
    private void loadPlayerScoresList()
    {
        if (File.Exists(filename))
        {
            XmlSerializer serializer = new XmlSerializer(playerScores.GetType());
            using StreamReader reader = new StreamReader(filename);
            // The loaded list replaces the static one.
            playerScores = (List<ScoreInfo>)serializer.Deserialize(reader);
            reader.Close();
        }
    }

    /* Sorts the player score list with biggest to smallest */
    private void sortPlayerScores()
    {
        // Bubble sort, largest first; equal scores keep their order.
        for (int i = playerScores.Count-1; i > 0; i--)
        {
            for (int j = 1; j <= i; j++)
            {
                if (playerScores[j-1].getTotalScore() < playerScores[j].getTotalScore())
                {
                    ScoreInfo score = playerScores[j-1];
                    playerScores[j-1] = playerScores[j];
                    playerScores[j] = score;
                }
            }
        }
        // Only the top ten are kept; lower ones are dropped after sorting.
        while(playerScores.Count > NUM_SCORES_STORED)
        {
            playerScores.RemoveAt(playerScores.Count-1);
        }
    }

    /* Updates and serializes the list of player scores and writes
     * that list to file */
    private void updateHighScoreFile()
    {
        XmlSerializer serializer = new XmlSerializer(playerScores.GetType());
        // false overwrites the file, so it always holds the current list.
        StreamWriter writer = new StreamWriter(filename, false);
        serializer.Serialize(writer, playerScores);
        writer.Close();
    }
}
