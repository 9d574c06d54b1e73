/*
 * Serves trivia from text files in the working directory, reopening a file on each call and
 * skipping lines to reach the current item. getTriviaQuestion advances the question counter, so
 * getTriviaAnswers and getCorrectAnswerIndex, which read entry counter minus one, must be called
 * after it.
 */
using UnityEngine;
using System.IO;
using System;

public class Trivia
{
    private int questionAsked;
    private int questionRight;
    StreamReader reader;
    StreamWriter writer;
    FileInfo fileInfo;
    string[] answers;
    int numberOfLinesRead;
    int numberOfQuestionsRead;
    string[] correctAnswers;

    public Trivia()
    {
        questionAsked = 0;
        questionRight = 0; 
        numberOfLinesRead = 0;
        // One key per question, in file order; its length also sets how many questions pass before
        // they wrap.
        correctAnswers = new string[] { "a", "c", "d", "a", "d" };
        answers = new string[140];
    }

    public string getTriviaAnswersForMove()
    {
        string answer = "";
        using StreamReader reader = new StreamReader("TriviaAnswers.txt");

        for (int i = 0; i <= numberOfLinesRead; i++)
        {
            answer = reader.ReadLine();
        }
        numberOfLinesRead++;
        return answer; 
    }

    public string getTriviaQuestion()
    {
        using StreamReader reader = new StreamReader("TriviaQuestions.txt");

        if (reader.Peek() != -1)
        {
            string question = "";
            
            // Returns the first line of the question's five-line block and reopens the file on each
            // call. The first call returns line 1, the next line 6; after the last question the
            // first comes again.
            numberOfQuestionsRead %= correctAnswers.Length;
            for(int i = 0; i <= numberOfQuestionsRead * 5; i++)
            {
                question = reader.ReadLine();
            }
            numberOfQuestionsRead++;
            questionAsked++; 
            
            return question;
        }
        return null;
    }

    public string[] getTriviaAnswers()
    {
        using StreamReader reader = new StreamReader("TriviaQuestions.txt");

        if (reader.Peek() != -1)
        {
            // Skips up to and including the current question's line. After the first question the
            // counter is 1, so one line is skipped and the next four are its answers.
            for (int i = 1; i <= ((numberOfQuestionsRead - 1) * 5) + 1 ; i++)
            {
                reader.ReadLine();
            }

            for (int i = 0; i < 4; i++)
            {
                answers[i] = reader.ReadLine();
            }
            return answers;
        }
        return null; 
    }

    public int getCorrectAnswerIndex()
    {
        string answer = correctAnswers[numberOfQuestionsRead - 1];
        
        if (answer.Equals("a")) 
        {
            return 0;
        } else if (answer.Equals("b"))
        {
            return 1; 
        } else if (answer.Equals("c"))
        {
            return 2; 
        } else
        {
            // Any key other than a, b or c, including d, maps to index 3.
            return 3; 
        }
        
    }

}
