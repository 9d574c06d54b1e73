/*
 * Holds a trivia challenge: how many questions are asked and how many correct answers are needed,
 * both fixed at construction.
 */
using UnityEngine;

public class TriviaInfo
{
    //constructor
    public TriviaInfo(int totalQuestions, int neededCorrect)
    {
        this.totalQuestions = totalQuestions;
        this.neededCorrect = neededCorrect;
    }

    private int totalQuestions;
    private int neededCorrect;

    public int getTotalQuestions()
    {
        return totalQuestions;
    }

    public int getNeededCorrect()
    {
        return neededCorrect;
    }
}
