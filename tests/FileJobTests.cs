/*
 * Tests the file-backed parts of the game against copies of the data files in each Play's own
 * temporary working directory, so the rewrites below leave the project's files alone. High scores
 * and dialogue are checked by reading the written XML back as text. Trivia rounds are wired by
 * hand in the trivia helper, and what they show is compared with lines of the question file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs that read and write the data files: high scores, dialogue and trivia.
/// </summary>
public class FileJobTests
{
    [Fact]
    public void finishedGamesAreKeptLargestFirstTenAtMost()
    {
        using Play play = new Play();
        play.loseGame();
        play.run("Select");
        play.loseGame();
        string file = File.ReadAllText("Assets/Scripts/HighScoreFiles/HighScore.xml");
        // Both games end with a score of 0, and each is saved rather than only the last; the next
        // line rewrites those zeros in the file text.
        Assert.Equal(2, Regex.Matches(file, "<ScoreInfo>").Count);
        // A new session reads the scores that the file holds, not those left in memory.
        File.WriteAllText("Assets/Scripts/HighScoreFiles/HighScore.xml", file.Replace("<totalScore>0<", "<totalScore>5<"));
        play.newScene();
        Assert.Equal(new[] { 5, 5 }, play.myScene.myGameControl.getHighScores().Select(s => s.getTotalScore()));

        HighScore highScore = new HighScore();
        for (int score = 10; score <= 90; score += 10)
        {
            highScore.addNewScoreInfo("Exorcist", 3, 2, 1, true, 4, score);
        }
        // The two saved 5s plus nine new scores make eleven; the list comes back sorted descending
        // and cut to ten, so one 5 is dropped. A second HighScore reads what the first one wrote.
        Assert.Equal(new[] { 90, 80, 70, 60, 50, 40, 30, 20, 10, 5 }, new HighScore().getPlayerHighScores().Select(s => s.getTotalScore()));
    }

    [Fact]
    public void dialogueLoadsItsFileAndRewritesItForEachNode()
    {
        using Play play = new Play();
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Output goes back to the real console in finally even if a scene load throws, so later
        // tests do not write into this StringWriter.
        Console.SetOut(log);
        try
        {
            play.newScene();
            File.Delete("Assets/Scripts/DialogueTexts/PLAYER_BAT1.xml");
            play.newScene();
        }
        finally
        {
            Console.SetOut(console);
        }
        // The first scene logs nothing and the second logs only the missing-file line; the load
        // still completes.
        Assert.Equal("Assets/Scripts/DialogueTexts/PLAYER_BAT1.xml file was not found." + Environment.NewLine, log.ToString());

        Dialogue dialogue = new Dialogue(Interlocutors.PLAYER_BAT2);
        DialogueUnit message = new DialogueUnit();
        message.setDialogueUnit(true, SpriteExpression.SMILE, "Mind the pit");
        DialogueNode node = new DialogueNode();
        node.setDialogueNode(new List<DialogueUnit> { message }, null, false, 2f, 3f);
        // Adding a node rewrites the whole file at once: it held one node and now holds two, the
        // new message included.
        dialogue.addDialogueNode(node);
        string file = File.ReadAllText("Assets/Scripts/DialogueTexts/PLAYER_BAT2.xml");
        Assert.Equal(2, Regex.Matches(file, "<DialogueNode>").Count);
        Assert.Contains("<message>Mind the pit</message>", file);
        dialogue.removeDialogueNode(node);
        file = File.ReadAllText("Assets/Scripts/DialogueTexts/PLAYER_BAT2.xml");
        Assert.Single(Regex.Matches(file, "<DialogueNode>"));
        Assert.DoesNotContain("Mind the pit", file);
    }

    /* A wumpus round of five questions, needing two right, with the answer button pressed */
    private static TriviaUI trivia(string answer)
    {
        TriviaUI trivia = new TriviaUI(true);
        typeof(TriviaUI).GetField("Info", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(trivia, new TriviaInfo(5, 2));
        trivia.Question = new GameObject("Question").AddComponent<Text>();
        trivia.Answer1 = button("Answer1");
        trivia.Answer2 = button("Answer2");
        trivia.Answer3 = button("Answer3");
        trivia.Answer4 = button("Answer4");
        Input.PressButton(answer);
        typeof(TriviaUI).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(trivia, null);
        Engine.Step();
        return trivia;
    }

    private static Button button(string name)
    {
        GameObject answer = new GameObject(name);
        // The label sits on the Button's own object because the stub's GetComponentInChildren only
        // looks there; the test reads answers through it.
        answer.AddComponent<Text>();
        return answer.AddComponent<Button>();
    }

    [Fact]
    public void triviaAsksEachQuestionWithItsAnswersAndGradesTheAnswerPressed()
    {
        using Play play = new Play();
        string[] lines = File.ReadAllLines("TriviaQuestions.txt");
        TriviaUI round = trivia("Answer1");
        Assert.True(round.runTrivia(5));
        // Each question takes five lines, the question and then its four answers, so the fifth
        // question is at index 20 with its answers at 21 to 24.
        Assert.Equal(lines[20], round.Question.text);
        Assert.Equal(lines.Skip(21).Take(4), new[] { round.Answer1, round.Answer2, round.Answer3, round.Answer4 }
            .Select(b => b.GetComponentInChildren<Text>().text));
        // A second round starts again from the first question.
        Assert.True(round.runTrivia(5));

        round = trivia("Answer1");
        // With 3 the round fails, and the question left showing is the third, at index 10.
        Assert.False(round.runTrivia(3));
        Assert.Equal(lines[10], round.Question.text);
        Assert.False(trivia("Answer2").runTrivia(5));
        // Made as Unity makes components, with no arguments, a round still runs.
        Assert.False(new TriviaUI().runTrivia(0));

        Trivia answers = new Trivia();
        // Each call gives the next line of the answers file, so two calls give its first two lines
        // in order.
        Assert.Equal(File.ReadAllLines("TriviaAnswers.txt").Take(2), new[] { answers.getTriviaAnswersForMove(), answers.getTriviaAnswersForMove() });
    }
}
